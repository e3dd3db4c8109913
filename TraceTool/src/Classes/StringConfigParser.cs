using System;
using TraceTool.Properties;
using System.Windows.Forms;

namespace TraceTool.Classes
{
    /// <summary>
    /// This class can parse a certain string with XML configuration values of the current assembly.
    /// </summary>
    public static class StringConfigParser
    {
        /// <summary>
        /// Replaces in the string the configuration names (surround with a { and }) with the configuration value.
        /// </summary>
        /// <param name="str">The string to replace</param>
        /// <returns>The string with the replaced configuration values.</returns>
        public static string Replace(string str)
        {
            // Keeps replacing until no '{' comes before the first '}'. An unknown setting name is
            // written back without braces, so every pass removes one pair and the loop ends.
            while (true)
            {
                int begin = str.IndexOf('{');
                int end = str.IndexOf('}');
                // A '}' before the first '{' stops all further replacement, even if later pairs
                // are well formed.
                if ((begin < 0) || (end < 0) || (begin >= end))
                    return str;

                string key = str.Substring(begin, end - begin + 1);
                string name = key.Substring(1, key.Length - 2);
                object value = null;

                try
                {
                    // The settings indexer throws for unknown names; that case is treated like a
                    // null value.
                    value = Settings.Default[name];
                }
                catch { }

                if (value == null)
                {
                    // Replace changes every occurrence of the same key, not just the first.
                    str = str.Replace(key, name);
                }
                else
                {
                    str = str.Replace(key, value.ToString());
                }
            }
        }

        /// <summary>
        /// Parses the control text of the specified controls and all the child controls.
        /// </summary>
        /// <param name="controls"></param>
        public static void ReplaceControlText(Control.ControlCollection controls)
        {
            // A read-only collection is skipped along with all its children.
            if (controls.IsReadOnly)
                return;

            foreach (Control control in controls)
            {
                // first handle this control
                if (!string.IsNullOrEmpty(control.Text))
                {
                    control.Text = Replace(control.Text);
                }

                // then all child controls
                if (control.Controls.Count > 0)
                    ReplaceControlText(control.Controls);
            }
        }
    } // class
} // namespace
