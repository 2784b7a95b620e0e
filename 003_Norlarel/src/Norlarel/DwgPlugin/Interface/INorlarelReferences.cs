/*
 * Read-only indexed list of reference rows, with indexes running from 0 to Count - 1.
 */
namespace Norlarel.DwgPlugin.Interface
{
    public interface INorlarelReferences
    {
        int Count { get; }
        INorlarelReference Get_Item(int index);
    }
}
