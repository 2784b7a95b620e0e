/*
 * Contract for the dialogs an operation uses. It announces a started command, shows document
 * information, has the user choose documents for an operation, reports exceptions and lets the
 * user choose between custom and built-in open.
 */
using System;
using System.Windows.Forms;

using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
    public interface IUserInteraction
    {
        void OperationStarted(string commandName);

        void ShowDocumentInformation(ApplicationIntegrationDocumentCompilation documents);
        void ShowDocumentInformation(ApplicationIntegrationDocumentCompilation documents,string dialogTitle);

        /// <summary>
        /// Work beyond the choice itself is passed in as delegates. They cover saving, mapping and
        /// copying out template instances, consistency checking, checkout, rebuild, and getting or
        /// repacking the compilation, so the dialog can trigger each one without holding those
        /// services.
        /// </summary>
        CompilationSelectResult SelectDocumentForOperation(
            bool confirm, 
            string commandName,
            bool showInconsistentAsError,
            SaveSettings saveSettings, 
            RebuildSetting rebuildOption,
            RetainSetting retainSetting,
            GetDocumentsDelegate getFilesForSaveDelegate,
            SaveDocumentsDelegate saveFilesDelegate,
            Func<int[]> mapTemplateInstanceDelegate,
            Action<int[]> copyoutTemplateInstanceDelegate,
            TemplateComponentConsistencyCheckDelegate consistencyCheck,
            Func<SelectedCommandResult> checkoutFilesDelegate, 
            SetDocumentsDelegate rebuildFilesDelegate, 
            GetDocumentCompilationDelegate getCompilationDelegate,
            RepackCompilation repackCompilationDelegate);

        bool ShowExceptionMessage(string commandName, Exception exception);

        CustomOpenResult SelectCustomOrBuiltinOpen();
        CustomOpenResult SelectCustomOrBuiltinOpen(IWin32Window window, string windowTitle, GetRecentFileDelegate getRecentFileDelegate);
    }
}
