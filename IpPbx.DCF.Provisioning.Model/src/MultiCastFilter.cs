/*
 * Pairs a vendor name and a model name that are compared without regard to case, so filters can be
 * matched and used in hashed collections.
 */
namespace IpPbx.DCF.Provisioning.Model
{
    public class MultiCastFilter
    {
        public string Vendor { get; set; }

        public string Model { get; set; }

        //---------------------------------------------------
        // default constructor is required for serialization
        //---------------------------------------------------

        public MultiCastFilter()
        {
            // Empty strings rather than null keep GetHashCode on its Vendor + Model path.
            Vendor = string.Empty;
            Model = string.Empty;
        }

        public override bool Equals(object obj)
        {
            MultiCastFilter filter = obj as MultiCastFilter;
            if (filter != null)
            {
                // Both names must match ignoring case, and two null names also compare equal
                // because string.Compare treats null as equal to null.
                if (string.Compare(Vendor, filter.Vendor, System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (string.Compare(Model, filter.Model, System.StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            // Any other type, or null, falls back to reference equality and so is unequal.
            return base.Equals(obj);
        }

        /// <summary>
        /// The hash concatenates Vendor and Model and hashes them ignoring case, so it agrees
        /// with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            if (Vendor != null && Model != null)
            {
                return System.StringComparer.OrdinalIgnoreCase.GetHashCode(Vendor + Model);
            }
            return base.GetHashCode();
        }
    }
}
