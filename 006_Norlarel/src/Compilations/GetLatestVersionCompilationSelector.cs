/*
 * Gives a get-latest-version selector its spreading rules. A select walks down through ChildItems
 * and selects each selectable descendant. A deselect walks up through ParentItems and clears each
 * ancestor. The base class supplies the traversal, cycle detection and depth limit.
 */
namespace Norlarel.Compilations
{
    using System.Diagnostics.CodeAnalysis;



    public abstract class GetLatestVersionCompilationSelector<TKeyType, TNodeType> : CompilationSelector<TKeyType, TNodeType>
    {
        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        protected GetLatestVersionCompilationSelector( INodeCompilation<TKeyType, TNodeType> compilation,
                                                       INodeSelector<TNodeType> selector )
            : base( compilation, selector, true )
        { }


        protected override void InnerSelectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            this.StartToggleNodeSelection( node, TraversalDirection.TraverseChildren, true, circuitBreaker );
        }


        public override void DeselectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            this.StartToggleNodeSelection( node, TraversalDirection.TraverseParents, false, circuitBreaker );
        }
    }
}
