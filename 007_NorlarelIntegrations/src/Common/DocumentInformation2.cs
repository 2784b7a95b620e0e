/*
 * Provides a base form that marks document trees by server status and fills a warning control, and
 * a dialog built on it that shows a compilation as a tree beside a details panel. Every WinForms
 * node's Tag must hold a compilation TreeNode of IDocumentInformation; nodes not at the latest
 * version turn italic and inconsistent ones get a star suffix. The dialog's constructor sets the
 * warning, binds the compilation and then styles the tree, and selecting a node picks which of two
 * details controls is visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Norlarel.Common;
using Norlarel.Common.Resources;
using Norlarel.Client;

namespace Norlarel.Integrations.Common
{
	/// <summary>
	/// Base form with shared styling and warning logic for trees whose TreeNode.Tag holds a Norlarel
	/// TreeNode of IDocumentInformation.
	/// </summary>
	public class DocumentSelectForm : ModalBaseForm
	{
		/// <summary>
		/// Leaves TranslationApi null.
		/// </summary>
		public DocumentSelectForm()
		{
		}

		public DocumentSelectForm(ITranslationApi translationApi)
		{
			TranslationApi = translationApi;
		}

		/// <summary>
		/// Labels of the host for template definitions and instances; null when none was given.
		/// </summary>
		protected ITranslationApi TranslationApi { get; private set; }

		/// <summary>
		/// Generic method for setting fonts for treenodes based on status
		/// </summary>
		/// <param name="tnc">Nodecollection to inspect</param>
		protected void SetNodeStyle(TreeNodeCollection tnc)
		{
			// A null or empty collection ends the recursion.
			if (tnc == null || tnc.Count == 0)
			{
				return;
			}

			foreach (TreeNode tn in tnc)
			{
				// Recurse down heirarchy
				SetNodeStyle(tn.Nodes);

				// Children are styled before their parent; each Tag must be a non-null compilation
				// TreeNode of IDocumentInformation, or the cast or the Content access throws.
				Norlarel.Compilations.TreeNode<IDocumentInformation> n = (Norlarel.Compilations.TreeNode<IDocumentInformation>)tn.Tag;
				if (!CheckNodeIslatestVersion(n.Content))
				{
					tn.NodeFont = new Font(tn.TreeView.Font, FontStyle.Italic); // set font to Italic if new versions of Files exist
				}
				// Structure inconsistency wins, so a node inconsistent both ways gets only " *";
				// each call appends again, so a tree should be styled once after it is filled.
				if (CheckNodeIsInconsistentStructure(n.Content))
				{
					tn.Text += " *"; // mark nodes with inconsistent structures
				}
				else if (CheckNodeIsInconsistentComponent(n.Content))
				{
					tn.Text += " **"; // mark nodes with inconsistent components
				}
			}
		}

		/// <summary>
		/// Returns false if file represented by node is not latest version on server, or outdated(due change of region)
		/// </summary>
		/// <param name="di"></param>
		/// <returns></returns>
		protected static bool CheckNodeIslatestVersion(IDocumentInformation di)
		{
			// No session data or no server file counts as latest; otherwise the file must be the
			// latest version and not outdated.
			return (di.SessionData == null || di.SessionData.FileFromServer == null || (di.SessionData.FileFromServer.IsLatestVersion && !di.SessionData.FileFromServer.IsOutDated));
		}

		protected static bool CheckNodeIsInconsistentStructure(IDocumentInformation di)
		{
			// Missing session data or server file counts as consistent, as in the component check
			// below.
			return (di.SessionData != null && di.SessionData.FileFromServer != null && di.SessionData.FileFromServer.StructureIsInconsistent);
		}

		protected static bool CheckNodeIsInconsistentComponent(IDocumentInformation di)
		{
			return (di.SessionData != null && di.SessionData.FileFromServer != null && di.SessionData.FileFromServer.ComponentIsInconsistent);
		}

		/// <summary>
		/// Update warning control
		/// </summary>
		protected void SetupWarningControl(WarningControl warningControl, IDocumentInformation[] nodes, bool showInconsistentAsError)
		{
			// Only structure inconsistency and outdated versions raise a warning here; component
			// inconsistency does not.
			bool showNotLatest = nodes.Any(n => !CheckNodeIslatestVersion(n));
			WarningText wtsub = new WarningText(NorlarelFileResourceManager.Get().GetString("Dialog.Information.WarningNotLatest"), String.Empty, false); // for later expansion w/dyn. info
			// Structure inconsistency takes the first line, with the embedded hint and the
			// caller's error flag, and moves any not-latest warning to the second line; when
			// neither case applies the control is left as it was.
			if (nodes.Any(n => CheckNodeIsInconsistentStructure(n))) // show warning if there exists any with warnings, doesn't matter if there are others without
			{
				warningControl.Visible = true;
				warningControl.WarningText1 = new WarningText("(*) " + NorlarelFileResourceManager.Get().GetString("Dialog.Information.WarningNotConsistent"), GetHintText(), showInconsistentAsError);
				warningControl.WarningText2 = showNotLatest ? wtsub : null;
			}
			else if (showNotLatest)
			{
				// With only outdated versions, the not-latest text stands alone on the first line.
				warningControl.Visible = true;
				warningControl.WarningText1 = wtsub;
				warningControl.WarningText2 = null;
			}
		}

        private void InitializeComponent()
        {
			this.SuspendLayout();
			// 
			// DocumentSelectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(487, 461);
			this.Name = "DocumentSelectForm";
			this.ResumeLayout(false);
		}

		private static String GetHintText()
		{
			// Reads the hint from a text resource embedded in this assembly; a missing resource
			// yields a null stream, which the StreamReader constructor rejects.
			using (Stream stream = typeof(DocumentSelectForm).Assembly.GetManifestResourceStream("Norlarel.Integrations.Common.Resources.WarningNotConsistentHint.txt"))
			using (StreamReader reader = new StreamReader(stream))
				return reader.ReadToEnd();
		}
	}

	public class DocumentInformationForm2 : DocumentSelectForm
	{
		#region Constructors

		/// <summary>
		/// Chains to the default constructor so the designer controls exist before use; title and
		/// compilation must not be null.
		/// </summary>
		public DocumentInformationForm2(string title, Compilations.ApplicationIntegrationDocumentCompilation compilation, bool displayFileStatus, bool supportPreviewImage)
			: this()
		{
			Norlarel.Contracts.Validator.MustNotBeNull(title, "title");
			Norlarel.Contracts.Validator.MustNotBeNull(compilation, "compilation");
			
			// This dialog shows inconsistent structures as a warning rather than an error.
			SetupWarningControl(warningControlNotLatest, compilation.AllNodes.Select(n => (IDocumentInformation)n.Content).ToArray(), false);

			this.Text = title;

			this.MinimumSize = new System.Drawing.Size(688, 500);

			documentTree.Compilation = compilation;

			// Styling runs after the compilation is assigned, so it works on the nodes the tree
			// then holds.
			SetNodeStyle(documentTree.InnerNodes);

			displayFileStatus_ = displayFileStatus;
			supportPreviewImage_ = supportPreviewImage;

			
		}

		/// <summary>
		/// default constructor
		/// </summary>
		public DocumentInformationForm2()
		{
			this.InitializeComponent();
		}

		#endregion

		#region Eventhandlers

		private bool displayFileStatus_;
		private bool supportPreviewImage_;

		/// <summary>
		/// Shows documentDetails2 (preview per supportPreviewImage_) when file status display is
		/// on, or when the document exists, has session data and is not being checked in; otherwise
		/// documentDetails1, for example for a document marked Checkin with status display off.
		/// </summary>
		private void documentTree_AfterSelect(object sender, DocumentTreeEventArgs e)
		{
            documentDetails1.Visible = false;
            documentDetails2.Visible = false;

			if (displayFileStatus_ || (!displayFileStatus_ && e.Document.Content.SessionData != null && e.Document.Content.SessionData.Operation != Operation.Checkin && e.Document.Content.SessionData.Operation != Operation.CheckinKeepCheckedOut && e.Document.Content.Exists))
			{
				documentDetails2.Visible = true;
				documentDetails2.DisplayPreviewImage = supportPreviewImage_;
				this.documentDetails2.DataBind(e.Document.Content);
			}
			else
			{
				documentDetails1.Visible = true;
				documentDetails1.DocumentInformation = e.Document.Content;
			}
		}
		#endregion

		#region Localization code.

		/// <summary>
		/// Localizes the control.
		/// </summary>
		protected override void Localize(NorlarelFileResourceManager rm)
		{
			this.documentDetails2.Localize(rm);
			this.documentDetails1.Localize(rm);
			this.buttonOk.Text = rm.GetString("Dialog.ButtonOK");
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Panel panel1;
		private Button buttonOk;
		private SplitContainer splitContainer1;
		/// <summary>
		/// Its AfterSelect event decides which details control is shown.
		/// </summary>
		private CompilationTreeView documentTree;
		private DocumentDetails2 documentDetails2;
		private DocumentDetails documentDetails1;
		/// <summary>
		/// Hidden by default and made visible only by SetupWarningControl when there is something
		/// to warn about.
		/// </summary>
		private WarningControl warningControlNotLatest;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonOk = new System.Windows.Forms.Button();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.documentTree = new global::Norlarel.Integrations.CompilationTreeView();
			this.documentDetails1 = new global::Norlarel.Integrations.Common.DocumentDetails();
			this.warningControlNotLatest = new global::Norlarel.Integrations.Common.WarningControl();
			this.documentDetails2 = new global::Norlarel.Integrations.Common.DocumentDetails2();
			this.panel1.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.warningControlNotLatest);
			this.panel1.Controls.Add(this.buttonOk);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 398);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(672, 64);
			this.panel1.TabIndex = 0;
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(502, 8);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(156, 45);
			this.buttonOk.TabIndex = 8;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.documentTree);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.documentDetails1);
			this.splitContainer1.Panel2.Controls.Add(this.documentDetails2);
			this.splitContainer1.Size = new System.Drawing.Size(672, 398);
			this.splitContainer1.SplitterDistance = 212;
			this.splitContainer1.TabIndex = 1;
			// 
			// documentTree
			// 
			this.documentTree.Compilation = null;
			this.documentTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.documentTree.Location = new System.Drawing.Point(0, 0);
			this.documentTree.Name = "documentTree";
			this.documentTree.Size = new System.Drawing.Size(212, 398);
			this.documentTree.TabIndex = 4;
			this.documentTree.WhatToDisplay = CompilationTreeView.WhatToDisplayInTree.AllDocuments;
			this.documentTree.AfterSelect += new Norlarel.Integrations.DocumentTreeEventHandler(this.documentTree_AfterSelect);
			// 
			// documentDetails1
			// 
			this.documentDetails1.Location = new System.Drawing.Point(0, 0);
			this.documentDetails1.Name = "documentDetails1";
			this.documentDetails1.Dock = DockStyle.Fill;
			this.documentDetails1.TabIndex = 4;
			this.documentDetails1.TranslationApi = null;
			this.documentDetails1.Visible = false;
			// 
			// documentDetails2
			// 
			this.documentDetails2.DisplayPreviewImage = false;
			this.documentDetails2.Location = new System.Drawing.Point(0, 0);
			this.documentDetails2.Name = "documentDetails2";
			this.documentDetails2.Dock = DockStyle.Fill;
			this.documentDetails2.TabIndex = 3;
			this.documentDetails2.Visible = false;
			// 
			// warningControlNotLatest
			// 
			this.warningControlNotLatest.Location = new System.Drawing.Point(4, 8);
			this.warningControlNotLatest.Name = "warningControlNotLatest";
			this.warningControlNotLatest.Size = new System.Drawing.Size(700, 45);
			this.warningControlNotLatest.TabIndex = 9;
			this.warningControlNotLatest.Visible = false;
			// 
			// DocumentInformationForm2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1008, 761);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.panel1);
			this.Name = "DocumentInformationForm2";
			this.Text = "DocumentInformationForm2";
			this.panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		 #endregion
	}
}
