// Stands in for the switch description of the command-line helper library RJH.CommandLineHelper (not served).
using System.Reflection;

namespace RJH.CommandLineHelper
{
    /// <summary>One switch the parser knows: its attribute and the property it sets.</summary>
    public class SwitchInfo
    {
        internal SwitchInfo(CommandLineSwitchAttribute attribute, PropertyInfo property)
        {
            SwitchAttribute = attribute;
            Property = property;
        }

        internal CommandLineSwitchAttribute SwitchAttribute { get; private set; }

        internal PropertyInfo Property { get; private set; }

        /// <summary>True once the switch stood on the command line.</summary>
        internal bool IsSet { get; set; }

        /// <summary>The help text of the switch.</summary>
        public string Description
        {
            get { return SwitchAttribute.Description; }
        }
    }
}
