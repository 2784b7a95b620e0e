/*
 * Declares the plugin contract: create a host application, read or rewrite a drawing's external
 * references with it, then dispose it.
 */
using TeighaX;

namespace Norlarel.DwgPlugin.Interface
{
    public interface IDwgPlugin
    {
        IOdaHostApp CreateApplication();
        INorlarelReferences GetReferences(IOdaHostApp application, string filePath);
        void UpdateFileReferences(IOdaHostApp application, string sourceFile, string oldFilename, string newFilename);
        void DisposeApplication(IOdaHostApp application);
    }
}
