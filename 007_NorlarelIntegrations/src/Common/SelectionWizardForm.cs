/*
 * Drives a multi-step wizard that takes a document compilation through an optional preemptive
 * save, a template-instance consistency check, document selection, saving of the compilation,
 * rebuilding and a choice of changes to keep, and then closes with OK, Cancel or Abort. The
 * constructor stores a delegate for each step from the caller and picks the first tab. After that,
 * buttonOk_Click works as a state machine keyed on the selected tab index and uses goto labels to
 * skip steps that have nothing to do. Selector is loaded through LoadSelector and shared by every
 * step. Rebuilding runs on a worker thread that reports back to the UI thread through two private
 * events.
 */
#region using
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Common.Resources;
using Norlarel.Compilations;
using Norlarel.Integrations.Common.User_Interface.User_Controls;
using Norlarel.Integrations.Compilations;
using Norlarel.Integrations.Common.Properties;

#endregion

namespace Norlarel.Integrations.Common
{
    public partial class SelectionWizardForm : DocumentSelectForm
    {
        /// <summary>
        /// Each value is used as a tab index, so the order must match the order the tab pages are
        /// added to tabViewWizard in InitializeComponent: save, instance check, select, save
        /// compilation, select rebuild, rebuild, select retain. Reordering either side makes
        /// SelectedIndex point at the wrong page.
        /// </summary>
        private enum TabName
        {
            PreemptiveSave = 0,
            IComponentConsistency,
            Select,
            SaveCompilation,
            SelectRebuild,
            Rebuild,
            SelectRetainChanges
        }

        #region member attributes
        
        #region communication to calling program

        /// <summary>
        /// The compilation shared by all steps. It stays null until LoadSelector runs, which the
        /// constructor skips while a preemptive save is still pending.
        /// </summary>
        public CompilationSelector<string, IDocumentInformation> Selector { get; protected set; }
        /// <summary>
        /// Set only by ExitWithError, together with DialogResult.Abort, so a caller can tell a
        /// failure apart from a cancel.
        /// </summary>
        public Exception Error { get; protected set; }

        /// <summary>
        /// Set to 1 on early exit. Otherwise it is set when the save-compilation step builds the
        /// rebuild list, either from the repacked compilation's node count or from the tree's
        /// selection count.
        /// </summary>
        public int NumberOfSelectedNodes { get; protected set; }

        /// <summary>
        /// True when the tree holds a single node and both rebuild and retain are disabled, so no
        /// choice is left for the user to make.
        /// </summary>
        public bool EarlyExitAvailable { get; protected set; }

        /// <summary>
        /// Copied into documentDetails each time a tree node is selected, so a change made while
        /// the form is open takes effect on the next selection.
        /// </summary>
        public bool DisplayPreiviewImage { get; set; }

        #endregion

        /// <summary>
        /// Drives both the warning display on the select tab and the confirmation prompt for
        /// inconsistent structures when OK is pressed on that tab.
        /// </summary>
        private readonly bool showInconsistentAsError;

        #region Preemptive save
        
        /// <summary>
        /// Both flags are taken from bit tests on the SaveSettings value passed to the constructor.
        /// </summary>
        private bool saveAllDocumentsIsRequired_;
        private bool saveCompilationDocumentsIsRequired_;

        /// <summary>
        /// Shared by both save steps: getFilesForSaveDelegate_ feeds the first save tab, and
        /// saveFilesDelegate_ writes files for both the first save tab and the save-compilation
        /// tab.
        /// </summary>
        private GetDocumentsDelegate getFilesForSaveDelegate_;
        private SaveDocumentsDelegate saveFilesDelegate_;

        #endregion


        #region document dependency check

        /// <summary>
        /// Kept after the consistency tab is shown so the OK handler can read its Action when
        /// leaving that tab.
        /// </summary>
        private TemplateComponentConsistencyCheckResult consistencyCheckResult_;

        #endregion

        #region rebuild setting

        private RebuildSetting rebuildSetting_;

        private SetDocumentsDelegate rebuildFilesDelegate_;

        /// <summary>
        /// Worker that rebuilds files one by one; its results reach the UI only through Invoke on
        /// the two events below.
        /// </summary>
        private Thread rebuildWorker;
        /// <summary>
        /// Volatile because the UI thread writes these flags while the worker thread reads them.
        /// </summary>
        private volatile bool rebuildCancelled;
        private volatile bool rebuildinProgress;

