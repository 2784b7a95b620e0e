/*
 * Drives a wizard that creates a new structure from an existing one. Load and each Next call move
 * a private step value from saving open changes, through choosing documents and related drawings,
 * to a preparation pass that renames, copies out, updates, closes and reopens files, then closes
 * the view with OK. All document work goes through delegates given to the constructor, while the
 * view only shows steps and returns the items to save. The selector filled by Load feeds both the
 * related-drawing search and the preparation pass, and the related selector built in the
 * SelectDocument step is read in that pass, so the steps must run in this order. Progress is shown
 * on a 0 to 1000 scale through UpdateProgress and UpdateReport.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Microsoft.WindowsAPICodePack.Shell;

using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Common.Resources;
using Norlarel.Contracts;
using Norlarel.Compilations;
using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
	/// <summary>
	/// Controller used to handle the wizard for creating a new structure from an existing one,
	/// using similarity, but without copying references.
	/// </summary>
	internal class CopyStructureController : IProgressReport
	{
		/// <summary>
		/// Steps that Next switches on; Next acts on SaveChanges, SelectDocument and SelectRelated.
		/// </summary>
		private enum WizardSteps
		{
			SaveChanges,
			SelectDocument,
			SelectRelated,
			PrepareNewStructure,
			Register			
		}

		#region Properties

		public bool CancelIsRequested
		{
			get;
			set;
		}

		/// <summary>
		/// Current step in progress
		/// </summary>
		public int CurrentStep
		{
			// Progress value on the 0 to 1000 scale; UpdateReport adds one before showing it, and
			// values above 1000 are shown as 1000.
			get;
			set;
		}

		/// <summary>
		/// Header text, 
		/// </summary>
		public string HeaderText
		{
			get;
			set;
		}

		/// <summary>
		/// Description, which will be updated in progrssbar
		/// </summary>
		public string Description
		{
			// Set by UpdateProgress and sent to the view on every UpdateReport call, including
			// calls that keep the previous text.
			get;
			set;
		}
		#endregion

		#region fields

		/// <summary>
		/// Set before the view shows a step, so the following Next call acts on that step.
		/// </summary>
		private WizardSteps currentStep_;
		private ICopyStructureView view_;
		/// <summary>
		/// Structure to copy, filled from the compilation delegate in Load; its nodes marked
		/// GetInformation are the ones that get new file names.
		/// </summary>
		private CompilationSelector<string, IDocumentInformation> selector_;
		/// <summary>
		/// Related drawings built in the SelectDocument step; the preparation pass copies out its
		/// nodes marked GetInformation.
		/// </summary>
		private CompilationSelector<string, IDocumentInformation> relatedSelector_;

		// external delegates
		private GetParentDrawingsDelegate getDrawingsDelegate_;
		private CopyoutDelegate copyoutDelegate_;
		private GetUpdatedFileName getUpdatedFilenameDelegate_;
		private UpdateDocumentsDelegate updateDocumentsDelegate_;
		private GetDocumentInformationDelegate getInformationDelegate_;
		private CloseDocumentDelegate closeDocumentDelegate_;
		private OpenDocumentDelegate openDocumentDelegate_;
		private Action parseDocumentsForCheckinDelegate_;
		private GetDocumentCompilationDelegate getCompilationDelegate_;
		private GetDocumentsDelegate getDocumentsToSaveDelegate_;
		private SaveDocumentsDelegate saveFilesDelegate_;
		private Action operationPrepareDelegate_;
		#endregion

		/// <summary>
		/// Stores the view and delegates without calling any of them; Load must run before Next,
		/// since Load creates the selector that Next reads.
		/// </summary>
		public CopyStructureController(ICopyStructureView view,
			GetDocumentsDelegate getDocumentsToSaveDelegate,
			SaveDocumentsDelegate saveFilesDelegate,
			GetDocumentCompilationDelegate getCompilationDelegate,
			Action operationPrepareDelegate,
			GetParentDrawingsDelegate getDrawingsDelegate,
			CopyoutDelegate copyoutDelegate,
			GetUpdatedFileName getUpdatedFilenameDelegate,
			UpdateDocumentsDelegate updateDocumentsDelegate,
			GetDocumentInformationDelegate getInformationDelegate,
			CloseDocumentDelegate closeDocumentDelegate,
			OpenDocumentDelegate openDocumentDelegate,
			Action parseDocumentsForCheckinDelegate)
		{
			view_ = view;

			getDocumentsToSaveDelegate_ = getDocumentsToSaveDelegate;
			getCompilationDelegate_ = getCompilationDelegate;
			getDrawingsDelegate_ = getDrawingsDelegate;
			copyoutDelegate_ = copyoutDelegate;
			getUpdatedFilenameDelegate_ = getUpdatedFilenameDelegate;
			updateDocumentsDelegate_ = updateDocumentsDelegate;
			getInformationDelegate_ = getInformationDelegate;
			closeDocumentDelegate_ = closeDocumentDelegate;
			openDocumentDelegate_ = openDocumentDelegate;
			parseDocumentsForCheckinDelegate_ = parseDocumentsForCheckinDelegate;

			saveFilesDelegate_ = saveFilesDelegate;
			operationPrepareDelegate_ = operationPrepareDelegate;
		}

		public void Load()
		{
			view_.SetupUI();
			// The selector is fetched before the save check so it exists whichever step is shown
			// first.
			selector_ = getCompilationDelegate_();
			currentStep_ = WizardSteps.SaveChanges;
			try
			{
				// When documents need saving the wizard stays at SaveChanges, so the next Next
				// call saves the listed items before moving to selection.
				IDocumentId[] savedocs = getDocumentsToSaveDelegate_();
				if (savedocs != null && savedocs.Length > 0)
				{
					view_.ShowSaveDocumentsStep(getDocumentsToSaveDelegate_, saveFilesDelegate_);
					return;
				}
			}
			catch (CancelCommandException)
			{
				// User have clicked cancel
				view_.Close(DialogResult.Cancel);
				return;
			}
			// A null or empty save list goes straight to document selection.
			ShowSelectDocumentStep();
		}

		private void ShowSelectDocumentStep()
		{
			currentStep_ = CopyStructureController.WizardSteps.SelectDocument;
			view_.ShowSelectDocumentStep(selector_);
		}

		public void Next()
		{
			switch (currentStep_)
			{
				case WizardSteps.SaveChanges:
					if (saveFilesDelegate_ != null)
					{
						// Each item the view returns is saved by file name and internal
						// identifier; the identifier handed back through out is not kept.
						foreach (DataItem item in view_.GetSaveList())
						{
							string ID;
							saveFilesDelegate_(item.FileName, item.InternalIdentifier, out ID);
						}
					}
					this.ShowSelectDocumentStep();
					break;
				case WizardSteps.SelectDocument:
					// The step is advanced first, so a later Next call or the goto below runs the
					// preparation pass.
					currentStep_ = WizardSteps.SelectRelated;
					ApplicationIntegrationDocumentCompilation newCompilation = new ApplicationIntegrationDocumentCompilation();
					foreach (ITreeNode<IDocumentInformation> node in this.selector_.AllNodes)
					{
						// Also add related drawings
						var drawings = getDrawingsDelegate_(node);
						if (drawings != null)
						{
							if (drawings.Count() > 0)
							{
								// A fresh parent node copies the source's file, display name,
								// server status and server file but has Operation None, so
								// drawings are grouped under their source without marking the
								// source itself.
								ITreeNode<IDocumentInformation> parentNode = new TreeNode<IDocumentInformation>(new DocumentInformation(node.Content.FileName, node.Content.DisplayName));
								parentNode.Content.SessionData.ServerStatus = node.Content.SessionData.ServerStatus;
								parentNode.Content.SessionData.Operation = Operation.None;
								parentNode.Content.SessionData.FileFromServer = node.Content.SessionData.FileFromServer;
								foreach (NorlarelFileInfo fi in drawings)
								{
									// Drawings whose version id matches a document identifier
									// already in the selection are skipped, so they are not
									// offered a second time.
									if (!selector_.AllNodes.Any(n => n.Content.SessionData.FileFromServer.DocumentIdentifer == fi.VersionId.ToString())) // dont preselect drawings previously in selection
									{
										// A drawing shared by several sources reuses one node
										// found by file name, so it is in AllNodes once but a
										// child of each parent.
										ITreeNode<IDocumentInformation> di = newCompilation.AllNodes.FirstOrDefault(n => n.Content.FileName == fi.Name);
										if (di == null)
										{
											di = new TreeNode<IDocumentInformation>(new DocumentInformation(fi.Name));
											// New drawing nodes start as NoLocalCopy, since they
											// are known only from the server.
											di.Content.SessionData.FileFromServer = new FileFromServer(fi.VersionId.ToString(), fi.Name, ServerStatus.NoLocalCopy, null);
											newCompilation.AllNodes.Add(di);
										}
										parentNode.AddChild(di);
									}
								}
								// A parent left with no drawings is not added, so a structure
								// whose drawings are all selected already adds nothing.
								if (parentNode.ChildCount > 0)
									newCompilation.AddTopNode(parentNode);
							}
						}
					}
					relatedSelector_ = new Integrations.Compilations.CopyStructureRelatedDocumentSelector(newCompilation);
					// With no related drawings the selection step is skipped and the goto runs the
					// preparation pass within this same call.
					if (relatedSelector_.AllNodes.Count() > 0)
						view_.ShowSelectRelatedDocumentStep(relatedSelector_);
					else
						goto case WizardSteps.SelectRelated;
					break;
				case WizardSteps.SelectRelated:
					// The whole preparation pass runs in this one call and ends by closing the
					// view.
					operationPrepareDelegate_();
					view_.ShowPrepareNewStructureStep(NorlarelFileResourceManager.Get().GetString("CopyStructure.PrepareMessage.Default"));
					UpdateProgress(0, NorlarelFileResourceManager.Get().GetString("CopyStructure.PrepareMessage.GetNewFileNames"));
					#region section 0
					foreach (ITreeNode<IDocumentInformation> node in selector_.AllNodes)
					{
						if (node.Content.SessionData.Operation == Operation.GetInformation)
						{
							// Only nodes marked GetInformation get a new file name, and Renamed
							// flags them for the update that follows.
							node.Content.UpdatedFileName = getUpdatedFilenameDelegate_(node.Content.FileName);
							node.Content.SessionData.Renamed = true;
						}
					}
					#endregion
					// Update documents in the selected structure except the copyout objects
					UpdateProgress(50, NorlarelFileResourceManager.Get().GetString("CopyStructure.PrepareMessage.UpdateReferences"));
					// The selected structure is updated first, with this controller as the
					// progress report; related drawings follow one copied file at a time.
					updateDocumentsDelegate_(selector_.Compilation as ApplicationIntegrationDocumentCompilation, false, this);

					// UpdateReport adds one, so this shows 301, and each later CurrentStep + 10
					// call moves the bar by 11.
					UpdateProgress(300, NorlarelFileResourceManager.Get().GetString("CopyStructure.PrepareMessage.Copyout"));
					// Get compilation for each related item
					foreach (ITreeNode<IDocumentInformation> node in this.relatedSelector_.AllNodes)
					{
						if (node.Content.SessionData.Operation == Operation.GetInformation)
						{
							UpdateProgress(CurrentStep + 10, NorlarelFileResourceManager.Get().GetString("CopyStructure.PrepareMessage.CopyoutFile", node.Content.FileName));
							// The copied-out file's compilation must hold a top node whose file
							// name matches, or First throws.
							FileFromServer fi = copyoutDelegate_(node);
							ApplicationIntegrationDocumentCompilation related = getInformationDelegate_(fi.FileName);
							ITreeNode<IDocumentInformation> topnode = related.TopNodes.First(n => DocumentSystemClient.CompareFilenames(n.Content.FileName, fi.FileName));

							topnode.Content.UpdatedFileName = getUpdatedFilenameDelegate_(topnode.Content.FileName);
							topnode.Content.SessionData.Renamed = true;

							// If related element is in the structure to copy, the node is updated, otherwise make sure that info is fetched from server
							foreach (ITreeNode<IDocumentInformation> copyNode in related.AllNodes)
							{
								// Files also in the selected structure reuse the name already
								// given to them above, so both compilations agree on the new name.
								ITreeNode<IDocumentInformation> existingNode = selector_.AllNodes.FirstOrDefault(n => DocumentSystemClient.CompareFilenames(n.Content.FileName, copyNode.Content.FileName));
								if (existingNode != null) // if True, node was handled as older node in algoritm above
								{
									copyNode.Content.UpdatedFileName = existingNode.Content.UpdatedFileName;
									copyNode.Content.SessionData.Renamed = true;
								}
								else
								{
									// New node: take copy and update outdirectory
									copyNode.Content.SessionData.Operation = Operation.GetInformation;
								}
							}

							UpdateProgress(CurrentStep + 10, NorlarelFileResourceManager.Get().GetString("CopyStructure.PrepareMessage.UpdateReferences2"));
							// Runs only after every node of the related compilation is renamed or
							// marked, and passes true where the selected structure got false.
							updateDocumentsDelegate_(related, true, this);
							
							// New compilation is now completed with all the referenced objects to copyout, so replace w/existing one!
							foreach (var related_topnode in related.TopNodes)
							{
								closeDocumentDelegate_(related_topnode.Content.FileName); // Close the old and open the new drawings
								openDocumentDelegate_(related_topnode.Content.UpdatedFileName);
							}
						}
					}
					UpdateProgress(600, NorlarelFileResourceManager.Get().GetString("CopyStructure.PrepareMessage.CloseAndOpen"));
					// Close/open objects in environment
					{
						// Spreads 200 units over the two updates per top node, less the one that
						// UpdateReport adds to each, for example 4 nodes give a delta of 24. With no
						// top nodes the float division does not throw and the loop does not run.
						int delta = (int)Math.Floor(100F / this.selector_.TopNodes.Count()) - 1;
						// Each selected top node is closed under its old name and reopened under
						// UpdatedFileName, which the renaming above set for nodes marked
						// GetInformation.
						foreach (ITreeNode<IDocumentInformation> node in this.selector_.TopNodes)
						{
							UpdateProgress(CurrentStep + delta, NorlarelFileResourceManager.Get().GetString("CopyStructure.PrepareMessage.CloseDocument", node.Content.FileName));
							closeDocumentDelegate_(node.Content.FileName);
							UpdateProgress(CurrentStep + delta, NorlarelFileResourceManager.Get().GetString("CopyStructure.PrepareMessage.OpenDocument", node.Content.UpdatedFileName));
							openDocumentDelegate_(node.Content.UpdatedFileName);
						}
						UpdateProgress(800, NorlarelFileResourceManager.Get().GetString("CopyStructure.PrepareMessage.ParseStructureForCheckin"));
						// Runs only after every document has been reopened under its new name.
						parseDocumentsForCheckinDelegate_();
						UpdateProgress(1000, NorlarelFileResourceManager.Get().GetString("CopyStructure.PrepareMessage.Completed"));
						// Finished
						view_.ShowRegistrationStep();
						view_.Close(DialogResult.OK);
					}
					break;
			}
		}

		/// <summary>
		/// Closes with Cancel at any step; nothing done by earlier steps is undone here.
		/// </summary>
		public void Abort()
		{
			view_.Close(DialogResult.Cancel);
		}

		/// <summary>
		/// Sets value and text, then UpdateReport adds one, so UpdateProgress(600, ...) shows 601.
		/// </summary>
		private void UpdateProgress(int currentStep, string description)
		{
			this.CurrentStep = currentStep;
			this.Description = description;
			UpdateReport();
		}

		/// <summary>
		/// Also the IProgressReport call used during updates: each call moves the bar by one and
		/// keeps the last description; UpdateProgress(1000, ...) reaches 1001, which is shown as
		/// 1000.
		/// </summary>
		public void UpdateReport()
		{
			this.CurrentStep++;
			view_.UpdatePrepareNewStructureStep(1000, (CurrentStep > 1000 ? 1000 : CurrentStep), Description);
		}
	}
}
