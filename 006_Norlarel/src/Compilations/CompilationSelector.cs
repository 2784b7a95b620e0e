/*
 * Decides which nodes of a compilation to select or deselect, while the INodeSelector holds the
 * actual selected state. A public SelectNode or DeselectNode call goes to a subclass override,
 * which picks a TraversalDirection and calls StartToggleNodeSelection. That call walks children or
 * parents depth-first through ToggleNodeSelection and ToggleSelectionForDependentNodes, using a
 * stack of the current path to stop on cycles and a depth counter to stop runaway recursion. Each
 * node that actually changes raises OnNodeSelected or OnNodeDeselected.
 * NumberOfSelectedNodesChanged fires once per call, and only if the count moved. SelectAllNodes
 * and DeselectAllNodes go straight to the INodeSelector and skip all of this.
 */
namespace Norlarel.Compilations
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;



    public abstract class CompilationSelector<TKeyType, TNodeType> : ICompilationSelector<TNodeType>
    {
        /// <summary>
        /// Spreading is on from construction. When it is false, ToggleNodeSelection touches only
        /// the node and its duplicates.
        /// </summary>
        bool _honourDependenciesWhenTogglingSelection = true;

        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        protected CompilationSelector( INodeCompilation<TKeyType, TNodeType> compilation, INodeSelector<TNodeType> nodeSelector,
                                       bool showOnlyActiveStructure )
        {
            this.Compilation = compilation;
            this.NodeSelector = nodeSelector;
            this.ShowOnlyActiveStructure = showOnlyActiveStructure;
        }

        /// <summary>
        /// Both per-node events are raised with the node as sender, not this selector.
        /// </summary>
        public event EventHandler OnNodeSelected;
        public event EventHandler OnNodeDeselected;
        public event EventHandler HonourDependenciesWhenTogglingSelectionChanged;
        /// <summary>
        /// Raised only from StartToggleNodeSelection. Bulk select or deselect and the clear in
        /// DeselectAllNodesWithChangeNotifications do not raise it.
        /// </summary>
        public event EventHandler NumberOfSelectedNodesChanged;


        public bool ShowOnlyActiveStructure { get; }


        /// <summary>
        /// Recounted on every read by asking the INodeSelector about each node, so each read costs
        /// one call per node. StartToggleNodeSelection reads it twice per toggle.
        /// </summary>
        public int NumberOfSelectedNodes
        {
            get
            {
                var numberOfSelectedNodes = 0;
                foreach( var node in this.AllNodes )
                {
                    if( this.NodeSelector.IsSelected( node ) )
                        numberOfSelectedNodes++;
                }
                return numberOfSelectedNodes;
            }
        }


        public int NumberOfSelectableNodes
        {
            get
            {
                var numberOfSelectableNodes = 0;
                foreach( var node in this.AllNodes )
                {
                    if( this.NodeSelector.IsSelectable( node ) )
                        numberOfSelectableNodes++;
                }
                return numberOfSelectableNodes;
            }
        }


        /// <summary>
        /// The only store of selection state; this class keeps none of its own.
        /// </summary>
        protected INodeSelector<TNodeType> NodeSelector { get; set; }


        public INodeCompilation<TKeyType, TNodeType> Compilation { get; private set; }

        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        public IEnumerable<ITreeNode<TNodeType>> TopNodes
        {
            [DebuggerStepThrough]
            get { return this.Compilation.TopNodes; }
        }

        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        public IEnumerable<ITreeNode<TNodeType>> AllNodes
        {
            [DebuggerStepThrough]
            get { return this.Compilation.AllNodes; }
        }


        /// <summary>
        /// Counts every node, selectable or not.
        /// </summary>
        public int AllNodesCount
        {
            [DebuggerStepThrough]
            get { return this.Compilation.AllNodes.Count; }
        }


        public bool HonourDependenciesWhenTogglingSelection
        {
            get { return this._honourDependenciesWhenTogglingSelection; }
            set
            {
                // An unchanged value returns early, so neither the re-apply nor the event happens.
                if( this._honourDependenciesWhenTogglingSelection == value )
                    return;

                this._honourDependenciesWhenTogglingSelection = value;

                // Only switching on re-applies the spread. Switching off leaves the current
                // selection exactly as it is.
                if( this._honourDependenciesWhenTogglingSelection )
                {
                    foreach( var node in this.AllNodes )
                    {
                        if( this.NodeSelector.IsSelected( node ) )
                        {
                            // Each selected node is cleared and set again, which raises a deselect
                            // and a select event if the selector reports changes.
                            // SelectChildrenRecursively then spreads downward. For example, if A
                            // is selected and its child B is not, turning this on leaves both A
                            // and B selected. A node that is no longer selectable stays cleared
                            // after the first step.
                            this.ToggleSelectionForNode( node, false, 0 );
                            this.ToggleSelectionForNode( node, true, 0 );
                            this.SelectChildrenRecursively( node );
                        }
                    }
                }

                // Raised after the re-apply, so handlers see the final selection.
                OnHonourDependenciesWhenTogglingSelectionChanged();
            }
        }


        /// <summary>
        /// Unlike DeselectAllNodes, this goes through ToggleSelectionForNode, so each node that
        /// really changes raises OnNodeDeselected. It raises no count event of its own.
        /// </summary>
        protected void DeselectAllNodesWithChangeNotifications()
        {
            foreach( var item in this.AllNodes )
                this.ToggleSelectionForNode( item, false, 0 );
        }


        /// <summary>
        /// Treats a node as a cycle only if it is already on the current path. A node reached again
        /// through a separate branch is not a cycle. Stack.Contains is a linear scan.
        /// </summary>
        static bool CycleDetected( Stack<ITreeNode<TNodeType>> nodeTraversalStack, ITreeNode<TNodeType> node )
        {
            return nodeTraversalStack.Contains( node );
        }


        protected void StartToggleNodeSelection( ITreeNode<TNodeType> node, TraversalDirection traversalMethod, bool select,
                                                 int circuitBreaker )
        {
            // The count is taken before and after the walk. One call either only selects or only
            // deselects, so any change moves the count and the event fires. If nothing changes,
            // the event stays silent.
            var nrSelectedBefore = this.NumberOfSelectedNodes;
            this.ToggleNodeSelection( node, CompilationSelector<TKeyType, TNodeType>.CreateEmptyStack(), traversalMethod, select,
                                      circuitBreaker );
            if( this.NumberOfSelectedNodes == nrSelectedBefore )
                return;

            this.NumberOfSelectedNodesChanged?.Invoke( this, EventArgs.Empty );
        }

        [DebuggerHidden]
        static Stack<ITreeNode<TNodeType>> CreateEmptyStack()
        {
            return new Stack<ITreeNode<TNodeType>>();
        }

        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        void ToggleNodeSelection( ITreeNode<TNodeType> node, Stack<ITreeNode<TNodeType>> nodeTraversalStack,
                                  TraversalDirection traversalMethod, bool select, int circuitBreaker )
        {
            // Depth grows by one per level. From a start at 0, a chain N0→N1→… toggles N0 through
            // N100 and silently returns at N101, leaving deeper nodes untouched.
            if( circuitBreaker > 100 )
                return;

            // Only the nodes this returns are toggled. The node passed in changes only if the
            // result contains it.
            var nodes = this.Compilation.GetDuplicatedNodes( node );

            foreach( var n in nodes )
            {
                // This is a return, not a continue, so a cycle at any duplicate also skips the
                // duplicates after it.
                if( CycleDetected( nodeTraversalStack, n ) )
                    return;

                // Dependents are handled before the node itself, so the deepest nodes change
                // first. Selecting A with child B and grandchild C raises events for C, then B,
                // then A. With spreading off or with OnlyThisNode, only the node and its
                // duplicates are toggled.
                if( this.HonourDependenciesWhenTogglingSelection && traversalMethod != TraversalDirection.OnlyThisNode )
                    this.ToggleSelectionForDependentNodes( n, nodeTraversalStack, traversalMethod, select, circuitBreaker + 1 );

                this.ToggleSelectionForNode( n, select, circuitBreaker + 1 );
            }
        }


        void ToggleSelectionForNode( ITreeNode<TNodeType> node, bool select, int circuitBreaker )
        {
            var selectionToggled = false;

            // A select is applied only to selectable nodes. A deselect is always attempted. An
            // event fires only when the selector returns true.
            if( select )
            {
                if( this.IsSelectable( node ) )
                    selectionToggled = this.NodeSelector.SelectNode( node );
            }
            else
                selectionToggled = this.NodeSelector.DeselectNode( node );

            if( selectionToggled )
                OnSelectionChanged( node, select, circuitBreaker );
        }


        void ToggleSelectionForDependentNodes( ITreeNode<TNodeType> node, Stack<ITreeNode<TNodeType>> nodeTraversalStack,
                                               TraversalDirection traversalMethod, bool select, int circuitBreaker )
        {
            // Any direction other than TraverseChildren walks parents. OnlyThisNode never reaches
            // here because the check before the call filters it out.
            var nodes = ( traversalMethod == TraversalDirection.TraverseChildren ? node.ChildItems : node.ParentItems );
            foreach( var n in nodes )
            {
                // The current node is pushed before the recursive call so that call can see the
                // path. It is popped after, so sibling branches do not see it. In a diamond A→B→D
                // and A→C→D, D is therefore visited once per path.
                nodeTraversalStack.Push( node );
                this.ToggleNodeSelection( n, nodeTraversalStack, traversalMethod, select, circuitBreaker );
                nodeTraversalStack.Pop();
            }
        }


        protected virtual void OnSelectionChanged( ITreeNode<TNodeType> node, bool selected, int circuitBreaker )
        {
            if( circuitBreaker > 1000 )
                return;

            // Events are dropped once depth passes 1000.
            var eventToCall = selected ? this.OnNodeSelected : this.OnNodeDeselected;
            eventToCall?.Invoke( node, EventArgs.Empty );
        }


        protected virtual void OnHonourDependenciesWhenTogglingSelectionChanged()
        {
            this.HonourDependenciesWhenTogglingSelectionChanged?.Invoke( this, EventArgs.Empty );
        }


        public virtual bool IsSelected( ITreeNode<TNodeType> node )
        {
            return this.NodeSelector.IsSelected( node );
        }


        /// <summary>
        /// Consulted by SelectNode and ToggleSelectionForNode. NumberOfSelectableNodes and
        /// SelectAllNodes ask the INodeSelector directly, so an override does not change them.
        /// </summary>
        public virtual bool IsSelectable( ITreeNode<TNodeType> node )
        {
            return this.NodeSelector.IsSelectable( node );
        }


        public void SelectChildrenRecursively( ITreeNode<TNodeType> node )
        {
            // Always walks down from depth 0, whatever direction the subclass uses. With spreading
            // off, it selects only the node and its duplicates.
            this.StartToggleNodeSelection( node, TraversalDirection.TraverseChildren, true, 0 );
        }


        protected abstract void InnerSelectNode( ITreeNode<TNodeType> node, int circuitBreaker );


        public void SelectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            // Only the starting node is gated here. Dependents reached by the walk are checked one
            // by one in ToggleSelectionForNode.
            if( this.IsSelectable( node ) )
                InnerSelectNode( node, circuitBreaker );
        }


        public abstract void DeselectNode( ITreeNode<TNodeType> node, int circuitBreaker );


        /// <summary>
        /// SelectNode as a caller starts it: the spread begins at depth 0.
        /// </summary>
        public void SelectNode( ITreeNode<TNodeType> node )
        {
            this.SelectNode( node, 0 );
        }


        public void DeselectNode( ITreeNode<TNodeType> node )
        {
            this.DeselectNode( node, 0 );
        }


        /// <summary>
        /// Sets state directly, with no spreading, no per-node events and no count event.
        /// </summary>
        public void SelectAllNodes()
        {
            foreach( var node in this.AllNodes )
            {
                if( this.NodeSelector.IsSelectable( node ) )
                    this.NodeSelector.SelectNode( node );
            }
        }


        public void DeselectAllNodes()
        {
            // No selectable check and no events for any node.
            foreach( var node in this.AllNodes )
                this.NodeSelector.DeselectNode( node );
        }
    }
}
