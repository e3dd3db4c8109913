// The strongly typed resource class of DirectoryHelper (its designer file was not in the code), read from Resources.resx.
namespace DirectoryHelper.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DirectoryHelper.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string FaxConfigAddress {
            get {
                return ResourceManager.GetString("FaxConfigAddress", resourceCulture);
            }
        }

        internal static string FaxConfigCompany {
            get {
                return ResourceManager.GetString("FaxConfigCompany", resourceCulture);
            }
        }

        internal static string FaxConfigDepartment {
            get {
                return ResourceManager.GetString("FaxConfigDepartment", resourceCulture);
            }
        }

        internal static string FaxConfigEmail {
            get {
                return ResourceManager.GetString("FaxConfigEmail", resourceCulture);
            }
        }
    }
}
