// Stands in for the switch attribute of the command-line helper library RJH.CommandLineHelper (not served):
// written from IpPbxConfig's CommandLineParameters, which marks each switch property with it.
using System;

namespace RJH.CommandLineHelper
{
    /// <summary>What a switch needs: administrator rights or not, or it only modifies other switches.</summary>
    public enum SwitchAttribute
    {
        ElevationRequired,
        ElevationNotRequired,
        Additional
    }

    /// <summary>
    /// Declares a property as a command-line switch. The name is a regular expression matched against the whole
    /// switch text after its / or - (so "\?" is the switch /?), ignoring case. The description is the help text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class CommandLineSwitchAttribute : Attribute
    {
        public CommandLineSwitchAttribute(string name, string description, SwitchAttribute attribute)
        {
            Name = name;
            Description = description;
            Attribute = attribute;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public SwitchAttribute Attribute { get; private set; }
    }
}
