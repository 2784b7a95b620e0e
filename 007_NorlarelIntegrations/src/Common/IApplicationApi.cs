using System.Windows.Forms;
using System.Reflection;

using Norlarel.Compilations;
using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// File extensions used by a 3D CAD application for drawings, assemblies and parts.
    /// </summary>
    public interface I3dCadApplicationApi
    {
        // 3D application specific
        string DrawingFileExtension { get; }
        string AssemblyFileExtension { get; }
        string PartFileExtension { get; }
    }

    /// <summary>
    /// Hooks that each design application implements for the shared client: window ownership,
    /// parsing, updating, lifecycle callbacks, replace and retain.
    /// </summary>
    public interface IApplicationApi : ITranslationApi, I3dCadApplicationApi
    {
        //Show message boxes owned by the application
        IWin32Window OwnerWindow { get; }

        //Name of integration for showing it in title bars of forms and message boxes
        Assembly IntegrationAssembly { get; }
        string IntegrationTitle { get; }

        //Will give possibility for showing preview image in document properties form
        bool SupportsPreviewImage { get; }

        // if the application support releasing files not releasing the document (like Solidworks)
        bool RemoveFilesAfterRegister { get; }

        // update a single document
        void UpdateDocument(ITreeNode<IDocumentInformation> document, UpdateScope updateScope, IProgressReport progress);

        // update all documents in a compilation
        void UpdateDocuments(ApplicationIntegrationDocumentCompilation documents);

        // NB! check both CheckinTraverseMethod and ParsingScope in case both options regarding traversal are possible 
        CheckinTraverseMethod CheckinTraverseMethod { get; }
        /// <summary>
        /// ParseDocuments parses by scope; ParseDocument parses a single named file.
        /// </summary>
        ApplicationIntegrationDocumentCompilation ParseDocuments(ParsingScope parsingScope);
        ApplicationIntegrationDocumentCompilation ParseDocument(string fileName);
        DialogResult ShowInformationMessage(string text);
        DialogResult ShowInformationMessage(string text, string title);
        /// <summary>
        /// Lifecycle callbacks for a command: prepare runs before it, then completed or cancelled,
        /// then cleanup.
        /// </summary>
        void OperationPrepare(Command command, ApplicationIntegrationDocumentCompilation documents);
        void OperationCompleted(Command command, ApplicationIntegrationDocumentCompilation documents);
        void OperationCleanup(Command command, ApplicationIntegrationDocumentCompilation documents);
        void OperationCancelled(Command command, ApplicationIntegrationDocumentCompilation documents);

        // Command insert external reference
        SelectedCommandResult InsertExternalReference();

        /// <summary>
        /// Builds the message shown when a template instance references something other than a
        /// factory.
        /// </summary>
        string FormatMessageOnlyTemplateInstancesMustReferenceFactories(string parentFileName, string childFileName);

        /// <summary>
        /// Open documents that must be saved before the given command runs.
        /// </summary>
        IDocumentId[] GetOpenFilesRequiringSave(Command cmd);

        //Replace files
        //For handling document members of a structure which are open. In NX one must make sure that the file is closed when registered.
        string OpenDocument(string fileName);
        /// <summary>
        /// Parses the file on disk instead of the copy loaded in the application.
        /// </summary>
        ApplicationIntegrationDocumentCompilation ParseDocumentOnDisk(string filename);
        void CloseDocument(string filename);

        //T4 support
        string[] GetNamedTemplateInstances(string filename);
        /// <summary>
        /// Creates the named template instances from the factory file.
        /// </summary>
        void GenerateTemplateInstances(string factoryFilename, string[] instanceFilenames);

        // Retain
        string Retain(IDocumentInformation document);
    }

    /// <summary>
    /// View for the step-by-step copy-structure dialog: save, select document, select related
    /// documents, prepare the new structure, register.
    /// </summary>
    interface ICopyStructureView
    {
        void SetupUI();
        void ShowSaveDocumentsStep(GetDocumentsDelegate getDocumentsToSaveDelegate, SaveDocumentsDelegate saveFilesDelegate);
        void ShowSelectDocumentStep(CompilationSelector<string, IDocumentInformation> selector);
        void ShowSelectRelatedDocumentStep(CompilationSelector<string, IDocumentInformation> selector);
        void ShowPrepareNewStructureStep(string defaultDescription);
        /// <summary>
        /// Progress for the prepare step, given as the current index out of stepCount.
        /// </summary>
        void UpdatePrepareNewStructureStep(int stepCount, int currentIndex, string currentStepDescription);
        void ShowRegistrationStep();

        DataItem[] GetSaveList();

        void RefreshUI();
        void Close(DialogResult res);
    }

    /// <summary>
    /// Called with a file name to open that document in the application.
    /// </summary>
    public delegate void OpenDocumentDelegate(string filename);
}
