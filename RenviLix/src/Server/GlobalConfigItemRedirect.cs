/*
 * Intercepts global config reads and writes for section "server", subsections Authentication,
 * RemoteConnector and Certificates, and maps each known key onto one field of the remote connector
 * model. Every read or write loads the whole model through RemoteConnectorDataAdapter. A write
 * changes one field and saves the whole model back. Section, subsection and key names are all
 * compared ignoring case, and the principal is used only to name the user in trace output.
 */
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model.Entities;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using System;

namespace RenviLix.Server
{
    /// <summary>
    /// RestAPI function implementations
    /// </summary>
    public static class GlobalConfigItemRedirect
    {
        #region Variables

        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.LDS_SERVER, typeof(GlobalConfigItemRedirect));

        /// <summary>
        /// Subsection and item key names; every comparison against them ignores case.
        /// </summary>
        private static readonly string _enabled = "EnableRemoteAccess";
        private static readonly string _authentication = "Authentication";
        private static readonly string _remoteconnector = "RemoteConnector";
        private static readonly string _certificates = "Certificates";
        private static readonly string _mode = "Mode";
        private static readonly string _serverThumbprint = "ServerThumbprint";
        private static readonly string _rootThumbprint = "RootThumbprint";
        private static readonly string _clientThumbprint = "ClientThumbprint";
        private static readonly string _endPoint = "Endpoint";
        private static readonly string _port = "Port";
        private static readonly string _fallbackendPoint = "FallbackEndpoint";
        /// <summary>
        /// Spelled with a lower-case p, but since matching ignores case, a key of FallbackPort
        /// still matches.
        /// </summary>
        private static readonly string _fallbackport = "Fallbackport";

        #endregion
        #region Remote Connector
        /// <summary>
        /// Redirects SetGlobalConfigurationItem to remote connector model
        /// </summary>
        /// <param name="principal">principal that executed the setting</param>
        /// <param name="section">configuration section</param>
        /// <param name="subsection">configuration subsection</param>
        /// <param name="key">config item</param>
        /// <param name="value"></param>
        /// <returns>true if the config items should be redirected</returns>
        public static bool RedirectWriteToModel(SPrincipal principal, string section, string subsection, string key, object value)
        {
            // True only when the item belongs to the remote connector and the write stored it.
            // False covers both an item outside these subsections and a redirected key that is
            // unknown, rejected or not saved.
            return IsRemoteConnectorConfig(section, subsection)
                && WriteRemoteConnectorConfig(principal, subsection, key, value);
        }

        /// <summary>
        /// Redirects readings of global config values to the remote connector model
        /// </summary>
        /// <param name="principal">principal</param>
        /// <param name="section">configuration section</param>
        /// <param name="subsection">configuration subsection</param>
        /// <param name="key">config item</param>
        /// <param name="result">result</param>
        /// <returns>true if the config item should be redirected</returns>
        public static bool RedirectReadToModel(SPrincipal principal, string section, string subsection, string key, out object result)
        {
            // Any key in these subsections is claimed, even an unknown one, which returns true
            // with a null result.
            if (IsRemoteConnectorConfig(section, subsection))
            {
                result = ReadRemoteConnectorConfig(principal, subsection, key);
                return true;
            }
            result = null;
            return false;
        }

