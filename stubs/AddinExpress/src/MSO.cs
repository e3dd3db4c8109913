// Stands in for the commercial Office add-in framework's core (AddinExpress.MSO): the add-in module, ribbon and
// command bar components, the e-mail client's application events and the option page base, with the members
// the add-in and its designer code use. The module is loaded into a host by ConnectToHost (what the framework's
// loader does inside the e-mail client); the event components raise their events through their Raise methods.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXRibbonBeforeLoad_EventHandler(object sender, ADXRibbonBeforeLoadEventArgs e);
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXOlExplorer_EventHandler(object sender, object explorer);
    public delegate void ADXOlInspector_EventHandler(object sender, object inspector, string folderName);
    public delegate void ADXOlItemSend_EventHandler(object sender, ADXOlItemSendEventArgs e);
    public delegate void ADXOlOptionPages_EventHandler(object sender, object pages);
    public delegate void ADXDirty_EventHandler(object sender, ADXDirtyEventArgs e);

    [Flags]
    public enum ADXOfficeHostApp { ohaNone = 0, ohaExcel = 1, ohaWord = 2, ohaOutlook = 4, ohaPowerPoint = 8 }

    [Flags]
    public enum ADXRibbons
    {
        msrNone = 0,
        msrOutlookExplorer = 1,
        msrOutlookMailRead = 2,
        msrOutlookMailCompose = 4,
        msrOutlookMeetingRequestRead = 8,
        msrOutlookResponseRead = 16,
        msrOutlookAppointment = 32,
        msrOutlookContact = 64,
        msrOutlookTask = 128,
        msrOutlookJournal = 256
    }

    public enum ADXRibbonXControlSize { RibbonXControlSizeRegular = 0, RibbonXControlSizeLarge = 1 }

    public enum ADXMsoButtonStyle { msoButtonAutomatic = 0, msoButtonIcon = 1, msoButtonCaption = 2, msoButtonIconAndCaption = 3 }

    [Flags]
    public enum ADXOlExplorerItemTypes { oliNoExplorer = 0, oliMail = 1, oliAppointment = 2, oliContact = 4, oliTask = 8, oliJournal = 16, oliNote = 32, oliPost = 64 }

    [Flags]
    public enum ADXOlInspectorItemTypes { oliNoInspector = 0, oliMail = 1, oliAppointment = 2, oliContact = 4, oliTask = 8, oliJournal = 16, oliNote = 32, oliPost = 64 }

    public enum ADXOLItemTypeAction { oliActionNone = 0, oliActionShow = 1, oliActionEnable = 2 }

    /// <summary>The ribbon control passed to a ribbon callback.</summary>
    public interface IRibbonControl
    {
        string Id { get; }
        string Tag { get; }
        object Context { get; }
    }

    public class ADXRibbonBeforeLoadEventArgs : EventArgs
    {
        public ADXRibbonBeforeLoadEventArgs(string ribbonId, string xml) { RibbonID = ribbonId; Xml = xml; }
        public string RibbonID { get; }
        public string Xml { get; set; }
    }

    public class ADXOlItemSendEventArgs : EventArgs
    {
        public ADXOlItemSendEventArgs(object item) { Item = item; }
        public object Item { get; }
        public bool Cancel { get; set; }
    }

    public class ADXDirtyEventArgs : EventArgs
    {
        public bool Dirty { get; set; }
    }

    /// <summary>The add-in module: the add-in's root component, loaded by the framework into the host.</summary>
    public class ADXAddinModule : Component
    {
        public static ADXAddinModule CurrentInstance { get; private set; }

        public ADXAddinModule()
        {
            CurrentInstance = this;
        }

        public object HostApplication { get; private set; }
        public int HostMajorVersion { get; private set; }
        public bool RegisterForAllUsers { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinBeginShutdown;
        public event ADXRibbonBeforeLoad_EventHandler OnRibbonBeforeLoad;

        public virtual IContainer GetContainer() => Container;

        protected virtual void OnHostApplicationInitialized() { }

        /// <summary>
        /// Loads the module into a running host, as the framework's loader does: the host becomes known, then
        /// AddinInitialize and AddinStartupComplete are raised.
        /// </summary>
        public void ConnectToHost(object hostApplication, int hostMajorVersion)
        {
            HostApplication = hostApplication;
            HostMajorVersion = hostMajorVersion;
            CurrentInstance = this;
            OnHostApplicationInitialized();
            AddinInitialize?.Invoke(this, EventArgs.Empty);
            AddinStartupComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Unloads the module: AddinBeginShutdown is raised.</summary>
        public void DisconnectFromHost()
        {
            AddinBeginShutdown?.Invoke(this, EventArgs.Empty);
            HostApplication = null;
        }

        /// <summary>The host asks for the ribbon markup; the handlers may rewrite it.</summary>
        public string LoadRibbon(string ribbonId, string xml)
        {
            // Here the handlers see only the markup the caller passes in, unlike the framework,
            // which builds the ribbon markup from the module's ribbon components before raising
            // OnRibbonBeforeLoad.
            var e = new ADXRibbonBeforeLoadEventArgs(ribbonId, xml);
            OnRibbonBeforeLoad?.Invoke(this, e);
            return e.Xml;
        }

        /// <summary>COM registration of the add-in: the host finds it by its ProgID under the Addins key.</summary>
        public static void ADXRegister(Type t)
        {
            // This stub always registers under the current user and only for the one host in the
            // key path, whatever RegisterForAllUsers and SupportedApps say; the framework
            // registers machine-wide when RegisterForAllUsers is set, and for each supported host.
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(AddinKey(t)))
            {
                key.SetValue("LoadBehavior", 3, Microsoft.Win32.RegistryValueKind.DWord);
                key.SetValue("FriendlyName", t.Name);
            }
        }

        public static void ADXUnregister(Type t)
        {
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(AddinKey(t), false);
        }

        private static string AddinKey(Type t)
        {
            var progId = (System.Runtime.InteropServices.ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(System.Runtime.InteropServices.ProgIdAttribute));
            return "Software\\Microsoft\\Office\\Outlook\\Addins\\" + (progId?.Value ?? t.FullName);
        }
    }

    /// <summary>A list of child controls as the designer code fills it.</summary>
    public class ADXControlCollection : List<Component> { }

    /// <summary>What the ribbon components share.</summary>
    public abstract class ADXRibbonComponent : Component
    {
        protected ADXRibbonComponent() { }
        protected ADXRibbonComponent(IContainer container) { container?.Add(this); }
        public string Caption { get; set; }
        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public ADXControlCollection Controls { get; } = new ADXControlCollection();
    }

    public class ADXRibbonTab : ADXRibbonComponent
    {
        public ADXRibbonTab() { }
        public ADXRibbonTab(IContainer container) : base(container) { }
        public string IdMso { get; set; }
    }

    public class ADXRibbonGroup : ADXRibbonComponent
    {
        public ADXRibbonGroup() { }
        public ADXRibbonGroup(IContainer container) : base(container) { }
        public Color ImageTransparentColor { get; set; }
    }

    public class ADXRibbonContextMenu : ADXRibbonComponent
    {
        public ADXRibbonContextMenu() { }
        public ADXRibbonContextMenu(IContainer container) : base(container) { }
        public List<string> ContextMenuNames { get; } = new List<string>();
    }

    public class ADXRibbonMenuSeparator : ADXRibbonComponent
    {
        public ADXRibbonMenuSeparator() { }
        public ADXRibbonMenuSeparator(IContainer container) : base(container) { }
    }

    public class ADXRibbonButton : ADXRibbonComponent, IRibbonControl
    {
        public ADXRibbonButton() { }
        public ADXRibbonButton(IContainer container) : base(container) { }
        public ImageList ImageList { get; set; }
        public int Image { get; set; } = -1;
        public Color ImageTransparentColor { get; set; }
        public ADXRibbonXControlSize Size { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public bool ToggleButton { get; set; }
        public bool Pressed { get; set; }
        public string Tag { get; set; }
        public object Context { get; set; }
        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>The user clicks the button in the host's ribbon (a toggle button flips Pressed).</summary>
        public void PerformClick(object context = null)
        {
            Context = context;
            if (ToggleButton) Pressed = !Pressed;
            OnClick?.Invoke(this, this, Pressed);
        }
    }

    /// <summary>What the command bar components share.</summary>
    public abstract class ADXCommandBarBase : Component
    {
        protected ADXCommandBarBase() { }
        protected ADXCommandBarBase(IContainer container) { container?.Add(this); }
        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public string Description { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool UseForRibbon { get; set; } = true;
        public ADXOfficeHostApp SupportedApp { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public ADXControlCollection Controls { get; } = new ADXControlCollection();
    }

    public class ADXOlExplorerCommandBar : ADXCommandBarBase
    {
        public ADXOlExplorerCommandBar() { }
        public ADXOlExplorerCommandBar(IContainer container) : base(container) { }
    }

    public class ADXContextMenu : ADXCommandBarBase
    {
        public ADXContextMenu() { }
        public ADXContextMenu(IContainer container) : base(container) { }
    }

    public class ADXCommandBarButton : Component
    {
        public ADXCommandBarButton() { }
        public ADXCommandBarButton(IContainer container) { container?.Add(this); }
        public bool BeginGroup { get; set; }
        public string Caption { get; set; }
        public string ControlTag { get; set; }
        public ImageList ImageList { get; set; }
        public int Image { get; set; } = -1;
        public Color ImageTransparentColor { get; set; }
        public ADXMsoButtonStyle Style { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public ADXOlExplorerItemTypes OlExplorerItemTypes { get; set; }
        public ADXOlInspectorItemTypes OlInspectorItemTypes { get; set; }
        public ADXOLItemTypeAction OlItemTypeAction { get; set; }
        public event ADXClick_EventHandler Click;

        public void PerformClick() => Click?.Invoke(this);
    }

    /// <summary>The e-mail client's application, explorer and inspector events, as the framework sinks them.</summary>
    public class ADXOutlookAppEvents : Component
    {
        public ADXOutlookAppEvents() { }
        public ADXOutlookAppEvents(IContainer container) { container?.Add(this); }

        public event ADXOlExplorer_EventHandler ExplorerActivate;
        public event ADXOlExplorer_EventHandler ExplorerClose;
        public event ADXOlExplorer_EventHandler ExplorerFolderSwitch;
        public event ADXOlExplorer_EventHandler ExplorerSelectionChange;
        public event ADXOlExplorer_EventHandler ExplorerViewSwitch;
        public event ADXOlInspector_EventHandler NewInspector;
        public event ADXOlInspector_EventHandler InspectorActivate;
        public event ADXOlInspector_EventHandler InspectorClose;
        public event ADXOlItemSend_EventHandler ItemSend;
        public event ADXOlOptionPages_EventHandler OptionPagesAdd;
        public event EventHandler Quit;

        public void RaiseExplorerActivate(object explorer) => ExplorerActivate?.Invoke(this, explorer);
        public void RaiseExplorerClose(object explorer) => ExplorerClose?.Invoke(this, explorer);
        public void RaiseExplorerFolderSwitch(object explorer) => ExplorerFolderSwitch?.Invoke(this, explorer);
        public void RaiseExplorerSelectionChange(object explorer) => ExplorerSelectionChange?.Invoke(this, explorer);
        public void RaiseExplorerViewSwitch(object explorer) => ExplorerViewSwitch?.Invoke(this, explorer);
        public void RaiseNewInspector(object inspector, string folderName) => NewInspector?.Invoke(this, inspector, folderName);
        public void RaiseInspectorActivate(object inspector, string folderName) => InspectorActivate?.Invoke(this, inspector, folderName);
        public void RaiseInspectorClose(object inspector, string folderName) => InspectorClose?.Invoke(this, inspector, folderName);
        public bool RaiseItemSend(object item) { var e = new ADXOlItemSendEventArgs(item); ItemSend?.Invoke(this, e); return !e.Cancel; }
        public void RaiseOptionPagesAdd(object pages) => OptionPagesAdd?.Invoke(this, pages);
        public void RaiseQuit() => Quit?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A page of the e-mail client's Options dialog.</summary>
    public class ADXOlPropertyPage : UserControl
    {
        public event ADXDirty_EventHandler Dirty;
        public event EventHandler Apply;

        /// <summary>The user applies the Options dialog (OK or Apply) and the host applies the page: Apply is raised.</summary>
        public void RaiseApply() => Apply?.Invoke(this, EventArgs.Empty);

        /// <summary>The dialog asks whether the page has changes to apply.</summary>
        public bool IsDirty()
        {
            var e = new ADXDirtyEventArgs();
            Dirty?.Invoke(this, e);
            return e.Dirty;
        }
    }
}
