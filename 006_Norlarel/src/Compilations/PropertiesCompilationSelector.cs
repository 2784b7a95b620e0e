/*
 * Keeps at most a single node, with its duplicates, selected. Selecting first clears every node,
 * raising deselect events, and then selects only that node and its duplicates. Deselecting
 * likewise touches only the node and its duplicates.
 */
namespace Norlarel.Compilations
{
    public abstract class PropertiesCompilationSelector<TKeyType, TNodeType> : CompilationSelector<TKeyType, TNodeType>
    {
        protected PropertiesCompilationSelector( INodeCompilation<TKeyType, TNodeType> compilation,
                                                 INodeSelector<TNodeType> selector )
            : base( compilation, selector, true )
        { }


        protected override void InnerSelectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            // This clear happens before StartToggleNodeSelection takes its count snapshot.
            DeselectAllNodesWithChangeNotifications();
            this.StartToggleNodeSelection( node, TraversalDirection.OnlyThisNode, true, circuitBreaker );
        }


        public override void DeselectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            this.StartToggleNodeSelection( node, TraversalDirection.OnlyThisNode, false, circuitBreaker );
        }
    }
}
