/*
 * Limits both selecting and deselecting to the node itself and the nodes that GetDuplicatedNodes
 * returns for it. With OnlyThisNode, the base class never walks children or parents. Because of
 * that, HonourDependenciesWhenTogglingSelection has no effect on these two operations. It still
 * affects the re-apply done when that property is switched on.
 */
namespace Norlarel.Compilations
{
    using System.Diagnostics.CodeAnalysis;



    public abstract class CopyStructureRelatedCompilationSelector<TKeyType, TNodeType> : CompilationSelector<TKeyType, TNodeType>
    {
        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        protected CopyStructureRelatedCompilationSelector( INodeCompilation<TKeyType, TNodeType> compilation,
                                                           INodeSelector<TNodeType> selector )
            : base( compilation, selector, true )
        { }


        protected override void InnerSelectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            this.StartToggleNodeSelection( node, TraversalDirection.OnlyThisNode, true, circuitBreaker );
        }


        public override void DeselectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            this.StartToggleNodeSelection( node, TraversalDirection.OnlyThisNode, false, circuitBreaker );
        }
    }
}
