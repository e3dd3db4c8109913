// Stands in for the commercial Office add-in framework's forms layer (AddinExpress.OL): forms embedded in the
// e-mail client's explorer and inspector windows, and the manager that creates one form per window when the
// window opens (OnExplorerOpen / OnInspectorOpen, raising ADXBeforeFormInstanceCreate, which may cancel it).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace AddinExpress.OL
{
    public enum ADXRegionState { Normal = 0, Minimized = 1, Hidden = 2 }
    public enum ADXOlCachingStrategy { oliNone = 0, oliUntilOutlookShutDown = 1 }
    [Flags] public enum ADXOlExplorerItemTypes { oliNone = 0, oliMail = 1, oliAppointment = 2, oliContact = 4, oliTask = 8, oliJournal = 16 }
    [Flags] public enum ADXOlInspectorItemTypes { oliNone = 0, oliMail = 1, oliAppointment = 2, oliContact = 4, oliTask = 8, oliJournal = 16 }
    public enum ADXOlExplorerLayout { oliUnknown = 0, oliAbove = 1, oliBelow = 2, oliRightSubpane = 3, oliBottomSubpane = 4 }
    public enum ADXOlInspectorLayout { oliUnknown = 0, oliTopMost = 1, oliBottomMost = 2, oliRightSubpane = 3 }
    public enum ADXOlSplitterBehavior { oliStandard = 0, oliFixed = 1, oliNone = 2 }

    public class ADXNewInspectorEventArgs : EventArgs
    {
        public ADXNewInspectorEventArgs(object inspector) { InspectorObj = inspector; }
        public object InspectorObj { get; }
    }

    public delegate void ADXNewInspectorEventHandler(object sender, ADXNewInspectorEventArgs args);

    public class BeforeFormInstanceCreateEventArgs : EventArgs
    {
        public BeforeFormInstanceCreateEventArgs(object explorer, object inspector) { ExplorerObj = explorer; InspectorObj = inspector; }
        public object ExplorerObj { get; }
        public object InspectorObj { get; }
        public bool Cancel { get; set; }
    }

    public class FolderSwitchEventArgs : EventArgs
    {
        public FolderSwitchEventArgs(object explorer) { ExplorerObj = explorer; }
        public object ExplorerObj { get; }
        public bool ShowForm { get; set; } = true;
    }

    public class ReadingPaneHideEventArgs : EventArgs { }
    public class ReadingPaneShowEventArgs : EventArgs { }
    public class ReadingPaneMoveEventArgs : EventArgs { }

    /// <summary>A form shown in a region of an explorer or inspector window.</summary>
    public class ADXOlForm : Form
    {
        public ADXAddinModule AddinModule { get; internal set; }
        public object ExplorerObj { get; internal set; }
        public object InspectorObj { get; internal set; }
        public ADXRegionState RegionState { get; set; }
        public event ADXNewInspectorEventHandler ADXNewInspector;

        internal void RaiseNewInspector(object inspector) => ADXNewInspector?.Invoke(this, new ADXNewInspectorEventArgs(inspector));
    }

    /// <summary>Which form class is shown where, and the form instances made so far.</summary>
    public class ADXOlFormsCollectionItem : Component
    {
        private readonly List<KeyValuePair<object, ADXOlForm>> instances = new List<KeyValuePair<object, ADXOlForm>>();

        public ADXOlFormsCollectionItem() { }
        public ADXOlFormsCollectionItem(IContainer container) { container?.Add(this); }

        public ADXOlCachingStrategy Cached { get; set; }
        public ADXOlExplorerItemTypes ExplorerItemTypes { get; set; }
        public ADXOlExplorerLayout ExplorerLayout { get; set; }
        public string FormClassName { get; set; }
        public ADXOlInspectorItemTypes InspectorItemTypes { get; set; }
        public ADXOlInspectorLayout InspectorLayout { get; set; }
        public ADXOlSplitterBehavior Splitter { get; set; }
        internal ADXOlFormsManager Manager { get; set; }

        public int FormInstanceCount => instances.Count;

        public ADXOlForm FormInstances(int index) => instances[index].Value;

        /// <summary>The form made for the window (an explorer or an inspector of the host), null when there is none.</summary>
        public ADXOlForm GetForm(object window)
        {
            if (window == null) return null;
            foreach (KeyValuePair<object, ADXOlForm> instance in instances)
                if (ReferenceEquals(instance.Key, window)) return instance.Value;
            return null;
        }

        /// <summary>
        /// Makes the form for a window that opens, unless ADXBeforeFormInstanceCreate cancels it; an inspector's
        /// form then gets ADXNewInspector. The form is not shown: the add-in shows it.
        /// </summary>
        internal ADXOlForm CreateForm(object window, bool isInspector)
        {
            ADXOlForm existing = GetForm(window);
            if (existing != null) return existing;
            var args = new BeforeFormInstanceCreateEventArgs(isInspector ? null : window, isInspector ? window : null);
            Manager?.RaiseBeforeFormInstanceCreate(args);
            if (args.Cancel) return null;

            Type formType = Manager?.Owner?.GetType().Assembly.GetType(FormClassName) ?? Type.GetType(FormClassName);
            if (formType == null) return null;
            var form = (ADXOlForm)Activator.CreateInstance(formType);
            form.AddinModule = Manager?.Owner;
            form.ExplorerObj = args.ExplorerObj;
            form.InspectorObj = args.InspectorObj;
            instances.Add(new KeyValuePair<object, ADXOlForm>(window, form));
            if (isInspector) form.RaiseNewInspector(window);
            return form;
        }
    }

    public class ADXOlFormsManager : Component
    {
        public delegate void FolderSwitch_EventHandler(object sender, FolderSwitchEventArgs args);
        public delegate void BeforeFormInstanceCreate_EventHandler(object sender, BeforeFormInstanceCreateEventArgs args);
        public delegate void ReadingPaneHide_EventHandler(object sender, ReadingPaneHideEventArgs args);
        public delegate void ReadingPaneShow_EventHandler(object sender, ReadingPaneShowEventArgs args);
        public delegate void ReadingPaneMove_EventHandler(object sender, ReadingPaneMoveEventArgs args);

        public ADXOlFormsManager() { Items = new ItemCollection(this); }
        public ADXOlFormsManager(IContainer container) : this() { container?.Add(this); }

        public ItemCollection Items { get; }
        public ADXAddinModule Owner { get; private set; }

        public event FolderSwitch_EventHandler ADXFolderSwitch;
        public event BeforeFormInstanceCreate_EventHandler ADXBeforeFormInstanceCreate;
        public event ReadingPaneHide_EventHandler ADXReadingPaneHide;
        public event ReadingPaneShow_EventHandler ADXReadingPaneShow;
        public event ReadingPaneMove_EventHandler ADXReadingPaneMove;

        public void SetOwner(ADXAddinModule owner) => Owner = owner;

        internal void RaiseBeforeFormInstanceCreate(BeforeFormInstanceCreateEventArgs args) => ADXBeforeFormInstanceCreate?.Invoke(this, args);

        /// <summary>An explorer window of the host opens: each item makes its form for it.</summary>
        public void OnExplorerOpen(object explorer) { foreach (ADXOlFormsCollectionItem item in Items) item.CreateForm(explorer, false); }

        /// <summary>An inspector window of the host opens: each item makes its form for it.</summary>
        public void OnInspectorOpen(object inspector) { foreach (ADXOlFormsCollectionItem item in Items) item.CreateForm(inspector, true); }

        /// <summary>The explorer switches folders; false when the handlers ask not to show the forms.</summary>
        public bool RaiseFolderSwitch(object explorer) { var e = new FolderSwitchEventArgs(explorer); ADXFolderSwitch?.Invoke(this, e); return e.ShowForm; }
        public void RaiseReadingPaneHide() => ADXReadingPaneHide?.Invoke(this, new ReadingPaneHideEventArgs());
        public void RaiseReadingPaneShow() => ADXReadingPaneShow?.Invoke(this, new ReadingPaneShowEventArgs());
        public void RaiseReadingPaneMove() => ADXReadingPaneMove?.Invoke(this, new ReadingPaneMoveEventArgs());

        public class ItemCollection : List<ADXOlFormsCollectionItem>
        {
            private readonly ADXOlFormsManager manager;
            internal ItemCollection(ADXOlFormsManager manager) { this.manager = manager; }
            public new void Add(ADXOlFormsCollectionItem item) { item.Manager = manager; base.Add(item); }
        }
    }
}
