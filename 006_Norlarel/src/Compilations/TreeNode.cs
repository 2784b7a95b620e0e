/*
 * Implements the node graph as two lists per node, one of children and one of parents, plus a
 * Dictionary subclass that maps keys to nodes. AddChild records the child on this node and then
 * has the child record this node as a parent. Both sides ignore duplicates, so repeated calls
 * leave a single link. Remove unlinks the node from its neighbours' lists. AncestorsSafe and
 * DescendantsSafe collect every reachable node, using a visited check so that cycles end the walk.
 */
namespace Norlarel.Compilations
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;



    [SuppressMessage( "Microsoft.Usage",
                      "CA2237:MarkISerializableTypesWithSerializable",
                      Justification = "No need for serialization as of now" )]
    public class TreeNodeDictionary<TKeyType, TNodeContentType> : Dictionary<TKeyType, ITreeNode<TNodeContentType>>
    { }


    [DebuggerDisplay( "{Content} ({_childItems.Count} children: {ChildNames}. {_parentItems.Count} parents: {ParentNames})" )]
    public class TreeNode<TNodeContentType> : ITreeNode<TNodeContentType>
    {
        /// <summary>
        /// ChildItems and ParentItems return these lists themselves, not copies. A caller
        /// enumerating them sees later changes, and List throws if a list changes during that
        /// enumeration.
        /// </summary>
        List<ITreeNode<TNodeContentType>> _childItems;
        List<ITreeNode<TNodeContentType>> _parentItems;


        public TreeNode( TNodeContentType value )
        {
            this.Content = value;

            this._childItems = new List<ITreeNode<TNodeContentType>>();
            this._parentItems = new List<ITreeNode<TNodeContentType>>();
        }


        public IEnumerable<ITreeNode<TNodeContentType>> ChildItems => this._childItems;


        public IEnumerable<ITreeNode<TNodeContentType>> ParentItems => this._parentItems;


        public TNodeContentType Content { get; private set; }


        public int ChildCount => this._childItems.Count;

        public int ParentCount => this._parentItems.Count;


        /// <summary>
        /// Builds a new list on each read, depth-first with each ancestor listed once. For example,
        /// if A has parents B and C, and both have parent D, the result is B, D, C, because D is
        /// already present when C's parents are checked. The node itself appears only if a cycle
        /// leads back to it.
        /// </summary>
        public IEnumerable<ITreeNode<TNodeContentType>> AncestorsSafe
        {
            get
            {
                var ancestors = new List<ITreeNode<TNodeContentType>>();
                foreach( var element in this.ParentItems )
                    TreeNode<TNodeContentType>.BuildLineageUp( element, ancestors );

                return ancestors;
            }
        }


        /// <summary>
        /// Mirrors AncestorsSafe through ChildItems. Each descendant is listed once, in depth-first
        /// order, on a new list.
        /// </summary>
        public IEnumerable<ITreeNode<TNodeContentType>> DescendantsSafe
        {
            get
            {
                var descendants = new List<ITreeNode<TNodeContentType>>();
                foreach( var element in this.ChildItems )
                    TreeNode<TNodeContentType>.BuildLineageDown( element, descendants );

                return descendants;
            }
        }


        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        static void BuildLineageUp( ITreeNode<TNodeContentType> node, ICollection<ITreeNode<TNodeContentType>> ancestors )
        {
            // A null entry in a parent list is skipped instead of throwing.
            if( node == null )
                return;

            if( ancestors == null )
                return;

            // The visited check is what ends cycles and removes repeats. List.Contains is linear,
            // so cost grows with the square of the number of ancestors.
            if( ancestors.Contains( node ) )
                return;

            ancestors.Add( node );

            foreach( var element in node.ParentItems )
                TreeNode<TNodeContentType>.BuildLineageUp( element, ancestors );
        }


        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        static void BuildLineageDown( ITreeNode<TNodeContentType> node, ICollection<ITreeNode<TNodeContentType>> descendants )
        {
            if( node == null )
                return;

            if( descendants == null )
                return;

            // Same visited check as in BuildLineageUp. It stops cycles and repeated descendants.
            if( descendants.Contains( node ) )
                return;

            descendants.Add( node );

            foreach( var element in node.ChildItems )
                TreeNode<TNodeContentType>.BuildLineageDown( element, descendants );
        }


        /// <summary>
        /// Produces names lazily. A null Content throws only when enumeration reaches that item.
        /// </summary>
        internal static IEnumerable<String> GetNodeNames( IEnumerable<ITreeNode<TNodeContentType>> items )
        {
            foreach( var item in items )
                yield return item.Content.ToString();
        }


        public void AddChild( ITreeNode<TNodeContentType> child )
        {
            // A null child is rejected with ArgumentException.
            if( child == null )
                throw new ArgumentException( "parameter 'child' cannot be null" );

            if( !this._childItems.Contains( child ) )
                this._childItems.Add( child );

            // Runs even when the child was already listed. AddParent ignores the duplicate, so
            // calling AddChild twice still leaves one link on each side.
            child.AddParent( this );
        }


        public void AddParent( ITreeNode<TNodeContentType> parent )
        {
            // Links one side only and does not add this node to the parent's children. There is no
            // null check here.
            if( this._parentItems.Contains( parent ) )
                return;

            this._parentItems.Add( parent );
        }


        public void RemoveChild( ITreeNode<TNodeContentType> child )
        {
            // Removes one side only. A child that is not present is ignored.
            this._childItems.Remove( child );
        }


        public void RemoveParent( ITreeNode<TNodeContentType> parent )
        {
            this._parentItems.Remove( parent );
        }


        public void Remove()
        {
            // Only neighbours' lists are changed. This node keeps its own child and parent
            // entries.
            foreach( var parent in this._parentItems )
                parent.RemoveChild( this );

            foreach( var child in this._childItems )
                child.RemoveParent( this );
        }
    }
}
