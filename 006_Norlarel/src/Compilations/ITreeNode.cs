/*
 * Defines the node graph the selectors walk. Each node has content plus separate lists of children
 * and parents, so a node can have several parents and the links form a directed graph rather than
 * a strict tree. TraversalDirection tells CompilationSelector whether to spread a toggle through
 * ChildItems, through ParentItems, or not at all.
 */
namespace Norlarel.Compilations
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;



    public enum TraversalDirection { TraverseChildren, TraverseParents, OnlyThisNode }


    public interface ITreeNode<TNodeContentType>
    {
        TNodeContentType Content { get; }


        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        IEnumerable<ITreeNode<TNodeContentType>> ChildItems { get; }


        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        IEnumerable<ITreeNode<TNodeContentType>> ParentItems { get; }


        int ChildCount { get; }


        int ParentCount { get; }


        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        IEnumerable<ITreeNode<TNodeContentType>> AncestorsSafe { get; }


        /// <summary>
        /// In TreeNode, AncestorsSafe and DescendantsSafe skip nodes already collected, so they
        /// finish even when the links contain a cycle.
        /// </summary>
        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        IEnumerable<ITreeNode<TNodeContentType>> DescendantsSafe { get; }


        void AddChild( ITreeNode<TNodeContentType> child );


        void RemoveChild( ITreeNode<TNodeContentType> child );


        void RemoveParent( ITreeNode<TNodeContentType> parent );


        /// <summary>
        /// In TreeNode, this removes the node from its neighbours' lists but leaves its own lists
        /// as they are.
        /// </summary>
        void Remove();


        /// <summary>
        /// In TreeNode, AddChild calls this on the child, so links made through AddChild exist on
        /// both sides. Calling AddParent alone links one side only.
        /// </summary>
        void AddParent( ITreeNode<TNodeContentType> parent );
    }
}
