/*
 * Signature for callbacks that take one file name and return nothing.
 */
namespace Norlarel.Integrations.Common
{
    public delegate void CloseDocumentDelegate(string filename);
}
