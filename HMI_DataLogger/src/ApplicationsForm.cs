/*
 * Manages application files named App*.app in two folders: a local PC folder under the app-data
 * path and a temporary folder that holds the tool's copies. A background worker clears the
 * temporary folder, checks that the tool has a Presets.4fn file and asks the wrapper to download
 * the tool's .app files there. Both folders are listed in list boxes, and the selected file is
 * shown in an editable tree whose edits are saved back to disk. Updating the tool deletes every
 * .app on it, uploads the temporary folder's files and downloads them again. Each wrapper step
 * clears _retrievalComplete, starts the operation and calls WaitResult, which polls flags set by
 * the wrapper's completion event; _changed and _needsUpload track unsaved edits and pending
 * uploads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SolroVia;
using LorbeTix;
using System.IO;
using System.Collections.Specialized;
using TreeEx;
using HMI_DataLogger.Properties;
using System.Diagnostics;

namespace HMI_DataLogger
{
	internal partial class ApplicationsForm : OptionWindow
	{
        /// <summary>
        /// A private wrapper built from the given streams, with the passed wrapper's comms copied
        /// in; its Status and Progress are shown by StatusTimer.
        /// </summary>
        private JALREVELThreadedWrapper _jalrevelDataRetriever;
        /// <summary>
        /// The ApplicationFile now shown in the tree; ReloadApps nulls it until a list selection
        /// sets it again, and its FilePath tells tool copies from local ones.
        /// </summary>
        private ApplicationFile _selectedApp;
        private string _localDir;
        /// <summary>
        /// Folder holding the tool's copies; its contents are what an update uploads, and
        /// IsAppLocal compares paths against this exact string.
        /// </summary>
        private string _tempDir;
        /// <summary>
        /// True while the tree holds edits not yet saved; set by label edits and by adding,
        /// deleting or moving presets, cleared by saving, Undo, a "No" answer or ReloadApps.
        /// </summary>
        private bool _changed;
        /// <summary>
        /// True while the temporary folder differs from the tool; set by any write or delete there,
        /// cleared only by a successful download or upload, and checked on closing.
        /// </summary>
        private bool _needsUpload;

        /// <summary>
        /// Set by the completion event; each operation resets it before starting so WaitResult
        /// waits for that operation's event and not an earlier one.
        /// </summary>
        private bool _retrievalComplete;
        /// <summary>
        /// Success of the last step; also forced false by WaitResult on timeout and by the
        /// capability check, and read by both RunWorkerCompleted handlers.
        /// </summary>
        private bool _retrievalResult;
        private string _lastErr;
        /// <summary>
        /// The downloader runs cleanup, capability check and download; the updater runs check,
        /// delete, upload and download; both end in handlers that touch controls.
        /// </summary>
        BackgroundWorker _bgDownloader;
        BackgroundWorker _bgUpdater;
        /// <summary>
        /// PC folder for export and import, kept in step with tbPCPath.
        /// </summary>
        public string DestinationFolder;//Declare DestinationFolder

        public ApplicationsForm(JALREVELThreadedWrapper jalrevelWrapper, TelreTecStreamCollection commsStreams, string destinationDirectory)
            : base("Application Presets")
        {
            // Must run first: the code below moves designer-made buttons and fills tbPCPath.
            InitializeComponent();

            // Both working folders are created on demand so GetFiles and SaveToDisk calls later
            // find them.
            _localDir = Path.Combine(Settings.Default.AppDataPath, "Apps");
            if (!Directory.Exists(_localDir))
                Directory.CreateDirectory(_localDir);
            _tempDir = Path.Combine(Settings.Default.TempPath, "Apps");
            if (!Directory.Exists(_tempDir))
                Directory.CreateDirectory(_tempDir);

           // This form's own wrapper instance, so its single CompletedEvent subscription reports
           // only this form's operations.
           _jalrevelDataRetriever = new JALREVELThreadedWrapper(commsStreams);
           _jalrevelDataRetriever.CopyComms(jalrevelWrapper);
           _jalrevelDataRetriever.CompletedEvent += new EventHandler<ThreadCompletedEventArgs>(JalreVelDataRetriever_CompletedEvent);
           _retrievalComplete = false;
           _retrievalResult = false;
           _bgDownloader = new BackgroundWorker();
           _bgDownloader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bgDownloader_RunWorkerCompleted);
           _bgDownloader.DoWork += new DoWorkEventHandler(_bgDownloader_DoWork);
           _bgUpdater = new BackgroundWorker();
           _bgUpdater.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bgUpdater_RunWorkerCompleted);
           _bgUpdater.DoWork += new DoWorkEventHandler(_bgUpdater_DoWork);

           MyOKButton.DialogResult = DialogResult.OK;
           MyOKButton.Visible = false;
           // Placed from the form's current Width and Height; the Cancel button ends up 81 pixels
           // (179 − 98) to the right of OK on the same row.
           MyOKButton.Location = new Point(Width - 179, Height - 95);
           MyOKButton.Visible = true;

           MyCancelButton.Text = "OK & Exit";
           MyCancelButton.Location = new Point(Width - 98, Height - 95);
           MyCancelButton.Text = "Cancel";

            // Directory.Exists returns false for a null or empty path too, so any unusable
            // argument falls back to the desktop.
            if (!Directory.Exists(destinationDirectory))
            {
                DestinationFolder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                tbPCPath.Text = DestinationFolder;
            }
            else
            {
                DestinationFolder = destinationDirectory;
                tbPCPath.Text = DestinationFolder;
            }
        }

        /// <summary>
        /// Runs on the UI thread after the download work ends; on failure the list gets a plain
        /// string item, which the selection handler ignores because it is not an ApplicationFile.
        /// </summary>
        void _bgDownloader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadedAppsLB.Cursor = Cursors.Default;
            if (_retrievalResult)
                PopulateRemoteApps();
            else
            {
                MsgBox.Show("Error Downloading Apps\r\n" + _jalrevelDataRetriever.Status);
                LoadedAppsLB.BeginUpdate();
                LoadedAppsLB.Items.Clear();
                LoadedAppsLB.Items.Add("Error loading applications");
                LoadedAppsLB.EndUpdate();
            }
        }

        /// <summary>
        /// May be raised off the UI thread; it only records the outcome that WaitResult and the
        /// step methods read.
        /// </summary>
        void JalreVelDataRetriever_CompletedEvent(object sender, ThreadCompletedEventArgs e)
        {
            _retrievalComplete = true;
            _retrievalResult = e.Success;
            _lastErr = e.LastError;
        }

        /// <summary>
        /// The "name: " prefix cut off a node's text in BeforeLabelEdit and put back after the
        /// edit.
        /// </summary>
        private string _treeViewCulledText;
        /// <summary>
        /// The tree whose edit BeforeLabelEdit prepared; null when the node had no prefix, which
        /// makes the later edit events cancel.
        /// </summary>
        private Object _labelEditTreeView;
        /// <summary>
        /// Rebuilds the node text as prefix plus edited value; for ImageIndex 0 or 1 the value is
        /// put back in single quotes, e.g. prefix "X: " and value abc give "X: 'abc'".
        /// </summary>
        void treeLE1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (sender == _labelEditTreeView)
            {
                TreeNode editedNode = AppTreeView.SelectedNode;
                //A null label (Escape or unchanged text) keeps the value that the edit started with
                string label = e.Label ?? editedNode.Text;
                if (editedNode.ImageIndex == 0 || editedNode.ImageIndex == 1)
                {
                    editedNode.Text = _treeViewCulledText + '\'' + label + '\'';
                }
                else if (editedNode.ImageIndex == 3)
                {
                    // Preset nodes are already refused in BeforeLabelEdit; this keeps them
                    // unchanged here too.
                    e.CancelEdit = true;
                }
                else
                {
                    editedNode.Text = _treeViewCulledText + label;
                }
                // Only a real new label counts as an edit; Escape leaves _changed alone.
                if (e.Label != null)
                    _changed = true;
            }
            else
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Exposes only the value part for editing: for "X: 12" the colon is at 4, pos becomes 6,
        /// the prefix "X: " is kept aside and "12" is edited. The +2 skips the colon and the one
        /// character after it. A colon at position 0 or none at all marks the edit as not prepared.
        /// It reads SelectedNode, not e.Node.
        /// </summary>
        void treeLE1_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TreeNode editedNode = AppTreeView.SelectedNode;
            if (editedNode.ImageIndex == 3)
            {
                e.CancelEdit = true;
                return;
            }
            int pos = editedNode.Text.IndexOf(':');
            if (pos > 0)
            {
                pos += 2;
                _labelEditTreeView = sender;
                _treeViewCulledText = editedNode.Text.Substring(0, pos);
                editedNode.Text = editedNode.Text.Substring(pos);
                if (editedNode.ImageIndex == 0 || editedNode.ImageIndex == 1)
                {
                    // Quotes are stripped so the user edits the bare text; AfterLabelEdit adds
                    // them back.
                    editedNode.Text = editedNode.Text.Trim('\'');
                }
            }
            else
            {
                _labelEditTreeView = null;
                _treeViewCulledText = "";
            }
        }

        /// <summary>
        /// Checks the value against the node kind: ImageIndex 0 is limited to MAX_DESCRIPTION_LEN
        /// characters and is cut down on failure, while 1 and 2 must parse as ushort, 0 to 65535,
        /// so "70000" or "-1" is refused.
        /// </summary>
        void treeLE1_ValidateLabelEdit(object sender, ValidateLabelEditEventArgs e)
        {
            if (sender == _labelEditTreeView)
            {
                TreeNode editedNode = AppTreeView.SelectedNode;
                switch (editedNode.ImageIndex)
                {
                    case 0:
                        if (e.Label.Length > ApplicationFile.MAX_DESCRIPTION_LEN)
                        {
                            MsgBox.Show("Description must be at most " + ApplicationFile.MAX_DESCRIPTION_LEN +
                                " characters long");
                            e.Label = e.Label.Substring(0, ApplicationFile.MAX_DESCRIPTION_LEN);
                            e.Cancel = true;
                        }
                        break;
                    case 1:
                    case 2:
                        ushort num;
                        if (!ushort.TryParse(e.Label, out num))
                        {
                            MsgBox.Show(e.Label + " is not a valid number");
                            e.Cancel = true;
                        }
                        break;
                }
                // On rejection the prefix is put back in front of the label.
                if (e.Cancel)
                    e.Label = _treeViewCulledText + e.Label;
            }
            else
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// A null app leaves the tree empty; Begin/EndUpdate avoid redrawing per node.
        /// </summary>
        private void PopulateTreeView(ApplicationFile app)
        {
            AppTreeView.BeginUpdate();
            AppTreeView.Nodes.Clear();
            if (app != null)
                AppTreeView.Nodes.AddRange(app.ToTreeNodes());
            AppTreeView.EndUpdate();
        }

        /// <summary>
        /// Re-reads both folders from disk and restores the old list positions, clamping to the new
        /// count: index 3 with two items left becomes 1, and -1 stays -1. Because _selectedApp is
        /// nulled and _changed cleared first, the SelectedIndex sets below fire
        /// LB_SelectedIndexChanged, which refills the tree without a save prompt; any unsaved edits
        /// are dropped.
        /// </summary>
        private void ReloadApps()
        {
            int selectedRemote = LoadedAppsLB.SelectedIndex;
            int selectedLocal = SavedAppsLB.SelectedIndex;
            _selectedApp = null;
            _changed = false;
            PopulateLocalApps();
            PopulateRemoteApps();
            if (selectedRemote >= LoadedAppsLB.Items.Count)
                selectedRemote = LoadedAppsLB.Items.Count - 1;
            LoadedAppsLB.SelectedIndex = selectedRemote;
            if (selectedLocal >= SavedAppsLB.Items.Count)
                selectedLocal = SavedAppsLB.Items.Count - 1;
            SavedAppsLB.SelectedIndex = selectedLocal;
        }

        /// <summary>
        /// Rebuilds the file from the tree nodes and writes it into the selected app's folder. If
        /// the name read from the tree differs, the old file is deleted first so the rename does
        /// not leave a copy; a failed delete is ignored. The tree is only filled from _selectedApp,
        /// so a non-empty tree implies a selection.
        /// </summary>
        private void SaveApp()
        {
            if (AppTreeView.Nodes.Count > 0)
            {
                ApplicationFile app = ApplicationFile.FromTreeNodes(AppTreeView.Nodes);
                {
                    app.FilePath = _selectedApp.FilePath;
                    try
                    {
                        if (app.FileName != _selectedApp.FileName &&
                            app.FilePath == _selectedApp.FilePath)//Deleting just renamed file
                            File.Delete(Path.Combine(_selectedApp.FilePath, _selectedApp.FileName));
                    }
                    catch { }
                    app.SaveToDisk();
                    // A save inside the temporary folder means the tool is now out of date.
                    if (!IsAppLocal(_selectedApp))
                        _needsUpload = true;
                    _changed = false;
                    ReloadApps();
                }
            }
            else
            {
                MsgBox.Show("Please select a file in the PC Saved Applications list.", MessageBoxButtons.OK);
            }
        }

        //Updates the treeview whenever a new item is selected
        private void LB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting an item in one list clears the other, so at most one list has a selection;
            // that clearing re-enters this handler with a null item.
            ListBox activeListBox = sender as ListBox;
            if (activeListBox.SelectedItem != _selectedApp)
            {
                if (activeListBox.SelectedItem != null)
                {
                    if (activeListBox == LoadedAppsLB)
                        SavedAppsLB.SelectedIndex = -1;
                    else
                        LoadedAppsLB.SelectedIndex = -1;
                }
                // Yes saves (which reloads the lists), No drops the edits, and Cancel puts back
                // the old selection, which re-enters this handler and stops at the equality check.
                if (_changed)
                {
                    DialogResult result = MsgBox.Show("The selected application has changed. Save it now?", MessageBoxButtons.YesNoCancel);
                    switch (result)
                    {
                        case DialogResult.Yes:
                            SaveApp();
                            break;
                        case DialogResult.No:
                            _changed = false;
                            break;
                        case DialogResult.Cancel:
                            activeListBox.SelectedItem = _selectedApp;
                            break;
                    }
                }
                // Only switches when no edits are left pending and the item is a real file, not a
                // placeholder string such as "No Applications Found".
                if (!_changed && (activeListBox.SelectedItem is ApplicationFile))
                {
                    _selectedApp = activeListBox.SelectedItem as ApplicationFile;
                    PopulateTreeView(_selectedApp);
                }
            }
        }

        /// <summary>
        /// Lists only files matching App*.app; each unreadable file is reported on its own, and an
        /// empty folder gets a placeholder string.
        /// </summary>
        private void PopulateApps(ListBox boxToUpdate, string path)
        {
            string[] files = Directory.GetFiles(path, "App*.app");
            boxToUpdate.BeginUpdate();
            boxToUpdate.Items.Clear();
            foreach (string file in files)
            {
                ApplicationFile app = ApplicationFile.FromFile(file);
                if (app != null)
                    boxToUpdate.Items.Add(app);
                else
                    MsgBox.Show("Error loading application\r\n" + file);
            }
            if (boxToUpdate.Items.Count == 0)
                boxToUpdate.Items.Add("No Applications Found");
            boxToUpdate.EndUpdate();
        }

        private void PopulateLocalApps()
        {
            PopulateApps(SavedAppsLB, _localDir);
        }

        private void PopulateRemoteApps()
        {
            PopulateApps(LoadedAppsLB, _tempDir);
        }

        /// <summary>
        /// Called on a worker thread. It waits with no limit while the wrapper reports IsRunning,
        /// then polls until the completion flag is set or the SimpleTimer made with 5000 expires.
        /// On timeout the step counts as failed with status "Timed out". Callers must reset
        /// _retrievalComplete before starting the operation.
        /// </summary>
        private void WaitResult()
        {
            SimpleTimer timer = new SimpleTimer(5000);
            while (_jalrevelDataRetriever.IsRunning)
                System.Threading.Thread.Sleep(1);
            while (!_retrievalComplete && !timer.Expired)
                System.Threading.Thread.Sleep(1);
            if (!_retrievalComplete)
            {
                _retrievalResult = false;
                _jalrevelDataRetriever.Status = "Timed out";
            }
        }

        private void GUISafe_DownloadApps()
        {
            _retrievalComplete = false;
            _jalrevelDataRetriever.StartDownloadFiles(_tempDir, "*.app");
            WaitResult();
            // A successful download makes the temporary folder match the tool, so nothing is
            // pending upload.
            if (_retrievalResult)
                _needsUpload = false;
        }

        /// <summary>
        /// Runs on the worker thread; old App*.app files are deleted first so apps removed from the
        /// tool do not linger in the list.
        /// </summary>
        private void _bgDownloader_DoWork(object sender, DoWorkEventArgs e)
        {
            //Cleanup old temporary stuff
            string[] files = Directory.GetFiles(_tempDir, "App*.app");
            foreach (string file in files)
                File.Delete(file);
            //Check if Tool supports Applications
            GUISafe_CheckCanDoApps();
            if (_retrievalResult)
            {
                //Actually download
                GUISafe_DownloadApps();
            }
            else _jalrevelDataRetriever.Status = _lastErr;
        }

        /// <summary>
        /// Starts only when comms are set up and the wrapper is idle; if it is busy, nothing
        /// happens and the list is left as it is.
        /// </summary>
        private void DownloadApplications()
        {
            if (_jalrevelDataRetriever.CommsSetUp)
            {
                if (!_jalrevelDataRetriever.IsRunning)
                {
                    LoadedAppsLB.Items.Clear();
                    LoadedAppsLB.Items.Add("Loading...");
                    LoadedAppsLB.Cursor = Cursors.WaitCursor;
                    _bgDownloader.RunWorkerAsync();
                }
            }
            else
            {
                LoadedAppsLB.Items.Clear();
                LoadedAppsLB.Items.Add("Error loading applcations");
                LoadedAppsLB.Items.Add("Comms not set up");
            }
        }

        /// <summary>
        /// The local list is read from disk at once; the tool list fills in when the background
        /// download ends.
        /// </summary>
        private void ApplicationsForm_Load(object sender, EventArgs e)
        {
            PopulateLocalApps();
            DownloadApplications();
        }

        private void SavePreset_Click(object sender, EventArgs e)
        {
            SaveApp();
        }

        /// <summary>
        /// Only top-level preset nodes (ImageIndex 3) are removed; any other selected node is left
        /// alone.
        /// </summary>
        private void DeletePreset()
        {
            if (AppTreeView.SelectedNode != null)
            {
                if (AppTreeView.SelectedNode.ImageIndex == 3)
                {
                    AppTreeView.Nodes.Remove(AppTreeView.SelectedNode);
                    _changed = true;
                }
            }
        }

        private void DelPresetButton_Click(object sender, EventArgs e)
        {
            DeletePreset();
        }

        /// <summary>
        /// Asks to save edits, then warns about pending uploads; either Cancel or No keeps the form
        /// open, and the wrapper is stopped only when closing goes ahead.
        /// </summary>
        private void ApplicationsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult result = CheckChanged("Some applications may have changed\r\nSave before exiting?");
            if (result == DialogResult.Cancel)
                e.Cancel = true;
            if (!e.Cancel && _needsUpload)
            {
                result = MsgBox.Show("Some applications still need to be uploaded to the tool.\r\nAre you sure you wish to exit?", MessageBoxButtons.YesNo);
                switch (result)
                {
                    case DialogResult.Yes:
                        break;
                    case DialogResult.No:
                        e.Cancel = true;
                        break;
                }
            }
            if (!e.Cancel && _jalrevelDataRetriever != null && _jalrevelDataRetriever.IsRunning)
            {
                _jalrevelDataRetriever.Stop();
            }
        }

        /// <summary>
        /// dir is 1 for up and -1 for down, so the target index is the current one minus dir. It
        /// must be between 4 and the last index, which keeps the first four root nodes fixed above
        /// the presets: a preset at 5 can move up to 4, one at 4 cannot move up. The node is
        /// removed and reinserted at the target; after an upward move the selection is put on the
        /// node at i + 1.
        /// </summary>
        private void MovePreset(int dir)
        {
            TreeNode node = AppTreeView.SelectedNode;
            if (node != null)
            {
                if (node.ImageIndex == 3)
                {
                    int i = AppTreeView.Nodes.IndexOf(node);
                    i -= dir;
                    if (i >= 4 && i <= AppTreeView.Nodes.Count - 1)
                    {
                        _changed = true;
                        AppTreeView.Nodes.Remove(AppTreeView.SelectedNode);
                        AppTreeView.Nodes.Insert(i, node);
                        if (dir == 1)
                            AppTreeView.SelectedNode = AppTreeView.Nodes[i + 1];
                    }
                }
            }
        }

        private void AppTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    DeletePreset();
                    break;
                case Keys.Up:
                    MovePreset(1);
                    break;
                case Keys.Down:
                    MovePreset(-1);
                    break;
            }
        }

        /// <summary>
        /// Picks where the new preset goes: after the selected preset, after the preset that owns a
        /// selected child, at 4 for any other selected node, or at the end when nothing is
        /// selected. Nothing happens without a selected app.
        /// </summary>
        private void AddPreset()
        {
            if (_selectedApp != null)
            {
                int index = -1;
                TreeNode node = AppTreeView.SelectedNode;
                if (node != null)
                {
                    if (node.ImageIndex == 3)
                    {
                        index = AppTreeView.Nodes.IndexOf(node) + 1;
                    }
                    else
                    {
                        node = node.Parent;
                        if (node != null && node.ImageIndex == 3)
                            index = AppTreeView.Nodes.IndexOf(node) + 1;
                        else
                            index = 4;
                    }
                }
                Preset newPreset = new Preset();
                if (index == -1)
                {
                    // Passes the root count minus 3, e.g. 3 when the tree has four fixed nodes and
                    // two presets.
                    AppTreeView.Nodes.Add(newPreset.ToTreeNodes(AppTreeView.Nodes.Count - 3));
                }
                else
                {
                    AppTreeView.Nodes.Insert(index, newPreset.ToTreeNodes(AppTreeView.Nodes.Count - 3));
                }
                _changed = true;
            }
        }

        private void addPreset_Click(object sender, EventArgs e)
        {
            AddPreset();
        }

        /// <summary>
        /// The context menu is set before it opens, so it appears only for a right click on a
        /// preset; after other right clicks it stays off until a preset is right-clicked.
        /// </summary>
        private void AppTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (e.Node != null && e.Node.ImageIndex == 3)//Preset
                    AppTreeView.ContextMenuStrip = AppTreeViewContextMenu;
                else
                    AppTreeView.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Edits live only in the tree nodes, so rebuilding from the in-memory ApplicationFile
        /// drops them.
        /// </summary>
        private void UndoButton_Click(object sender, EventArgs e)
        {
            if (_changed)
            {
                PopulateTreeView(_selectedApp);
                _changed = false;
            }
        }

        //This is inefficient, don't call it in large loops
        private void GetNextAppName(string path, ref string filename)
        {
            // Starts one past the number in the given name: "App007.app" gives "007", so the
            // search begins at 8; an empty name starts at 0. The name must be "App" plus digits or
            // int.Parse throws.
            int next;
            if (filename != "")
                next = int.Parse(Path.GetFileNameWithoutExtension(filename).Substring(3)) + 1;
            else
                next = 0;
                
            do
            {
                // The number is padded to three digits; from 1000 on the name simply grows, e.g.
                // "App1000.app".
                filename = "App" + next.ToString("000") + ".app";
                ++next;
            } while (File.Exists(Path.Combine(path, filename)));
        }

        /// <summary>
        /// Returns Yes when nothing changed so callers go on; a Yes answer also saves, while No
        /// goes on without saving and without clearing _changed. Callers treat anything but Cancel
        /// as go ahead.
        /// </summary>
        private DialogResult CheckChanged(string saveQuery)
        {
            DialogResult result;
            if (_changed)
            {
                result = MsgBox.Show(saveQuery, MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes)
                    SaveApp();
            }
            else result = DialogResult.Yes;
            return result;
        }

        private void CopyApp(ApplicationFile app, string newPath, string newFilename)
        {
            bool cont = true;
            // Read before CheckChanged because SaveApp clears _changed.
            bool changed = _changed;
            DialogResult result = CheckChanged("The selected application has changed. Save it now?");
            if (result == DialogResult.Cancel)
                cont = false;
            else if (changed && result == DialogResult.Yes)
                app = _selectedApp;//The save reloaded the apps: copy the saved one
            if (cont)
            {
                // On a clash, Yes overwrites, No copies under the next free name and Cancel stops.
                if (File.Exists(Path.Combine(newPath, newFilename)))
                {
                    result = MsgBox.Show("An application with that name already exists, overwrite it?", MessageBoxButtons.YesNoCancel);
                    switch (result)
                    {
                        case DialogResult.Yes:
                            break;
                        case DialogResult.No:
                            // GetNextAppName returns a name that does not exist, so the recursive
                            // call skips this prompt.
                            GetNextAppName(newPath, ref newFilename);
                            CopyApp(app, newPath, newFilename);
                            cont = false;
                            break;
                        case DialogResult.Cancel:
                            cont = false;
                            break;
                    }
                }
                if (cont)
                {
                    app.SaveToDisk(newFilename, newPath);
                    // The path is compared as a string, so only a copy into the temporary folder
                    // marks an upload.
                    if (newPath == _tempDir)
                        _needsUpload = true;
                    ReloadApps();
                }
            }
        }

        private void CopyAppLocally()
        {
            // Acts only when the app shown came from the tool list, compared by reference; the
            // same file name is kept, so a local file with that name brings the overwrite prompt.
            if (_selectedApp != null &&  _selectedApp == LoadedAppsLB.SelectedItem)
            {
                CopyApp(_selectedApp, _localDir, _selectedApp.FileName);
            }
        }

        private void CopyAppToTool()
        {
            // Same as above in the other direction: only an app from the PC list is copied into
            // the temporary folder.
            if (_selectedApp != null && _selectedApp == SavedAppsLB.SelectedItem)
            {
                CopyApp(_selectedApp, _tempDir, _selectedApp.FileName);
            }
        }

        private void CopyLeftButton_Click(object sender, EventArgs e)
        {
            CopyAppLocally();
        }

        private void CopyRightButton_Click(object sender, EventArgs e)
        {
            CopyAppToTool();
        }

        /// <summary>
        /// Mirrors the wrapper's status on every tick; the progress bar shows only while it runs,
        /// and Progress must lie in the bar's range, 0 to 100 by default, or setting Value throws.
        /// </summary>
        private void StatusTimer_Tick(object sender, EventArgs e)
        {
            if (_jalrevelDataRetriever != null)
            {
                ToolStatusLabel.Text = _jalrevelDataRetriever.Status;
                if (_jalrevelDataRetriever.IsRunning)
                {
                    ToolProgressBar.Value = _jalrevelDataRetriever.Progress;
                    ToolProgressBar.Visible = true;
                }
                else
                {
                    ToolProgressBar.Visible = false;
                }
            }
        }

        /// <summary>
        /// Asks the wrapper to delete every .app file on the tool, so the upload that follows fully
        /// replaces the set.
        /// </summary>
        private void GUISafe_DeleteAllApps()
        {
            _retrievalComplete = false;
            _jalrevelDataRetriever.StartDeleteFiles("*.app");
            WaitResult();
        }

        /// <summary>
        /// Uploads the files behind every ApplicationFile in the tool list, which are the temporary
        /// folder's copies; placeholder strings are skipped. With no items, an empty collection is
        /// passed.
        /// </summary>
        private void GUISafe_UpdateFiles()
        {
            StringCollection files = new StringCollection();
            foreach (object item in LoadedAppsLB.Items)
            {
                ApplicationFile app = item as ApplicationFile;
                if (app != null)
                {
                    files.Add(Path.Combine(app.FilePath, app.FileName));
                }
            }
            _retrievalComplete = false;
            _jalrevelDataRetriever.UploadFiles(files);
            WaitResult();
            if (_retrievalResult)
                _needsUpload = false;
        }

        /// <summary>
        /// Asks for file names matching "Presets.4fn"; a successful call that returns no names
        /// counts as no support. _lastErr is set for either failure and left as it was on success.
        /// </summary>
        private void GUISafe_CheckCanDoApps()
        {
            _retrievalComplete = false;

            _jalrevelDataRetriever.StartGetFileNames("Presets.4fn");
            WaitResult();

            if (_retrievalResult)
            {
                if (_jalrevelDataRetriever.Files.Count == 0)
                {
                    _lastErr = "Tool does not support Applications";
                    _retrievalResult = false;
                }
            }
            else
            {
                _lastErr = "Communications Failed";
            }
        }

        /// <summary>
        /// Runs check, delete, upload and download in order, joining their results with &amp;=.
        /// Once the check passes, the later steps run even if an earlier one failed. A generic
        /// error is used only when _lastErr is an empty string. Any exception is turned into a
        /// failed result with its message as the status.
        /// </summary>
        private void _bgUpdater_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                GUISafe_CheckCanDoApps();
                bool result = _retrievalResult;
                if (result)
                {
                    GUISafe_DeleteAllApps();
                    result &= _retrievalResult;
                    GUISafe_UpdateFiles();
                    result &= _retrievalResult;
                    // The final download refreshes the temporary folder from the tool and clears
                    // _needsUpload on success.
                    GUISafe_DownloadApps();
                    result &= _retrievalResult;
                    if (!result)
                    {
                        _retrievalResult = false;
                        if (_lastErr == "")
                        {
                            _lastErr = "An error occured during application update";
                            _jalrevelDataRetriever.Status = _lastErr;
                        }
                    }
                    else
                    {
                        _jalrevelDataRetriever.Status = "Applications Updated Successfully";
                    }
                }
                else
                {
                    _jalrevelDataRetriever.Status = _lastErr;
                }
            }
            catch (Exception ex)
            {
                _retrievalResult = false;
                _jalrevelDataRetriever.Status = ex.Message;
            }
        }

        /// <summary>
        /// Re-enables the form that UpdateApplications disabled, reports failure, and reloads both
        /// lists from disk.
        /// </summary>
        void _bgUpdater_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Enabled = true;
            if (!_retrievalResult)
                MsgBox.Show("Error Updating\r\n" + _jalrevelDataRetriever.Status);
            ReloadApps();
        }

        /// <summary>
        /// The whole form is disabled while the updater runs so no list or tree can change during
        /// the upload.
        /// </summary>
        private void UpdateApplications()
        {
            if (_jalrevelDataRetriever.CommsSetUp)
            {
                if (!_jalrevelDataRetriever.IsRunning)
                {
                    Enabled = false;
                    _bgUpdater.RunWorkerAsync();
                }
            }
            else
            {
                _jalrevelDataRetriever.Status = "Error updating applcations, JALREVEL not selected";
            }
        }

        private void UploadButton_Click(object sender, EventArgs e)
        {
            DialogResult result = CheckChanged("Some applications may have changed\r\nSave before uploading?");
            // No goes on without saving, so tree edits not yet saved are not uploaded.
            if (result != DialogResult.Cancel)
            {
                UpdateApplications();
            }
        }

        private void RefreshButton_Click(object sender, EventArgs e)
        {
            DownloadApplications();
        }

        /// <summary>
        /// Anything not exactly in the temporary folder counts as local.
        /// </summary>
        private bool IsAppLocal(ApplicationFile app)
        {
            if (app.FilePath == _tempDir)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Deleting from the temporary folder removes the app from the tool only at the next
        /// update, because that update wipes the tool and uploads just the listed files.
        /// </summary>
        private void DeleteApp()
        {
            if (_selectedApp != null)
            {
                string location;
                if (IsAppLocal(_selectedApp))
                    location = "your Saved Applications";
                else
                    location = "the Tool's Memory";
                DialogResult result = MsgBox.Show("Are you sure you wish to delete this application from " + location + "?",
                    MessageBoxButtons.YesNo);
                switch (result)
                {
                    case DialogResult.Yes:
                        if (!IsAppLocal(_selectedApp))
                            _needsUpload = true;
                        File.Delete(Path.Combine(_selectedApp.FilePath, _selectedApp.FileName));
                        // ReloadApps also drops any unsaved tree edits.
                        ReloadApps();
                        break;
                }
            }
        }

        /// <summary>
        /// Starting from an empty name gives the lowest free number from App000; the new file gets
        /// a placeholder description and Units 1 and is written at once.
        /// </summary>
        private void AddApp(string path)
        {
            string newFilename = "";
            DialogResult result = CheckChanged("Some applications may have changed\r\nSave before creating a new Application?");
            if (result != DialogResult.Cancel)
            {
                GetNextAppName(path, ref newFilename);
                ApplicationFile newApp = new ApplicationFile();
                newApp.FileName = newFilename;
                newApp.FilePath = path;
                newApp.DescriptionLine1 = "Enter Description";
                newApp.Units = 1;
                newApp.SaveToDisk();
                if (!IsAppLocal(newApp))
                    _needsUpload = true;
                ReloadApps();
            }
        }

        private void AppDeleteButton_Click(object sender, EventArgs e)
        {
            DeleteApp();
        }

        //Deletes the selected application when Delete is pressed in either list
        private void LB_KeyDown(object sender, KeyEventArgs e)
        {
            ListBox activeListBox = sender as ListBox;
            if (e.KeyCode == Keys.Delete)
            {
                // Deletes only when the list's selected item is the app shown in the tree.
                if (_selectedApp == activeListBox.SelectedItem)
                    DeleteApp();
            }
        }

        private void AppAddButton_Click(object sender, EventArgs e)
        {
            // With nothing selected in the tool list, or a PC app selected, the new app goes into
            // the local folder.
            if (LoadedAppsLB.SelectedItem == null)
            {
                AddApp(_localDir);
            }
            else
            {
                AddApp(_tempDir);
            }
        }

        private void duplicateAppToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_selectedApp != null)
            {
                // The copy goes into the same folder under the next free number, so CopyApp never
                // reaches its overwrite prompt here.
                string newFilename = _selectedApp.FileName;
                GetNextAppName(_selectedApp.FilePath, ref newFilename);
                CopyApp(_selectedApp, _selectedApp.FilePath, newFilename);
            }
        }

        /// <summary>
        /// Needs a selection in the PC list. The text file is built from the current tree, possibly
        /// with edits not yet saved, and starts with the tree's file name; the .app file written
        /// next to it comes from _selectedApp. For App003.app the text file is App003.app.txt.
        /// FileMode.Create overwrites an existing one.
        /// </summary>
        private void btnSaveToPC_click(object sender, EventArgs e)
        {
            if (AppTreeView.Nodes.Count > 0 && SavedAppsLB.SelectedIndex != -1)
            {
                ApplicationFile app = ApplicationFile.FromUserTreeNodes(AppTreeView.Nodes);
                string detailFile = _selectedApp.FileName + ".txt";
                FileStream saveStream = null;
                StreamWriter sw = null;
                try
                {
                    saveStream = new FileStream(Path.Combine(DestinationFolder, detailFile), FileMode.Create, FileAccess.Write);
                    sw = new StreamWriter(saveStream);
                    StringBuilder sb = new StringBuilder();
                    StringWriter userData = new StringWriter(sb);
                    app.ToUserDataString(userData);
                    sw.Write(app.FileName + "\r\n" + userData.ToString());
                    _selectedApp.SaveToDisk(_selectedApp.FileName, DestinationFolder);
                    MsgBox.Show("The selected file is exported as:\r\n" +
                        "#1: An App file: " + _selectedApp.FileName +
                        "\r\n#2: A detail file: " + detailFile + "\r\n\r\n" +
                        "Both files are saved in this PC folder: " + DestinationFolder, MessageBoxButtons.OK);
                }
                catch (Exception ex)
                {
                    MsgBox.Show("Error exporting application\r\n" + ex.Message, MessageBoxButtons.OK);
                }
                finally
                {
                    // The writer is closed first so its buffered text is flushed before the stream
                    // closes.
                    if (sw != null) sw.Close();
                    if (saveStream != null) saveStream.Close();
                }
            }
            else
            {
                MsgBox.Show("Please select a file in the PC Saved Applications list.", MessageBoxButtons.OK);
            }


        }

        /// <summary>
        /// Any answer but OK stops. The chosen file is copied into the local folder under the
        /// lowest free AppNNN.app number counted from App000, and only the PC list is re-read.
        /// </summary>
        private void btnImportAppFromPC_click(object sender, EventArgs e)
        {
            string newFilename = "";
            DialogResult result = MsgBox.Show("Press OK to select an application file (*.app) within the following PC folder:\r\n\r\n" +
                 DestinationFolder,
                MessageBoxButtons.OKCancel);
            switch (result)
            {
                case DialogResult.OK:
                    
                    break;
                default:
                    return;
            }

            openFileDialog1.Title = "Pick an App File (*.app)";
            openFileDialog1.Filter = "APP files|*.app";
            // The dialog is set up on every use and starts in the export folder.
            openFileDialog1.InitialDirectory = DestinationFolder;
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                GetNextAppName(_localDir, ref newFilename);
                string file = openFileDialog1.FileName; //the complete file name
                string destFile = System.IO.Path.Combine(_localDir, newFilename); //the destination file location and file name
                System.IO.File.Copy(file, destFile, true);
                PopulateLocalApps();
                MsgBox.Show("The selected file is imported as: " + newFilename +
                    "\r\n\r\nIt is loaded as the last item in the PC Saved Applications List.", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Wired to the Browse Folder button; hands the folder path to Process.Start, which on
        /// Windows opens it through the shell.
        /// </summary>
        private void btnBrowsePC_click(object sender, EventArgs e)
        {
            if (Directory.Exists(DestinationFolder))
            {
                Process.Start(DestinationFolder);
            }
        }

        /// <summary>
        /// Wired to the Set PC Folder button; the text box and DestinationFolder change together
        /// only when the dialog returns OK.
        /// </summary>
        private void btnSetPCFolder_click(object sender, EventArgs e)
        {
            folderBrowserDialog.Description = "Select the directory that you want to save files.";
            folderBrowserDialog.ShowNewFolderButton = true;
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.DesktopDirectory;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                tbPCPath.Text = folderBrowserDialog.SelectedPath;
                DestinationFolder = tbPCPath.Text;
            }
        }
 
    }
}
