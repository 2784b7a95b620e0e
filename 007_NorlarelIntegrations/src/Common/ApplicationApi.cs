using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norlarel.Common;
using Norlarel.Common.Resources;
using Norlarel.Compilations;
using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Base for application add-ins; subclasses supply document parsing and updating, while this
    /// class offers defaults, message boxes and template texts.
    /// </summary>
    public abstract class ApplicationApi : IApplicationApi, ITranslationApi, I3dCadApplicationApi
    {
        #region Properties

        #region Abstract members for IApplicationApi

        /// <summary>
        /// List of top level documents for that are given to the 
        /// search method to be able to initiate the search.
        /// </summary>
        public abstract string[] TopLevelDocuments { get; }

        /// <summary>
        /// Returns - must be overridden by subclass. See IApplicationApi.
        /// </summary>
        public abstract string ActiveDocument { get; }

        /// <summary>
        /// Updates - must be overridden by subclass. See IApplicationApi.
        /// </summary>
        /// <param name="documents">Documents to update.</param>
        public abstract void UpdateDocuments(ApplicationIntegrationDocumentCompilation documents);

        /// <summary>
        /// Type of traverse method supported must be overriden by subclasses. See IApplicationApi.
        /// </summary>
        public abstract CheckinTraverseMethod CheckinTraverseMethod { get; }

        /// <summary>
        /// Parses documents in the given scope - must be overridden by subclass. See IApplicationApi.
        /// </summary>
        /// <param name="parsingScope">Scope of the documents to parse.</param>
        public abstract ApplicationIntegrationDocumentCompilation ParseDocuments(ParsingScope parsingScope);

        #endregion

        /// <summary>
        /// See IApplicationApi.
        /// </summary>
        public string IntegrationTitle
        {
            get
            {
                // Throws NullReferenceException when the integration assembly has no
                // AssemblyTitleAttribute.
                return ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(IntegrationAssembly, typeof (AssemblyTitleAttribute))).Title;
            }
        }


        /// <summary>
        ///  Use this to tell the HostApi whether this integration support preview. Default true.
        /// </summary>
        public virtual bool SupportsPreviewImage
        {
            get 
            {
                return true;
            }
        }

        /// <summary>
        /// Use this to tell HostApi kwhether this integration delete the unmanaged file after having converted it the a managed file. Default false.
        /// </summary>
        public virtual bool RemoveFilesAfterRegister
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// See IApplicationApi.
        /// </summary>
        public virtual string DrawingFileExtension
        {
            // Null means the integration declares no drawing extension; the assembly and part
            // extensions follow the same default.
            get { return null; }
        }
       

        public virtual string AssemblyFileExtension
        {
            get { return null; }
        }

        public virtual string PartFileExtension
        {
            get { return null; }
        }

        /// <summary>
        /// The assembly is used for the title; subclasses may also check its file name with
        /// ValidateAssemblyName.
        /// </summary>
        protected ApplicationApi(Assembly assembly)
        {
            IntegrationAssembly = assembly;
        }

        /// <summary>
        /// Compares only the file name, ignoring case, and throws InitializationFailedException
        /// naming the location, the expected name and the actual name.
        /// </summary>
        protected void ValidateAssemblyName(Assembly addinAssembly, string expectedFileName)
        {
            var actualAddinFileName = Path.GetFileName(addinAssembly.Location);
            if (!expectedFileName.Equals(actualAddinFileName, StringComparison.OrdinalIgnoreCase))
            {
                throw new InitializationFailedException(string.Format(
                                "Failed to load '{0}'. The name of the norlarel Application should be '{1}', but the actual name was '{2}'.",
                                addinAssembly.Location, expectedFileName, actualAddinFileName));
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Owner for every message box shown here; when null, MessageBox shows without an owner
        /// window.
        /// </summary>
        public virtual IWin32Window OwnerWindow { get; protected set; }

        /// <summary>
        /// Event subclassed needs to trigger before integration performs the operation command.
        /// </summary>
        public virtual void OperationPrepare(Command command, ApplicationIntegrationDocumentCompilation documents)
        {
        }

        /// <summary>
        /// Evenet subclass needs to trigger after integration has performed the operation command.
        /// </summary>
        public virtual void OperationCompleted(Command command, ApplicationIntegrationDocumentCompilation documents)
        {
        }

        /// <summary>
        /// Event subclassed needs to trigger before the integration overrides its 
        /// original state (from before the operation).
        /// </summary>
        public virtual void OperationCleanup(Command command, ApplicationIntegrationDocumentCompilation documents)
        {
        }

        /// <summary>
        /// Evenet subclass needs to trigger when it cancels an operation.
        /// </summary>
        public virtual void OperationCancelled(Command command, ApplicationIntegrationDocumentCompilation documents)
        {
        }

        /// <summary>
        /// See IApplicationApi.
        /// </summary>
        public virtual void UpdateDocument(ITreeNode<IDocumentInformation> document, UpdateScope updateScope,
                                           IProgressReport progress)
        {
            // Drops the progress report and forwards to the two-argument overload, so a subclass
            // need override only one of them.
            UpdateDocument(document, updateScope);
        }

        /// <summary>
        /// Subclasses may override this instead of UpdateDocument with UpdateScope and IProgressReport.
        /// </summary>
        public virtual void UpdateDocument(ITreeNode<IDocumentInformation> document, UpdateScope updateScope)
        {
            // Throws unless a subclass overrides one of the UpdateDocument overloads.
            throw new NotImplementedException(
                "UpdateDocument must be overridden by sub class");
        }

        #endregion

        public virtual Compilations.ApplicationIntegrationDocumentCompilation ParseDocument(string fileName)
        {
            // Null by default, meaning no compilation is produced for the file.
            return null;
        }

        public virtual Assembly IntegrationAssembly
        {
            get; 
            private set;
        }

        /// <summary>
        /// Returns all files requiring to be saved before the operation is started.
        /// Required for operations on all open documents only.
        /// </summary>
        public virtual IDocumentId[] GetOpenFilesRequiringSave(Command cmd)
        {
            // Null by default, meaning no open files are reported as needing a save.
            return null;
        }

        public DialogResult ShowInformationMessage(string text)
        {
            // Uses IntegrationTitle as the caption, so the assembly must carry a title attribute.
            return MessageBox.Show(OwnerWindow, text, IntegrationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        
        public DialogResult ShowInformationMessage(string text, string title)
        {
            return MessageBox.Show(OwnerWindow, text, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Common message box function
        /// </summary>
        public DialogResult ShowMessageBox(string text, string title, MessageBoxButtons buttons)
        {
            return MessageBox.Show(OwnerWindow, text, title, buttons);
        }

        /// <summary>
        /// Common message box function
        /// </summary>
        public DialogResult ShowMessageBox(string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(OwnerWindow, text, title, buttons, icon);
        }

        public DialogResult ShowMessageBox(string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(OwnerWindow, text, title, buttons, icon, defaultButton);
        }

        public DialogResult ShowMessageBox(string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            return MessageBox.Show(OwnerWindow, text, title, buttons, icon, defaultButton, options);
        }

        /// <summary>
        /// True only when the user answers Yes; closing the box or answering No gives false.
        /// </summary>
        public bool ShowSaveNewDocumentMessageBox(string fileToSaveDisplayName)
        {
            return DialogResult.Yes == ShowMessageBox(
                NorlarelFileResourceManager.Get().GetString("Messagebox.SaveNewMessage", fileToSaveDisplayName),
                NorlarelFileResourceManager.Get().GetString("Messagebox.Header"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Reports Cancelled, so callers treat the command as not done.
        /// </summary>
        public virtual SelectedCommandResult InsertExternalReference()
        {
            // Not supported here. Subclasses may override.
            return SelectedCommandResult.Cancelled;
        }

        /// <summary>
        /// Translation used to present a link to a template definition. Override to translate into other CAD systems.
        /// </summary>
        public virtual string TemplateDefinitionTranslationText
        {
            get
            {
                return "Template Definition";
            }
        }

        /// <summary>
        /// Translation used to present a link to a template instance. Override to translate into other CAD systems.
        /// </summary>
        public virtual string TemplateInstanceTranslationText
        {
            get
            {
                return "Template Instance";
            }
        }

        /// <summary>
        /// Format an exception message informing about violation of template reference policy: Parent documents must not reference a template factory. Provide a compiled, translated message, if you like.
        /// </summary>
        public virtual string FormatMessageOnlyTemplateInstancesMustReferenceFactories(string parentFileName, string childFileName)
        {
            // Formats with the current UI culture; the parent name appears twice through {0}.
            return String.Format(System.Globalization.CultureInfo.CurrentUICulture,
                "'{0}' has a reference to '{1}', which is a template factory. However, only template instances must reference to a template factory, and '{0}' is not a template. Please remove the reference, and - if relevant - add a reference to an instance of '{1}' instead.", parentFileName, childFileName);
        }
        
        public virtual Compilations.ApplicationIntegrationDocumentCompilation ParseDocumentOnDisk(string fileName)
        {
            throw new NotImplementedException("ParseDocumentOnDisk must be overridden by sub class.");
        }

        public virtual string OpenDocument(string fileName)
        {
            throw new NotImplementedException("OpenDocument must be overridden by sub class.");
        }

        public virtual void CloseDocument(string fileName)
        {
            throw new NotImplementedException("CloseDocument must be overridden by sub class.");
        }

        /// <summary>
        /// Default returns three fixed instance names regardless of the file.
        /// </summary>
        public virtual string[] GetNamedTemplateInstances(string filename)
        {
            return new string[] { "1", "2", "3" };
        }

        /// <summary>
        /// Does nothing by default.
        /// </summary>
        public virtual void GenerateTemplateInstances(string factoryFilename, string[] instanceFilenames)
        {
        }

        /// <summary>
        /// Throws unless overridden, like OpenDocument, CloseDocument and ParseDocumentOnDisk.
        /// </summary>
        public virtual string Retain(IDocumentInformation document)
        {
            throw new NotImplementedException("Retain must be overridden by sub class.");
        }
    }
}
