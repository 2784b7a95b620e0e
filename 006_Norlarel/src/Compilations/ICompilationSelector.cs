/*
 * Exposes a selector that spreads selection over a compilation's nodes, with counts, node lists,
 * per-node events and a count-change event. CompilationSelector implements it. The circuitBreaker
 * argument of SelectNode and DeselectNode is the starting depth. In CompilationSelector, a walk
 * stops once depth passes 100 and per-node events stop past 1000, so callers normally pass 0.
 */
namespace Norlarel.Compilations
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;



    public interface ICompilationSelector<TNodeType>
    {
        event EventHandler OnNodeDeselected;

        event EventHandler OnNodeSelected;

        event EventHandler NumberOfSelectedNodesChanged;


        int NumberOfSelectedNodes { get; }


        int NumberOfSelectableNodes { get; }


        int AllNodesCount { get; }


        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        IEnumerable<ITreeNode<TNodeType>> TopNodes { get; }


        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        IEnumerable<ITreeNode<TNodeType>> AllNodes { get; }


        /// <summary>
        /// In CompilationSelector, setting this to true re-applies spreading to nodes already
        /// selected. Setting it to false only stops future spreading.
        /// </summary>
        bool HonourDependenciesWhenTogglingSelection { get; set; }


        bool IsSelected( ITreeNode<TNodeType> node );


        bool IsSelectable( ITreeNode<TNodeType> node );


        void SelectChildrenRecursively( ITreeNode<TNodeType> node );


        void SelectNode( ITreeNode<TNodeType> node, int circuitBreaker );


        void DeselectNode( ITreeNode<TNodeType> node, int circuitBreaker );


        void SelectAllNodes();


        void DeselectAllNodes();
    }
}
