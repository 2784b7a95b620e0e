/*
 * Gives a copy-structure selector its spreading rules. Selecting a node also selects its
 * selectable ancestors through ParentItems. Deselecting a node also deselects its descendants
 * through ChildItems.
 */
namespace Norlarel.Compilations
{
    using System.Diagnostics.CodeAnalysis;



    public abstract class CopyStructureCompilationSelector<TKeyType, TNodeType> : CompilationSelector<TKeyType, TNodeType>
    {
        [SuppressMessage( "Microsoft.Design",
                          "CA1006:DoNotNestGenericTypesInMemberSignatures",
                          Justification = "Nesting is needed, since not only the node content is needed, but also the hierarcy around it." )]
        protected CopyStructureCompilationSelector( INodeCompilation<TKeyType, TNodeType> compilation,
                                                    INodeSelector<TNodeType> selector )
            : base( compilation, selector, true )
        { }


        protected override void InnerSelectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            this.StartToggleNodeSelection( node, TraversalDirection.TraverseParents, true, circuitBreaker );
        }


        public override void DeselectNode( ITreeNode<TNodeType> node, int circuitBreaker )
        {
            // Deselecting downward pairs with selecting upward. Once a node is deselected, none of
            // its descendants stays selected, so a selected node cannot sit below an unselected
            // one that was cleared this way.
            this.StartToggleNodeSelection( node, TraversalDirection.TraverseChildren, false, circuitBreaker );
        }
    }
}
