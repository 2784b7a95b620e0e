/*
 * User control that shows a compilation of document nodes as a tree. Assigning Compilation clears
 * the view and rebuilds UI nodes recursively from the top nodes, each with an icon and its model
 * node in Tag. It then selects the first root if nothing is selected, chooses line and plus/minus
 * visibility from the node counts, and expands everything. While drawing, the inner
 * CheckTreeView's event hides every checkbox and applies the server file's status icon and
 * latest-version italics. Selection changes are re-raised as AfterSelect carrying the model node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Compilations;
using Norlarel.Contracts;

using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations
{
    public class CompilationTreeView : CompilationSelectorTreeBase
    {
        /// <summary>
        /// Raised with the model node behind the selected UI node; it is not raised when nothing is
        /// selected.
        /// </summary>
        public event DocumentTreeEventHandler AfterSelect;

        public CompilationTreeView()
        {
            InitializeComponent();

            // These run after InitializeComponent, so CheckBoxes = false overrides the true set
            // there.
            treeView.ItemHeight = 24;
            treeView.ImageList = images_;
            treeView.CheckBoxes = false;

            treeView.DrawNodeWithCheckBox += treeView_DrawNodeWithCheckBox;
            treeView.AfterSelect += treeView_AfterSelect;
        }

        /// <summary>
        /// Checkboxes are never shown here; a node without SessionData or without a server file
        /// keeps the regular font and gets no icon.
        /// </summary>
        void treeView_DrawNodeWithCheckBox(object sender, CheckTreeViewDrawNodeEventArgs e)
        {
            e.ShowCheckBox = false;

            // Tag holds the model node set in PopulateUiTree, so the cast holds for every node
            // this control created.
            var node = (ITreeNode<IDocumentInformation>)e.Node.Tag;

            var file = node.Content.SessionData != null ? node.Content.SessionData.FileFromServer : null;
            if (file != null)
            {
                if (file.StatusIcon != null)
                {
                    e.AddIcon(file.StatusIcon);
                }

                if (!file.IsLatestVersion)
                {
                    e.FontStyle = FontStyle.Italic;
                }
            }
        }

        public enum WhatToDisplayInTree
        {
            AllDocuments,
            OnlyActiveDocument
        }

        #region properties
        public WhatToDisplayInTree WhatToDisplay
        {
            get; set;
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeNodeCollection InnerNodes
        {
            get
            {
                return treeView.Nodes;
            }
        }

        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ApplicationNodeCompilation<string, IDocumentInformation> Compilation
        {
            [DebuggerStepThrough]
            get { return _compilation; }
            set
            {
                // Clearing first means any assignment, null included, discards the previous UI
                // nodes and node mapping.
                Clear();

                if (value == null)
                {
                    _compilation = null;
                    return;
                }

                _compilation = value;

                // Holds the model nodes on the current descent path, so PopulateUiTree can spot a
                // node that is its own ancestor.
                var stackTopLevelParents = new List<ITreeNode<IDocumentInformation>>();

                var topLevelNodes = Compilation.TopNodes.ToArray();

                // Populate data to UI tree
                PopulateUiTree(treeView.Nodes, topLevelNodes, stackTopLevelParents);

                // Setting SelectedNode raises the tree's AfterSelect, so subscribers receive a
                // node as soon as a non-empty compilation is assigned with nothing selected yet.
                if (treeView.SelectedNode == null && treeView.Nodes.Count > 0)
                {
                    treeView.SelectedNode = treeView.Nodes[0];
                }

                // One node in total hides all lines and expanders; a single root with descendants
                // hides only the root lines; several roots show everything. For example, a root
                // with two children has 3 nodes and one root, so the middle case applies.
                if (Compilation.AllNodes.Count == 1)
                {
                    treeView.ShowRootLines = false;
                    treeView.ShowLines = false;
                    treeView.ShowPlusMinus = false;
                }
                else if (topLevelNodes.Length == 1)
                {
                    treeView.ShowRootLines = false;
                    treeView.ShowLines = true;
                    treeView.ShowPlusMinus = true;
                }
                else
                {
                    treeView.ShowRootLines = true;
                    treeView.ShowLines = true;
                    treeView.ShowPlusMinus = true;
                }

                treeView.ExpandAll();
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Empties the UI tree and the mapping, then reruns the selection handler, which raises
        /// AfterSelect only if a node is still selected.
        /// </summary>
        void Clear()
        {
            treeView.Nodes.Clear();

            _compilationNodeToUiMapping.Clear();

            treeView_AfterSelect(null, null);
        }

        void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (AfterSelect == null)
            {
                return;
            }

            ITreeNode<IDocumentInformation> node = null;

            if (treeView.SelectedNode != null)
            {
                node = (ITreeNode<IDocumentInformation>)treeView.SelectedNode.Tag;
            }

            if (node != null)
            {
                AfterSelect(this, new DocumentTreeEventArgs(node));
            }
        }

        /// <summary>
        /// Adds one UI node per model node under uiNodes and recurses into ChildItems. A node
        /// already on parentNodeStack is still added but not descended into, so a cycle A → B → A
        /// yields A, B, A and stops there instead of recursing forever.
        /// </summary>
        void PopulateUiTree(TreeNodeCollection uiNodes, IEnumerable<ITreeNode<IDocumentInformation>> modelNodes, List<ITreeNode<IDocumentInformation>> parentNodeStack)
        {
            foreach (var node in modelNodes)
            {
                var treeNode = new TreeNode(node.Content.DisplayName);

                // Icon precedence: library component, then custom icon, then server status. A
                // missing SessionData counts as NotDetermined.
                if (node.Content.IsLibraryComponent)
                {
                    treeNode.ImageKey = GetSpecialImageListImageKey(images_, SpecialImage.DesingComponent);
                }
                else if (node.Content.CustomIconDelegate != null)
                {
                    treeNode.ImageKey = GetSpecialImageListImageKey(images_, node.Content.CustomIconDelegate(16));
                }
                else
                {
                    var serverStatus = node.Content.SessionData == null
                        ? ServerStatus.NotDetermined
                        : node.Content.SessionData.ServerStatus;

                    treeNode.ImageKey = GetImageListImageKey(node.Content.FileName, serverStatus);
                }

                // Using the same key for the selected state keeps the icon unchanged when the node
                // is selected.
                treeNode.SelectedImageKey = treeNode.ImageKey;
                // Both the draw handler and the selection handler read the model node back from
                // this Tag.
                treeNode.Tag = node;

                uiNodes.Add(treeNode);

                _compilationNodeToUiMapping.Add(node, treeNode);

                // Never traverse twice
                if (parentNodeStack.IndexOf(node) < 0)
                {
                    parentNodeStack.Add(node);
                    PopulateUiTree(treeNode.Nodes, node.ChildItems, parentNodeStack);
                    // Popping after the recursion keeps the stack equal to the current path, so a
                    // node shared by unrelated branches is still expanded under each of them.
                    parentNodeStack.RemoveAt(parentNodeStack.Count - 1);
                }
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region generated code
        /// <summary>
        /// Creates the inner CheckTreeView docked to fill the control in owner-draw-text mode,
        /// which is what makes its DrawNode, and so DrawNodeWithCheckBox, fire.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView = new CheckTreeView();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.CheckBoxes = true;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(297, 279);
            this.treeView.TabIndex = 2;
            // 
            // CompilationTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView);
            this.Name = "CompilationTreeView";
            this.Size = new System.Drawing.Size(297, 279);
            this.ResumeLayout(false);
        }
        #endregion generated code

        #region fields
        private ApplicationNodeCompilation<string, IDocumentInformation> _compilation;
        /// <summary>
        /// Filled in PopulateUiTree with the UI node created for each model node, and emptied in
        /// Clear.
        /// </summary>
        private CompilationNodeToUIMapping<IDocumentInformation> _compilationNodeToUiMapping = new CompilationNodeToUIMapping<IDocumentInformation>();
        private IContainer components;
        private CheckTreeView treeView;
        #endregion
    }
}