        /// <summary>
        /// Raised on the UI thread through Invoke from the worker; the handlers are attached each
        /// time ShowRebuildDocumentsTab runs with a non-empty list.
        /// </summary>
        private event rebuildItemDelegate rebuildItem;
        private event rebuildCompletedDelegate rebuildCompleted;

        #endregion

        #region retain setting

        private RetainSetting retainSetting_;

        private GetDocumentCompilationDelegate getCompilationDelegate_;

        /// <summary>
        /// When set, the rebuild list and NumberOfSelectedNodes come from the compilation it
        /// returns instead of from the tree selection.
        /// </summary>
        private RepackCompilation repackCompilationDelegate_;
        
        #endregion

        private TemplateComponentConsistencyCheckDelegate consistencyCheck_;
        private Func<SelectedCommandResult> checkoutFilesDelegate_;

        /// <summary>
        /// Returns identifiers that need a copy-out; a non-empty result triggers
        /// copyoutTemplateInstanceDelegate_ between two reloads of the selector.
        /// </summary>
        private Func<int[]> mapTemplateInstanceDelegate_;
        private Action<int[]> copyoutTemplateInstanceDelegate_;

        /// <summary>
        /// Applied as MinimumSize in the constructor, after InitializeComponent has set it to zero.
        /// </summary>
        protected override Size FormMinSize { get { return new Size(660, 500); } }

        #endregion

        #region constructor
        /// <summary>
        /// Chooses the first tab at construction time. If a preemptive save is needed, the save tab
        /// is shown and loading the selector waits for OK. Otherwise the selector is loaded right
        /// away, and the form either flags an early exit, defers the consistency check to the Shown
        /// event, or goes straight to selection.
        /// </summary>
        public SelectionWizardForm(ITranslationApi translationApi,
            string title,
            string proceedText,
            bool showInconsistentAsError,
            SaveSettings saveSettings,
            RebuildSetting rebuildSetting,
            RetainSetting retainSetting,
            GetDocumentsDelegate getFilesForSaveDelegate,
            SaveDocumentsDelegate saveFilesDelegate,
            Func<int[]> mapTemplateInstanceDelegate,
            Action<int[]> copyoutTemplateInstanceDelegate,
            TemplateComponentConsistencyCheckDelegate consistencyCheck,
            Func<SelectedCommandResult> checkoutFilesDelegate,
            SetDocumentsDelegate rebuildFilesDelegate,
            GetDocumentCompilationDelegate getCompilationDelegate,
            RepackCompilation repackCompilationDelegate)
            : base(translationApi)
        {
            InitializeComponent();

            StartPosition = FormStartPosition.CenterParent;
            MinimumSize = this.FormMinSize;

            #region set wizard steps
            // Bit tests on the flags value. For example, a value holding only
            // RequireSaveAllDocuments makes the first flag true and the second false.
            saveAllDocumentsIsRequired_ = (saveSettings & SaveSettings.RequireSaveAllDocuments) > 0;
            saveCompilationDocumentsIsRequired_ = (saveSettings & SaveSettings.RequireSaveCompilationDocuments) > 0;

            getFilesForSaveDelegate_ = getFilesForSaveDelegate;
            saveFilesDelegate_ = saveFilesDelegate;

            rebuildFilesDelegate_ = rebuildFilesDelegate;
            getCompilationDelegate_ = getCompilationDelegate;
            rebuildSetting_ = rebuildSetting;

            retainSetting_ = retainSetting;
            repackCompilationDelegate_ = repackCompilationDelegate;

            consistencyCheck_ = consistencyCheck;
            checkoutFilesDelegate_ = checkoutFilesDelegate;

            mapTemplateInstanceDelegate_ = mapTemplateInstanceDelegate;
            copyoutTemplateInstanceDelegate_ = copyoutTemplateInstanceDelegate;
            #endregion
            #region set form title

            Text = title;

            #endregion
            #region set ok button text

            buttonOk.Text = proceedText;

            #endregion

            this.showInconsistentAsError = showInconsistentAsError;

            Selector = null;
            Error = null;
            EarlyExitAvailable = false;
            DisplayPreiviewImage = false;

            // ShowSaveDocumentsTab returns true only when the save control has something to show.
            // In that case every later step is reached from the OK handler's PreemptiveSave case.
            var doSaveRequired = ShowSaveDocumentsTab();
            if (!doSaveRequired)
            {
                LoadSelector();

                //only one item in the tree and no need for extra steps
                if (Selector.AllNodesCount == 1 && rebuildSetting_ == RebuildSetting.Disabled && retainSetting_ == RetainSetting.Disabled)
                {
                    NumberOfSelectedNodes = 1;
                    EarlyExitAvailable = true;
                }

                //if the form is canceled by the consistency check we end the process
                //otherwise we just continue
                if (consistencyCheck_ != null && !EarlyExitAvailable)
                {
                    if (consistencyCheck_ != null)
                    {
                        // The consistency tab is needed only when at least one node is a template
                        // instance. It is run from Shown so the form is already visible while the
                        // wait label appears and the delegates block.
                        if (Selector.AllNodes.Any((n) => n.Content.DocumentType == TemplateDocumentType.TemplateInstance))
                        {
                            this.Shown += (sender, e) =>
                            {
                                //this only happens if no consistency errors have been found
                                if (!ShowTemplateComponentConsistencyCheckTab())
                                    ShowSelectDocumentsTab();
                            };
                            // Returning here prevents the select tab from being shown before the
                            // deferred check has run.
                            return;
                        }
                    }
                }

                //no consistency error (no need to show consistency tab)
                ShowSelectDocumentsTab();
            }
        }

