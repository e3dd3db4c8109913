/*
 * Extends a number with reversed digit strings built by ContactWrapper: CleanRev holds all the
 * digits, and TrunkRev holds those before the first x. Both getters return the empty string
 * instead of null, so the Equals and IndexOf calls in the searches never receive a null value.
 */
namespace OutlookAccessLib
{
    public class NumberWithDescriptionAndReverse : NumberWithDescription
    {
        string cleanRev;
        public string CleanRev
        {
            get
            {
                return cleanRev ?? string.Empty;
            }
            set
            {
                cleanRev = value;
            }
        }

        string trunkRev;
        public string TrunkRev
        {
            get
            {
                return trunkRev ?? string.Empty;
            }
            set
            {
                trunkRev = value;
            }
        }

        public NumberWithDescriptionAndReverse()
            : base()
        { }

        public NumberWithDescriptionAndReverse(string number, string descriptionId, string newCleanRev, string newTrunkRev)
            : base(number, descriptionId)
        {
            CleanRev = newCleanRev;
            TrunkRev = newTrunkRev;
        }
    }
}
