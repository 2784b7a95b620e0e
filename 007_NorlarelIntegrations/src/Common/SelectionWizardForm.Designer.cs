namespace Norlarel.Integrations.Common
{
    partial class SelectionWizardForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectionWizardForm));
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.tabViewWizard = new Norlarel.Integrations.Common.User_Interface.User_Controls.TabView();
            this.tabPageSaveDocuments = new System.Windows.Forms.TabPage();
            this.saveDocumentsControl = new Norlarel.Integrations.Common.User_Interface.User_Controls.SaveDocumentsControl();
            this.tabPageInstanceCheck = new System.Windows.Forms.TabPage();
            this.groupBoxDependencyCheck = new System.Windows.Forms.GroupBox();
            this.labelMapTemplateInstance = new System.Windows.Forms.Label();
            this.pictureIComponentWarning = new System.Windows.Forms.PictureBox();
            this.labelIpartCheckoutMessage = new System.Windows.Forms.Label();
            this.tabPageSelectDocuments = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.compilationSelectorTree = new CompilationSelectorTree();
            this.documentDetails = new DocumentDetails2();
            this.tabPageSaveCompilation = new System.Windows.Forms.TabPage();
            this.saveDocumentsControl1 = new Norlarel.Integrations.Common.User_Interface.User_Controls.SaveDocumentsControl();
            this.tabPageSelectRebuild = new System.Windows.Forms.TabPage();
            this.groupBoxSelectRebuild = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.labelRebuildDescription = new System.Windows.Forms.Label();
            this.checkedListBoxRebuild = new System.Windows.Forms.CheckedListBox();
            this.tabPageRebuild = new System.Windows.Forms.TabPage();
            this.groupBoxRebuild = new System.Windows.Forms.GroupBox();
            this.panelRebuildError = new System.Windows.Forms.Panel();
            this.buttonIgnoreBuildErrors = new System.Windows.Forms.Button();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.labelRebuildErrorMessage = new System.Windows.Forms.Label();
            this.panelRebuildList = new System.Windows.Forms.Panel();
            this.tabPageSelectRetain = new System.Windows.Forms.TabPage();
            this.groupBoxSelectRetain = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelRetainDescription = new System.Windows.Forms.Label();
            this.checkedListBoxRetain = new System.Windows.Forms.CheckedListBox();
            this.toolTipWithTitle1 = new ToolTipWithTitle(this.components);
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.warningControl = new WarningControl();
            this.checkBoxKeepCheckedOut = new System.Windows.Forms.CheckBox();
            this.checkBoxForceNew = new System.Windows.Forms.CheckBox();
            this.panelMiddle.SuspendLayout();
            this.tabViewWizard.SuspendLayout();
            this.tabPageSaveDocuments.SuspendLayout();
            this.tabPageInstanceCheck.SuspendLayout();
            this.groupBoxDependencyCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIComponentWarning)).BeginInit();
            this.tabPageSelectDocuments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabPageSaveCompilation.SuspendLayout();
            this.tabPageSelectRebuild.SuspendLayout();
            this.groupBoxSelectRebuild.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabPageRebuild.SuspendLayout();
            this.groupBoxRebuild.SuspendLayout();
            this.panelRebuildError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.tabPageSelectRetain.SuspendLayout();
            this.groupBoxSelectRetain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.tabViewWizard);
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiddle.Location = new System.Drawing.Point(0, 0);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(1008, 704);
            this.panelMiddle.TabIndex = 14;
            // 
            // tabViewWizard
            // 
            this.tabViewWizard.Controls.Add(this.tabPageSaveDocuments);
            this.tabViewWizard.Controls.Add(this.tabPageInstanceCheck);
            this.tabViewWizard.Controls.Add(this.tabPageSelectDocuments);
            this.tabViewWizard.Controls.Add(this.tabPageSaveCompilation);
            this.tabViewWizard.Controls.Add(this.tabPageSelectRebuild);
            this.tabViewWizard.Controls.Add(this.tabPageRebuild);
            this.tabViewWizard.Controls.Add(this.tabPageSelectRetain);
            this.tabViewWizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabViewWizard.Location = new System.Drawing.Point(0, 0);
            this.tabViewWizard.Name = "tabViewWizard";
            this.tabViewWizard.Padding = new System.Drawing.Point(0, 0);
            this.tabViewWizard.SelectedIndex = 0;
            this.tabViewWizard.Size = new System.Drawing.Size(1008, 704);
            this.tabViewWizard.TabIndex = 0;
            // 
            // tabPageSaveDocuments
            // 
            this.tabPageSaveDocuments.BackColor = System.Drawing.Color.White;
            this.tabPageSaveDocuments.Controls.Add(this.saveDocumentsControl);
            this.tabPageSaveDocuments.Location = new System.Drawing.Point(4, 22);
            this.tabPageSaveDocuments.Name = "tabPageSaveDocuments";
            this.tabPageSaveDocuments.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSaveDocuments.Size = new System.Drawing.Size(1000, 678);
            this.tabPageSaveDocuments.TabIndex = 2;
            this.tabPageSaveDocuments.Text = "Save";
            // 
            // saveDocumentsControl
            // 
            this.saveDocumentsControl.BackColor = System.Drawing.Color.White;
            this.saveDocumentsControl.Location = new System.Drawing.Point(6, 6);
            this.saveDocumentsControl.Name = "saveDocumentsControl";
            this.saveDocumentsControl.Size = new System.Drawing.Size(977, 666);
            this.saveDocumentsControl.TabIndex = 0;
            // 
            // tabPageInstanceCheck
            // 
            this.tabPageInstanceCheck.BackColor = System.Drawing.Color.White;
            this.tabPageInstanceCheck.Controls.Add(this.groupBoxDependencyCheck);
            this.tabPageInstanceCheck.Location = new System.Drawing.Point(4, 22);
            this.tabPageInstanceCheck.Name = "tabPageInstanceCheck";
            this.tabPageInstanceCheck.Size = new System.Drawing.Size(1000, 678);
            this.tabPageInstanceCheck.TabIndex = 4;
            this.tabPageInstanceCheck.Text = "Instance Check";
            // 
            // groupBoxDependencyCheck
            // 
            this.groupBoxDependencyCheck.Controls.Add(this.labelMapTemplateInstance);
            this.groupBoxDependencyCheck.Controls.Add(this.pictureIComponentWarning);
            this.groupBoxDependencyCheck.Controls.Add(this.labelIpartCheckoutMessage);
            this.groupBoxDependencyCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxDependencyCheck.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBoxDependencyCheck.Location = new System.Drawing.Point(7, 6);
            this.groupBoxDependencyCheck.Name = "groupBoxDependencyCheck";
            this.groupBoxDependencyCheck.Padding = new System.Windows.Forms.Padding(20, 5, 0, 5);
            this.groupBoxDependencyCheck.Size = new System.Drawing.Size(985, 655);
            this.groupBoxDependencyCheck.TabIndex = 9;
            this.groupBoxDependencyCheck.TabStop = false;
            this.groupBoxDependencyCheck.Text = "iComponent consistency check";
            // 
            // labelMapTemplateInstance
            // 
            this.labelMapTemplateInstance.AutoSize = true;
            this.labelMapTemplateInstance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMapTemplateInstance.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelMapTemplateInstance.Location = new System.Drawing.Point(6, 27);
            this.labelMapTemplateInstance.Name = "labelMapTemplateInstance";
            this.labelMapTemplateInstance.Size = new System.Drawing.Size(74, 13);
            this.labelMapTemplateInstance.TabIndex = 7;
            this.labelMapTemplateInstance.Text = "Wait message";
            // 
            // pictureIComponentWarning
            // 
            this.pictureIComponentWarning.Image = global::Norlarel.Integrations.Common.Properties.Resources.warning;
            this.pictureIComponentWarning.Location = new System.Drawing.Point(9, 27);
            this.pictureIComponentWarning.Name = "pictureIComponentWarning";
            this.pictureIComponentWarning.Size = new System.Drawing.Size(35, 35);
            this.pictureIComponentWarning.TabIndex = 6;
            this.pictureIComponentWarning.TabStop = false;
            // 
            // labelIpartCheckoutMessage
            // 
            this.labelIpartCheckoutMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIpartCheckoutMessage.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelIpartCheckoutMessage.Location = new System.Drawing.Point(50, 27);
            this.labelIpartCheckoutMessage.Name = "labelIpartCheckoutMessage";
            this.labelIpartCheckoutMessage.Size = new System.Drawing.Size(602, 362);
            this.labelIpartCheckoutMessage.TabIndex = 5;
            this.labelIpartCheckoutMessage.Text = "message";
            // 
            // tabPageSelectDocuments
            // 
            this.tabPageSelectDocuments.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageSelectDocuments.Controls.Add(this.splitContainer1);
            this.tabPageSelectDocuments.Location = new System.Drawing.Point(4, 22);
            this.tabPageSelectDocuments.Name = "tabPageSelectDocuments";
            this.tabPageSelectDocuments.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSelectDocuments.Size = new System.Drawing.Size(1000, 678);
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
            this.splitContainer1.Panel1.Controls.Add(this.compilationSelectorTree);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.checkBoxKeepCheckedOut);
            this.splitContainer1.Panel2.Controls.Add(this.checkBoxForceNew);
            this.splitContainer1.Panel2.Controls.Add(this.documentDetails);
            this.splitContainer1.Size = new System.Drawing.Size(994, 672);
            this.splitContainer1.SplitterDistance = 328;
            this.splitContainer1.TabIndex = 0;
            // 
            // compilationSelectorTree
            // 
            this.compilationSelectorTree.BackColor = System.Drawing.SystemColors.Control;
            this.compilationSelectorTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compilationSelectorTree.Location = new System.Drawing.Point(0, 0);
            this.compilationSelectorTree.Name = "compilationSelectorTree";
            this.compilationSelectorTree.Selector = null;
            this.compilationSelectorTree.ShowAutoSelectDependantCheckbox = false;
            this.compilationSelectorTree.Size = new System.Drawing.Size(328, 672);
            this.compilationSelectorTree.TabIndex = 17;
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
            this.documentDetails.Size = new System.Drawing.Size(662, 672);
            this.documentDetails.TabIndex = 0;
            // 
            // tabPageSaveCompilation
            // 
            this.tabPageSaveCompilation.BackColor = System.Drawing.Color.White;
            this.tabPageSaveCompilation.Controls.Add(this.saveDocumentsControl1);
            this.tabPageSaveCompilation.Location = new System.Drawing.Point(4, 22);
            this.tabPageSaveCompilation.Name = "tabPageSaveCompilation";
            this.tabPageSaveCompilation.Size = new System.Drawing.Size(1000, 678);
            this.tabPageSaveCompilation.TabIndex = 5;
            this.tabPageSaveCompilation.Text = "SaveCompilation";
            // 
            // saveDocumentsControl1
            // 
            this.saveDocumentsControl1.BackColor = System.Drawing.Color.White;
            this.saveDocumentsControl1.Location = new System.Drawing.Point(7, 6);
            this.saveDocumentsControl1.Name = "saveDocumentsControl1";
            this.saveDocumentsControl1.Size = new System.Drawing.Size(985, 655);
            this.saveDocumentsControl1.TabIndex = 1;
            // 
            // tabPageSelectRebuild
            // 
            this.tabPageSelectRebuild.BackColor = System.Drawing.Color.White;
            this.tabPageSelectRebuild.Controls.Add(this.groupBoxSelectRebuild);
            this.tabPageSelectRebuild.Location = new System.Drawing.Point(4, 22);
            this.tabPageSelectRebuild.Name = "tabPageSelectRebuild";
            this.tabPageSelectRebuild.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSelectRebuild.Size = new System.Drawing.Size(1000, 678);
            this.tabPageSelectRebuild.TabIndex = 1;
            this.tabPageSelectRebuild.Text = "Select Rebuild";
            // 
            // groupBoxSelectRebuild
            // 
            this.groupBoxSelectRebuild.Controls.Add(this.pictureBox2);
            this.groupBoxSelectRebuild.Controls.Add(this.labelRebuildDescription);
            this.groupBoxSelectRebuild.Controls.Add(this.checkedListBoxRebuild);
            this.groupBoxSelectRebuild.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSelectRebuild.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBoxSelectRebuild.Location = new System.Drawing.Point(6, 6);
            this.groupBoxSelectRebuild.Name = "groupBoxSelectRebuild";
            this.groupBoxSelectRebuild.Padding = new System.Windows.Forms.Padding(20, 5, 0, 5);
            this.groupBoxSelectRebuild.Size = new System.Drawing.Size(986, 666);
            this.groupBoxSelectRebuild.TabIndex = 9;
            this.groupBoxSelectRebuild.TabStop = false;
            this.groupBoxSelectRebuild.Text = "Rebuild documents";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::Norlarel.Integrations.Common.Properties.Resources.warning;
            this.pictureBox2.Location = new System.Drawing.Point(9, 27);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(35, 35);
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            // 
            // labelRebuildDescription
            // 
            this.labelRebuildDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRebuildDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelRebuildDescription.Location = new System.Drawing.Point(50, 27);
            this.labelRebuildDescription.Name = "labelRebuildDescription";
            this.labelRebuildDescription.Size = new System.Drawing.Size(547, 50);
            this.labelRebuildDescription.TabIndex = 2;
            this.labelRebuildDescription.Text = "It is highly recommended that all documents are rebuilt before check-in / register to ensure the integrity of files in the vault.\r\nSelect which documents to rebuild:\r\n";
            // 
            // checkedListBoxRebuild
            // 
            this.checkedListBoxRebuild.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.checkedListBoxRebuild.CheckOnClick = true;
            this.checkedListBoxRebuild.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkedListBoxRebuild.FormattingEnabled = true;
            this.checkedListBoxRebuild.Location = new System.Drawing.Point(55, 86);
            this.checkedListBoxRebuild.Margin = new System.Windows.Forms.Padding(0);
            this.checkedListBoxRebuild.Name = "checkedListBoxRebuild";
            this.checkedListBoxRebuild.Size = new System.Drawing.Size(547, 300);
            this.checkedListBoxRebuild.TabIndex = 1;
            // 
            // tabPageRebuild
            // 
            this.tabPageRebuild.BackColor = System.Drawing.Color.White;
            this.tabPageRebuild.Controls.Add(this.groupBoxRebuild);
            this.tabPageRebuild.Location = new System.Drawing.Point(4, 22);
            this.tabPageRebuild.Name = "tabPageRebuild";
            this.tabPageRebuild.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRebuild.Size = new System.Drawing.Size(1000, 678);
            this.tabPageRebuild.TabIndex = 3;
            this.tabPageRebuild.Text = "Rebuild";
            // 
            // groupBoxRebuild
            // 
            this.groupBoxRebuild.Controls.Add(this.panelRebuildError);
            this.groupBoxRebuild.Controls.Add(this.panelRebuildList);
            this.groupBoxRebuild.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxRebuild.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBoxRebuild.Location = new System.Drawing.Point(6, 6);
            this.groupBoxRebuild.Name = "groupBoxRebuild";
            this.groupBoxRebuild.Padding = new System.Windows.Forms.Padding(20, 5, 0, 5);
            this.groupBoxRebuild.Size = new System.Drawing.Size(986, 666);
            this.groupBoxRebuild.TabIndex = 8;
            this.groupBoxRebuild.TabStop = false;
            this.groupBoxRebuild.Text = "Rebuilding documents...";
            // 
            // panelRebuildError
            // 
            this.panelRebuildError.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelRebuildError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelRebuildError.Controls.Add(this.buttonIgnoreBuildErrors);
            this.panelRebuildError.Controls.Add(this.pictureBox3);
            this.panelRebuildError.Controls.Add(this.labelRebuildErrorMessage);
            this.panelRebuildError.Location = new System.Drawing.Point(415, 192);
            this.panelRebuildError.Name = "panelRebuildError";
            this.panelRebuildError.Size = new System.Drawing.Size(243, 194);
            this.panelRebuildError.TabIndex = 9;
            this.panelRebuildError.Visible = false;
            // 
            // buttonIgnoreBuildErrors
            // 
            this.buttonIgnoreBuildErrors.BackColor = System.Drawing.SystemColors.Control;
            this.buttonIgnoreBuildErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.buttonIgnoreBuildErrors.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonIgnoreBuildErrors.Location = new System.Drawing.Point(18, 161);
            this.buttonIgnoreBuildErrors.Name = "buttonIgnoreBuildErrors";
            this.buttonIgnoreBuildErrors.Size = new System.Drawing.Size(210, 21);
            this.buttonIgnoreBuildErrors.TabIndex = 11;
            this.buttonIgnoreBuildErrors.Text = "button1";
            this.buttonIgnoreBuildErrors.UseVisualStyleBackColor = false;
            this.buttonIgnoreBuildErrors.Click += new System.EventHandler(this.buttonIgnoreBuildErrors_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::Norlarel.Integrations.Common.Properties.Resources.errorBig;
            this.pictureBox3.Location = new System.Drawing.Point(18, 43);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(36, 41);
            this.pictureBox3.TabIndex = 10;
            this.pictureBox3.TabStop = false;
            // 
            // labelRebuildErrorMessage
            // 
            this.labelRebuildErrorMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRebuildErrorMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelRebuildErrorMessage.Location = new System.Drawing.Point(60, 43);
            this.labelRebuildErrorMessage.Name = "labelRebuildErrorMessage";
            this.labelRebuildErrorMessage.Size = new System.Drawing.Size(159, 130);
            this.labelRebuildErrorMessage.TabIndex = 0;
            this.labelRebuildErrorMessage.Text = "The compilation contains\r\nbuild errors. \r\n\r\nPlease correct the errors in your document(s) before check-in.\r\n\r\n";
            // 
            // panelRebuildList
            // 
            this.panelRebuildList.AutoScroll = true;
            this.panelRebuildList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelRebuildList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelRebuildList.Location = new System.Drawing.Point(12, 30);
            this.panelRebuildList.Name = "panelRebuildList";
            this.panelRebuildList.Size = new System.Drawing.Size(646, 156);
            this.panelRebuildList.TabIndex = 0;
            // 
            // tabPageSelectRetain
            // 
            this.tabPageSelectRetain.BackColor = System.Drawing.Color.White;
            this.tabPageSelectRetain.Controls.Add(this.groupBoxSelectRetain);
            this.tabPageSelectRetain.Location = new System.Drawing.Point(4, 22);
            this.tabPageSelectRetain.Name = "tabPageSelectRetain";
            this.tabPageSelectRetain.Size = new System.Drawing.Size(1000, 678);
            this.tabPageSelectRetain.TabIndex = 6;
            this.tabPageSelectRetain.Text = "Select Retain";
            // 
            // groupBoxSelectRetain
            // 
            this.groupBoxSelectRetain.Controls.Add(this.pictureBox1);
            this.groupBoxSelectRetain.Controls.Add(this.labelRetainDescription);
            this.groupBoxSelectRetain.Controls.Add(this.checkedListBoxRetain);
            this.groupBoxSelectRetain.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSelectRetain.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBoxSelectRetain.Location = new System.Drawing.Point(7, 6);
            this.groupBoxSelectRetain.Name = "groupBoxSelectRetain";
            this.groupBoxSelectRetain.Padding = new System.Windows.Forms.Padding(20, 5, 0, 5);
            this.groupBoxSelectRetain.Size = new System.Drawing.Size(985, 669);
            this.groupBoxSelectRetain.TabIndex = 10;
            this.groupBoxSelectRetain.TabStop = false;
            this.groupBoxSelectRetain.Text = "Keep changes";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Norlarel.Integrations.Common.Properties.Resources.warning;
            this.pictureBox1.Location = new System.Drawing.Point(9, 27);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(35, 35);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // labelRetainDescription
            // 
            this.labelRetainDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRetainDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelRetainDescription.Location = new System.Drawing.Point(50, 27);
            this.labelRetainDescription.Name = "labelRetainDescription";
            this.labelRetainDescription.Size = new System.Drawing.Size(547, 50);
            this.labelRetainDescription.TabIndex = 2;
            this.labelRetainDescription.Text = "Some copied out documents have active changes that will be overwritten.\r\nSelect the documents you would like to keep during the operation.";
            // 
            // checkedListBoxRetain
            // 
            this.checkedListBoxRetain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.checkedListBoxRetain.CheckOnClick = true;
            this.checkedListBoxRetain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkedListBoxRetain.FormattingEnabled = true;
            this.checkedListBoxRetain.Location = new System.Drawing.Point(53, 77);
            this.checkedListBoxRetain.Margin = new System.Windows.Forms.Padding(0);
            this.checkedListBoxRetain.Name = "checkedListBoxRetain";
            this.checkedListBoxRetain.Size = new System.Drawing.Size(547, 285);
            this.checkedListBoxRetain.TabIndex = 1;
            // 
            // toolTipWithTitle1
            // 
            this.toolTipWithTitle1.AutoPopDelay = 25000;
            this.toolTipWithTitle1.InitialDelay = 300;
            this.toolTipWithTitle1.IsBalloon = true;
            this.toolTipWithTitle1.ReshowDelay = 100;
            this.toolTipWithTitle1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(688, 5);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(156, 45);
            this.buttonOk.TabIndex = 7;
            this.buttonOk.Text = "Proceed with check-in/register";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(846, 5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(156, 45);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonOk);
            this.panelBottom.Controls.Add(this.warningControl);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 704);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1008, 57);
            this.panelBottom.TabIndex = 13;
            // 
            // warningControl
            // 
            this.warningControl.Location = new System.Drawing.Point(3, 5);
            this.warningControl.Name = "warningControl";
            this.warningControl.Size = new System.Drawing.Size(679, 45);
            this.warningControl.TabIndex = 11;
            this.warningControl.Visible = false;
            // 
            // checkBoxKeepCheckedOut
            // 
            this.checkBoxKeepCheckedOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxKeepCheckedOut.AutoSize = true;
            this.checkBoxKeepCheckedOut.Location = new System.Drawing.Point(580, 652);
            this.checkBoxKeepCheckedOut.Name = "checkBoxKeepCheckedOut";
            this.checkBoxKeepCheckedOut.Size = new System.Drawing.Size(48, 17);
            this.checkBoxKeepCheckedOut.TabIndex = 10;
            this.checkBoxKeepCheckedOut.Text = "KCO";
            this.checkBoxKeepCheckedOut.UseVisualStyleBackColor = true;
            this.checkBoxKeepCheckedOut.CheckedChanged += new System.EventHandler(this.checkBoxKeepCheckedOut_CheckedChanged);
            this.checkBoxKeepCheckedOut.Visible = false;
            // 
            // checkBoxForceNew
            // 
            this.checkBoxForceNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxForceNew.AutoSize = true;
            this.checkBoxForceNew.Location = new System.Drawing.Point(580, 632);
            this.checkBoxForceNew.Name = "checkBoxForceNew";
            this.checkBoxForceNew.Size = new System.Drawing.Size(78, 17);
            this.checkBoxForceNew.TabIndex = 11;
            this.checkBoxForceNew.Text = "Force New";
            this.checkBoxForceNew.UseVisualStyleBackColor = true;
            this.checkBoxForceNew.CheckedChanged += new System.EventHandler(this.checkBoxForceNew_CheckedChanged);
            this.checkBoxForceNew.Visible = false;
            // 
            // SelectionWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1008, 761);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.panelBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "SelectionWizardForm";
            this.Text = "Selection Form";
            this.panelMiddle.ResumeLayout(false);
            this.tabViewWizard.ResumeLayout(false);
            this.tabPageSaveDocuments.ResumeLayout(false);
            this.tabPageInstanceCheck.ResumeLayout(false);
            this.groupBoxDependencyCheck.ResumeLayout(false);
            this.groupBoxDependencyCheck.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIComponentWarning)).EndInit();
            this.tabPageSelectDocuments.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabPageSaveCompilation.ResumeLayout(false);
            this.tabPageSelectRebuild.ResumeLayout(false);
            this.groupBoxSelectRebuild.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabPageRebuild.ResumeLayout(false);
            this.groupBoxRebuild.ResumeLayout(false);
            this.panelRebuildError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.tabPageSelectRetain.ResumeLayout(false);
            this.groupBoxSelectRetain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ToolTipWithTitle toolTipWithTitle1;
        private System.Windows.Forms.Panel panelMiddle;
        private Norlarel.Integrations.Common.User_Interface.User_Controls.TabView tabViewWizard;
        private System.Windows.Forms.TabPage tabPageSelectDocuments;
        private System.Windows.Forms.TabPage tabPageSelectRebuild;
        private System.Windows.Forms.TabPage tabPageSaveDocuments;
        private System.Windows.Forms.TabPage tabPageRebuild;
        private System.Windows.Forms.GroupBox groupBoxSelectRebuild;
        private System.Windows.Forms.CheckedListBox checkedListBoxRebuild;
        private System.Windows.Forms.GroupBox groupBoxRebuild;
        private System.Windows.Forms.Panel panelRebuildList;
        private System.Windows.Forms.Panel panelRebuildError;
        private System.Windows.Forms.Label labelRebuildErrorMessage;
        private System.Windows.Forms.Label labelRebuildDescription;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private CompilationSelectorTree compilationSelectorTree;
        private DocumentDetails2 documentDetails;
        private Norlarel.Integrations.Common.User_Interface.User_Controls.SaveDocumentsControl saveDocumentsControl;
        private WarningControl warningControl;
        private System.Windows.Forms.TabPage tabPageInstanceCheck;
        private System.Windows.Forms.GroupBox groupBoxDependencyCheck;
        private System.Windows.Forms.Label labelIpartCheckoutMessage;
        private System.Windows.Forms.PictureBox pictureIComponentWarning;
        private System.Windows.Forms.Label labelMapTemplateInstance;
        private System.Windows.Forms.TabPage tabPageSaveCompilation;
        private Norlarel.Integrations.Common.User_Interface.User_Controls.SaveDocumentsControl saveDocumentsControl1;
        private System.Windows.Forms.TabPage tabPageSelectRetain;
        private System.Windows.Forms.GroupBox groupBoxSelectRetain;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelRetainDescription;
        private System.Windows.Forms.CheckedListBox checkedListBoxRetain;
        private System.Windows.Forms.Button buttonIgnoreBuildErrors;
        private System.Windows.Forms.CheckBox checkBoxKeepCheckedOut;
        private System.Windows.Forms.CheckBox checkBoxForceNew;
    }
}
