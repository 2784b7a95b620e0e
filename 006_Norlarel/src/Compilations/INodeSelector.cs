/*
 * Holds per-node selection state. CompilationSelector raises a per-node event only when SelectNode
 * or DeselectNode returns true.
 */
namespace Norlarel.Compilations
{
    public interface INodeSelector<TNodeType>
    {
        bool IsSelected( ITreeNode<TNodeType> node );


        bool IsSelectable( ITreeNode<TNodeType> node );


        bool SelectNode( ITreeNode<TNodeType> node );


        bool DeselectNode( ITreeNode<TNodeType> node );
    }
}
