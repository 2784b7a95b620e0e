/*
 * Implements the plugin entry points: it creates the COM host application, passes it to the two
 * commands that scan or rewrite external references, and releases it at the end. Callers create
 * the application first, pass that same instance to GetReferences or UpdateFileReferences, and
 * dispose it last.
 */
using System;
using Norlarel.DwgPlugin.Interface;
using IxsaTro;
using TeighaX;

namespace Norlarel.DwgPlugin
{
    public class DWGPlugin : IDwgPlugin
    {
        public IOdaHostApp CreateApplication()
        {
            Type comType = Type.GetTypeFromCLSID(new Guid("{D4E15909-C533-45B5-92A9-8E810C45E5EF}")); // OdaHostApp.
            if (Type.GetType("Mono.Runtime") != null) comType = Type.GetType("TeighaXHost.OdaHostAppStandIn", true); // No COM under Mono.
            return (IOdaHostApp)Activator.CreateInstance(comType);
        }

        public void DisposeApplication(IOdaHostApp application)
        {
            // Releases every runtime wrapper reference of a COM host at once; the application must
            // not be used after this call.
            if (System.Runtime.InteropServices.Marshal.IsComObject(application))
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(application);
        }

        /// <summary>
        /// Builds the reference tree rooted at filePath and flattens it into numbered rows.
        /// </summary>
        public INorlarelReferences GetReferences(IOdaHostApp application, string filePath)
        {
            return new Domain.NorlarelReferences(new GetXRefsCommand().Execute(application, filePath));            
        }

        public void UpdateFileReferences(IOdaHostApp application, string sourceFile, string oldFilename, string newFilename)
        {
            new UpdateFileReferencesCommand().Execute(application, sourceFile, oldFilename, newFilename);
        }
    }
}
