/*
 * A modal wizard form that serves as the view for CopyStructureController, and the controller
 * drives it. The constructor passes the twelve delegates unchanged to the controller, builds the
 * controls, and then calls the controller's Load. The controller moves the wizard forward by
 * calling the Show*Step methods. Each of these selects a page of tabViewWizard and the matching
 * step in the navigation bar, then repaints at once. Proceed and Cancel clicks go back to the
 * controller. A Close request made before the form has a window handle is stored and carried out
 * in OnLoad.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norlarel.Common.Resources;
using Norlarel.Compilations;
using Norlarel.Integrations.Common.User_Interface.User_Controls;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// form implementing ICopyStructureView
    /// </summary>
    internal class CopyStructureForm : ModalBaseForm, ICopyStructureView
    {
        /// <summary>
        /// Created in the constructor before any control exists, and used by the Proceed and Cancel
        /// handlers that SetupUI adds.
        /// </summary>
        private CopyStructureController _controller;
        /// <summary>
        /// Holds a result that was requested before the window existed. Its default,
        /// DialogResult.None, means no close is pending, and OnLoad checks for that value.
        /// </summary>
        private DialogResult _resultBeforeShown;

        /// <summary>
        /// Owns the tooltip, because the tooltip is constructed with this container, so Dispose
        /// releases it through this field.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private WizardNavigationControl wizardNavigationControl1;
        private ToolTipWithTitle toolTipWithTitle1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Panel panelMiddle;
        private TabView tabViewWizard;
        private System.Windows.Forms.TabPage tabPageSelectRelated;
        private System.Windows.Forms.TabPage tabPageSelectDocuments;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Detail panel for the first selection page, bound whenever a node in
        /// compilationSelectorTree is selected.
        /// </summary>
        private DocumentDetails2 documentDetails;
        private System.Windows.Forms.TabPage tabPageCollectData;
        private System.Windows.Forms.TabPage tabPageRegister;
        private System.Windows.Forms.Panel panelBottom;
        private CompilationSelectorTree compilationSelectorTree;
        private System.Windows.Forms.Panel panelRebuildError;
        private System.Windows.Forms.Label labelSelectMessage;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelSelectRelatedMessage;
        private CompilationSelectorTree compilationSelectorTreeRelated;
        /// <summary>
        /// Shares the second split panel with documentDetailsCopyStructure, and the AfterSelect
        /// handler keeps exactly one of them visible.
        /// </summary>
        private DocumentDetails2 documentDetails2;
        private System.Windows.Forms.Label labelCollectInfo;
        private System.Windows.Forms.ProgressBar progressBarCollectInfo;
        private System.Windows.Forms.Label labelPrepareStructure;
        private DocumentDetailsCopyStructure documentDetailsCopyStructure;
        private System.Windows.Forms.TabPage tabPageSaveDocuments;
        private SaveDocumentsControl saveDocumentsControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyStructureForm"/> class.
        /// </summary>
        public CopyStructureForm(GetDocumentsDelegate getDocumentsToSaveDelegate, SaveDocumentsDelegate saveFilesDelegate, GetDocumentCompilationDelegate getCompilationDelegate, Action operationPrepareDelegate, GetParentDrawingsDelegate getDrawingsDelegate, CopyoutDelegate copyoutDelegate, GetUpdatedFileName getUpdatedFilenameDelegate, UpdateDocumentsDelegate updateDocumentsDelegate, GetDocumentInformationDelegate getInformationDelegate, CloseDocumentDelegate closeDocumentDelegate, OpenDocumentDelegate openDocumentDelegate, Action parseDocumentsForCheckinDelegate)
        {
            // The controller receives this form while every control field is still null, and the
            // fields are only filled by InitializeComponent on the next line.
            _controller = new CopyStructureController(this, getDocumentsToSaveDelegate, saveFilesDelegate, getCompilationDelegate, operationPrepareDelegate, getDrawingsDelegate, copyoutDelegate, getUpdatedFilenameDelegate, updateDocumentsDelegate, getInformationDelegate, closeDocumentDelegate, openDocumentDelegate, parseDocumentsForCheckinDelegate);
            InitializeComponent();
            // Load runs inside the constructor, so any step it shows or any Close it requests
            // happens before the form has a handle.
            _controller.Load();
        }



        protected override Size FormMinSize
        {
            get
            {

                // A new 800 by 600 size is returned on each get, which is larger than the
                // designer's 721 by 538 client size.
                return new Size(800, 600);
            }
        }


        /// <summary>
        /// sets up UI.
        /// </summary>
        public void SetupUI()
        {
            // Three styles colour the navigation steps: green for completed, orange for current,
            // and grey for upcoming, all with white text.
            this.wizardNavigationControl1.CompletedSteoStyle.TextColor = System.Drawing.Color.White;
            this.wizardNavigationControl1.CompletedSteoStyle.BackgroundColor = System.Drawing.Color.FromArgb(255, 102, 153, 102);
            this.wizardNavigationControl1.CurrentStepStyle.TextColor = System.Drawing.Color.White;
            this.wizardNavigationControl1.CurrentStepStyle.BackgroundColor = System.Drawing.Color.FromArgb(255, 195, 102, 21);
            this.wizardNavigationControl1.UpcomingStepStyle.TextColor = System.Drawing.Color.White;
            this.wizardNavigationControl1.UpcomingStepStyle.BackgroundColor = System.Drawing.Color.FromArgb(255, 194, 194, 194);
            // The order of these four names sets the navigation indices 0 to 3 that the Show*Step
            // methods select: Select, SelectRelated, PrepareNewStructure, Register.
            this.wizardNavigationControl1.Steps = new[]
	{
            NorlarelFileResourceManager.Get().GetString("CopyStructure.Step.Select"),
            NorlarelFileResourceManager.Get().GetString("CopyStructure.Step.SelectRelated"),
            NorlarelFileResourceManager.Get().GetString("CopyStructure.Step.PrepareNewStructure"),
            NorlarelFileResourceManager.Get().GetString("CopyStructure.Step.Register")
	};
            // These two values replace the designer's Control separator colour and its zero
            // padding.
            this.wizardNavigationControl1.SeparatorColor = System.Drawing.Color.FromArgb(255, 232, 232, 232);
            this.wizardNavigationControl1.HorisontalStepPadding = 10;
            this.compilationSelectorTree.AfterSelect += (sender, e) =>
            {
                // The preview is turned on here because the designer creates the panel with it
                // off.
                this.documentDetails.DisplayPreviewImage = true;
                this.documentDetails.DataBind(e.Document.Content);
            };
            this.compilationSelectorTree.NumberOfSelectedNodesChanged += (sender, e) =>
            {
                // The count is taken from the first selection tree only, so Proceed becomes
                // disabled whenever no node is checked there. The related tree has no such
                // handler.
                this.buttonOk.Enabled = this.compilationSelectorTree.NumberOfSelectedNodes > 0;
            };
            // SetupUI adds these handlers each time it runs, so two calls would make one click
            // call Next or Abort twice.
            this.buttonOk.Click += (sender, e) => { _controller.Next(); };
            this.buttonCancel.Click += (sender, e) => { _controller.Abort(); };

            this.compilationSelectorTreeRelated.AfterSelect += (sender, e) =>
            {

                // A document whose server status is NoLocalCopy gets the copy-structure
                // details panel instead of the normal details. The two panels share one split
                // panel, so exactly one is made visible and docked to fill it.
                if (e.Document.Content.SessionData.FileFromServer.ServerStatus == Norlarel.Client.ServerStatus.NoLocalCopy)
                {
                    // Hide the normal details first, so that it does not show under the docked
                    // copy-structure panel.
                    this.documentDetails2.Visible = false;


                    // Docking is set here because the designer gives both panels a fixed location
                    // and size.
                    this.documentDetailsCopyStructure.Dock = DockStyle.Fill;


                    // The name stays null for a document with no parents. Otherwise it comes from
                    // the first parent only, even when there are several.
                    String parentDisplayName = null;
                    if (e.Document.ParentCount > 0)
                        parentDisplayName = e.Document.ParentItems.First().Content.DisplayName;


                    this.documentDetailsCopyStructure.DataBind(e.Document.Content,parentDisplayName);
                    this.documentDetailsCopyStructure.Visible = true;
                 
                    return;
                }
                else
                {
                    this.documentDetailsCopyStructure.Visible = false;
                    // Dock again on every selection, because a selection of the other kind may
                    // have just hidden this panel.
                    this.documentDetails2.Dock = DockStyle.Fill;

                    this.documentDetails2.DisplayPreviewImage = true;
                    this.documentDetails2.DataBind(e.Document.Content);
                    this.documentDetails2.Visible = true;
                }
            };
        }

        /// <summary>
        /// Shows the step where the user is asked if documents should be saved.
        /// </summary>
        /// <param name="getDocumentsToSaveDelegate">The delegate used to get documents to save.</param>
        /// <param name="saveFilesDelegate">The delegate used to save files from ECM.</param>
        public void ShowSaveDocumentsStep(GetDocumentsDelegate getDocumentsToSaveDelegate,
            SaveDocumentsDelegate saveFilesDelegate)
        {
            // The save page runs before any numbered step, so the navigation index is set to -1,
            // which matches none of the four step names.
            this.saveDocumentsControl.Initialize(getDocumentsToSaveDelegate, saveFilesDelegate, false, "Dialog.Select.SaveMessage");
            this.tabViewWizard.SelectedIndex = 0;
            this.wizardNavigationControl1.SelectedIndex = -1;
            // Every Show*Step method rebuilds the navigation bar after changing SelectedIndex, so
            // that the new step is drawn with the current-step style.
            this.wizardNavigationControl1.CreateChildControls();
            // Update paints pending invalid regions immediately instead of waiting for the message
            // loop.
            this.Update();
        }

        /// <summary>
        /// Shows the step where the user selects the documents to copy.
        /// </summary>
        /// <param name="selector">The selector containing data to show</param>
        public void ShowSelectDocumentStep(CompilationSelector<String, IDocumentInformation> selector)
        {
            // Page 1 holds the first selection tree, because the designer adds the tab pages in
            // the order save, select, select related, collect data, register.
            this.tabViewWizard.SelectedIndex = 1;
            this.compilationSelectorTree.Selector = selector;
            // The checkbox is hidden again each time a selector is assigned, whatever the designer
            // set.
            this.compilationSelectorTree.ShowAutoSelectDependantCheckbox = false;
            this.wizardNavigationControl1.SelectedIndex = 0;
            this.wizardNavigationControl1.CreateChildControls();
            this.Update();
        }

        /// <summary>
        /// Shows the step where the user selects related documents to copy.
        /// </summary>
        /// <param name="selector">The selector containing data to show</param>
        public void ShowSelectRelatedDocumentStep(CompilationSelector<String, IDocumentInformation> selector)
        {
            // This step uses the second tree, whose AfterSelect chooses between the two detail
            // panels.
            this.tabViewWizard.SelectedIndex = 2;
            this.compilationSelectorTreeRelated.Selector = selector;
            this.compilationSelectorTreeRelated.ShowAutoSelectDependantCheckbox = false;
            this.wizardNavigationControl1.SelectedIndex = 1;
            this.wizardNavigationControl1.CreateChildControls();
            this.Update();
        }

        /// <summary>
        /// Shows the step where the new structure is prepared.
        /// </summary> 
        /// <param name="defaultDescription">The default decription when starting the prepare.</param>
        public void ShowPrepareNewStructureStep(String defaultDescription)
        {
            // Both buttons are disabled, and nothing in this method enables them again, so the
            // prepare page cannot be skipped or cancelled from the form.
            this.buttonCancel.Enabled = false;
            this.labelCollectInfo.Text = defaultDescription;
            this.buttonOk.Enabled = false;
            // Page 3 is the collect-data page that holds the progress bar and labels that
            // UpdatePrepareNewStructureStep refreshes.
            this.tabViewWizard.SelectedIndex = 3;
            this.wizardNavigationControl1.SelectedIndex = 2;
            this.wizardNavigationControl1.CreateChildControls();
            this.Update();
        }


        /// <summary>
        /// Updates the UI during the prepare step
        /// </summary>
        /// <param name="stepCount"> The step count.</param>
        /// <param name="currentIndex">Index of the current step.</param>
        /// <param name="currentStepDescription">The current step description.</param>
        public void UpdatePrepareNewStructureStep(Int32 stepCount, Int32 currentIndex, String currentStepDescription)
        {
            this.labelCollectInfo.Text = currentStepDescription;
            // The percentage is rounded with Math.Round. For example, 8 steps with index 3 gives
            // 37.5, which rounds to 38. The index must stay between 0 and stepCount, and stepCount
            // must be above zero, or the value leaves the bar's default 0 to 100 range and the
            // setter throws.
            this.progressBarCollectInfo.Value = (Int32)Math.Round(100d * currentIndex / stepCount);
            // Invalidating and then updating the page makes the new text and bar value paint
            // before this method returns.
            this.tabPageCollectData.Invalidate();
            this.tabPageCollectData.Update();
        }


        /// <summary>
        /// Shows the step where the user is shown the registration progress.
        /// </summary>
        public void ShowRegistrationStep()
        {
            // Registration disables both buttons in the same way as the prepare step, and shows
            // page 4 with navigation step 3.
            this.buttonOk.Enabled = false;
            this.buttonCancel.Enabled = false;
            this.tabViewWizard.SelectedIndex = 4;
            this.wizardNavigationControl1.SelectedIndex = 3;
            this.wizardNavigationControl1.CreateChildControls();
            this.Update();
        }

        /// <summary>
        /// Returns the list of documents that should be saved.
        /// </summary>
        /// <returns>
        /// A list containing the DataItem objects that the user said the program should save.
        /// </returns>
        public DataItem[] GetSaveList()
        {
            // This returns whatever the save control holds after the user's choices on the save
            // page.
            return this.saveDocumentsControl.SaveList;
        }

        /// <summary>
        /// Refreshes the U i.
        /// </summary>
        public void RefreshUI()
        {
            // This is the same invalidate-then-update pattern as the prepare step, applied to the
            // whole form.
            Invalidate();
            Update();
        }

        /// <summary>
        /// Closes the Form with the specified result.
        /// </summary>
        /// <param name="res">The result.</param>
        public void Close(DialogResult res)
        {
            // Before the form is shown (the controller loads in the constructor), Close would
            // dispose it under its caller; OnLoad closes it with the result instead.
            if (!IsHandleCreated)
            {
                _resultBeforeShown = res;
                return;
            }
            // Setting DialogResult before Close makes ShowDialog return res to its caller.
            this.DialogResult = res;
            Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // By now the handle exists, so the call below closes the form instead of storing the
            // result again.
            if (_resultBeforeShown != DialogResult.None)
            {
                Close(_resultBeforeShown);
            }
        }

        /// <summary>
        /// Localizes the form.
        /// </summary>
        /// <param name="rm">The rm.</param>
        protected override void Localize(NorlarelFileResourceManager rm)
        {
            // These resource strings replace the English texts set by the designer.
            this.buttonCancel.Text = rm.GetString("Dialog.ButtonCancel");
            this.labelSelectMessage.Text = rm.GetString("CopyStructure.SelectMessage");
            this.labelSelectRelatedMessage.Text = rm.GetString("CopyStructure.SelectRelatedMessage");
            this.labelPrepareStructure.Text = rm.GetString("CopyStructure.PrepareStructureMessage");
            // Child controls that localize themselves receive the same resource manager.
            this.compilationSelectorTree.Localize(rm);
            this.compilationSelectorTreeRelated.Localize(rm);
            this.documentDetails.Localize(rm);
            this.saveDocumentsControl.Localize(rm);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes the tooltip, and base.Dispose disposes the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyStructureForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.tabViewWizard = new TabView();
            this.tabPageSaveDocuments = new System.Windows.Forms.TabPage();
            this.saveDocumentsControl = new SaveDocumentsControl();
            this.tabPageSelectDocuments = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelRebuildError = new System.Windows.Forms.Panel();
            this.labelSelectMessage = new System.Windows.Forms.Label();
            this.compilationSelectorTree = new CompilationSelectorTree();
            this.documentDetails = new DocumentDetails2();
            this.tabPageSelectRelated = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelSelectRelatedMessage = new System.Windows.Forms.Label();
            this.compilationSelectorTreeRelated = new CompilationSelectorTree();
            this.documentDetailsCopyStructure = new DocumentDetailsCopyStructure();
            this.documentDetails2 = new DocumentDetails2();
            this.tabPageCollectData = new System.Windows.Forms.TabPage();
            this.labelPrepareStructure = new System.Windows.Forms.Label();
            this.progressBarCollectInfo = new System.Windows.Forms.ProgressBar();
            this.labelCollectInfo = new System.Windows.Forms.Label();
            this.tabPageRegister = new System.Windows.Forms.TabPage();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.wizardNavigationControl1 = new WizardNavigationControl();
            this.toolTipWithTitle1 = new ToolTipWithTitle(this.components);
            this.panelMiddle.SuspendLayout();
            this.tabViewWizard.SuspendLayout();
            this.tabPageSaveDocuments.SuspendLayout();
            this.tabPageSelectDocuments.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelRebuildError.SuspendLayout();
            this.tabPageSelectRelated.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageCollectData.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(559, 5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(156, 45);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(401, 5);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(156, 45);
            this.buttonOk.TabIndex = 7;
            this.buttonOk.Text = "Proceed";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.tabViewWizard);
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiddle.Location = new System.Drawing.Point(0, 0);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(721, 481);
            this.panelMiddle.TabIndex = 16;
            // 
            // tabViewWizard
            // 
            this.tabViewWizard.Controls.Add(this.tabPageSaveDocuments);
            this.tabViewWizard.Controls.Add(this.tabPageSelectDocuments);
            this.tabViewWizard.Controls.Add(this.tabPageSelectRelated);
            this.tabViewWizard.Controls.Add(this.tabPageCollectData);
            this.tabViewWizard.Controls.Add(this.tabPageRegister);
            this.tabViewWizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabViewWizard.Location = new System.Drawing.Point(0, 0);
            this.tabViewWizard.Name = "tabViewWizard";
            this.tabViewWizard.Padding = new System.Drawing.Point(0, 0);
            this.tabViewWizard.SelectedIndex = 0;
            this.tabViewWizard.Size = new System.Drawing.Size(721, 481);
            this.tabViewWizard.TabIndex = 0;
            // 
            // tabPageSaveDocuments
            // 
            this.tabPageSaveDocuments.Controls.Add(this.saveDocumentsControl);
            this.tabPageSaveDocuments.Location = new System.Drawing.Point(4, 22);
            this.tabPageSaveDocuments.Name = "tabPageSaveDocuments";
            this.tabPageSaveDocuments.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSaveDocuments.Size = new System.Drawing.Size(713, 455);
            this.tabPageSaveDocuments.TabIndex = 4;
            this.tabPageSaveDocuments.Text = "Save";
            this.tabPageSaveDocuments.UseVisualStyleBackColor = true;
            // 
            // saveDocumentsControl
            // 
            this.saveDocumentsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.saveDocumentsControl.BackColor = System.Drawing.Color.Transparent;
            this.saveDocumentsControl.Location = new System.Drawing.Point(6, 6);
            this.saveDocumentsControl.Name = "saveDocumentsControl";
            this.saveDocumentsControl.Size = new System.Drawing.Size(701, 370);
            this.saveDocumentsControl.TabIndex = 0;
            // 
            // tabPageSelectDocuments
            // 
            this.tabPageSelectDocuments.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageSelectDocuments.Controls.Add(this.splitContainer1);
            this.tabPageSelectDocuments.Location = new System.Drawing.Point(4, 22);
            this.tabPageSelectDocuments.Name = "tabPageSelectDocuments";
            this.tabPageSelectDocuments.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSelectDocuments.Size = new System.Drawing.Size(713, 455);
            this.tabPageSelectDocuments.TabIndex = 0;
            this.tabPageSelectDocuments.Text = "Select";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelRebuildError);
            this.splitContainer1.Panel1.Controls.Add(this.compilationSelectorTree);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.documentDetails);
            this.splitContainer1.Size = new System.Drawing.Size(707, 449);
            this.splitContainer1.SplitterDistance = 233;
            this.splitContainer1.TabIndex = 0;
            // 
            // panelRebuildError
            // 
            this.panelRebuildError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelRebuildError.BackColor = System.Drawing.SystemColors.Control;
            this.panelRebuildError.BackgroundImage = Properties.Resources.post_it1;
            this.panelRebuildError.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelRebuildError.Controls.Add(this.labelSelectMessage);
            this.panelRebuildError.Location = new System.Drawing.Point(0, 278);
            this.panelRebuildError.Name = "panelRebuildError";
            this.panelRebuildError.Size = new System.Drawing.Size(233, 171);
            this.panelRebuildError.TabIndex = 19;
            // 
            // labelSelectMessage
            // 
            this.labelSelectMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelSelectMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSelectMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSelectMessage.Location = new System.Drawing.Point(17, 19);
            this.labelSelectMessage.Name = "labelSelectMessage";
            this.labelSelectMessage.Size = new System.Drawing.Size(182, 130);
            this.labelSelectMessage.TabIndex = 0;
            this.labelSelectMessage.Text = "Check the documents you would like to copy into a new structure\r\n\r\nUnchecked documents will be reused in the new structure.\r\n\r\nIf a child document is copied, the parent documents must also be copied\r\n";
            // 
            // compilationSelectorTree
            // 
            this.compilationSelectorTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.compilationSelectorTree.BackColor = System.Drawing.SystemColors.Control;
            this.compilationSelectorTree.Location = new System.Drawing.Point(-2, 0);
            this.compilationSelectorTree.Name = "compilationSelectorTree";
            this.compilationSelectorTree.Selector = null;
            this.compilationSelectorTree.ShowAutoSelectDependantCheckbox = false;
            this.compilationSelectorTree.Size = new System.Drawing.Size(233, 276);
            this.compilationSelectorTree.TabIndex = 18;
            this.compilationSelectorTree.WhatToDisplay = CompilationSelectorTree.WhatToDisplayInTree.AllDocuments;
            // 
            // documentDetails
            // 
            this.documentDetails.BackColor = System.Drawing.SystemColors.Control;
            this.documentDetails.DisplayPreviewImage = false;
            this.documentDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentDetails.Location = new System.Drawing.Point(0, 0);
            this.documentDetails.MinimumSize = new System.Drawing.Size(400, 300);
            this.documentDetails.Name = "documentDetails";
            this.documentDetails.Size = new System.Drawing.Size(470, 449);
            this.documentDetails.TabIndex = 0;
            // 
            // tabPageSelectRelated
            // 
            this.tabPageSelectRelated.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageSelectRelated.Controls.Add(this.splitContainer2);
            this.tabPageSelectRelated.Location = new System.Drawing.Point(4, 22);
            this.tabPageSelectRelated.Name = "tabPageSelectRelated";
            this.tabPageSelectRelated.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSelectRelated.Size = new System.Drawing.Size(713, 455);
            this.tabPageSelectRelated.TabIndex = 2;
            this.tabPageSelectRelated.Text = "Select Related";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panel1);
            this.splitContainer2.Panel1.Controls.Add(this.compilationSelectorTreeRelated);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.documentDetailsCopyStructure);
            this.splitContainer2.Panel2.Controls.Add(this.documentDetails2);
            this.splitContainer2.Size = new System.Drawing.Size(707, 449);
            this.splitContainer2.SplitterDistance = 233;
            this.splitContainer2.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.BackgroundImage = Properties.Resources.post_it1;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.labelSelectRelatedMessage);
            this.panel1.Location = new System.Drawing.Point(0, 278);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(233, 171);
            this.panel1.TabIndex = 19;
            // 
            // labelSelectRelatedMessage
            // 
            this.labelSelectRelatedMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelSelectRelatedMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSelectRelatedMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSelectRelatedMessage.Location = new System.Drawing.Point(17, 19);
            this.labelSelectRelatedMessage.Name = "labelSelectRelatedMessage";
            this.labelSelectRelatedMessage.Size = new System.Drawing.Size(182, 130);
            this.labelSelectRelatedMessage.TabIndex = 0;
            this.labelSelectRelatedMessage.Text = "Some of the documents about to be copied are diretly referenced by drawings. \r\n\r\nSelect the drawings you would also like to make a copy of.\r\n ";
            // 
            // compilationSelectorTreeRelated
            // 
            this.compilationSelectorTreeRelated.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.compilationSelectorTreeRelated.BackColor = System.Drawing.SystemColors.Control;
            this.compilationSelectorTreeRelated.Location = new System.Drawing.Point(-2, 0);
            this.compilationSelectorTreeRelated.Name = "compilationSelectorTreeRelated";
            this.compilationSelectorTreeRelated.Selector = null;
            this.compilationSelectorTreeRelated.ShowAutoSelectDependantCheckbox = false;
            this.compilationSelectorTreeRelated.Size = new System.Drawing.Size(233, 276);
            this.compilationSelectorTreeRelated.TabIndex = 18;
            this.compilationSelectorTreeRelated.WhatToDisplay = CompilationSelectorTree.WhatToDisplayInTree.AllDocuments;
            // 
            // documentDetailsCopyStructure
            // 
            this.documentDetailsCopyStructure.Location = new System.Drawing.Point(3, 335);
            this.documentDetailsCopyStructure.Name = "documentDetailsCopyStructure";
            this.documentDetailsCopyStructure.Size = new System.Drawing.Size(243, 83);
            this.documentDetailsCopyStructure.TabIndex = 2;
            // 
            // documentDetails2
            // 
            this.documentDetails2.BackColor = System.Drawing.SystemColors.Control;
            this.documentDetails2.DisplayPreviewImage = false;
            this.documentDetails2.Location = new System.Drawing.Point(37, 29);
            this.documentDetails2.MinimumSize = new System.Drawing.Size(400, 300);
            this.documentDetails2.Name = "documentDetails2";
            this.documentDetails2.Size = new System.Drawing.Size(400, 300);
            this.documentDetails2.TabIndex = 1;
            // 
            // tabPageCollectData
            // 
            this.tabPageCollectData.Controls.Add(this.labelPrepareStructure);
            this.tabPageCollectData.Controls.Add(this.progressBarCollectInfo);
            this.tabPageCollectData.Controls.Add(this.labelCollectInfo);
            this.tabPageCollectData.Location = new System.Drawing.Point(4, 22);
            this.tabPageCollectData.Name = "tabPageCollectData";
            this.tabPageCollectData.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCollectData.Size = new System.Drawing.Size(713, 455);
            this.tabPageCollectData.TabIndex = 1;
            this.tabPageCollectData.Text = "Collect data";
            this.tabPageCollectData.UseVisualStyleBackColor = true;
            // 
            // labelPrepareStructure
            // 
            this.labelPrepareStructure.AutoSize = true;
            this.labelPrepareStructure.Location = new System.Drawing.Point(30, 163);
            this.labelPrepareStructure.Name = "labelPrepareStructure";
            this.labelPrepareStructure.Size = new System.Drawing.Size(271, 13);
            this.labelPrepareStructure.TabIndex = 2;
            this.labelPrepareStructure.Text = "Please wait while your new structure is beeing prepared.";
            // 
            // progressBarCollectInfo
            // 
            this.progressBarCollectInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarCollectInfo.Location = new System.Drawing.Point(33, 191);
            this.progressBarCollectInfo.Name = "progressBarCollectInfo";
            this.progressBarCollectInfo.Size = new System.Drawing.Size(641, 23);
            this.progressBarCollectInfo.TabIndex = 1;
            // 
            // labelCollectInfo
            // 
            this.labelCollectInfo.AutoSize = true;
            this.labelCollectInfo.Location = new System.Drawing.Point(30, 228);
            this.labelCollectInfo.Name = "labelCollectInfo";
            this.labelCollectInfo.Size = new System.Drawing.Size(83, 13);
            this.labelCollectInfo.TabIndex = 0;
            this.labelCollectInfo.Text = "Step description";
            // 
            // tabPageRegister
            // 
            this.tabPageRegister.Location = new System.Drawing.Point(4, 22);
            this.tabPageRegister.Name = "tabPageRegister";
            this.tabPageRegister.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRegister.Size = new System.Drawing.Size(713, 455);
            this.tabPageRegister.TabIndex = 3;
            this.tabPageRegister.Text = "register";
            this.tabPageRegister.UseVisualStyleBackColor = true;
            // 
            // panelBottom
            // 
            this.panelBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonOk);
            this.panelBottom.Controls.Add(this.wizardNavigationControl1);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 481);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(721, 57);
            this.panelBottom.TabIndex = 15;
            // 
            // wizardNavigationControl1
            // 
            this.wizardNavigationControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizardNavigationControl1.HorisontalStepPadding = 0;
            this.wizardNavigationControl1.Location = new System.Drawing.Point(6, 9);
            this.wizardNavigationControl1.Name = "wizardNavigationControl1";
            this.wizardNavigationControl1.SelectedIndex = 0;
            this.wizardNavigationControl1.SeparatorColor = System.Drawing.SystemColors.Control;
            this.wizardNavigationControl1.Size = new System.Drawing.Size(392, 39);
            this.wizardNavigationControl1.Steps = null;
            this.wizardNavigationControl1.StepTransitionWidth = 20;
            this.wizardNavigationControl1.TabIndex = 0;
            // 
            // toolTipWithTitle1
            // 
            this.toolTipWithTitle1.AutoPopDelay = 25000;
            this.toolTipWithTitle1.InitialDelay = 300;
            this.toolTipWithTitle1.IsBalloon = true;
            this.toolTipWithTitle1.ReshowDelay = 100;
            this.toolTipWithTitle1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // CopyStructureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(721, 538);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.panelBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CopyStructureForm";
            this.Text = "CopyStructureForm";
            this.panelMiddle.ResumeLayout(false);
            this.tabViewWizard.ResumeLayout(false);
            this.tabPageSaveDocuments.ResumeLayout(false);
            this.tabPageSelectDocuments.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelRebuildError.ResumeLayout(false);
            this.tabPageSelectRelated.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPageCollectData.ResumeLayout(false);
            this.tabPageCollectData.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
