/*
 * Adds the contact's name to a number and resource key pair, so fragment search results show which
 * contact each number belongs to.
 */
namespace OutlookAccessLib
{
    public class NamedNumberWithDescription : NumberWithDescription
    {
        public string Name { get; private set; }

        public NamedNumberWithDescription()
            : base()
        { }

        public NamedNumberWithDescription(string name, string number, string descriptionId)
            : base(number, descriptionId)
        {
            Name = name;
        }
    }
}
