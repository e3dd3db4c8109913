/*
 * Shows an Outlook options page where the user chooses whether name resolution uses the Outlook
 * address book and which contact folders to include. On Load it copies the add-in's global options
 * into a private working copy, shows them in the checkbox, and builds a folder tree from the MAPI
 * namespace whose nodes keep only entry IDs, store IDs and paths. Subfolders load lazily: a node
 * with children gets a placeholder child, and expanding the node fetches the folder again by ID
 * and replaces the placeholder. Clicking a contact folder's state icon toggles it, adds it to or
 * removes it from the working copy's contact folder map, and marks the module dirty. When settings
 * are applied, UpdateSettings moves the checkbox value into the working copy and assigns the copy
 * to the global options.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.MSO;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using Microsoft.Office.Interop.Outlook;
using SWConfigDataSharedLib.Tracing;
using Exception = System.Exception;

namespace IpPbxOutlookAddin
{
    /// <summary>
    ///     Property page for all name resolution settings for Outlook Add-In.
    /// </summary>
    [Guid("22ADE63D-36DC-41D4-8A59-87422AF0141D")]
    [ProgId("VelvodexOutlookAddin.PropertyPageNameResolution")]
    public class PropertyPageNameResolution : ADXOlPropertyPage, IOutlookAddinPropertyPage
    {
        /// <summary>
        /// Shared by every instance; the switch takes its level from configuration under the name
        /// "TraceLevel" and falls back to the given default string.
        /// </summary>
        private static readonly STraceInfo Log =
            new STraceInfo(new TraceSwitch("TraceLevel", "TraceLevel", "2"), typeof(PropertyPageNameResolution));


        /// <summary>
        /// Working copy of the options edited by this page. It is filled from the module's options
        /// on Load and written back only in UpdateSettings, so edits do not reach the global
        /// options before that.
        /// </summary>
        private readonly OutlookAddinOptions locOptions = new OutlookAddinOptions();
        /// <summary>
        /// Entry ID of Outlook's default contacts folder, captured in BuildTree; together with the
        /// store ID below it lets AddTreeItem recognise that folder and show it checked.
        /// </summary>
        private string defaultContactFolderFolderId;
        private string defaultContactFolderStoreId;

        /// <summary>
        /// Container that owns the two image lists, so Dispose can release them.
        /// </summary>
        private IContainer components;
        private GroupBox groupBoxNameResolution;
        private TreeView treeViewContactFolders;
        private Label labelContactFolders;
        private CheckBox checkBoxUseOutlookAB;
        private ImageList imageListCheckedState;
        private ImageList imageListFolders;
        private TableLayoutPanel tableLayoutPanelResolution;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyPageNameResolution"/> class.
        /// </summary>
        public PropertyPageNameResolution()
        {
            InitializeComponent();
            Log.TraceVerbose("PropertyPageNameResolution", "Done");
        }

        /// <summary>
        /// Gets the caption of the property page, which is unique and not translated.
        /// </summary>
        public string PageCaption => "VelvodexIt! Name Resolution";

        #region OutlookAddinPropertyPage Members

        /// <summary>
        /// Gets a value indicating whether the related dialog is rendered at least once.
        /// This flag is needed because event "Apply" is invoked without "Visible" state check.
        /// </summary>
        public bool Rendered { get; set; }

        /// <summary>
        /// Updates the option settings in the registry that have been identified as changed when the user
        /// clicked any of the submit buttons of the MS-window parent form.
        /// </summary>
        public void UpdateSettings()
        {
            Log.TraceVerbose("UpdateSettings", "()");
            // Must run before the assignment so the checkbox state is in the working copy; contact
            // folder choices are already there from the click handler.
            ControlsToOptions();
            // Both null-conditionals mean nothing is saved when the module instance or its options
            // are absent.
            AddinModule.CurrentInstance?.Options?.Assign(locOptions);
        }

        #endregion

        /// <summary>
        /// Builds the Outlook folder tree for contact folder selection.
        /// </summary>
        private void BuildTree()
        {
            Log.TraceVerbose("BuildTree", "()");
            NameSpace locNameSpace = null;
            Folders oFolders = null;
            MAPIFolder contactsFolderDefault = null;

            try
            {
                // Clearing first drops the placeholder node loaded from resources and any tree
                // from an earlier load.
                treeViewContactFolders.Nodes.Clear();
                locNameSpace = AddinModule.CurrentInstance?.OutlookApp?.GetNamespace("MAPI");
                oFolders = locNameSpace?.Folders;

                // The default contacts folder is looked up before walking the tree because
                // AddTreeItem compares every folder against these IDs.
                contactsFolderDefault = locNameSpace?.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

                if (contactsFolderDefault != null)
                {
                    defaultContactFolderFolderId = contactsFolderDefault.EntryID;
                    defaultContactFolderStoreId = contactsFolderDefault.StoreID;
                }

                // Outlook collections are 1-based, so the loop runs from 1 to Count inclusive.
                // Only the namespace's top-level folders are added here; deeper levels come from
                // TreeViewContactFoldersBeforeExpand.
                if (oFolders != null && oFolders.Count > 0)
                    for (var i = 1; i <= oFolders.Count; i++)
                    {
                        var oneFolder = oFolders[i];
                        AddTreeItem(treeViewContactFolders.Nodes, oneFolder, "");
                    }
            }
            catch (Exception ex)
            {
                // A COM failure is logged and swallowed; the tree keeps whatever nodes were added
                // before it.
                Log.TraceException(ex);
            }
            finally
            {
                // COM references are released in reverse order of acquisition, whether or not
                // building succeeded.
                if (contactsFolderDefault != null)
                    MultiTool.ReleaseComObject(contactsFolderDefault);
                if (oFolders != null)
                    MultiTool.ReleaseComObject(oFolders);
                if (locNameSpace != null)
                    MultiTool.ReleaseComObject(locNameSpace);
            }

            // Selecting the first node gives the tree an initial selection; an empty tree is left
            // without one.
            if (treeViewContactFolders.Nodes.Count > 0)
                treeViewContactFolders.SelectedNode = treeViewContactFolders.Nodes[0];
        }

        /// <summary>
        /// Gets the image index of given folder item type.
        /// </summary>
        /// <param name="folderItemType">Outlook Folder Type.</param>
        /// <returns>Image index.</returns>
        private int ImageIndexFromFolderItemType(OlItemType folderItemType)
        {
            // Indices refer to imageListFolders; an item type not listed below keeps the generic
            // image 0.
            var locRet = 0;
            switch (folderItemType)
            {
                case OlItemType.olAppointmentItem:
                    locRet = 4;
                    break;
                case OlItemType.olContactItem:
                    locRet = 2;
                    break;
                case OlItemType.olTaskItem:
                    locRet = 5;
                    break;
                case OlItemType.olJournalItem:
                    locRet = 6;
                    break;
                case OlItemType.olNoteItem:
                    locRet = 3;
                    break;
                case OlItemType.olMailItem:
                case OlItemType.olPostItem:
                    locRet = 1;
                    break;
            }

            Log.TraceVerbose("ImageIndexFromFolderItemType", $"{folderItemType} => Result: {locRet}");
            return locRet;
        }

        /// <summary>
        /// Adds Outlook folder to the tree.
        /// </summary>
        /// <param name="nodesToAddTo">Nodes to add to tree.</param>
        /// <param name="outlookFolder">Folder to add.</param>
        /// <param name="parentPathFromRoot">Parent Folder Path from tree root.</param>
        private void AddTreeItem(TreeNodeCollection nodesToAddTo, MAPIFolder outlookFolder, string parentPathFromRoot)
        {
            // Null inputs are logged and skipped, so one bad folder does not stop its siblings
            // from being added.
            if (outlookFolder == null || nodesToAddTo == null)
            {
                Log.TraceError("AddTreeItem", "outlookFolder and/or nodesToAddTo are null");
                return;
            }

            Folders subFolders = null;

            try
            {
                subFolders = outlookFolder.Folders;
                var locIsContactItem = outlookFolder.DefaultItemType == OlItemType.olContactItem;

                // Folders that are not contact folders and have no subfolders are left out. For
                // example, a calendar with no subfolders is omitted, while a mail folder with
                // subfolders stays so its children can be reached.
                if (!locIsContactItem && ((subFolders != null) ? subFolders.Count : 0) == 0)
                    return;

                var locFolderEntryId = outlookFolder.EntryID;
                var locFolderStoreId = outlookFolder.StoreID;

                // Both IDs must be non-blank and match; when BuildTree found no default contacts
                // folder, this is false for every folder.
                var locIsDefaultContactFolder =
                    !string.IsNullOrWhiteSpace(defaultContactFolderStoreId) &&
                    locFolderStoreId == defaultContactFolderStoreId &&
                    !string.IsNullOrWhiteSpace(defaultContactFolderFolderId) &&
                    locFolderEntryId == defaultContactFolderFolderId;

                var locFolderNameAdjusted =
                    OutlookAddinOptions.AdjustContactFolderName(outlookFolder.Name, locIsDefaultContactFolder);

                // The path joins adjusted names with underscores from the root. For example, a
                // root adjusted to "Mailbox" with a child adjusted to "Work" gives "Mailbox_Work".
                // The path is the key in the options' contact folder map.
                var locFolderPathFromRoot =
                    string.IsNullOrWhiteSpace(parentPathFromRoot)
                        ? locFolderNameAdjusted
                        : parentPathFromRoot + "_" + locFolderNameAdjusted;

                var locMsgAssigning = $"Assigning Checked status for folder Path=<{locFolderPathFromRoot}>, "
                                      + $"StoreId=<{locFolderStoreId}>, FolderId=<{locFolderEntryId}>";

                Log.TraceVerbose("AddTreeItem", locMsgAssigning);

                // A folder counts as checked only when the options lookup reports SetValue for its
                // path and IDs; any other result leaves it unchecked.
                var locIsChecked =
                    locOptions?.IsOutlookFolderEnabled(locFolderPathFromRoot,
                        locFolderStoreId, locFolderEntryId) == OptionSearchResult.SetValue;

                // The wrapper stores IDs and the path rather than the COM folder, so the node
                // holds no COM reference and the folder can be fetched again on expansion.
                var locOneFolder = new OutlookFolderWrapper(locFolderEntryId, locFolderStoreId,
                    outlookFolder.DefaultItemType, locFolderPathFromRoot);

                // State images are 0 unchecked, 1 checked and 2 unselectable. Non-contact folders
                // stay unselectable, and a contact folder matching the default IDs appears checked
                // even if the options do not list it.
                var locStateImageIndex = 2; // unselectable
                if (locIsContactItem)
                    locStateImageIndex = locIsChecked || locIsDefaultContactFolder ? 1 /* checked */
                        : 0; // unchecked

                var locImageIndex = ImageIndexFromFolderItemType(outlookFolder.DefaultItemType);

                // The node shows the folder's own name, while the stored path uses the adjusted
                // name.
                var locNode = new TreeNode(outlookFolder.Name)
                {
                    Tag = locOneFolder,
                    ImageIndex = locImageIndex,
                    StateImageIndex = locStateImageIndex,
                    SelectedImageIndex = locImageIndex
                };

                // An empty placeholder child makes the expand arrow appear;
                // TreeViewContactFoldersBeforeExpand replaces it with the real subfolders.
                if (subFolders != null && subFolders.Count > 0)
                    locNode.Nodes.Add("");
                nodesToAddTo.Add(locNode);
            }
            catch (Exception ex)
            {
                Log.TraceException(ex);
            }
            finally
            {
                // Only the subfolder collection is released here; the caller owns outlookFolder.
                if (subFolders != null)
                    MultiTool.ReleaseComObject(subFolders);
            }
        }

        /// <summary>
        /// Handles the BeforeExpand event of the TreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TreeViewCancelEventArgs"/> instance containing the event data.</param>
        private void TreeViewContactFoldersBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Only nodes created by AddTreeItem carry a wrapper; for any other node the expansion
            // is left as it is.
            if (!(e?.Node?.Tag is OutlookFolderWrapper owrapper))
            {
                Log.TraceError("TreeViewContactFoldersBeforeExpand",
                    "e or e.Node is null - or e.Node.Tag is not OutlookFolderWrapper");
                return;
            }

            NameSpace locNameSpace = null;
            MAPIFolder locFolder = null;
            Folders oFolders = null;

            try
            {
                locNameSpace = AddinModule.CurrentInstance?.OutlookApp?.GetNamespace("MAPI");
                // The folder is looked up again from the stored IDs because the node keeps no live
                // COM object.
                locFolder = locNameSpace?.GetFolderFromID(owrapper.EntryIdFolder, owrapper.EntryIdStore);
                oFolders = locFolder?.Folders; // - get subFolders

                // If the folder cannot be found, the placeholder stays and the next expansion
                // tries again.
                if (oFolders == null)
                    return;

                try
                {
                    // Clearing removes the placeholder and any children from an earlier expansion,
                    // so each expansion rebuilds the level from Outlook and from the current
                    // working copy.
                    e.Node.Nodes.Clear();

                    if (oFolders.Count <= 0)
                        return;

                    // Each child is released right after AddTreeItem, which itself releases only
                    // the child's subfolder collection.
                    for (var i = 1; i <= oFolders.Count; i++)
                    {
                        MAPIFolder oneFolder = null;

                        try
                        {
                            oneFolder = oFolders[i];
                            AddTreeItem(e.Node.Nodes, oneFolder, owrapper.PathFromRoot);
                        }
                        finally
                        {
                            if (oneFolder != null)
                                MultiTool.ReleaseComObject(oneFolder);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors while filling are logged here so the outer finally still releases the
                    // parent objects.
                    Log.TraceException(ex);
                }
            }
            catch (Exception ex)
            {
                Log.TraceException(ex);
            }
            finally
            {
                // Released in reverse order of acquisition.
                if (oFolders != null)
                    MultiTool.ReleaseComObject(oFolders);
                if (locFolder != null)
                    MultiTool.ReleaseComObject(locFolder);
                if (locNameSpace != null)
                    MultiTool.ReleaseComObject(locNameSpace);
            }
        }

        /// <summary>
        /// Handles the Dirty event of the PropertyPageNameResolution control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ADXDirtyEventArgs"/> instance containing the event data.</param>
        private void PropertyPageNameResolution_Dirty(object sender, ADXDirtyEventArgs e)
        {
            Log.TraceVerbose("PropertyPageNameResolution_Dirty", "()");
            // The page reports the module's shared dirty flag, and reports clean when no module
            // instance exists.
            e.Dirty = AddinModule.CurrentInstance?.IsDirty ?? false;
            Log.TraceVerbose("PropertyPageNameResolution_Dirty", $"e.Dirty: {e.Dirty}");
        }

        /// <summary>
        /// Handles the CheckedChanged event of the CheckBoxUseOutlookAb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CheckBoxUseOutlookAbCheckedChanged(object sender, EventArgs e)
        {
            Log.TraceVerbose("CheckBoxUseOutlookAbCheckedChanged", "()");
            // Only flags the change; the checkbox value is read into the options in
            // ControlsToOptions when settings are applied.
            AddinModule.CurrentInstance?.SetDirty();
            Log.TraceVerbose("CheckBoxUseOutlookAbCheckedChanged", "Done");
        }

        /// <summary>
        /// Modifies the LocOptions member so that it contains settings as configured in the UI.
        /// </summary>
        private void ControlsToOptions()
        {
            if (locOptions == null)
            {
                Log.TraceError("ControlsToOptions", "locOptions is null");
                return;
            }

            // Only the checkbox is copied here; the click handler writes contact folder selections
            // directly into locOptions.
            locOptions.UseGlobalAddressBook = checkBoxUseOutlookAB.Checked;
        }

        /// <summary>
        /// Modifies the UI so that it contains configuration settings as recorded in the LocOptions member.
        /// </summary>
        private void OptionsToControls()
        {
            if (locOptions == null)
            {
                Log.TraceError("OptionsToControls", "locOptions is null");
                return;
            }

            checkBoxUseOutlookAB.Checked = locOptions.UseGlobalAddressBook;
        }

        /// <summary>
        /// Handles the Load event of the PropertyPageNameResolution control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void PropertyPageNameResolution_Load(object sender, EventArgs e)
        {
            Log.TraceVerbose("NameResolutionForm_LoadEvent", "()");
            // The options are copied before the controls and the tree read them; BuildTree depends
            // on this to decide which folders appear checked.
            locOptions.Assign(AddinModule.CurrentInstance?.Options, false);
            OptionsToControls();
            BuildTree();
            Log.TraceVerbose("NameResolutionForm_LoadEvent", "Done");
        }

        /// <summary>
        /// Handles the NodeMouseClick event of the TreeViewContactFolders control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The [TreeNodeMouseClickEventArgs]
        /// (http://msdn.microsoft.com/de-de/library/system.windows.forms.treenodemouseclickeventargs.aspx) instance
        /// containing the event data.</param>
        private void TreeViewContactFoldersNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Log.TraceVerbose("TreeViewContactFoldersNodeMouseClick", "()");

            if (e?.Node == null)
            {
                Log.TraceError("TreeViewContactFoldersNodeMouseClick", "e.Node is null");
                return;
            }

            // Only clicks on the state icon toggle the selection; clicking the label or the folder
            // icon just selects the node.
            if (e.Node.TreeView.HitTest(e.Location).Location != TreeViewHitTestLocations.StateImage)
            {
                Log.TraceVerbose("TreeViewContactFoldersNodeMouseClick",
                    "hitTest.Location != TreeViewHitTestLocations.StateImage");
                return;
            }

            // Index 2 marks unselectable non-contact folders, which cannot be toggled.
            if (e.Node.StateImageIndex >= 2)
            {
                Log.TraceVerbose("TreeViewContactFoldersNodeMouseClick", "e.Node.StateImageIndex => 2");
                return;
            }

            // Subtracting from 1 swaps 0 and 1; for example, unchecked 0 becomes checked 1.
            e.Node.StateImageIndex = 1 - e.Node.StateImageIndex; // toggle state

            if (!(e.Node.Tag is OutlookFolderWrapper wrapper))
            {
                Log.TraceWarning("TreeViewContactFoldersNodeMouseClick",
                    $"Clicked tree node without a wrapper: <{e.Node.Name}>");
                return;
            }

            // A checked node adds its path with folder ID, store ID and display text to the map,
            // creating the map if needed. Unchecking removes the path, and a null map leaves
            // nothing to remove.
            if (e.Node.StateImageIndex != 0)
            {
                Log.TraceVerbose("TreeViewContactFoldersNodeMouseClick",
                    $"Adding new selected ContactFolder[{wrapper.PathFromRoot}] = <{e.Node.Text}>");
                locOptions.EnsureContactFolders().Add(wrapper.PathFromRoot,
                    new OutlookFolderIdPack(wrapper.EntryIdFolder, wrapper.EntryIdStore, e.Node.Text));
            }
            else
            {
                Log.TraceVerbose("TreeViewContactFoldersNodeMouseClick",
                    $"Unselecting ContactFolder[{wrapper.PathFromRoot}]");
                locOptions.ContactFolders?.Remove(wrapper.PathFromRoot);
            }

            AddinModule.CurrentInstance?.SetDirty();
            Log.TraceVerbose("TreeViewContactFoldersNodeMouseClick", "Done");
        }

        /// <summary>
        /// Called when the visible property of the control has changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The [EventArgs](http://msdn.microsoft.com/de-de/library/System.EventArgs.aspx) instance
        /// containing the event data.</param>
        private void PropertyPageNameResolution_VisibleChanged(object sender, EventArgs e)
        {
            Log.TraceVerbose("PropertyPageNameResolution_VisibleChanged", $"Visible: {Visible}");
            // Rendered is only ever set to true here, so once the page has been shown it stays
            // marked as rendered.
            if (Visible)
                Rendered = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing components releases the image lists; the child controls are disposed by
            // the base class.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls of the property page.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(PropertyPageNameResolution));
            groupBoxNameResolution = new GroupBox();
            tableLayoutPanelResolution = new TableLayoutPanel();
            treeViewContactFolders = new TreeView();
            imageListFolders = new ImageList(components);
            imageListCheckedState = new ImageList(components);
            labelContactFolders = new Label();
            checkBoxUseOutlookAB = new CheckBox();
            groupBoxNameResolution.SuspendLayout();
            tableLayoutPanelResolution.SuspendLayout();
            SuspendLayout();

            // groupBoxNameResolution
            resources.ApplyResources(groupBoxNameResolution, "groupBoxNameResolution");
            groupBoxNameResolution.Controls.Add(tableLayoutPanelResolution);
            groupBoxNameResolution.Name = "groupBoxNameResolution";
            groupBoxNameResolution.TabStop = false;

            // tableLayoutPanelResolution
            resources.ApplyResources(tableLayoutPanelResolution, "tableLayoutPanelResolution");
            tableLayoutPanelResolution.Controls.Add(treeViewContactFolders, 0, 2);
            tableLayoutPanelResolution.Controls.Add(labelContactFolders, 0, 1);
            tableLayoutPanelResolution.Controls.Add(checkBoxUseOutlookAB, 0, 0);
            tableLayoutPanelResolution.Name = "tableLayoutPanelResolution";

            // treeViewContactFolders
            resources.ApplyResources(treeViewContactFolders, "treeViewContactFolders");
            treeViewContactFolders.ImageList = imageListFolders;
            treeViewContactFolders.Name = "treeViewContactFolders";
            treeViewContactFolders.Nodes.AddRange(new[]
            {
                (TreeNode)resources.GetObject("treeViewContactFolders.Nodes")
            });
            treeViewContactFolders.StateImageList = imageListCheckedState;
            treeViewContactFolders.BeforeExpand += TreeViewContactFoldersBeforeExpand;
            treeViewContactFolders.NodeMouseClick += TreeViewContactFoldersNodeMouseClick;

            // imageListFolders
            imageListFolders.ImageStream = (ImageListStreamer)resources.GetObject("imageListFolders.ImageStream");
            imageListFolders.TransparentColor = Color.Transparent;
            imageListFolders.Images.SetKeyName(0, "folder0.ico");
            imageListFolders.Images.SetKeyName(1, "folder1.ico");
            imageListFolders.Images.SetKeyName(2, "folder2.ico");
            imageListFolders.Images.SetKeyName(3, "folder3.ico");
            imageListFolders.Images.SetKeyName(4, "folder4.ico");
            imageListFolders.Images.SetKeyName(5, "folder5.ico");
            imageListFolders.Images.SetKeyName(6, "folder6.ico");

            // imageListCheckedState
            imageListCheckedState.ImageStream =
                (ImageListStreamer)resources.GetObject("imageListCheckedState.ImageStream");
            imageListCheckedState.TransparentColor = Color.Transparent;
            imageListCheckedState.Images.SetKeyName(0, "check1.png");
            imageListCheckedState.Images.SetKeyName(1, "check2.png");
            imageListCheckedState.Images.SetKeyName(2, "check3.png");

            // labelContactFolders
            resources.ApplyResources(labelContactFolders, "labelContactFolders");
            labelContactFolders.Name = "labelContactFolders";

            // checkBoxUseOutlookAB
            resources.ApplyResources(checkBoxUseOutlookAB, "checkBoxUseOutlookAB");
            checkBoxUseOutlookAB.Name = "checkBoxUseOutlookAB";
            checkBoxUseOutlookAB.UseVisualStyleBackColor = true;
            checkBoxUseOutlookAB.CheckedChanged += CheckBoxUseOutlookAbCheckedChanged;

            // PropertyPageNameResolution
            resources.ApplyResources(this, "$this");
            Controls.Add(groupBoxNameResolution);
            Name = "PropertyPageNameResolution";
            Dirty += new ADXDirty_EventHandler(PropertyPageNameResolution_Dirty);
            Load += PropertyPageNameResolution_Load;
            VisibleChanged += PropertyPageNameResolution_VisibleChanged;
            groupBoxNameResolution.ResumeLayout(false);
            groupBoxNameResolution.PerformLayout();
            tableLayoutPanelResolution.ResumeLayout(false);
            tableLayoutPanelResolution.PerformLayout();
            ResumeLayout(false);
        }
    }
}
