/*
 * Groups ports under one location and profile, carrying an access prefix, a type, provider
 * details, four number-conversion strings for inbound and outbound called and calling numbers, and
 * a call recording flag; each Port points back through PortBundleID.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{
    public class PortBundle
    {
        public PortBundle()
        {
            this.Ports = new List<Port>();
        }

        public int PortBundleID { get; set; }
        public int LocationID { get; set; }
        public int ProfileID { get; set; }
        public string Name { get; set; }
        public string AccessPrefix { get; set; }
        /// <summary>
        /// Held as a short, unlike the int ids around it, so values are limited to -32768 through
        /// 32767.
        /// </summary>
        public short PortBundleType { get; set; }
        public string ProviderID { get; set; }
        
        public bool CustomProviderSettingsEnabled { get; set; }

        public string ProviderSettingsName { get; set; }

        public string Description { get; set; }
        public string OutBoundCalledNumberConversion { get; set; }
        public string OutBoundCallingNumberConversion { get; set; }
        public string InBoundCalledNumberConversion { get; set; }
        public string InBoundCallingNumberConversion { get; set; }
        public bool EnableCallRecording { get; set; }
        public string MasterPBXPublicAccessPrefix { get; set; }

        public virtual ICollection<Port> Ports { get; set; }
    }
}
