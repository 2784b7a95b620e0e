/*
 * Per-file callback returning a bool. IUserInteraction takes it for rebuilding files.
 */
namespace Norlarel.Integrations.Common
{
    public delegate bool SetDocumentsDelegate(string fileName);
}
