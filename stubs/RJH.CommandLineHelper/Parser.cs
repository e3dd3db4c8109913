// Stands in for the parser of the command-line helper library RJH.CommandLineHelper (not served): written from
// IpPbxConfig's calls. It finds the switches by their CommandLineSwitchAttribute on the properties of the
// given object and sets those properties from the command line.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;

namespace RJH.CommandLineHelper
{
    /// <summary>
    /// Parses a command line ("program /a /b value -c ...") into the switch properties of an object. A switch is
    /// written /name or -name. A bool property is set to true by its switch; any other property takes the next
    /// argument as its value (converted to the property's type), whatever it starts with, so values may be paths
    /// such as /tmp/file.xml. Arguments in double quotes may hold blanks. Other arguments are passed over.
    /// </summary>
    public class Parser
    {
        private readonly string commandLine;
        private readonly object target;
        private readonly List<SwitchInfo> switches = new List<SwitchInfo>();

        public Parser(string commandLine, object classForAutoAttributes)
        {
            this.commandLine = commandLine ?? string.Empty;
            target = classForAutoAttributes;

            foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var attribute = (CommandLineSwitchAttribute)Attribute.GetCustomAttribute(property, typeof(CommandLineSwitchAttribute));
                if (attribute != null)
                {
                    switches.Add(new SwitchInfo(attribute, property));
                }
            }
        }

        /// <summary>The switches of the object, in the order its class declares them.</summary>
        public ReadOnlyCollection<SwitchInfo> Switches
        {
            get { return switches.AsReadOnly(); }
        }

        /// <summary>True when switches were given and all of them only modify others (SwitchAttribute.Additional).</summary>
        public bool OnlyAdditionalParameters
        {
            get
            {
                bool anySet = false;
                foreach (SwitchInfo info in switches)
                {
                    if (info.IsSet)
                    {
                        if (info.SwitchAttribute.Attribute != SwitchAttribute.Additional)
                            return false;
                        anySet = true;
                    }
                }
                return anySet;
            }
        }

        /// <summary>Sets the properties from the command line.</summary>
        public void Parse()
        {
            List<string> arguments = Split(commandLine);

            // The first argument is the program itself.
            for (int i = 1; i < arguments.Count; i++)
            {
                string argument = arguments[i];
                SwitchInfo info = null;
                if (argument.Length > 1 && (argument[0] == '/' || argument[0] == '-'))
                {
                    info = Find(argument.Substring(1));
                }
                if (info == null)
                {
                    continue;
                }

                Type type = info.Property.PropertyType;
                object value;
                if (type == typeof(bool))
                {
                    value = true;
                }
                else
                {
                    string text = i + 1 < arguments.Count ? arguments[++i] : string.Empty;
                    value = type == typeof(string) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                }
                info.Property.SetValue(target, value, null);
                info.IsSet = true;
            }
        }

        /// <summary>True when a switch that needs administrator rights was given and the process has none.</summary>
        public bool IsElevationMissing()
        {
            foreach (SwitchInfo info in switches)
            {
                if (info.IsSet && info.SwitchAttribute.Attribute == SwitchAttribute.ElevationRequired)
                {
                    using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                    {
                        return !new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                    }
                }
            }
            return false;
        }

        private SwitchInfo Find(string name)
        {
            foreach (SwitchInfo info in switches)
            {
                if (Regex.IsMatch(name, "^(?:" + info.SwitchAttribute.Name + ")$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
                    return info;
            }
            return null;
        }

        /// <summary>Splits at blanks outside double quotes; the quotes themselves are dropped.</summary>
        private static List<string> Split(string line)
        {
            var arguments = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            bool inArgument = false;

            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    inArgument = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (inArgument)
                    {
                        arguments.Add(current.ToString());
                        current.Length = 0;
                        inArgument = false;
                    }
                }
                else
                {
                    current.Append(c);
                    inArgument = true;
                }
            }
            if (inArgument)
            {
                arguments.Add(current.ToString());
            }
            return arguments;
        }
    }
}
