/*
 * Spreads both selecting and deselecting upward through ParentItems. Selecting a node also selects
 * its selectable ancestors, and deselecting it also deselects its ancestors. Both happen within
 * the base class's cycle and depth limits.
 */
namespace Norlarel.Compilations
{
    public abstract class CheckoutCompilationSelector<TKeyType, TNodeType> : CompilationSelector<TKeyType, TNodeType>
    {
        protected CheckoutCompilationSelector( INodeCompilation<TKeyType, TNodeType> compilation,
                                               INodeSelector<TNodeType> selector )
            : base( compilation, selector, true )
        { }


        protected override void InnerSelectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            this.StartToggleNodeSelection( node, TraversalDirection.TraverseParents, true, circuitBreaker );
        }


        public override void DeselectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            this.StartToggleNodeSelection( node, TraversalDirection.TraverseParents, false, circuitBreaker );
        }
    }
}