        /// <summary>
        /// True if the query is for the remote connector
        /// </summary>
        /// <param name="section">section</param>
        /// <param name="subsection">subsection</param>
        /// <returns>true if the GlobalConfig* is for remote connector</returns>
        public static bool IsRemoteConnectorConfig(string section, string subsection)
        {
            // Example: ("Server", "certificates") is redirected, while ("server", "Other") or a
            // null section is not.
            if (!string.Equals(section, "server", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // Section and subsection names are compared ignoring case, like the later lookups.
            return
                string.Equals(subsection, _authentication, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(subsection, _remoteconnector, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(subsection, _certificates, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
        #region Helpers
        /// <summary>
        /// Reads config of the remote connector
        /// </summary>
        /// <param name="principal">principal that reads the setting</param>
        /// <param name="subsection">config subsection</param>
        /// <param name="name">name of the item</param>
        /// <returns>value or null</returns>
        private static object ReadRemoteConnectorConfig(SPrincipal principal, string subsection, string name)
        {
            // principal must not be null, since its user name is read for the trace.
            ClassTrace.Trace(nameof(ReadRemoteConnectorConfig), principal.GetIpPbxUserName() + " is reading subsection: " + subsection + ", key: " + name);

            var adapter = new RemoteConnectorDataAdapter();
            var model = adapter.GetRemoteConnectorConfig();
            if (string.Equals(subsection, _remoteconnector, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _enabled, StringComparison.OrdinalIgnoreCase))
            {
                // Returned as the int 1 or 0, not as a bool.
                return model.Enabled ? 1 : 0;
            }

            if (string.Equals(subsection, _certificates, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _mode, StringComparison.OrdinalIgnoreCase))
            {
                // Returned as the enum member name, the same text WriteRemoteConnectorConfig
                // parses back.
                return model.CertificateMode.ToString();
            }

            if (string.Equals(subsection, _certificates, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _rootThumbprint, StringComparison.OrdinalIgnoreCase))
            {
                return model.RootCertificateThumbprint;
            }

            if (string.Equals(subsection, _certificates, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _serverThumbprint, StringComparison.OrdinalIgnoreCase))
            {
                return model.ServerCertificateThumbprint;
            }

            if (string.Equals(subsection, _certificates, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _clientThumbprint, StringComparison.OrdinalIgnoreCase))
            {
                return model.ClientCertificateThumbprint;
            }

            if (string.Equals(subsection, _remoteconnector, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _port, StringComparison.OrdinalIgnoreCase))
            {
                // A boxed int, or null when the endpoint is not set. The same null propagation
                // applies to every endpoint host and port below.
                return model.ConnectorEndpoint?.Port;
            }

            if (string.Equals(subsection, _remoteconnector, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _endPoint, StringComparison.OrdinalIgnoreCase))
            {
                return model.ConnectorEndpoint?.Host;
            }

            if (string.Equals(subsection, _authentication, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _port, StringComparison.OrdinalIgnoreCase))
            {
                return model.AuthenticationEndpoint?.Port;
            }

            if (string.Equals(subsection, _authentication, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _endPoint, StringComparison.OrdinalIgnoreCase))
            {
                return model.AuthenticationEndpoint?.Host;
            }

            if (string.Equals(subsection, _remoteconnector, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _fallbackport, StringComparison.OrdinalIgnoreCase))
            {
                return model.ConnectorFallbackEndpoint?.Port;
            }

            if (string.Equals(subsection, _remoteconnector, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _fallbackendPoint, StringComparison.OrdinalIgnoreCase))
            {
                return model.ConnectorFallbackEndpoint?.Host;
            }

            if (string.Equals(subsection, _authentication, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _fallbackport, StringComparison.OrdinalIgnoreCase))
            {
                return model.AuthenticationFallbackEndpoint?.Port;
            }

            if (string.Equals(subsection, _authentication, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _fallbackendPoint, StringComparison.OrdinalIgnoreCase))
            {
                return model.AuthenticationFallbackEndpoint?.Host;
            }
            // A known subsection with an unknown key yields null, which RedirectReadToModel still
            // reports as handled.
            return null;
        }

        /// <summary>
        /// Sets the value of an config item by writing to the remote connector model
        /// </summary>
        /// <param name="principal">principal that executed the change</param>
        /// <param name="subsection">config subsection</param>
        /// <param name="name"> name of the config item</param>
        /// <param name="value">value to write</param>
        /// <returns>true if successful</returns>
        private static bool WriteRemoteConnectorConfig(SPrincipal principal, string subsection, string name, object value)
        {
            // The model is loaded before each write, so the save carries every other field as it
            // was loaded.
            var adapter = new RemoteConnectorDataAdapter();
            var model = adapter.GetRemoteConnectorConfig();

            ClassTrace.Trace(nameof(WriteRemoteConnectorConfig), principal.GetIpPbxUserName() + " is writing subsection: "+ subsection + ", key: "+ name);

            if (string.Equals(subsection, _remoteconnector, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _enabled, StringComparison.OrdinalIgnoreCase))
            {
                // Accepts a bool, or an int where any value above 0 enables: 2 enables, while 0
                // and -1 disable. Other types, such as the string "1", return false without
                // saving.
                if (value is bool)
                {
                    var newVal = (bool)value;
                    model.Enabled = newVal;
                    // The result of the save becomes the method's result, here and in every branch
                    // below.
                    return adapter.SaveRemoteConnectorConfig(model);
                }
                if (value is int)
                {
                    var newValInt = (int)value;
                    model.Enabled = newValInt > 0;
                    return adapter.SaveRemoteConnectorConfig(model);
                }

                return false;
            }

            if (string.Equals(subsection, _certificates, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _mode, StringComparison.OrdinalIgnoreCase))
            {
                // Parses value.ToString() ignoring case, so the text returned by a read
                // round-trips, and unparsable text returns false. value must not be null here or
                // in the ToString and cast paths below.
                if (Enum.TryParse<CertificateMode>(value.ToString(), true, out var mode))
                {
                    model.CertificateMode = mode;
                    return adapter.SaveRemoteConnectorConfig(model);
                }
                
                return false;
            }

            if (string.Equals(subsection, _certificates, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _rootThumbprint, StringComparison.OrdinalIgnoreCase))
            {
                model.RootCertificateThumbprint = value.ToString();
                return adapter.SaveRemoteConnectorConfig(model);
            }

            if (string.Equals(subsection, _certificates, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _serverThumbprint, StringComparison.OrdinalIgnoreCase))
            {
                model.ServerCertificateThumbprint = value.ToString();
                return adapter.SaveRemoteConnectorConfig(model);
            }

            if (string.Equals(subsection, _certificates, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _clientThumbprint, StringComparison.OrdinalIgnoreCase))
            {
                model.ClientCertificateThumbprint = value.ToString();
                return adapter.SaveRemoteConnectorConfig(model);
            }

            if (string.Equals(subsection, _remoteconnector, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _port, StringComparison.OrdinalIgnoreCase))
            {
                if (model.ConnectorEndpoint == null) return false;
                // Port writes need an existing endpoint and a value that is a boxed int. Any other
                // type makes the unboxing cast throw InvalidCastException out of this method.
                model.ConnectorEndpoint.Port = (int)value;
                return adapter.SaveRemoteConnectorConfig(model);
            }

            if (string.Equals(subsection, _remoteconnector, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _endPoint, StringComparison.OrdinalIgnoreCase))
            {
                if (model.ConnectorEndpoint == null)
                {
                    // Setting a host on a missing connector endpoint creates it with port 16203,
                    // the same port used when the connector fallback endpoint is created.
                    model.ConnectorEndpoint = new EndPoint { Host = value.ToString(), Port = 16203 };
                }
                else
                {
                    model.ConnectorEndpoint.Host = value.ToString();
                }
                return adapter.SaveRemoteConnectorConfig(model);
            }

            if (string.Equals(subsection, _authentication, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _port, StringComparison.OrdinalIgnoreCase))
            {
                // As with the connector port, the endpoint must already exist; a host write
                // creates it.
                if (model.AuthenticationEndpoint == null) return false;
                model.AuthenticationEndpoint.Port = (int)value;
                return adapter.SaveRemoteConnectorConfig(model);
            }

            if (string.Equals(subsection, _authentication, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _endPoint, StringComparison.OrdinalIgnoreCase))
            {
                if (model.AuthenticationEndpoint == null)
                {
                    // Authentication endpoints, main and fallback, get port 9101 when created by a
                    // host write.
                    model.AuthenticationEndpoint = new EndPoint { Host = value.ToString(), Port = 9101 };
                }
                else
                {
                    model.AuthenticationEndpoint.Host = value.ToString();
                }
                return adapter.SaveRemoteConnectorConfig(model);
            }

            if (string.Equals(subsection, _remoteconnector, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _fallbackport, StringComparison.OrdinalIgnoreCase))
            {
                if (model.ConnectorFallbackEndpoint == null) return false;
                model.ConnectorFallbackEndpoint.Port = (int)value;
                return adapter.SaveRemoteConnectorConfig(model);
            }

            if (string.Equals(subsection, _remoteconnector, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _fallbackendPoint, StringComparison.OrdinalIgnoreCase))
            {
                if (model.ConnectorFallbackEndpoint == null)
                {
                    model.ConnectorFallbackEndpoint = new EndPoint { Host = value.ToString(), Port = 16203 };
                }
                else
                {
                    model.ConnectorFallbackEndpoint.Host = value.ToString();
                }
                return adapter.SaveRemoteConnectorConfig(model);
            }

            if (string.Equals(subsection, _authentication, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _fallbackport, StringComparison.OrdinalIgnoreCase))
            {
                if (model.AuthenticationFallbackEndpoint == null) return false;
                model.AuthenticationFallbackEndpoint.Port = (int)value;
                return adapter.SaveRemoteConnectorConfig(model);
            }

            if (string.Equals(subsection, _authentication, StringComparison.OrdinalIgnoreCase)
                && string.Equals(name, _fallbackendPoint, StringComparison.OrdinalIgnoreCase))
            {
                if (model.AuthenticationFallbackEndpoint == null)
                {
                    model.AuthenticationFallbackEndpoint = new EndPoint { Host = value.ToString(), Port = 9101 };
                }
                else
                {
                    model.AuthenticationFallbackEndpoint.Host = value.ToString();
                }
                return adapter.SaveRemoteConnectorConfig(model);
            }
            // For an unknown key in a redirected subsection, nothing is saved and false is
            // returned.
            return false;
        }
        #endregion
    }
}
