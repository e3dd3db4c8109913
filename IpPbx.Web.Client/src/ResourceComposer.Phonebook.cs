using System;
using System.Net.Http;

using IpPbx.Web.Model;

using NLog;
#if !(QML)
using NLog.Targets;
#endif

namespace IpPbx.Web.Client {
    internal partial class ResourceComposer {
        internal void LoadGlobalPhonebook() {
            Trace.Info(string.Empty);

            if (IsTokenExpired(accessTicket.AccessToken)) {
                RefreshToken(accessTicket.RefreshToken);
            }

            var clientTimestamp = 0;
            var path = $@"phonebook/?clientTimestamp={clientTimestamp}";
            var response = DataHttpClient.GetAsync(path).Result;
            response.EnsureSuccessStatusCode();
            var result = response.Content.ReadAsStringAsync().Result;
            GlobalPhonebook = Newtonsoft.Json.JsonConvert.DeserializeObject<Phonebook>(result);
            Trace.Info("{0} global phonebook entries loaded", GlobalPhonebook.GlobalPhonebookEntries.Count);
        }

        internal Employee SearchGlobalPhonebook(string number) {
            Trace.Info("Number: {0}", number);

            if (GlobalPhonebook == null) {
                Trace.Warn("Global phonebook was not loaded on startup");
                return null;
            }

            foreach (var entry in GlobalPhonebook.GlobalPhonebookEntries) {
                if (entry.DialNumber.Equals(number, StringComparison.InvariantCultureIgnoreCase)) {
                    Trace.Info("Match found: '{0}'", entry.Name);
                    return new Employee {
                        EmployeeId = entry.PhonebookId,
                        SiteId = entry.SiteId,
                        Name = entry.Name,
                    };
                }
            }

            return null;
        }
    }
}
