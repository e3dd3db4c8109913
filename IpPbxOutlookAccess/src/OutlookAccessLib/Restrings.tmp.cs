namespace OutlookAccessLib {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Restrings {

        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Unused by design: every member is static, and the constructor exists only so the class
        /// can be named as a type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Restrings() {
        }

        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The check is not locked, so two threads can each create a manager; the last
                // assignment wins and both instances give the same strings.
                if (ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource's full manifest name; a
                    // mismatch only surfaces later as a MissingManifestResourceException on the
                    // first lookup.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IpPbx.Client.Plugin.Outlook.Core.ContactCache.Restrings", typeof(Restrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Null means lookups fall back to the calling thread's CurrentUICulture, so
                // setting this once fixes the language for every caller in the process.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Assistant.
        /// </summary>
        internal static string IDS_AssistantTelephoneNumber {
            get {
                // Each property name must equal its resource key; GetString returns null for a
                // missing key rather than throwing.
                return ResourceManager.GetString("IDS_AssistantTelephoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Business2.
        /// </summary>
        internal static string IDS_Business2TelephoneNumber {
            get {
                return ResourceManager.GetString("IDS_Business2TelephoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to BusinessFax.
        /// </summary>
        internal static string IDS_BusinessFaxNumber {
            get {
                return ResourceManager.GetString("IDS_BusinessFaxNumber", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to BusinessTelephone.
        /// </summary>
        internal static string IDS_BusinessTelephoneNumber {
            get {
                return ResourceManager.GetString("IDS_BusinessTelephoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Callback.
        /// </summary>
        internal static string IDS_CallbackTelephoneNumber {
            get {
                return ResourceManager.GetString("IDS_CallbackTelephoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to CarTelephone.
        /// </summary>
        internal static string IDS_CarTelephoneNumber {
            get {
                return ResourceManager.GetString("IDS_CarTelephoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to CompanyMainTelephone.
        /// </summary>
        internal static string IDS_CompanyMainTelephoneNumber {
            get {
                return ResourceManager.GetString("IDS_CompanyMainTelephoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to E-Mail.
        /// </summary>
        internal static string IDS_Email1Address {
            get {
                return ResourceManager.GetString("IDS_Email1Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to E-Mail2.
        /// </summary>
        internal static string IDS_Email2Address {
            get {
                return ResourceManager.GetString("IDS_Email2Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to E-Mail3.
        /// </summary>
        internal static string IDS_Email3Address {
            get {
                return ResourceManager.GetString("IDS_Email3Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Home2.
        /// </summary>
        internal static string IDS_Home2TelephoneNumber {
            get {
                return ResourceManager.GetString("IDS_Home2TelephoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to HomeFax.
        /// </summary>
        internal static string IDS_HomeFaxNumber {
            get {
                return ResourceManager.GetString("IDS_HomeFaxNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to HomeTelephone.
        /// </summary>
        internal static string IDS_HomeTelephoneNumber {
            get {
                return ResourceManager.GetString("IDS_HomeTelephoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to ISDN.
        /// </summary>
        internal static string IDS_ISDNNumber {
            get {
                return ResourceManager.GetString("IDS_ISDNNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Incoming call from &apos;{0}&apos;.
        /// </summary>
        internal static string IDS_JournalBody {
            // Contains a {0} placeholder for string.Format; callers must supply exactly one
            // argument.
            get {
                return ResourceManager.GetString("IDS_JournalBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Incoming call.
        /// </summary>
        internal static string IDS_JournalSubject {
            get {
                return ResourceManager.GetString("IDS_JournalSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Outgoing call to &apos;{0}&apos;.
        /// </summary>
        internal static string IDS_JournalSubjectOut {
            // Also a one-argument format string, with {0} being the other party of the call.
            get {
                return ResourceManager.GetString("IDS_JournalSubjectOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to MobileTelephone.
        /// </summary>
        internal static string IDS_MobileTelephoneNumber {
            get {
                return ResourceManager.GetString("IDS_MobileTelephoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to OtherFax.
        /// </summary>
        internal static string IDS_OtherFaxNumber {
            get {
                return ResourceManager.GetString("IDS_OtherFaxNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to OtherTelephone.
        /// </summary>
        internal static string IDS_OtherTelephoneNumber {
            get {
                return ResourceManager.GetString("IDS_OtherTelephoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Pager.
        /// </summary>
        internal static string IDS_PagerNumber {
            get {
                return ResourceManager.GetString("IDS_PagerNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to PrimaryTelephone.
        /// </summary>
        internal static string IDS_PrimaryTelephoneNumber {
            get {
                return ResourceManager.GetString("IDS_PrimaryTelephoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to RadioTelephone.
        /// </summary>
        internal static string IDS_RadioTelephoneNumber {
            get {
                return ResourceManager.GetString("IDS_RadioTelephoneNumber", resourceCulture);
            }
        }
    }
}
