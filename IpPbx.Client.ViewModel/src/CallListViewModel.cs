/*
 * Keeps an observable list of calls fetched over REST, each wrapped in a CallViewModel and tied to
 * a shared EmployeeViewModel for the caller's number. Initialize loads the full list newest first.
 * Later, incoming-call and redial notifications both run OnCallListChanged, which merges the
 * server list into the existing one by call id. Employees are looked up by number in EmployeeList
 * and, when the call carries no usable name, resolved through the REST service before being added,
 * so later calls from the same number reuse the same view model. Calls are marked viewed on the
 * server when the user leaves a selected call or closes the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using IpPbx.Client.ViewModel.Interfaces;
using IpPbx.Client.ViewModel.Properties;
using IpPbx.Web.Client;
using IpPbx.Web.Model;

using NLog;

namespace IpPbx.Client.ViewModel
{
    public class CallListViewModel : BaseViewModel
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();
        private CallViewModel selectedCall;
        private CallCategory selectedCallCategory;
        protected CallListViewModel(ICallMgr callMgr, IRestProxy restProxy, INotificationMgr notificationMgr) : base(callMgr)
        {
            selectedCallCategory = CallCategory.AllCalls;

            RestProxy = restProxy;
            CallList = new ObservableCollection<CallViewModel>();
            EmployeeList = new ObservableCollection<EmployeeViewModel>();

            // Both notifications run the same merge against a fresh GetCalls result.
            notificationMgr.IncomingCallListChanged += OnCallListChanged;
            notificationMgr.RedialListChanged += OnCallListChanged;
            Trace.Info(string.Empty);
        }

        public List<CallCategory> CallCategories
        {
            get
            {
                // A new list is built on each get, in enum declaration order; None is no filter of its own.
                return new List<CallCategory>(Enum.GetValues(typeof(CallCategory)).Cast<CallCategory>().Where(c => c != CallCategory.None).ToList());
            }
        }

        public ObservableCollection<CallViewModel> CallList { get; protected set; }

        public ObservableCollection<EmployeeViewModel> EmployeeList { get; protected set; }

        /// <summary>
        /// A new command is built on each get. Running it sends viewed marks for every call whose
        /// ViewedBy is empty.
        /// </summary>
        public RelayCommand<object> OnCloseCommand => new RelayCommand<object>(param => SetAllCallsAsViewed());

        public CallViewModel SelectedCall
        {
            get
            {
                return selectedCall;
            }
            set
            {
                // The call being left is marked viewed on the server before the new selection is
                // stored, so a call counts as viewed once the user moves off it.
                selectedCall?.SetCallAsViewed();

                selectedCall = value;
                OnPropertyChanged(nameof(SelectedCall));
            }
        }

        public CallCategory SelectedCallCategory
        {
            get
            {
                return selectedCallCategory;
            }
            set
            {
                selectedCallCategory = value;
                OnPropertyChanged(nameof(SelectedCallCategory));
            }
        }

        protected IRestProxy RestProxy { get; private set; }

        protected IConfigMgr ConfigMgr { get; private set; }

        public Task<List<Call>> GetCallListAsync()
        {
            // The REST call runs on a thread-pool thread. Any exception is logged and turned into
            // null, which callers treat as a failed fetch.
            return Task.Run(() =>
            {
                try
                {
                    return RestProxy.Resource.GetCalls();
                }
                catch (Exception e)
                {
                    Trace.Error(e.Message);
                    return null;
                }
            });
        }

        public async void Initialize()
        {
            Trace.Info(nameof(Initialize) + "()");
            // Cleared before the fetch, so a failed fetch leaves the list empty.
            CallList?.Clear();

            List<Call> calls = await GetCallListAsync();
            if (calls == null)
            {
                Trace.Info(nameof(Initialize) + "() Getting calls from RestProxy failed --> return");
                return;
            }

            // Sorted newest first by StartTime. Each call's employee is then resolved one after
            // another, and any number lookup is awaited before the next call is handled.
            calls = calls.OrderByDescending(x => x.StartTime).ToList();

            foreach (Call call in calls)
            {
                EmployeeViewModel employeeViewModel = await FindOrAddEmployeeViewModel(call);
                // An override may return null. The error is logged, but the call is still added.
                if (employeeViewModel == null)
                {
                    Trace.Error(nameof(Initialize) + "() Employee view model is missing");
                }

                AddCallViewModel(employeeViewModel, call);
            }

            Trace.Info(nameof(Initialize) + "() Call list initialised.");
        }

        public Task<Employee> ResolveNumberAsync(string number)
        {
            return Task.Run(() =>
            {
                try
                {
                    // The number is converted by the call manager before the lookup. Any exception
                    // yields null, and the caller then falls back to the data carried by the call.
                    string convertedNumber = CallMgr.ConvertNumber(number);

                    Trace.Info("Find name for number: '{0}'", convertedNumber);
                    return RestProxy.Resource.ResolveNumber(convertedNumber);
                }
                catch (Exception e)
                {
                    Trace.Error(e, "Number resolution failed");
                    return null;
                }
            });
        }

        protected virtual void AddCallViewModel(EmployeeViewModel employeeViewModel, Call call)
        {
            Trace.Info(string.Empty);

            CallViewModel callViewModel = new CallViewModel(CallMgr, RestProxy, employeeViewModel, call);

            CallList.Add(callViewModel);
        }

        protected virtual async Task<EmployeeViewModel> FindOrAddEmployeeViewModel(Call call)
        {
            Trace.Info(string.Empty);
            Employee employee = EmployeeViewModel.CreateEmployee(call);
            // The number is matched against every number of each listed employee. A match returns
            // the existing view model, so all calls from one person share it.
            EmployeeViewModel employeeViewModel = FindEmployeeViewModelByNumber(employee.Number);
            if (employeeViewModel != null)
            {
                return employeeViewModel;
            }

            // The REST lookup runs only when the call has no name or shows the unknown-caller text
            // (compared ignoring case). A named caller is taken as is.
            if (string.IsNullOrWhiteSpace(employee.Name) || employee.Name.Equals(Resources.UnknownCaller, StringComparison.InvariantCultureIgnoreCase))
            {
                Employee foundEmployee = await ResolveNumberAsync(employee.Number);
                if (foundEmployee != null)
                {
                    employeeViewModel = new EmployeeViewModel(CallMgr, foundEmployee);
                }
            }

            if (employeeViewModel == null)
            {
                employeeViewModel = new EmployeeViewModel(CallMgr, employee);
            }

            // Each new view model is added here, so the next call with the same number is found by
            // the lookup above.
            EmployeeList.Add(employeeViewModel);

            return employeeViewModel;
        }

        protected EmployeeViewModel FindEmployeeViewModelByNumber(string number)
        {
            Trace.Info(string.Empty);
            return EmployeeList.FirstOrDefault(viewModel => viewModel.Employee.AllEmployeeNumbers.Any(x => x.Number.Equals(number)));
        }

        protected async void OnCallListChanged(object sender, EventArgs e)
        {
            List<Call> calls = await GetCallListAsync();
            if (calls == null)
            {
                // A failed fetch empties the whole list.
                Trace.Info(nameof(OnCallListChanged) + "() Remove all calls");
                CallList.Clear();
                return;
            }

            // Merges by CallId in three passes. For example, local ids {1,2,3} against server ids
            // {2,3,4} add 4, remove 1, and compare the view times of 2 and 3.
            IEnumerable<Call> newCalls = calls.Where(call => CallList.All(x => x.Call.CallId != call.CallId));
            foreach (Call call in newCalls.ToList())
            {
                EmployeeViewModel employeeViewModel = await FindOrAddEmployeeViewModel(call);
                // Checked again after the await, because another run of this handler may have
                // added the same call while the employee lookup was pending.
                if (CallList.Any(x => x.Call.CallId == call.CallId))
                {
                    continue;
                }

                if (employeeViewModel == null)
                {
                    Trace.Error(nameof(OnCallListChanged) + "() Employee view model is missing");
                }

                AddCallViewModel(employeeViewModel, call);
                Trace.Info(nameof(OnCallListChanged) + "() Add call: {0}", call.CallId);
            }

            // Taken as a snapshot with ToList so that removing from CallList does not disturb the
            // enumeration.
            foreach (CallViewModel callViewModel in CallList.Where(call => calls.All(x => x.CallId != call.Call.CallId)).ToList())
            {
                Trace.Info(nameof(OnCallListChanged) + "() Remove call: {0}", callViewModel.Call.CallId);
                CallViewModel temp = callViewModel;
                CallList.Remove(temp);
            }

            foreach (CallViewModel callViewModel in CallList)
            {
                Call call = calls.FirstOrDefault(x => x.CallId.Equals(callViewModel.Call.CallId));
                if (call == null)
                {
                    continue;
                }

                // A changed view time from the server is taken over and IsViewed is set, which
                // raises its change notification for the bound view.
                if (!call.ViewedAt.Equals(callViewModel.Call.ViewedAt))
                {
                    callViewModel.Call.ViewedAt = call.ViewedAt;
                    callViewModel.Call.ViewedBy = call.ViewedBy;
                    callViewModel.IsViewed = true;
                }
            }
        }

        /// <summary>
        /// Only calls with an empty ViewedBy are sent. A failure for one call is logged and the
        /// loop goes on. A call the server took is marked viewed locally as well.
        /// </summary>
        private void SetAllCallsAsViewed()
        {
            IEnumerable<CallViewModel> newMissedCalls = CallList.Where(callViewModel => string.IsNullOrEmpty(callViewModel.Call.ViewedBy));
            foreach (CallViewModel callViewModel in newMissedCalls)
            {
                try
                {
                    RestProxy.Resource.SetCallAsViewed(callViewModel.Call.CallId);
                    // IsViewed writes a non-empty ViewedBy, so this call is skipped the next time
                    // the list is closed.
                    callViewModel.IsViewed = true;
                }
                catch (Exception e)
                {
                    Trace.Error(e.Message);
                }
            }
        }
    }
}
