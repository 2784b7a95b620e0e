/*
 * Describes the node store that a selector walks. TopNodes holds the roots and AllNodes holds
 * every node. AllNodes is an ICollection, so AllNodesCount reads its Count without enumerating.
 * Nodes are added under a key, with top nodes added through their own method. GetDuplicatedNodes
 * decides which nodes a selector toggles together for one node. ForEach comes in two forms, one
 * over nodes and one over their content.
 */
namespace Norlarel.Compilations
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;



    public interface INodeCompilation<TKeyType, TNodeContentType>
    {
        ITreeNode<TNodeContentType> ActiveNode { get; set; }


        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        ICollection<ITreeNode<TNodeContentType>> TopNodes { get; }


        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        ICollection<ITreeNode<TNodeContentType>> AllNodes { get; }


        bool IsTopNode( ITreeNode<TNodeContentType> node );


        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        void ForEach( Action<ITreeNode<TNodeContentType>> action );


        void ForEach( Action<TNodeContentType> action );


        void AddNode( TKeyType key, ITreeNode<TNodeContentType> node );


        void AddTopNode( TKeyType key, ITreeNode<TNodeContentType> node );


        /// <summary>
        /// CompilationSelector toggles only the nodes this returns. The node passed in is selected
        /// or deselected only if it appears in the result.
        /// </summary>
        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        IEnumerable<ITreeNode<TNodeContentType>> GetDuplicatedNodes( ITreeNode<TNodeContentType> node );
    }
}