        /// <summary>
        /// The single failure exit. Every exception caught in buttonOk_Click ends up here.
        /// </summary>
        private void ExitWithError(Exception exc)
        {
            Error = exc;
            DialogResult = DialogResult.Abort;
            Close();
        }

        /// <summary>
        /// Replaces Selector with a fresh compilation and shows a wait cursor while the call runs.
        /// The old cursor is restored in finally even if the delegate throws. With no delegate,
        /// Selector is left as it was.
        /// </summary>
        private void LoadSelector()
        {
            if (getCompilationDelegate_ != null)
            {
                var currentCursor = Cursor.Current;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Selector = getCompilationDelegate_();
                }
                finally
                {
                    Cursor.Current = currentCursor;
                }
            }
        }

        #endregion

        #region show tabs
        /// <summary>
        /// Returns whether the save control accepted the documents. Only on true does the save tab
        /// become current and the caller postpone loading the selector.
        /// </summary>
        private bool ShowSaveDocumentsTab()
        {
            if(saveDocumentsControl.Initialize(
                    getFilesForSaveDelegate_,
                    saveFilesDelegate_,
                    saveAllDocumentsIsRequired_, 
                    "Dialog.Select.SaveMessage"
            ))
            {
                tabViewWizard.SelectedIndex = (int)TabName.PreemptiveSave;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the consistency tab must stay visible for the user, and false when the
        /// caller should move on to document selection. It first shows only the wait label and
        /// calls Refresh so the label is painted before the blocking delegate calls.
        /// </summary>
        private bool ShowTemplateComponentConsistencyCheckTab() 
        {
            tabViewWizard.SelectedIndex = (int)TabName.IComponentConsistency;

            //enforce template instance live versions

            if (mapTemplateInstanceDelegate_ != null)
            {
                labelIpartCheckoutMessage.Visible = pictureIComponentWarning.Visible = false; 
                labelMapTemplateInstance.Visible = true;
                this.Refresh();

                // A non-empty result reloads the selector, copies out those identifiers and
                // reloads again, so the tree reflects the copied-out instances.
                int[] identifiers = mapTemplateInstanceDelegate_();
                
                if (identifiers.Length > 0)
                {
                    //update the selector
                    LoadSelector();
                    copyoutTemplateInstanceDelegate_(identifiers);
                    LoadSelector();
                } 
            }
            if (consistencyCheck_ == null)
            {
                return false;
            }

            //check for instance dependencies
            consistencyCheckResult_ = consistencyCheck_();
            // A missing result or Continue means nothing needs to be shown to the user.
            if (consistencyCheckResult_ == null ||
                consistencyCheckResult_.Action == TemplateComponentConsistencyCheckAction.Continue)
            {
                return false;
            }

            labelIpartCheckoutMessage.Text = consistencyCheckResult_.Message;
            labelIpartCheckoutMessage.Visible = pictureIComponentWarning.Visible = true;
            labelMapTemplateInstance.Visible = false;

            // Stop leaves only Cancel usable. Any other action keeps OK enabled under a new label,
            // and the IComponentConsistency case of the OK handler checks for Checkout.
            if (consistencyCheckResult_.Action == TemplateComponentConsistencyCheckAction.Stop)
            {
                buttonOk.Enabled = false;
            }
            else
            {
                buttonOk.Text = NorlarelFileResourceManager.Get().GetString("Dialog.ButtonCheckoutInspect");
            }

            return true;
        }

        /// <summary>
        /// Sets up the warnings first, so they are shown even when the early-exit test returns
        /// before the tree is filled.
        /// </summary>
        private void ShowSelectDocumentsTab()
        {
            // warnings

            SetupWarningControl(warningControl,
                Selector.AllNodes.Select(n => n.Content).ToArray(),
                showInconsistentAsError
            );

            // The same test as in the constructor. On this path the tree is never bound and the
            // tab is not switched, so the OK handler jumps to RETAIN when it sees
            // EarlyExitAvailable.
            if (Selector.AllNodesCount == 1 && rebuildSetting_ == RebuildSetting.Disabled && retainSetting_ == RetainSetting.Disabled)
            {
                NumberOfSelectedNodes = 1;
                EarlyExitAvailable = true;
                return;
            }

            // These handlers are added on every call, and this method can run from the
            // constructor, from Shown and from the OK handler.
            compilationSelectorTree.AfterSelect += compilationSelectorTree_AfterSelect;
            compilationSelectorTree.NumberOfSelectedNodesChanged += compilationSelectorTree_NumberOfSelectedNodesChanged;

            compilationSelectorTree.Selector = Selector;
            SetNodeStyle(compilationSelectorTree.InnerNodes);

            ActiveControl = compilationSelectorTree;

            if (Selector is CheckInDocumentsCompilationSelector)
            {
                SetupForCheckinSelector((CheckInDocumentsCompilationSelector)Selector);
            }

            // OK starts disabled when nothing is selected. The NumberOfSelectedNodesChanged
            // handler keeps it in step as the selection changes.
            buttonOk.Enabled = Selector.NumberOfSelectedNodes > 0;

            tabViewWizard.SelectedIndex = (int)TabName.Select;
        }

        void compilationSelectorTree_NumberOfSelectedNodesChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = compilationSelectorTree.NumberOfSelectedNodes > 0;
        }

        /// <summary>
        /// The two check boxes are shown only in Development mode, but Keep Checked Out is always
        /// loaded from the selector. Setting Checked fires CheckedChanged, which writes the same
        /// value back.
        /// </summary>
        private void SetupForCheckinSelector(CheckInDocumentsCompilationSelector selector)
        {
            if (IntegrationSettings.Mode == OperationMode.Development)
            {
                checkBoxForceNew.Visible = true;
                checkBoxKeepCheckedOut.Visible = true;
            }

            checkBoxKeepCheckedOut.Checked = selector.KeepCheckedOut;

            toolTipWithTitle1.SetToolTip(checkBoxKeepCheckedOut, "Keep Checked Out", "Selecting 'keep checked out' causes the file to be checked out again directly after registering or checking it in.");
            toolTipWithTitle1.SetToolTip(checkBoxForceNew, "Force New", "Forces a new object in norlarel rather than trying to find an already existing object with the same name.\r\n\r\nIf autoname is used in norlarel for the object type to be registered, this setting has no effect.");
        }

        void compilationSelectorTree_AfterSelect(object sender, DocumentTreeEventArgs e)
        {
            documentDetails.DisplayPreviewImage = DisplayPreiviewImage;
            documentDetails.DataBind(e.Document.Content);
        }


        /// <summary>
        /// Writes to the selector only when it is a check-in selector. For any other selector type
        /// the box has no effect.
        /// </summary>
        private void checkBoxKeepCheckedOut_CheckedChanged(object sender, EventArgs e)
        {
            if (compilationSelectorTree.Selector is CheckInDocumentsCompilationSelector)
            {
                ((CheckInDocumentsCompilationSelector)compilationSelectorTree.Selector).KeepCheckedOut = checkBoxKeepCheckedOut.Checked;
            }
        }

        /// <summary>
        /// Applies the box's state to every document in the compilation, not only to the selected
        /// ones.
        /// </summary>
        private void checkBoxForceNew_CheckedChanged(object sender, EventArgs e)
        {
            compilationSelectorTree.Selector.Compilation.ForEach(d => d.SessionData.ForceNew = checkBoxForceNew.Checked);
        }

        /// <summary>
        /// Uses the same Initialize contract as the first save tab, but with the save requirement
        /// forced on and with documents taken from the current selection.
        /// </summary>
        private bool ShowSaveCompilationTab()
        {
            if( saveDocumentsControl1.Initialize(
                    GetSaveCompilationDocuments, 
                    saveFilesDelegate_, 
                    true, "Dialog.Select.SaveCompilationMessage"
                )
            )
            {
                tabViewWizard.SelectedIndex = (int)TabName.SaveCompilation;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps each top node with a selected node anywhere under it, then takes those nodes'
        /// descendants and keeps documents that are dirty or new and not read-only. Grouping by
        /// FileName keeps one document per file name. For example, a file shared by two selected
        /// assemblies is listed only once.
        /// </summary>
        private IDocumentInformation[] GetSaveCompilationDocuments()
        {
            return Selector
                .TopNodes
                .Where(tn => HasSelectedChild(tn,new List<string>()))
                .SelectMany(node => node.DescendantsSafe)
                .Distinct()
                .Select(n => n.Content)
                .Where(doc=> (doc.IsDirty || doc.IsNew) && !doc.IsReadOnly)
                .GroupBy(doc => doc.FileName)
                .Select(doc=>doc.First())
                .ToArray();
        }

        /// <summary>
        /// Depth-first search for a selected node. Each top node gets its own recursionGuard list,
        /// holding lower-cased file names. A file already visited in the same walk counts as not
        /// selected, so cyclic references end.
        /// </summary>
        private bool HasSelectedChild(ITreeNode<IDocumentInformation> node, List<string> recursionGuard)
        {
            string fileName = node.Content.FileName.ToLower();
            
            // recursion guard
            if (recursionGuard.Contains(fileName))
                return false;
            recursionGuard.Add(fileName);

            if (Selector.IsSelected(node))
            {
                return true;
            }

            foreach (var childNode in node.ChildItems)
            {
                if (HasSelectedChild(childNode, recursionGuard))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lists candidates in the checked list box. Items start unchecked, so the user opts in to
        /// each rebuild.
        /// </summary>
        private void ShowSelectRebuildDocumentsTab(DataItem[] rebuildList)
        {
            warningControl.Visible = false;
            tabViewWizard.SelectedIndex = (int)TabName.SelectRebuild;
            foreach (var r in rebuildList)
            {
                checkedListBoxRebuild.Items.Add(r);
            }
        }


        private delegate void rebuildItemDelegate(string fileName, RebuildInfoControl.RebuildState state);
        private delegate void rebuildCompletedDelegate(bool hasErrors);

        /// <summary>
        /// Lays out one status row per file, then rebuilds the files on a below-normal-priority
        /// thread while OK is disabled. An empty list leaves the tab showing with no work started.
        /// </summary>
        private void ShowRebuildDocumentsTab(DataItem[] rebuildList)
        {
            warningControl.Visible = false;
            tabViewWizard.SelectedIndex = (int)TabName.Rebuild;

            if (rebuildList.Length > 0)
            {
                var controlList = new List<RebuildInfoControl>();

                panelRebuildList.Controls.Clear();

                for (int i = 0; i < rebuildList.Length; i++)
                {
                    var rebuildedFile = rebuildList[i];
                    var c = new RebuildInfoControl();
                    c.DisplayName = rebuildedFile.Displayname == null ? String.Empty : rebuildedFile.Displayname;
                    c.FileName = rebuildedFile.FileName;
                    // Rows are stacked 24 pixels apart. For example, the third file (i = 2) is
                    // placed at y = 48.
                    c.Location = new System.Drawing.Point(0, (i * 24));
                    panelRebuildList.Controls.Add(c);

                    controlList.Add(c);

                    c.SetState(RebuildInfoControl.RebuildState.Waiting);
                }

                var curs = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                buttonOk.Enabled = false;

                // Updates the first row whose FileName matches exactly, then refreshes so the
                // change is painted while the worker continues.
                rebuildItem += new rebuildItemDelegate((fileName, state) => 
                {
                    foreach (var c in controlList)
                    {
                        if (c.FileName == fileName)
                        {
                            c.SetState(state);
                            Refresh();
                            break;
                        }
                    }
                });

                // Runs on the UI thread once the worker ends. It clears rebuildinProgress before
                // any Close call, so OnFormClosing no longer blocks closing. A cancel closes with
                // Cancel. A clean run closes with OK directly. Errors leave the form open with the
                // error panel, whose ignore button re-enters the OK handler.
                rebuildCompleted += new rebuildCompletedDelegate(
                    (hasErrors) =>
                    {
                        rebuildinProgress = false;
                        // if rebuild is cancelled close without doing anything
                        Cursor.Current = curs;

                        if (rebuildCancelled)
                        {
                            DialogResult = System.Windows.Forms.DialogResult.Cancel;
                            Close();
                        }
                        else
                        {
                            panelRebuildError.Visible = hasErrors;
                            buttonOk.Enabled = !hasErrors;

                            if (!hasErrors)
                            {
                                DialogResult = System.Windows.Forms.DialogResult.OK;
                                Close(); 
                            }
                        }
                    }
                );

                // Files are processed in order. The cancel flag is checked before each file, so a
                // cancel lets the current rebuild finish and skips the rest. The first failure
                // stops the loop. The finally block always reports completion, so the UI is
                // released even after an exception.
                rebuildWorker = new Thread(
                    new ParameterizedThreadStart(args =>
                    {
                        var hasErrors = false;
                        try
                        {
                            if (args is string[])
                            {
                                foreach (var arg in args as string[])
                                {
                                    if (!rebuildCancelled)
                                    {
                                        Invoke(rebuildItem, arg, RebuildInfoControl.RebuildState.Rebuilding);
                                        
                                        if (rebuildFilesDelegate_(arg))
                                        {
                                            Invoke(rebuildItem, arg, RebuildInfoControl.RebuildState.Successful);
                                        }
                                        else
                                        {
                                            Invoke(rebuildItem, arg, RebuildInfoControl.RebuildState.Failed);
                                            hasErrors = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // A rebuild that throws counts as a failed one.
                            hasErrors = true;
                        }
                        finally
                        {
                            Invoke(rebuildCompleted, hasErrors);
                        }
                    })
                );

                rebuildinProgress = true;
                rebuildWorker.Priority = ThreadPriority.BelowNormal;
                // The worker receives only file names, which are also the keys the rebuildItem
                // handler matches against.
                rebuildWorker.Start(rebuildList.Select(r => r.FileName).ToArray());
            }
        }

        private void ShowSelectRetainDocumentsTab()
        {
            warningControl.Visible = false;
            tabViewWizard.SelectedIndex = (int)TabName.SelectRetainChanges;
        }

        #endregion

        #region event handling
        
        /// <summary>
        /// Escape goes through the normal close path, so OnFormClosing still turns it into a cancel
        /// request while a rebuild is running.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            else
            {
                base.OnKeyUp(e);
            }
        }

        /// <summary>
        /// Advances the wizard from the current tab. Steps with nothing to do are skipped by
        /// jumping to the next label: SAVE_COMPILATION, RETAIN or SELETRETAIN. Any exception ends
        /// the dialog through ExitWithError with Abort.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                switch ((TabName)tabViewWizard.SelectedIndex)
                {
                    case TabName.PreemptiveSave:
                        if (saveFilesDelegate_ != null)
                        {
                            // Saves every document listed on the save tab. The new file name
                            // returned here is not used, and the selector is then reloaded from
                            // scratch.
                            foreach (var d in saveDocumentsControl.SaveList)
                            {
                                string newFileName;
                                saveFilesDelegate_(d.FileName, d.InternalIdentifier, out newFileName);
                            }
                        }

                        LoadSelector();

                        // On this path the consistency tab is shown without the template-instance
                        // test used in the constructor. When it returns false, selection follows.
                        if(ShowTemplateComponentConsistencyCheckTab()) return;

                        ShowSelectDocumentsTab();

                        if (EarlyExitAvailable) goto RETAIN;
                        break;

                    case TabName.IComponentConsistency:
                        // After checkout the form is closed with Cancel, and the select tab below
                        // is not shown.
                        if (consistencyCheckResult_.Action == TemplateComponentConsistencyCheckAction.Checkout)
                        {
                            if (checkoutFilesDelegate_ != null)
                            {
                                checkoutFilesDelegate_();
                                DialogResult = DialogResult.Cancel;
                                Close();
                                return;
                            }
                        }

                        ShowSelectDocumentsTab();

                        if (EarlyExitAvailable) goto RETAIN;
                        break;

                    case TabName.Select:

                        // Counts a node as affected when it, or any of its ancestors, is selected.
                        // Answering No keeps the user on the select tab.
                        if (showInconsistentAsError)
                        {
                            var inconsistentNodes = Selector.AllNodes.Where(n =>
                                    DocumentSelectForm.CheckNodeIsInconsistentStructure(n.Content) && 
                                    (Selector.IsSelected(n) || n.AncestorsSafe.Any(a=>Selector.IsSelected(a)))
                            ).ToArray();

                            if (inconsistentNodes.Any())
                            {
                                if (MessageBox.Show(String.Format(NorlarelFileResourceManager.Get().GetString("Dialog.IgnoreInconsistent"), String.Join(",", inconsistentNodes.Select(n => n.Content.DisplayName))), "Norlarel", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                {
                                    break;
                                }
                            }
                        }

                        if (saveCompilationDocumentsIsRequired_)
                        {
                            // The save-compilation tab stops here only if its control has
                            // documents to show. Otherwise the flow goes straight on to the saving
                            // and rebuild step.
                            if (ShowSaveCompilationTab()) break;
                        }

                        goto SAVE_COMPILATION;
                        
                    case TabName.SaveCompilation:
                    SAVE_COMPILATION:
                        if (saveCompilationDocumentsIsRequired_ && saveFilesDelegate_ != null)
                        {
                            foreach (var d in saveDocumentsControl1.SaveList)
                            {
                                string newFileName;
                                // When a save produces a new file name, every node with the old
                                // name is pointed at the new file and keeps the old name in
                                // UnsavedFileName. The cast assumes DocumentInformation; any other
                                // content type throws and ends the dialog with Abort.
                                saveFilesDelegate_(d.FileName, d.InternalIdentifier, out newFileName);

                                //cache a saved version in the compilation information
                                //so subsequent operations will be performed on the latest 
                                //copy, e.g. vba save as and open.
                                if (!String.IsNullOrEmpty(newFileName))
                                {
                                    foreach (var node in Selector.Compilation.AllNodes)
                                    {
                                        var doc = (DocumentInformation)node.Content;
                                         
                                       
                                        if (doc.FileName == d.FileName)
                                        {
                                            doc.UnsavedFileName = doc.FileName;
                                            doc.FileName = newFileName;
                                        }
                                    }
                                }
                            }
                        }

                        // should retainable documents be selected
                        if (retainSetting_ == RetainSetting.RetainFilesForCheckout)
                        {
                            // Only dirty, retainable top-level documents opened for checkout are
                            // offered. Each one is added already checked, so it is kept unless the
                            // user unchecks it.
                            var topLevelCheckedOutDocs = Selector.TopNodes.Where(node => node.Content.SessionData.Operation == Operation.Checkout && node.Content.IsDirty && node.Content.IsRetainable);
                            // just find the ones the user has checked out   
                            foreach (var topLevelCheckedOutDoc in topLevelCheckedOutDocs)
                            {
                                var item = new DataItem(topLevelCheckedOutDoc.Content.DisplayName, topLevelCheckedOutDoc.Content.FileName, topLevelCheckedOutDoc.Content.InternalIdentifier);
                                checkedListBoxRetain.Items.Add(item, true);
                            }
                        }

                        List<DataItem> rebuildlist = new List<DataItem>();

                        if (repackCompilationDelegate_ != null)
                        {
                            var compilation = repackCompilationDelegate_();
                            foreach (var node in compilation.TopNodes)
                            {
                                if (node.Content.IsRebuildable)
                                {
                                    rebuildlist.Add( new DataItem(node.Content.DisplayName, node.Content.FileName, node.Content.InternalIdentifier)
                                    );
                                }
                            }
                            NumberOfSelectedNodes = compilation.AllNodes.Count;
                        }
                        //selector provided for rebuild of all necessary files (default usage of command)
                        else
                        {
                            foreach (var topNode in compilationSelectorTree.Selector.TopNodes)
                            {
                                if (compilationSelectorTree.Selector.IsSelected(topNode) && topNode.Content.IsRebuildable)
                                {
                                    rebuildlist.Add(
                                            new DataItem(topNode.Content.DisplayName, topNode.Content.FileName, topNode.Content.InternalIdentifier)
                                    );
                                }
                            }
                            NumberOfSelectedNodes = compilationSelectorTree.Selector.NumberOfSelectedNodes;
                        }

                        // AskForRebuild lets the user choose. Any other enabled setting rebuilds
                        // the whole list straight away. An empty list or a disabled setting skips
                        // to the retain step.
                        if ((rebuildSetting_ != RebuildSetting.Disabled) && rebuildlist.Count > 0)
                        {
                            if (rebuildSetting_ == RebuildSetting.AskForRebuild)
                            {
                                 ShowSelectRebuildDocumentsTab(rebuildlist.ToArray());
                            }
                            else
                            {
                                ShowRebuildDocumentsTab(rebuildlist.ToArray());
                            }
                        }
                        else
                        {
                            goto RETAIN;
                        }

                        break;

                    case TabName.Rebuild:
                    // Reached when the rebuild-error ignore button re-enters this handler on the
                    // Rebuild tab, and also by the jumps from earlier steps. The retain tab is
                    // shown only if there are candidates.
                    RETAIN:
                        if (checkedListBoxRetain.Items.Count > 0)
                        {
                            ShowSelectRetainDocumentsTab();
                        }
                        else
                        {
                            goto SELETRETAIN;
                        }
                        break;
                    // Only the items the user checked are rebuilt. With none checked, rebuilding
                    // is skipped.
                    case TabName.SelectRebuild:
                        var chk = new List<DataItem>();
                        foreach (DataItem item in checkedListBoxRebuild.CheckedItems)
                        {
                            chk.Add(item);
                        }
                        if (chk.Count > 0)
                        {
                            ShowRebuildDocumentsTab(chk.ToArray());
                        }
                        else
                        {
                            goto RETAIN;
                        }
                        break;
                    case TabName.SelectRetainChanges:
                    // Marks each checked document to be kept, matching the first node with the
                    // same file name, then ends the wizard with OK. With an empty list this simply
                    // closes with OK.
                    SELETRETAIN:

                        //loop throigh all selected items and make sure the user keeps them if they need to
                        foreach (DataItem item in checkedListBoxRetain.CheckedItems)
                        {
                            var it = Selector.AllNodes.FirstOrDefault(n => n.Content.FileName == item.FileName);
                            if (it != null)
                            {
                                it.Content.Retain = true;
                            }
                        }

                        DialogResult = DialogResult.OK;
                        Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                ExitWithError(ex);
            }        
        }

        /// <summary>
        /// During a rebuild, Cancel only raises the flag. The form closes later from the
        /// rebuildCompleted handler once the worker stops.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (rebuildinProgress)
            {
                rebuildCancelled = true;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                Close();
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Any close request during a rebuild, such as the window close box or Escape, is turned
        /// into a cancel and the close is refused until the worker has finished.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (rebuildinProgress)
            {
                rebuildCancelled = true;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Replaces the designer's text with resource strings for the rebuild, dependency-check and
        /// cancel controls, and forwards the resource manager to the child controls.
        /// </summary>
        protected override void Localize(NorlarelFileResourceManager rm)
        {
            buttonIgnoreBuildErrors.Text = rm.GetString("Dialog.Select.IgnoreBuildErrors");
            buttonCancel.Text = rm.GetString("Dialog.ButtonCancel");
            groupBoxSelectRebuild.Text = rm.GetString("Dialog.Select.RebuildDocument");
            groupBoxRebuild.Text = rm.GetString("Dialog.Select.RebuildingDocument");
            labelRebuildErrorMessage.Text = rm.GetString("Dialog.Select.RebuildError");
            labelRebuildDescription.Text = rm.GetString("Dialog.Select.RebuildMessage");
            groupBoxDependencyCheck.Text = rm.GetString("Dialog.Select.DependencyCheck");
            labelMapTemplateInstance.Text = rm.GetString("Dialog.Select.WaitCheckInstances");

            saveDocumentsControl.Localize(rm);
            compilationSelectorTree.Localize(rm);

            documentDetails.Localize(rm);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Re-enables OK and runs the OK handler with the Rebuild tab still selected, which
        /// continues at RETAIN.
        /// </summary>
        private void buttonIgnoreBuildErrors_Click(object sender, EventArgs e)
        {
            // overrides the build check

            buttonOk.Enabled = true;
            buttonOk_Click(sender, e);
        }

        #endregion


    }
}
