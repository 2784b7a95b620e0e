/*
 * Shows a compilation as a checkbox tree and keeps the checks in step with a CompilationSelector.
 * Setting Selector rebuilds the tree and subscribes to the selector's events. A user click on a
 * checkbox is cancelled and turned into a select or deselect call. The selector's resulting events
 * then set the check on every UI node mapped to that model node. A flag keeps those programmatic
 * changes from being routed back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norlarel.Common.Resources;
using Norlarel.Compilations;
using System.ComponentModel;
using Norlarel.Client;
using Norlarel.Common;
using Microsoft.WindowsAPICodePack.Shell;
using System.Drawing;
using Norlarel.Integrations.Common.Properties;

namespace Norlarel.Integrations
{
    public class CompilationSelectorTree : CompilationSelectorTreeBase
    {
        private CompilationSelector<string, IDocumentInformation> _selector;
        private IContainer components;
        private Panel panel1;
        private CheckBox AutoSelectDependantCheckbox;
        private CheckTreeView treeView;
        private readonly CompilationNodeToUIMapping<IDocumentInformation> _compilationNodeToUiMapping =
            new CompilationNodeToUIMapping<IDocumentInformation>();

        public event DocumentTreeEventHandler AfterSelect;
        public event EventHandler NumberOfSelectedNodesChanged;
        private bool enableTreeViewBeforeCheckEvent = true;

        /// <summary>
        /// The tree uses the base class's shared ImageList. The 24 px row height leaves room for
        /// the 16 px-high combined icons.
        /// </summary>
        public CompilationSelectorTree()
        {
            InitializeComponent();
            treeView.ImageList = images_;
            treeView.ItemHeight = 24;
            treeView.CheckBoxes = true;
            treeView.BeforeCheck += this.TreeView_BeforeCheck;
            treeView.DrawNodeWithCheckBox += this.TreeView_DrawNodeWithCheckBox;
            treeView.AfterSelect += this.TreeView_AfterSelect;
        }

        private void Selector_NumberOfSelectedNodesChanged(object sender, EventArgs e)
        {
            var eh = NumberOfSelectedNodesChanged;
            if (eh != null) eh(this, EventArgs.Empty);
        }

        public int NumberOfSelectedNodes
        {
            get
            {
                return Selector.NumberOfSelectedNodes;
            }
        }

        public WhatToDisplayInTree WhatToDisplay { get; set; }

        public enum WhatToDisplayInTree
        {
            AllDocuments,
            OnlyActiveDocument
        }

        public bool ShowAutoSelectDependantCheckbox
        {
            get { return AutoSelectDependantCheckbox.Visible; }
            set { panel1.Visible = AutoSelectDependantCheckbox.Visible = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeNodeCollection InnerNodes
        {
            get { return treeView.Nodes; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public CompilationSelector<string, IDocumentInformation> Selector
        {
            get { return _selector; }

            set
            {
                // Clear unsubscribes from the previous selector's events before the new one is
                // stored, so an old selector no longer drives this tree.
                Clear();

                _selector = value;
                if (_selector == null) return;

                AutoSelectDependantCheckbox.Checked = Selector.HonourDependenciesWhenTogglingSelection;
                AutoSelectDependantCheckbox.CheckedChanged += this.AutoSelectDependantCheckbox_CheckedChanged;
                Selector.OnNodeSelected += Selector_OnNodeSelected;
                Selector.OnNodeDeselected += Selector_OnNodeDeselected;
                Selector.NumberOfSelectedNodesChanged += this.Selector_NumberOfSelectedNodesChanged;
                var nodes = Selector.TopNodes.ToArray();
                if (Selector.ShowOnlyActiveStructure)
                {
                    // Keeps the top nodes that are not descendants of another top node. A pair
                    // that contain each other in a cycle both stay.
                    nodes =
                        Selector.TopNodes.Where(tn => !Selector.TopNodes.Any(n => (tn != n && n.DescendantsSafe.Any(d => d == tn)) && !tn.DescendantsSafe.Any(d => d == n))).ToArray();
                    if (Selector.Compilation.ActiveNode != null)
                    {
                        var activeTopNodes = nodes.Where(tn => tn == Selector.Compilation.ActiveNode || tn.DescendantsSafe.Any(d => d == Selector.Compilation.ActiveNode)).ToArray();

                        // Grows the set of top nodes around the active node until it stops
                        // changing. Starting at -1 forces at least one pass. For example, with
                        // roots A, B and C and the active node under A, B joins if it shares a
                        // descendant with A. C joins on the next pass if it shares one with B.
                        int currCount = -1;
                        while (currCount != activeTopNodes.Length)
                        {
                            currCount = activeTopNodes.Length;
                            var allActiveDescendants = activeTopNodes.SelectMany(tn => tn.DescendantsSafe).Distinct().ToArray();

                            activeTopNodes =
                                nodes.Where(
                                    tn => activeTopNodes.Contains(tn) || tn.DescendantsSafe.Any(d => allActiveDescendants.Contains(d))).ToArray();
                        }
                        nodes = activeTopNodes;
                    }
                }

                var modelBranchParentStack = new List<ITreeNode<IDocumentInformation>>();
                PopulateUiTree(treeView.Nodes, nodes, modelBranchParentStack);

                if (treeView.SelectedNode == null && treeView.Nodes.Count > 0)
                {
                    treeView.SelectedNode = treeView.Nodes[0];
                }

                // A single document shows no lines or expanders. A single root hides only the root
                // lines.
                if (Selector.AllNodesCount == 1)
                {
                    treeView.ShowRootLines = false;
                    treeView.ShowLines = false;
                    treeView.ShowPlusMinus = false;
                }
                else if (nodes.Length == 1)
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

        private void Clear()
        {
            treeView.Nodes.Clear();
            _compilationNodeToUiMapping.Clear();

            if (_selector != null)
            {
                AutoSelectDependantCheckbox.CheckedChanged -= this.AutoSelectDependantCheckbox_CheckedChanged;
                Selector.OnNodeSelected -= Selector_OnNodeSelected;
                Selector.OnNodeDeselected -= Selector_OnNodeDeselected;
                Selector.NumberOfSelectedNodesChanged -= this.Selector_NumberOfSelectedNodesChanged;
            }

            // Clearing the tree leaves no selected node, so this call raises AfterSelect only if a
            // node is still selected.
            this.TreeView_AfterSelect(null, null);
        }

        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (AfterSelect == null) return;

            if (treeView.SelectedNode != null)
            {
                var docNode = (ITreeNode<IDocumentInformation>)treeView.SelectedNode.Tag;
                if (docNode != null)
                {
                    AfterSelect(this, new DocumentTreeEventArgs(docNode));
                }
            }
        }

        private void TreeView_DrawNodeWithCheckBox(object sender, CheckTreeViewDrawNodeEventArgs e)
        {
            // Non-selectable nodes are drawn without a checkbox. Files not at the latest version
            // are drawn in italics.
            if (Selector == null) return;

            var node = (ITreeNode<IDocumentInformation>)e.Node.Tag;
            if (!Selector.IsSelectable(node))
            {
                e.ShowCheckBox = false;
            }

            var file = node.Content.SessionData != null ? node.Content.SessionData.FileFromServer : null;
            if (file != null)
            {
                if (file.StatusIcon != null) e.AddIcon(file.StatusIcon);
                if (!file.IsLatestVersion) e.FontStyle = FontStyle.Italic;
            }
        }

        private void Selector_OnNodeDeselected(object sender, EventArgs e)
        {
            this.SetCheckedState((ITreeNode<IDocumentInformation>)sender, false);
        }

        private void Selector_OnNodeSelected(object sender, EventArgs e)
        {
            this.SetCheckedState((ITreeNode<IDocumentInformation>)sender, true);
        }

        /// <summary>
        /// The flag is cleared around each assignment so TreeView_BeforeCheck lets the programmatic
        /// change through.
        /// </summary>
        private void SetCheckedState(ITreeNode<IDocumentInformation> node, bool checkedState)
        {
            foreach (var treeNode in this._compilationNodeToUiMapping.GetCorrespondingUINodes(node))
            {
                this.enableTreeViewBeforeCheckEvent = false;
                treeNode.Checked = checkedState;
                this.enableTreeViewBeforeCheckEvent = true;
            }
        }

        private void AutoSelectDependantCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            Selector.HonourDependenciesWhenTogglingSelection = (sender as CheckBox).Checked;
        }

        /// <summary>
        /// Checks made by code arrive with the Unknown action and pass through. A user click is
        /// always cancelled and handed to the Selector. Its OnNodeSelected or OnNodeDeselected
        /// event then sets the check through SetCheckedState.
        /// </summary>
        private void TreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if(!enableTreeViewBeforeCheckEvent) return;

            if (e.Action == TreeViewAction.Unknown) return;
            e.Cancel = true;

            var node = (ITreeNode<IDocumentInformation>)e.Node.Tag;
            if (!Selector.IsSelectable(node)) return;

            if (e.Node.Checked)
            {
                Selector.DeselectNode((ITreeNode<IDocumentInformation>)e.Node.Tag);
            }
            else
            {
                Selector.SelectNode((ITreeNode<IDocumentInformation>)e.Node.Tag);
            }
        }

        /// <summary>
        /// A model node reachable from several parents gets one UI node per path, and all of them
        /// are recorded in the mapping. A node already on the current path is still shown, but its
        /// children are not expanded again. A cycle therefore ends in a leaf instead of recursing
        /// without end.
        /// </summary>
        private void PopulateUiTree(TreeNodeCollection uiNodes, IEnumerable<ITreeNode<IDocumentInformation>> modelNodes, List<ITreeNode<IDocumentInformation>> parentNodeStack)
        {
            foreach (var modelNode in modelNodes)
            {
                var uiNode = new TreeNode(modelNode.Content.DisplayName);
                if (modelNode.Content.IsLibraryComponent)
                {
                    uiNode.ImageKey = GetSpecialImageListImageKey(this.images_, SpecialImage.DesingComponent);
                }
                else
                {
                    var serverStatus = modelNode.Content.SessionData != null ? modelNode.Content.SessionData.ServerStatus : ServerStatus.NotDetermined;
                    uiNode.ImageKey = this.GetImageListImageKey(modelNode.Content.FileName, serverStatus);
                }
                uiNode.SelectedImageKey = uiNode.ImageKey;
                uiNode.Tag = modelNode;

                uiNodes.Add(uiNode);
                // Checked is set after the node joins the collection, while it is not yet in the
                // mapping.
                uiNode.Checked = Selector.IsSelected(modelNode);

                this._compilationNodeToUiMapping.Add(modelNode, uiNode);

                if (parentNodeStack.IndexOf(modelNode) >= 0) continue; //recursion guard
                parentNodeStack.Add(modelNode);

                PopulateUiTree(uiNode.Nodes, modelNode.ChildItems, parentNodeStack);

                parentNodeStack.RemoveAt(parentNodeStack.Count - 1);
            }
        }

        /// <summary>
        /// Replaces the default checkbox text with the localized string.
        /// </summary>
        public void Localize(NorlarelFileResourceManager rm)
        {
            AutoSelectDependantCheckbox.Text = rm.GetString("Dialog.Select.AutomaticSelectDependant");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel holding the checkbox docks to the bottom, and the tree fills the rest of the
        /// control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panel1 = new Panel();
            this.AutoSelectDependantCheckbox = new CheckBox();
            this.treeView = new CheckTreeView();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.AutoSelectDependantCheckbox);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 256);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(297, 23);
            this.panel1.TabIndex = 1;
            // 
            // AutoSelectDependantCheckbox
            // 
            this.AutoSelectDependantCheckbox.AutoSize = true;
            this.AutoSelectDependantCheckbox.Location = new Point(9, 3);
            this.AutoSelectDependantCheckbox.Name = "AutoSelectDependantCheckbox";
            this.AutoSelectDependantCheckbox.Size = new Size(250, 17);
            this.AutoSelectDependantCheckbox.TabIndex = 0;
            this.AutoSelectDependantCheckbox.Text = "Automatically select/deselect dependent nodes";
            this.AutoSelectDependantCheckbox.UseVisualStyleBackColor = true;
            // 
            // treeView
            // 
            this.treeView.CheckBoxes = true;
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.treeView.Location = new Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.Size = new Size(297, 256);
            this.treeView.TabIndex = 2;
            // 
            // CompilationSelectorTree
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.panel1);
            this.Name = "CompilationSelectorTree";
            this.Size = new Size(297, 279);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Carries the document node behind the tree node that was just selected.
    /// </summary>
    public class DocumentTreeEventArgs : EventArgs
    {
        public DocumentTreeEventArgs(ITreeNode<IDocumentInformation> documentNode)
        {
            this.Document = documentNode;
        }

        public ITreeNode<IDocumentInformation> Document { get; private set; }
    }
}
