/*
 * Keeps the selection to one node and its duplicates. A select clears every node, raising a
 * deselect event for each change, and then sets only the target. A deselect touches only the
 * target and its duplicates. Neither walks children or parents.
 */
namespace Norlarel.Compilations
{
    using System.Diagnostics.CodeAnalysis;



    public abstract class ReplaceCompilationSelector<TKeyType, TNodeType> : CompilationSelector<TKeyType, TNodeType>
    {
        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        protected ReplaceCompilationSelector( INodeCompilation<TKeyType, TNodeType> compilation, INodeSelector<TNodeType> selector )
            : base( compilation, selector, true )
        { }


        protected override void InnerSelectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            // The count is taken after this clear. Reselecting the only selected node drops the
            // count from 1 to 0 here and raises it from 0 to 1 in the select, so
            // NumberOfSelectedNodesChanged still fires even though the net count is unchanged.
            DeselectAllNodesWithChangeNotifications();
            this.StartToggleNodeSelection( node, TraversalDirection.OnlyThisNode, true, circuitBreaker );
        }


        public override void DeselectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            this.StartToggleNodeSelection( node, TraversalDirection.OnlyThisNode, false, circuitBreaker );
        }
    }
}
