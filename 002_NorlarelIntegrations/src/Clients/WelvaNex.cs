using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Common.Resources;
using Norlarel.Compilations;
using Norlarel.Contracts;
using Norlarel.Integrations.Common;
using Norlarel.Integrations.Interop;
using Norlarel.IO;

namespace Norlarel.Integrations.Clients
{
	public class WelvaNex : DocumentSystemClient, INorlarelClientHost, IDisposable
	{
		private INorlarelClient NorlarelClient { get; set; }

		private NorlarelMatrixClient NorlarelMatrixClient { get; set; }

		public IWin32Window OwnerWindow
		{
			get { return ApplicationApi.OwnerWindow; }
		}

		public override bool IsAuthenticated
		{
			get { return NorlarelClient.IsAuthenticated; }
		}

		public NorlarelDefines Defines
		{
			get { return NorlarelClient.GetNorlarelDefines(); }
		}

		public string RecentFileContext
		{
			get { return NorlarelClient.RecentFileContext; }
			set { NorlarelClient.RecentFileContext = value; }
		}

		/// <summary>
		/// Gets the path of the norlarel installation, i.e. the root folder of the norlarel installation.
		/// </summary>
		/// <returns>
		/// Path to the installation folder.
		/// </returns>
		public string InstallationFolder
		{
			get
			{
				return NorlarelClient.NorlarelInstallationFolder;
			}
		}

		/// <summary>
		/// Constructs a DSC.
		/// </summary>
		/// <param name="flags">Flags controlling which parts of the connection the DSC is allowed to use.</param>
		public WelvaNex(int flags)
			: this(flags, true, false)
		{
		}

		/// <summary>
		/// Constructs a DSC.
		/// </summary>
		/// <param name="flags">Flags controlling which parts of the connection the DSC is allowed to use.</param>
		/// <param name="tryAutoLoginOnInitialize">Tells whether to try to auto login when <see cref="Initialize"/> is called.</param>
		/// <param name="tryAutoLoginOnRecreateApi">Tells whether to try to auto login when norlarelapi needs to be recreated.</param>
		public WelvaNex(int flags, bool tryAutoLoginOnInitialize, bool tryAutoLoginOnRecreateApi)
			: this(flags, tryAutoLoginOnInitialize, false, tryAutoLoginOnRecreateApi)
		{
		}

		/// <summary>
		/// Constructs a DSC.
		/// </summary>
		/// <param name="flags">Flags controlling which parts of the connection the DSC is allowed to use.</param>
		/// <param name="tryAutoLoginOnInitialize">Tells whether to try to auto login when <see cref="Initialize"/> is called.</param>
		/// <param name="forceNorlarelApiOutOfProcess">Tells whether to use NorlarelAPI processModel set to true.</param>
		/// <param name="tryAutoLoginOnRecreateApi">Tells whether to try to auto login when norlarelapi needs to be recreated.</param>
		public WelvaNex(int flags, bool tryAutoLoginOnInitialize, bool forceNorlarelApiOutOfProcess, bool tryAutoLoginOnRecreateApi)
		{
			NorlarelClient = Norlarel.Client.NorlarelClientFactory.CreateInstance(flags, tryAutoLoginOnInitialize, forceNorlarelApiOutOfProcess, tryAutoLoginOnRecreateApi);
		}

		public override void Initialize(IApplicationApi applicationApi)
		{
			base.Initialize(applicationApi);
			NorlarelMatrixClient = new NorlarelMatrixClient(NorlarelClient.NorlarelMatrixClient);
			NorlarelClient.Initialize(this);
		}

		public override string SystemName
		{
			get { return NorlarelClient.SystemName; }
		}

		public override string UserName
		{
			get { return NorlarelClient.UserName; }
		}

		public override string UserUniqueId
		{
			get
			{
				return NorlarelClient.UserUniqueId;
			}
		}

		public override string[] AvailableSystemNames
		{
			// A copy is returned, so callers cannot change the client's array.
			get { return (string[])NorlarelClient.AvailableSystemNames.Clone(); }
		}

		public override string CheckoutFolder
		{
			get { return NorlarelClient.CheckoutFolder; }
		}

		public override string ActiveConfiguration
		{
			get
			{
				return NorlarelClient.ActiveConfiguration;
			}
		}

		/// <summary>
		/// Returns a String that represents the current Object.
		/// </summary>
		/// <returns>A String that represents the current Object.</returns>
		override public string ToString()
		{
			if (IsAuthenticated)
			{
				string userName = NorlarelClient.UserName;
				string systemName = NorlarelClient.SystemName;
				return String.Format("User {0} logged in to norlarel system {1}.", userName, systemName);
			}
			return "Not logged in to any norlarel system";
		}

		public void AboutNorlarel()
		{
			NorlarelClient.AboutNorlarel();
		}

		protected override SelectedCommandResult DoLogOn()
		{
			// Systems are refreshed first, so an auto login that has already succeeded returns
			// without showing the dialog.
			NorlarelClient.RefreshSystems();
			if (NorlarelClient.IsAuthenticated)
			{
				return SelectedCommandResult.Success;
			}

			string[] systemNames = AvailableSystemNames;
			if (systemNames.Length < 1)
			{
				throw new NorlarelWarningException(NorlarelFileResourceManager.Get().GetString("Norlarel.SystemNotAvailable"));
			}

			// An empty password with the Windows user name asks for Windows authentication.
			var defaultNetworkCredentials = new NetworkCredential(Environment.UserName, String.Empty); // Will cause Windows auth
			using (var logonForm = new LogOnForm(info => NorlarelClient.LogOn(info.SystemName, info.NetworkCredential),
												 systemName => NorlarelClient.GetLoginPicture(systemName),
												 systemNames,
												 defaultNetworkCredentials.UserName,
												 defaultNetworkCredentials.Password))
			{
				logonForm.AddinVersion = FileVersionInfo.GetVersionInfo(ApplicationApi.IntegrationAssembly.Location).FileVersion.ToString();

				if (logonForm.ShowDialog(OwnerWindow) == DialogResult.OK)
				{
					return SelectedCommandResult.Success;
				}
			}
			return SelectedCommandResult.Cancelled;
		}

		protected override SelectedCommandResult DoLogOff(ICommandParameters commandParameters)
		{
			NorlarelClient.LogOff();
			return SelectedCommandResult.Success;
		}

		protected override SelectedCommandResult DoLogOffCancelAutoLogin(ICommandParameters commandParameters)
		{
			NorlarelClient.LogOffCancelAutoLogin();
			return SelectedCommandResult.Success;
		}

		protected override String GetDocumentSystemClientAboutDialogText()
		{
			if (!IsAuthenticated)
			{
				return String.Empty;
			}
			string apiVersion = NorlarelFileResourceManager.Get().GetString("AboutDialog.ApiVersion");
			string installationFolder = NorlarelFileResourceManager.Get().GetString("AboutDialog.InstallationFolder");
			var stringBuilder = new StringBuilder();
			stringBuilder.Append(apiVersion + ": " + NorlarelClient.NorlarelApiVersion);
			stringBuilder.AppendLine();
			stringBuilder.AppendLine();
			stringBuilder.Append(installationFolder + ": " + NorlarelClient.NorlarelInstallationFolder);

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Opens norlarel to select files. All selected files will have to be within one valid Norlarel context. When a context has been selected how it is done is undefined and 
		/// thus up to the Norlarel implementation.
		/// </summary>
		/// <returns>DialogResult.OK if files was selected, otherwise the other part of the return value should be ignored.</returns>
		public override DialogResult HandleSelectFilesToOpen(IWin32Window window, String windowTitle, String[] extensions, Boolean askToCopyOutPreviews, out NorlarelFileIdentifier[] files, out String[] additionalFiles, Boolean enableCheckout, Boolean enableCopyOut, Boolean allowMultipleFiles)
		{
			return NorlarelClient.OpenFromNorlarel(window, windowTitle, extensions, askToCopyOutPreviews, enableCheckout, enableCopyOut, allowMultipleFiles, out files, out additionalFiles);
		}

		/// <summary>
		/// Do not call this method directly. This method is used internally by the
		/// framework to handle the special case when an update has been done in some
		/// way that that the DSC cannot know about.
		/// </summary>
		protected void UpdateDocumentStructure(SessionData sessionData)
		{
			var matrix = (NorlarelMatrix)sessionData.Custom;
			// Rows flagged IgnoreRow are dropped first, so they never become parents or get a new
			// index in the renumbering below.
			matrix.Items.RemoveAll(i => (i.Command & RowCommand.IgnoreRow) == RowCommand.IgnoreRow);

			// Restore parent-child relationships from top-level items to children.
			IEnumerable<NorlarelItem> topLevels = matrix.Items.Where(i => !matrix.Items.Any(p => p.Id == i.ParentId));
			// A top-level item is one whose ParentId matches no Id left in the matrix; pointing it
			// at itself marks it as a root, the same Id == ParentId rule AddRelationsAfterCheckin
			// uses to skip roots.
			foreach (var topLevel in topLevels)
			{
				topLevel.ParentId = topLevel.Id;
			}

			// Reset Ids.
			for (int i = 0; i < matrix.Count; i++)
			{
				NorlarelItem item = matrix[i];
				matrix.ForEach(item2 => item2.ParentId = item2.ParentId == item.Id ? i : item2.ParentId);
				item.Id = i;
			}

			// Tree nodes whose file no longer matches any remaining row are taken out of the node
			// itself and out of both the TopNodes and AllNodes lists, so the tree and the matrix
			// describe the same files.
			var nodesToRemove = sessionData.Documents.AllNodes.Where(n => !matrix.Any(mi => CompareFilenames(n.Content.FileName, mi.Path))).ToList();
			foreach (var node in nodesToRemove)
			{
				// Update model.
				node.Remove();
				sessionData.Documents.TopNodes.Remove(node);
				sessionData.Documents.AllNodes.Remove(node);
			}
		}

		/// <summary>
		/// Updates <see cref="SessionData"/> after a successful operation using the server:
		/// <list type="bullet">
		///		<item><see cref="SessionData.Custom"/> is updated with new matrix.</item>
		/// </list>
		/// </summary>
		protected override void UpdateSessionData(SessionData sessionData)
		{
			// Store new matrix so basic operations like check-in after create new operation will work.
			var oldMatrix = (NorlarelMatrix)sessionData.Custom;
			foreach (NorlarelItem i in oldMatrix.Where(i => i.DocumentInformation.IsNew))
			{
				i.Name = i.DocumentInformation.DisplayName;
				i.Path = i.DocumentInformation.FileName;
			}
			NorlarelMatrix matrix = BuildMatrixFromDocumentCollection(sessionData.Documents.TopNodes, false);

			// Merge any updated data from norlarel into the document collection...
			foreach (var documentNorlarelItem in matrix)
			{
				NorlarelItem item = documentNorlarelItem;
				// First throws when a rebuilt row has no old row with the same file name, so every
				// document now in the tree must have had a row in the previous matrix.
				NorlarelItem oldRow = oldMatrix.First(i => DocumentSystemClient.CompareFilenames(item.Path, i.DocumentInformation.FileName));
				// The rebuilt matrix is made locally and carries no server data, so command,
				// unique name, status and version are carried over from the old row for the same
				// file.
				documentNorlarelItem.Command = oldRow.Command;
				documentNorlarelItem.UniqueName = oldRow.UniqueName;
				documentNorlarelItem.FileStatus = oldRow.FileStatus;
				documentNorlarelItem.VersionId = oldRow.VersionId;
				documentNorlarelItem.FileType = oldRow.FileType;
				documentNorlarelItem.StatusId = oldRow.StatusId;
			}

			//...and update the SessionData:
			sessionData.Custom = matrix;
		}

		/// <summary>
		/// Asks the server for object information about each file. It returns false only when some
		/// file that is copied out or checked out is not the latest version. Files in neither
		/// state, and an empty list, count as up to date.
		/// </summary>
		protected override bool CheckIslatestVersion(string[] filenames)
		{
			var matrix = new NorlarelMatrix();
			// Each row's Id is its index in filenames, so Ids begin at 0 and are unique.
			foreach (var norlarelItem in filenames.Select((fn, i) => new NorlarelItem { Path = fn, Id = i, Command = RowCommand.GetObjectInformation, DocumentInformation = new DocumentInformation(fn) }))
			{
				matrix.Add(norlarelItem);
			}

			// Analyze the matrix.
			NorlarelMatrixClient.SendToNorlarelAndGetResultsBack(matrix, out matrix);

			return !matrix.Items.Where(i => i.IsCopiedOut || i.IsCheckedOut).Any(i => !i.IsLatestVersion);
		}

		/// <summary>
		/// Set references to design library components.
		/// </summary>
		protected override void MapDesignlibraryComponents(SessionData sessionData)
		{
			var matrix = (NorlarelMatrix)sessionData.Custom;
			foreach (ITreeNode<IDocumentInformation> node in sessionData.Documents.AllNodes)
			{
				// Only library components still unregistered are looked up. A match by unique name
				// is wired to the existing server object instead of registering a new one.
				if (node.Content.IsLibraryComponent && node.Content.SessionData.ServerStatus == ServerStatus.Unregistered)
				{
					NorlarelObjectInfo objectId = NorlarelClient.FindObjectIdByUniqueName(node.Content.UniqueName);
					if (objectId != null)
					{
						// First throws if no matrix row has the node's file name, so the matrix
						// must come from the same document collection.
						NorlarelItem item = matrix.Items.First(i => { return DocumentSystemClient.CompareFilenames(i.Path, node.Content.FileName); });
						item.VersionId = objectId.VersionId.ToString();
						item.Name = objectId.Name;
						item.FileStatus = FileStatus.Copy;
						// The row is already mapped to the found version, so it sends no command
						// to the server.
						item.Command = RowCommand.Empty;  // No need to actually call the server
						node.Content.ReMapComponent = true;
						node.Content.ServerIdentifier = item.VersionId;
					}
				}
			}
		}

		protected override NorlarelObjectInfo FindObjectIdByUniqueName(string uniqueName)
		{
			return NorlarelClient.FindObjectIdByUniqueName(uniqueName);
		}

		protected override void UpdateUniqueName(SessionData sessionData, IDocumentInformation docInfo)
		{
			var matrix = (NorlarelMatrix)sessionData.Custom;
			var item = matrix.Items.First(i => DocumentSystemClient.CompareFilenames(i.Path, docInfo.FileName));
			item.UniqueName = docInfo.UniqueName;
		}

		protected override int MarkFileAsCopiedOut(String filename, int ownerDocumentVersionId)
		{
			return NorlarelClient.MarkFileAsCopiedOut(filename, ownerDocumentVersionId);
		}

		protected override void CheckoutSingle(int versionId)
		{
			NorlarelClient.CheckoutSingle(versionId);
		}

		protected override void CopyOutSingle(int versionId)
		{
			NorlarelClient.CopyOutSingle(versionId);
		}

		protected override DialogResult ImportNewVersion(int versionId, String newFilePath)
		{
			return NorlarelClient.ImportNewVersion(versionId, newFilePath);
		}

		/// <summary>
		/// Some parsing scopes need more information form the server about selected documents. This method acts to communicate with the server
		/// so that the missing information can be requested and updated.
		/// </summary>
		/// <param name="sessionData">The current session data.</param>
		/// <param name="includeProperties">Idicates if the properties should be included in the fetched informaton.</param>
		/// <param name="checkStructureIntegrity">Indicates if an inconsistency check of the structure shouuld be made.</param>
		protected override void GetStatusFromServer(SessionData sessionData, bool includeProperties, bool checkStructureIntegrity)
		{
			NorlarelMatrix matrix = BuildMatrixFromDocumentCollection(sessionData.Documents.TopNodes, checkStructureIntegrity);
			NorlarelMatrix resultingMatrix;
			if (NorlarelMatrixClient.SendToNorlarelAndGetResultsBack(matrix, out resultingMatrix, includeProperties) != DialogResult.OK)
			{
				return;
			}

			resultingMatrix.ForEach(item => UpdateDocumentStatusFromNorlarelItemStatus(item));
			sessionData.Custom = resultingMatrix;
		}

		public enum CopyoutAssociatedDrawingResult
		{
			OK,
			NotLatestVersion,
			NoDrawingAvailable,
			UnableToGetDrawing
		}

		/// <summary>
		/// Works only on the first document found by parsing. Drawings are looked up only when it
		/// is the latest version and is checked out to the current user or copied to the current
		/// location; in any other status the result is NoDrawingAvailable. The filename out value
		/// is set only when the result is OK.
		/// </summary>
		public CopyoutAssociatedDrawingResult CopyoutAssociatedDrawing(string suggestedObjectName, string drawingFileExtension, out string filename)
		{
			filename = null;
			// Parsing fills the last session data that is read on the next line; First throws if
			// the parse left no documents.
			ParseDocumentsAndGetInformation(ParsingScope.ActiveDocumentWithoutRecursion, false, false);
			ITreeNode<IDocumentInformation> node = GetLastSessionData().Documents.AllNodes.First();
			ServerStatus status = node.Content.SessionData.ServerStatus;
			if (!node.Content.SessionData.FileFromServer.IsLatestVersion)
			{
				return CopyoutAssociatedDrawingResult.NotLatestVersion;
			}
			if(status == ServerStatus.CheckedOut || status == ServerStatus.CopiedOut)
			{
				// Throws FormatException when the server identifier is not an integer.
				int partId = int.Parse(node.Content.SessionData.FileFromServer.DocumentIdentifer);
				string componentFilenameExtension = Path.GetExtension(node.Content.FileName);
				var files = NorlarelClient.GetDirectDrawingsOfComponent(partId, drawingFileExtension, componentFilenameExtension);
				if(files.Count() == 0)
				{
					return CopyoutAssociatedDrawingResult.NoDrawingAvailable;
				}
				// With exactly one drawing, suggestedObjectName is ignored. With several, the name
				// must match exactly or the result is NoDrawingAvailable.
				if(files.Count() == 1)
				{
					int drawingVersionId = files.First().VersionId;
					// The copied-out file is matched back by version id. If no result carries that
					// id, UnableToGetDrawing is returned instead of an unrelated file.
					var drawing = CopyOutDocuments(new int[] { drawingVersionId }).FirstOrDefault(d => int.Parse(d.DocumentIdentifer) == drawingVersionId);
					if(drawing == null)
					{
						return CopyoutAssociatedDrawingResult.UnableToGetDrawing;
					}
					filename = drawing.FileName;
					return CopyoutAssociatedDrawingResult.OK;
				}
				NorlarelFileInfo fileInfo = files.FirstOrDefault(i => i.Name == suggestedObjectName);
				if(fileInfo == null)
				{
					return CopyoutAssociatedDrawingResult.NoDrawingAvailable;
				}
				FileFromServer file = CopyOutDocuments(new int[] { fileInfo.VersionId }).FirstOrDefault(d => int.Parse(d.DocumentIdentifer) == fileInfo.VersionId);
				if(file == null)
				{
					return CopyoutAssociatedDrawingResult.UnableToGetDrawing;
				}
				filename = file.FileName;
				return CopyoutAssociatedDrawingResult.OK;
			}
			return CopyoutAssociatedDrawingResult.NoDrawingAvailable;
		}
		/// <summary>
		/// Update the properties of the documents in the selection. The documents should preferrable be added to the session data with scope
		/// <see cref="DocumentSystemClient.ParsingScope.Documents"/>.
		/// <remarks>sessionData.Documents contains the updated properties when the method is called.</remarks>
		/// </summary>
		/// <param name="sessionData">The current session data.</param>
		/// <returns><see cref="UpdatePropertiesResult.PropertiesUpdated"/> if connection and updates were successful
		/// or <see cref="UpdatePropertiesResult.FileNotRegistered"/> if the client has to communicate with norlarel. I.e
		/// when the file has to be registered or checked out.</returns>
		protected override UpdatePropertiesResult UpdateDocumentProperties(SessionData sessionData, bool updateServerProperties)
		{
			NorlarelMatrix matrix = BuildMatrixFromDocumentCollection(sessionData.Documents.TopNodes, false);
			NorlarelMatrix resultingMatrix;
			if (NorlarelMatrixClient.SendToNorlarelAndGetResultsBack(matrix, out resultingMatrix) != DialogResult.OK)
			{
				return UpdatePropertiesResult.UserCancelled;
			}

			matrix = resultingMatrix;
			var propertiesUpdated = false;

			NorlarelItem item = matrix[0];

			// An unregistered document that the server cannot find can't have its properties
			// updated. FileNotRegistered stops the caller from trying again.
			if (!item.ResultIsOk && item.IsResultBitSet(Result.FileNotFound) && item.FileStatus == FileStatus.Unregistered)
			{
				return UpdatePropertiesResult.FileNotRegistered;
			}
			if (!item.ResultIsOk)
			{
				throw new NorlarelWarningException();
			}

			// A copied-out document is only viewed, and local properties are not written to the
			// server. After the second call it is not checked out, so the result is PropertiesNotUpdated.
			if (item.IsCopiedOut)
			{
				item.Command = RowCommand.ViewInfo;
			}
			else if (item.IsCheckedOut)
			{
				// Properties are written straight to the checked-out version before the matrix
				// command is sent. The final boolean on the second call reports whether that
				// happened.
				NorlarelClient.UpdateProperties(item.VersionId, item.DocumentInformation.Properties);
				item.Command = updateServerProperties ? RowCommand.UpdateOptions : RowCommand.SetProperty; // UpdateOptions will cause checkin relace FilesInvaulted...
				propertiesUpdated = true;
			}
			if ((UserInteractionLevel & UserInteractionLevel.TryToHideUnderlyingApiDialogs) != 0)
			{
				item.Command |= RowCommand.NoUserInteractionIfPossible;
			}
			// The Result is reset so the second call does not see the outcome of the first.
			item.Result = Result.OK;
			if (NorlarelMatrixClient.SendToNorlarelAndGetResultsBack(matrix, out resultingMatrix, propertiesUpdated) != DialogResult.OK)
			{
				return UpdatePropertiesResult.UserCancelled;
			}
			matrix = resultingMatrix;
			item = matrix[0];

			if (!item.ResultIsOk)
			{
				throw new NorlarelWarningException();
			}

			// A document that is not checked out after the update returns PropertiesNotUpdated, not PropertiesUpdated, so the
			// caller can act on the state change.
			if (!item.IsCheckedOut)
			{
				return UpdatePropertiesResult.PropertiesNotUpdated;
			}

			return UpdatePropertiesResult.PropertiesUpdated;
		}

		/// <summary>
		/// First stage of check-in. It sends one request that validates, registers and reads object
		/// information. From the replies it then sets each row's final command (CheckIn, Commit or
		/// Empty), which PerformCheckin sends later. If the user cancels, cancelled is set and
		/// sessionData.Custom is left as it was.
		/// </summary>
		private void PrepareCheckin(SessionData sessionData, ref bool cancelled)
		{
			var matrix = (NorlarelMatrix)sessionData.Custom;
			// When any row with an operation is not yet in the vault, checked-out rows also get
			// register flags, so new and existing objects are registered together in one request.
			bool creatingNewObjects = matrix.Any(item => item.DocumentInformation.SessionData.Operation != Operation.None && !item.ExistsInNorlarel);

			foreach (var item in matrix)
			{
				item.Result = Result.OK; // Needed by SendToNorlarelAndGetResultsBack.
				if (item.DocumentInformation.SessionData.Operation == Operation.None)
				{
					item.Command = RowCommand.Empty;
				}
				else if (item.IsCheckedOut)
				{
					// Check-in if needed. Update any properties and keep checked out option as defined by the SessionData.
					// Note: Do not attempt to update relations (UpdateRelations) at this point. A check-in is also instigated after create new operation, 
					// but then the new object doesn't have a version initially causing the update relations command to fail with error "Update revision failed".
					// The relations might not be updated if the user cancels anyway.
					item.Command = RowCommand.SuppressInformationMessagesAndWarnings | RowCommand.CheckStructureIntegrity | RowCommand.GetObjectInformation;
					SetBuiltInProperties(item);

					// If any new objects are about to be created with this checkin we need to add register & set primary.
					if (creatingNewObjects)
					{
						item.Command |= RowCommand.Register | RowCommand.IgnoreFileAccessCheck | RowCommand.UpdateRelations;
						if (AlwaysForceNewDuringRegister || item.DocumentInformation.SessionData.ForceNew)
						{
							item.Command |= RowCommand.IgnoreExistingCheck;
						}
						if ((UserInteractionLevel & UserInteractionLevel.TryToHideUnderlyingApiDialogs) != 0)
						{
							item.Command |= RowCommand.NoUserInteractionIfPossible;
						}
					}
				}
				else if (item.IsCopiedOut)
				{
					item.Command = RowCommand.Empty;
				}
				else if (!item.ExistsInNorlarel) // Create New
				{
					// A RegisterOption outside these three values leaves Command as it was before
					// the flags below are added.
					switch (item.DocumentInformation.SessionData.RegisterOption)
					{
						case RegisterOption.Register:
							item.Command = RowCommand.Register;
							break;
						case RegisterOption.RegisterOptionalChecked:
							item.Command = RowCommand.Register | RowCommand.RegisterOptional;
							break;
						case RegisterOption.RegisterOptionalUnchecked:
							item.Command = RowCommand.RegisterOptional;
							break;
					}
					item.Command |= RowCommand.SuppressInformationMessagesAndWarnings | RowCommand.IgnoreFileAccessCheck | RowCommand.UpdateRelations;
					if (AlwaysForceNewDuringRegister || item.DocumentInformation.SessionData.ForceNew)
					{
						item.Command |= RowCommand.IgnoreExistingCheck;
					}
					if ((UserInteractionLevel & UserInteractionLevel.TryToHideUnderlyingApiDialogs) != 0)
					{
						item.Command |= RowCommand.NoUserInteractionIfPossible;
					}
					if (item.DocumentInformation.OverrideAutonaming)
					{
						item.Command |= RowCommand.OverrideAutoname;
					}
					SetBuiltInProperties(item);
				}
				else
				{
					// A row with an operation must be checked out, copied out or not yet in the
					// vault; any other state throws.
					throw new NotSupportedException();
				}
			}

			NorlarelMatrix resultingMatrix;
			if (NorlarelMatrixClient.SendToNorlarelAndGetResultsBack(matrix, out resultingMatrix, true) != DialogResult.OK)
			{
				cancelled = true;
				return;
			}

			matrix = resultingMatrix;
			foreach (var item in matrix)
			{
				// Unregistered rows that were optional and that the server chose not to register
				// drop out of the commit stage.
				if (!item.ExistsInNorlarel &&
					item.DocumentInformation.SessionData.RegisterOption != RegisterOption.Register &&
					!item.IsCommandBitSet(RowCommand.Register))
				{
					item.Command = RowCommand.IgnoreRow;
					continue;
				}
				if(item.DocumentInformation.SessionData.Operation != Operation.None)
				{
					// The result check is skipped only for rows the user mapped onto an existing
					// object. In that case a non-OK result is expected.
					if (!item.IsCommandBitSet(RowCommand.Register) || !item.IsResultBitSet(Result.RegisteredExisting))
					{
						if (!item.ResultIsOk)
						{
							// If the row asked for object information, a failure is reported as a
							// property error; otherwise it is a general check-in failure.
							if(item.IsCommandBitSet(RowCommand.GetObjectInformation))
							{
								throw new InvalidPropertyException();
							}
							throw new NorlarelWarningException(NorlarelFileResourceManager.Get().GetString("Norlarel.CheckinFailiure", item.DocumentInformation.FileName));
						}
					}
					item.DocumentInformation.SessionData.Renamed = false;
					item.DocumentInformation.SessionData.PropertiesUpdated = item.IsPropertyMatrixUpdated;

					if (item.IsCheckedOut)
					{
						item.Command = RowCommand.SuppressInformationMessagesAndWarnings | RowCommand.CheckIn | RowCommand.UpdateRelations;
						if (item.DocumentInformation.SessionData.KeepCheckedOut)
						{
							item.Command |= RowCommand.KeepCheckedOut;
						}
					}
					else if (item.IsCopiedOut)
					{
						item.Command = RowCommand.Empty;
					}
					else if (item.IsCommandBitSet(RowCommand.Register) && item.IsResultBitSet(Result.Registered))
					{
						// A newly registered object is committed, not checked in. It is renamed
						// here because registration may have given it a new automatic name.
						item.Command = RowCommand.SuppressInformationMessagesAndWarnings | RowCommand.Commit | RowCommand.UpdateRelations;
						if (item.DocumentInformation.SessionData.KeepCheckedOut)
						{
							item.Command |= RowCommand.KeepCheckedOut;
						}

						RenameItemAfterRegistration(item, matrix);
					}
					else if (item.IsCommandBitSet(RowCommand.Register) && item.IsResultBitSet(Result.RegisteredExisting))
					{
						RenameItemAfterRegistration(item, matrix);
						item.Command = RowCommand.Empty;
						item.DocumentInformation.SessionData.RegisteredExisting = true;
						if (item.IsPropertyMatrixUpdated)
						{
							throw new UnexpectedDataFromServerException(string.Format("Unexpected data from norlarel server (PropertyMatrixUpdated is mutually exclusive with RegisterExisting). User selected to register '{0}' as existing object '{1}' and server provided PropertyMatrixUpdated.", item.Name, item.NewName));
						}
					}
					else if (item.IsCommandBitSet(RowCommand.Register) && item.IsResultBitSet(Result.OK))
					{
						item.Command = RowCommand.Empty;
					}
					else
					{
						Validator.ShouldNeverReachHere();
					}

					// Set sub-directory to enable querying certain kind of children with relation rules.
					if (item.DocumentInformation.DocumentType == TemplateDocumentType.CustomTemplateInstance)
					{
						item.Command |= RowCommand.KeepSubPath;
					}
				}
			}

			sessionData.Custom = matrix;
		}

		/// <summary>
		/// Sets NewPath and UpdatedFileName from the server's NewName. Nothing happens when NewName
		/// is empty, or when the name is unchanged and the file already sits in the checkout
		/// folder.
		/// </summary>
		private void RenameItemAfterRegistration(NorlarelItem item, NorlarelMatrix matrix)
		{
			if (String.IsNullOrEmpty(item.NewName))
			{
				return;
			}
			// CheckinFolder takes priority when set; otherwise the checkout folder is used.
			string folder = CheckinFolder ?? NorlarelClient.CheckoutFolder;
			if(item.DocumentInformation.DocumentType == TemplateDocumentType.CustomTemplateInstance)
			{
				// An iteration goes in a subfolder named after its assembly and is prefixed with
				// the assembly's name. First throws when there is no assembly row whose ParentId
				// is this item's Id.
				NorlarelItem parent = matrix.Items.First(i => { return i.ParentId == item.Id && i.DocumentInformation.DocumentType == TemplateDocumentType.CustomTemplateDefinition; });
				folder = Path.Combine(folder, parent.NewName ?? parent.Name);
				if (item.NewName.Contains(parent.Name))
				{
					// NewName contains complete folder structure, we only want the actual name.
					item.NewName = item.NewName.Replace(parent.Name, parent.NewName);
				}
				else
				{
					item.NewName = parent.NewName + "_" + item.NewName;
				}
			}
			// Comparing without case, after both directories are turned into full UNC paths, so a
			// mapped drive and its UNC form count as the same folder.
			if (item.Name.Equals(item.NewName, StringComparison.OrdinalIgnoreCase))
			{
				string docDir = System.IO.Path.GetFullPath(NorlarelClient.GetUncPath(System.IO.Path.GetDirectoryName(item.Path)));
				string checkoutDir = Path.GetFullPath(NorlarelClient.GetUncPath(NorlarelClient.CheckoutFolder));
				if (docDir.Equals(checkoutDir, StringComparison.OrdinalIgnoreCase))
				{
					// No actual change of name
					return;
				}
			}
			string extension = Path.GetExtension(item.Path);
			// The extension is kept from the current path, because NewName has none.
			string newPath = Path.Combine(folder, item.NewName + extension);
			item.NewPath = newPath;
			item.DocumentInformation.UpdatedFileName = newPath;
			item.DocumentInformation.SessionData.Renamed = true;
		}

		private void SetBuiltInProperties(NorlarelItem item)
		{
			// The original name and path are written only for files not yet checked out, so a
			// document keeps the values it had when it was first registered.
			if (!item.IsCheckedOut)
			{
				item.DocumentInformation.Properties.Set(WellKnownPropertyCategoryNames.Builtin, BuiltinProperties.OriginalName, Path.GetFileNameWithoutExtension(item.DocumentInformation.FileName));
				item.DocumentInformation.Properties.Set(WellKnownPropertyCategoryNames.Builtin, BuiltinProperties.OriginalFullPath, item.DocumentInformation.FileName);
			}
			item.DocumentInformation.Properties.Set(WellKnownPropertyCategoryNames.Builtin, BuiltinProperties.CheckinDirectory, this.CheckoutFolder);
			item.DocumentInformation.Properties.Set(WellKnownPropertyCategoryNames.Builtin, BuiltinProperties.ApplicationVersion, item.DocumentInformation.ApplicationVersion);
			item.DocumentInformation.Properties.Set(WellKnownPropertyCategoryNames.Builtin, BuiltinProperties.FileVersion, item.DocumentInformation.FileVersion);

		}

		/// <summary>
		/// Second stage of check-in. It sends the commands set by PrepareCheckin. While the request
		/// runs, the property matrix saved in the first stage is used; the finally block resets the
		/// flag even when the call throws.
		/// </summary>
		private void PerformCheckin(SessionData sessionData, ref bool cancelled)
		{
			var matrix = (NorlarelMatrix)sessionData.Custom;

			NorlarelMatrix resultingMatrix;

			NorlarelMatrixClient.UseSavedPropertyMatrixForCheckins = true;
			try
			{
				if (NorlarelMatrixClient.SendToNorlarelAndGetResultsBack(matrix, out resultingMatrix, false) != DialogResult.OK)
				{
					cancelled = true;
					return;
				}
			}
			finally
			{
				NorlarelMatrixClient.UseSavedPropertyMatrixForCheckins = false;
			}

			resultingMatrix.ForEach(item =>
			{
				Operation operation = item.DocumentInformation.SessionData.Operation;
				if (operation == Operation.Checkin || operation == Operation.CheckinKeepCheckedOut)
				{
					if (item.ResultIsOk)
					{
						// If the row has no NewPath, UpdatedFileName is set to null. A check-in
						// that doesn't rename can clear an earlier value.
						item.DocumentInformation.UpdatedFileName = item.NewPath; // Alternatively copy the file back from the vault.
						item.DocumentInformation.SessionData.FileFromServer = new FileFromServer(item.VersionId, item.Name, item.DocumentInformation.SessionData.ServerStatus, null, item.LatestVersionName, item.LatestVersionName, true, item.LaterSpecificVersionExists, item.UniqueName, item.CanCallGetLatestVersion, item.StructureIsInconsistent, item.ComponentIsInconsistent, item.FileStatus == FileStatus.FileReplacedInVault, item.DisplayText, NorlarelClient.GetStatusName(item.StatusId), NorlarelClient.GetStatusIcon(item.StatusId), item.LatestVersionRights.HasFlag(Righs.WriteProperties));
						int id;
						if (Int32.TryParse(item.VersionId, out id))
						{
							if(AddTopLevelFilesToRecentFilesOnRegister && item.IsTopLevelItem)
							{
								// The row is looked up in the matrix sent with the request. Only a
								// top-level file that was not in the vault before is added to the
								// recent files.
								NorlarelItem refItem = matrix.FindById(item.Id);
								if(refItem != null && !refItem.ExistsInNorlarel)
								{
									NorlarelClient.AddRecentFile(id);
								}
							}
							if(item.DocumentInformation.LogStructureIsInconsistent)
							{
								NorlarelClient.LogInconsistentCheckin(id);
							}
						}
					}
					else if (!item.IsResultBitSet(Result.RegisteredExisting) && item.Command != RowCommand.IgnoreRow)
					{
						// Lists the names of every Result flag set on the row, for the message;
						// for example OK-free bits 2 and 8 become their two enum names joined by
						// ", ".
						string resultBits = String.Join(", ", Enum.GetValues(typeof(Result)).OfType<Result>().Where(t => (t & item.Result) != 0).Select(t => Enum.GetName(typeof(Result), t)).ToArray());
						string exceptionMessage;
						if(!string.IsNullOrEmpty(item.DocumentInformation.UpdatedFileName))
						{
							exceptionMessage = NorlarelFileResourceManager.Get().GetString("Norlarel.CheckinFailiure2", item.DocumentInformation.FileName, item.DocumentInformation.UpdatedFileName, ((int)item.Result).ToString(), resultBits);
						}
						else
						{
							exceptionMessage = NorlarelFileResourceManager.Get().GetString("Norlarel.CheckinFailiure3", item.DocumentInformation.FileName, ((int)item.Result).ToString(), resultBits);
						}
						throw new NorlarelWarningException(exceptionMessage);
					}

					// The status is guessed from the local file. A read-only file counts as copied
					// out, a writable one as checked out, and a missing one as only registered on
					// the server.
					if (item.FileStatus == FileStatus.Unregistered)
					{
						// Checkin failed e.g. because the document is "Not For Use". Restore the document to Unregistered.
						if (File.Exists(item.DocumentInformation.FileNameOrUpdatedFileName))
						{
							if (FileAccessTest.FileIsReadOnly(item.DocumentInformation.FileNameOrUpdatedFileName))
							{
								item.DocumentInformation.SessionData.ServerStatus = ServerStatus.CopiedOut;
							}
							else
							{
								item.DocumentInformation.SessionData.ServerStatus = ServerStatus.CheckedOut;
							}
						}
						else
						{
							item.DocumentInformation.SessionData.ServerStatus = ServerStatus.NoLocalCopy;
						}
					}
				}
			});

			// The original matrix is stored, not resultingMatrix. The rows changed in the loop
			// above are those from the reply.
			sessionData.Custom = matrix;
		}

		/// <summary>
		/// Maps the vault file status to a server status and rebuilds FileFromServer for every
		/// status except unregistered. Any other file status throws.
		/// </summary>
		private void UpdateDocumentStatusFromNorlarelItemStatus(NorlarelItem item)
		{
			switch (item.FileStatus)
			{
				case FileStatus.CheckedOut:
					item.DocumentInformation.SessionData.ServerStatus = ServerStatus.CheckedOut;
					break;
				case FileStatus.FileReplacedInVault:
					item.DocumentInformation.SessionData.ServerStatus = ServerStatus.CopiedOut;
					break;
				case FileStatus.Copy:
					item.DocumentInformation.SessionData.ServerStatus = ServerStatus.CopiedOut;
					break;
				case FileStatus.InVault:
					item.DocumentInformation.SessionData.ServerStatus = ServerStatus.NoLocalCopy;
					break;
				case FileStatus.Unregistered:
					item.DocumentInformation.SessionData.ServerStatus = ServerStatus.Unregistered;
					break;
				default:
					throw new UnexpectedDataFromServerException(String.Format("Unexpected file status ({0}) for file '{1}'.", item.FileStatus, item.Path));
			}
			if (item.DocumentInformation.SessionData.ServerStatus != ServerStatus.Unregistered)
			{
				FileFromServer versionFileFromServer = new FileFromServer(item.VersionId, item.Name,
					item.DocumentInformation.SessionData.ServerStatus,
					null,
					item.VersionName,
					item.LatestVersionName, item.IsLatestVersion,
					item.LaterSpecificVersionExists,
					item.UniqueName,
					item.CanCallGetLatestVersion,
					item.StructureIsInconsistent,
					item.ComponentIsInconsistent,
					item.FileStatus == FileStatus.FileReplacedInVault,
					item.DisplayText,
					NorlarelClient.GetStatusName(item.StatusId),
					NorlarelClient.GetStatusIcon(item.StatusId),
					item.LatestVersionRights.HasFlag(Righs.WriteProperties)
				);
				versionFileFromServer.CheckedOutByUserName = GetCheckedOutByUserName(item, NorlarelClient.UserName);
				item.DocumentInformation.SessionData.FileFromServer = versionFileFromServer;
			}
		}

		private string GetCheckedOutByUserName(NorlarelItem item, string currentUserName)
		{
			if (String.IsNullOrEmpty(item.CheckedOutTo))
			{
				return String.Empty;
			}
			if (item.CheckedOutTo == currentUserName)
			{
				// The current user's name is compared exactly and case-sensitively; on a match it
				// gets the localized "you" marker.
				return item.CheckedOutTo + " (" + NorlarelFileResourceManager.Get().GetString("Literal.You") + ")";
			}
			return item.CheckedOutTo;
		}

		protected override FileFromServer[] CopyOutDocuments(int[] versionIds)
		{
			string[] additionalFiles;
			var resultList = new List<FileFromServer>();
			// Each version is fetched in its own call. The results come back in the same order as
			// versionIds.
			foreach(int versionId in versionIds)
			{
				resultList.Add(NorlarelClient.GetFileFromServer(versionId.ToString(), Norlarel.Client.GetOperation.CopyOutFile, Norlarel.Client.VersionToGet.Exact, out additionalFiles));
			}
			return resultList.ToArray();
		}

		private void PerformCheckout(SessionData sessionData, ref bool cancelled)
		{
			var matrix = (NorlarelMatrix)sessionData.Custom;
			matrix.ForEach(item =>
			{
				Operation operation = item.DocumentInformation.SessionData.Operation;
				item.Result = Result.Empty;
				if (operation == Operation.None)
				{
					item.Command = RowCommand.Empty;
				}
				else if (operation == Operation.Checkout)
				{
					if (item.FileStatus == FileStatus.CheckedOut)
					{
						item.Command = RowCommand.Empty;
					}
					else
					{
						item.Command = RowCommand.CheckOut;
					}
				}
				else
				{
					Validator.ShouldNeverReachHere(String.Format("Expected checkout or no operation, but selected operation was: {0}.", operation));
				}
			});

			NorlarelMatrix resultingMatrix;
			// Only Cancel stops processing here. Other non-OK results still go on to check each
			// row.
			if (NorlarelMatrixClient.SendToNorlarelAndGetResultsBack(matrix, out resultingMatrix) == DialogResult.Cancel)
			{
				return;
			}

			matrix = resultingMatrix;
			matrix.ForEach(item =>
			{
				// Only rows that actually sent CheckOut are checked; rows already checked out are
				// skipped.
				if (item.Command != RowCommand.CheckOut)
				{
					return;
				}

				if (!item.ResultIsOk)
				{
					throw new NorlarelWarningException(NorlarelFileResourceManager.Get().GetString("Norlarel.CheckoutFileFail", item.Path));
				}
				if (item.FileStatus != FileStatus.CheckedOut)
				{
					throw new UnexpectedDataFromServerException(NorlarelFileResourceManager.Get().GetString("Norlarel.CheckoutFileFail2", item.Path, item.FileStatus.ToString()));
				}

				item.DocumentInformation.UpdatedFileName = item.NewPath; // Alternatively copy the file back from the vault.
				item.DocumentInformation.SessionData.ServerStatus = ServerStatus.CheckedOut;

				// Update to reflect new checkout status.
				UpdateDocumentStatusFromNorlarelItemStatus(item);
			});
		}

		private void PerformCancelCheckout(SessionData sessionData, ref bool cancelled)
		{
			var matrix = (NorlarelMatrix)sessionData.Custom;
			// Rows that won't be undone have their operation cleared, so the result loop below
			// ignores them.
			matrix.ForEach(item =>
			{
				if (item.DocumentInformation.SessionData.Operation == Operation.CancelCheckout && item.IsCheckedOut)
				{
					item.Command = RowCommand.CancelCO;
				}
				else
				{
					item.Command = RowCommand.Empty;
					item.DocumentInformation.SessionData.Operation = Operation.None;
				}
			});

			NorlarelMatrix resultingMatrix;
			if (NorlarelMatrixClient.SendToNorlarelAndGetResultsBack(matrix, out resultingMatrix) == DialogResult.Cancel)
			{
				return;
			}

			matrix = resultingMatrix;
			foreach (NorlarelItem item in matrix)
			{
				if (item.DocumentInformation.SessionData.Operation == Operation.CancelCheckout)
				{
					if (!item.ResultIsOk)
					{
						throw new NorlarelWarningException(NorlarelFileResourceManager.Get().GetString("Norlarel.CancelCheckoutFail", item.Path));
					}

					ServerStatus type = ServerStatus.NoLocalCopy;
					// After a successful undo, any local copy must be read-only, because it is the
					// vault copy. A writable file left in place is reported as a failure instead
					// of being marked as a copy.
					if (File.Exists(item.Path))
					{
						if (FileAccessTest.FileIsReadOnly(item.Path))
						{
							type = ServerStatus.CopiedOut;
						}
						else
						{
							throw new NorlarelWarningException(NorlarelFileResourceManager.Get().GetString("Norlarel.CancelCheckoutFail2", item.Path));
						}
					}
					item.DocumentInformation.SessionData.ServerStatus = type;
				}
			}
		}

		protected override void ServerPrepareOperation(Command command, SessionData sessionData, ref bool cancelled)
		{
			if (command == Command.Checkin)
			{
				PrepareCheckin(sessionData, ref cancelled);
				return;
			}

			throw new NotSupportedException();
		}

		protected override void ServerPerformOperation(Command command, SessionData sessionData, ref bool cancelled)
		{
			switch (command)
			{
				case Command.Checkin:
					PerformCheckin(sessionData, ref cancelled);
					break;
				case Command.Checkout:
					PerformCheckout(sessionData, ref cancelled);
					break;
				case Command.CancelCheckout:
					PerformCancelCheckout(sessionData, ref cancelled);
					break;
				case Command.GetLatestVersion:
				case Command.GetSpecificVersion:
					PerformGetVersion(command, sessionData);
					break;
				case Command.Replace:
					PerformReplace(sessionData);
					break;
				default:
					throw new NotSupportedException();
			}
		}

		protected void AddRelationsAfterCheckin(SessionData sessionData, String relationTypeName)
		{
			NorlarelMatrix resultingMatrix = (NorlarelMatrix)sessionData.Custom;
			foreach (var item in resultingMatrix.Items)
			{
				// Only rows that registration has just created or mapped get a relation. Roots,
				// whose ParentId equals their own Id, are skipped. Both version ids must parse as
				// integers.
				if (item.IsResultBitSet(Result.Registered) || item.IsResultBitSet(Result.RegisteredExisting))
				{
					if (item.ParentId != item.Id)
					{
						var parentItem = resultingMatrix.Where(i => i.Id == item.ParentId).FirstOrDefault();
						if (parentItem != null)
						{
							NorlarelClient.AddRelation(Int32.Parse(parentItem.VersionId), Int32.Parse(item.VersionId), relationTypeName);
						}
					}
				}
			}
		}

		private void PerformReplace(SessionData sessionData)
		{
			var matrix = (NorlarelMatrix)sessionData.Custom;
			matrix.ForEach(item =>
			{
				Operation operation = item.DocumentInformation.SessionData.Operation;
				ServerStatus currentStatus = item.DocumentInformation.SessionData.ServerStatus;
				item.Result = Result.Empty;
				if (operation == Operation.None)
				{
					item.Command = RowCommand.Empty;
				}
				else if (operation == Operation.Replace)
				{
					// One checked-out row aborts the whole replace before any row is sent.
					if (currentStatus == ServerStatus.CheckedOut)
					{
						// Can't replace current version of checked out file.
						throw new NorlarelInformationException(NorlarelFileResourceManager.Get().GetString("Norlarel.UnableToReplace", item.Name));
					}

					NorlarelFileIdentifier[] files;
					string[] additionalFiles;
					if (NorlarelClient.OpenFromNorlarel(
							null,
							NorlarelFileResourceManager.Get().GetString("Dialog.SelectDocumentToReplace", Path.GetFileName(item.Path)),
							null, false, false, true, false,
							out files, out additionalFiles) != DialogResult.OK)
					{
						throw new NorlarelInformationException(NorlarelFileResourceManager.Get().GetString("Norlarel.ReplaceCancelled", Path.GetFileName(item.Path)));
					}

					string newUncFilePath;
					string systemName;
					// The replacement's directory is turned into its UNC form and then has the
					// file name added. This assumes the UNC path returned ends with a separator.
					NorlarelClient.GetUncPath(Path.GetDirectoryName(files[0].FileName), out systemName, out newUncFilePath);
					newUncFilePath = newUncFilePath + Path.GetFileName(files[0].FileName);

					item.NewName = Path.GetFileNameWithoutExtension(newUncFilePath);
					item.NewPath = newUncFilePath;
					item.DocumentInformation.UpdatedFileName = newUncFilePath;
					item.DocumentInformation.SessionData.Renamed = true;
					// Version 0 marks the row as no longer pointing at a vault version.
					item.VersionId = "0";
				}
				else
				{
					Validator.ShouldNeverReachHere(String.Format("Expected replace or no operation, but selected operation was: {0}.", operation));
				}
			});

			foreach (ITreeNode<IDocumentInformation> node in sessionData.Documents.AllNodes)
			{
				if (node.Content.SessionData.ServerStatus != ServerStatus.CopiedOut)
				{
					bool hasReplacedChild = false;
					foreach (ITreeNode<IDocumentInformation> child in node.ChildItems)
					{
						hasReplacedChild = hasReplacedChild || (child.Content.SessionData.Operation == Operation.Replace);
					}
					// A parent that is not a plain copy and has a replaced child is refreshed with
					// all its children, so the new reference is applied.
					if (hasReplacedChild)
					{
						// Editing a replaced child might take it back to its current version thus if no version is used we need to force an update.
						ApplicationApi.UpdateDocument(node, UpdateScope.References, null);
					}
				}
			}
		}

		private void PerformGetVersion(Command command, SessionData sessionData)
		{
			var matrix = (NorlarelMatrix)sessionData.Custom;
			matrix.ForEach(item =>
			{
				Operation operation = item.DocumentInformation.SessionData.Operation;
				ServerStatus currentStatus = item.DocumentInformation.SessionData.ServerStatus;
				item.Result = Result.Empty;
				// Get-version operations need the file to be copied to the current location;
				// checked-out files give an information message and other states give a warning.
				if (operation == Operation.GetLatestVersion)
				{
					if (currentStatus == ServerStatus.CheckedOut)
					{
						// Can't replace current version of checked out file.
						throw new NorlarelInformationException(NorlarelFileResourceManager.Get().GetString("Norlarel.GetLatestVersionFail", item.Name));
					}
					if (currentStatus != ServerStatus.CopiedOut)
					{
						throw new NorlarelWarningException(NorlarelFileResourceManager.Get().GetString("Norlarel.GetLatestVersionFail2", item.Name, currentStatus.ToString()));
					}

					item.Command = RowCommand.SuppressInformationMessagesAndWarnings | RowCommand.CopyOut | RowCommand.GetLatestVersion;

				}
				else if (operation == Operation.GetSpecificVersion)
				{
					if (currentStatus == ServerStatus.CheckedOut)
					{
						// Can't replace current version of checked out file.
						throw new NorlarelInformationException(NorlarelFileResourceManager.Get().GetString("Norlarel.GetSpecificVersionFail", item.Name));
					}
					if (currentStatus != ServerStatus.CopiedOut)
					{
						throw new NorlarelWarningException(NorlarelFileResourceManager.Get().GetString("Norlarel.GetSpecificVersionFail2", item.Name, currentStatus.ToString()));
					}

					item.Command = RowCommand.SuppressInformationMessagesAndWarnings | RowCommand.CopyOut | RowCommand.GetSpecificVersion;
				}
				else if (operation == Operation.GetUpdatedVersion)
				{
					if (currentStatus == ServerStatus.CheckedOut)
					{
						// Can't replace current version of checked out file.
						throw new NorlarelInformationException(NorlarelFileResourceManager.Get().GetString("Norlarel.GetSpecificVersionFail", item.Name));
					}
					if (currentStatus != ServerStatus.CopiedOut)
					{
						throw new NorlarelWarningException(NorlarelFileResourceManager.Get().GetString("Norlarel.GetSpecificVersionFail2", item.Name, currentStatus.ToString()));
					}

					item.Command = RowCommand.SuppressInformationMessagesAndWarnings | RowCommand.CopyOut;
				}
				else if (operation == Operation.Checkout)
				{
					if (item.FileStatus == FileStatus.CheckedOut)
					{
						item.Command = RowCommand.Empty;
					}
					else
					{
						item.Command = RowCommand.SuppressInformationMessagesAndWarnings | RowCommand.CheckOut;
					}
				}
				else if (operation == Operation.None)
				{
					item.Command = RowCommand.Empty;
				}
				else
				{
					Validator.ShouldNeverReachHere(String.Format("Expected get latest version or no operation, but selected operation was: {0}.", operation));
				}
			});

			NorlarelMatrix resultingMatrix;
			if (NorlarelMatrixClient.SendToNorlarelAndGetResultsBack(matrix, out resultingMatrix) == DialogResult.Cancel)
			{
				return;
			}

			matrix = resultingMatrix;
			foreach (var item in matrix)
			{
				Operation operation = item.DocumentInformation.SessionData.Operation;
				if (operation == Operation.GetLatestVersion || operation == Operation.GetSpecificVersion || operation == Operation.GetUpdatedVersion)
				{
					if (!item.ResultIsOk)
					{
						// The resource key is built from the command name, for example
						// Norlarel.GetLatestVersionFail3.
						string resultingMessage = NorlarelFileResourceManager.Get().GetString("Norlarel." + command.ToString() + "Fail3", item.Path);
						if (!String.IsNullOrEmpty(NorlarelClient.LastError))
						{
							resultingMessage += " - " + NorlarelClient.LastError;
						}
						throw new NorlarelWarningException(resultingMessage);
					}
					// When the server swapped in a different version, FileFromServer and
					// ServerIdentifier are rebuilt from the reply. Otherwise the existing values
					// must already agree with it, which the asserts check.
					if (item.IsResultBitSet(Result.VersionIdReplaced))
					{
						IDocumentInformation docInfo = item.DocumentInformation;
						item.DocumentInformation.SessionData.FileFromServer = new FileFromServer(item.VersionId, item.Name, item.DocumentInformation.SessionData.ServerStatus, docInfo.Properties,
							item.LatestVersionName, item.LatestVersionName, item.IsLatestVersion, item.IsLatestSpecificVersion, item.UniqueName,
							item.CanCallGetLatestVersion, item.StructureIsInconsistent, item.ComponentIsInconsistent, item.FileStatus == FileStatus.FileReplacedInVault, item.DisplayText, NorlarelClient.GetStatusName(item.StatusId), NorlarelClient.GetStatusIcon(item.StatusId), item.LatestVersionRights.HasFlag(Righs.WriteProperties));
						item.DocumentInformation.ServerIdentifier = item.VersionId;
					}
					else if (command == Command.GetLatestVersion)
					{
						// FileFromServer returned by server must be consistent with selected operation until we have handled it.
						Validator.AssertTrue(item.DocumentInformation.SessionData.FileFromServer.CurrentVersionName == item.VersionName);
						Validator.AssertTrue(item.IsLatestVersion);
						Validator.AssertTrue(item.DocumentInformation.SessionData.FileFromServer.IsLatestVersion);
						Validator.AssertTrue(item.VersionId == item.DocumentInformation.SessionData.FileFromServer.DocumentIdentifer);
						Validator.AssertTrue(item.VersionId == item.DocumentInformation.ServerIdentifier);
					}
					else if (command == Command.GetSpecificVersion)
					{
						// FileFromServer returned by server must be consistent with selected operation until we have handled it.
						Validator.AssertTrue(item.DocumentInformation.SessionData.FileFromServer.CurrentVersionName == item.VersionName);
						Validator.AssertTrue(item.VersionId == item.DocumentInformation.SessionData.FileFromServer.DocumentIdentifer);
						Validator.AssertTrue(item.VersionId == item.DocumentInformation.ServerIdentifier);
					}
				}
				else if (operation == Operation.Checkout)
				{
					if (!item.ResultIsOk)
					{
						throw new NorlarelWarningException(NorlarelFileResourceManager.Get().GetString("Norlarel.CheckoutFileFail", item.Path));
					}
					if (item.FileStatus != FileStatus.CheckedOut)
					{
						throw new UnexpectedDataFromServerException(NorlarelFileResourceManager.Get().GetString("Norlarel.CheckoutFileFail2", item.Path, item.FileStatus.ToString()));
					}
					item.DocumentInformation.SessionData.ServerStatus = ServerStatus.CheckedOut;

					UpdateDocumentStatusFromNorlarelItemStatus(item);
				}
			}
		}

		/// <summary>
		/// Creates an <see cref="NorlarelMatrix"/> for all documents in the document colleciton. 
		/// </summary>
		/// <param name="documentNodes">The doucment node tree to create the matrix from.</param>
		/// <param name="checkStructureIntegrity">Indicates if the structure integrity should be checked.</param>
		/// <returns>The resulting mattrix.</returns>
		private static NorlarelMatrix BuildMatrixFromDocumentCollection(IEnumerable<ITreeNode<IDocumentInformation>> documentNodes, bool checkStructureIntegrity)
		{
			var matrix = new NorlarelMatrix();
			foreach (ITreeNode<IDocumentInformation> node in documentNodes)
			{
				var norlarelObjectInfo = NorlarelItem.CreateForGettingObjectInformation(node.Content, checkStructureIntegrity);
				var ancenstors = new List<IDocumentInformation>();
				ancenstors.Add(node.Content);
				matrix.AddTopLevelItem(norlarelObjectInfo);
				AddChildrenRecursively(matrix, node.ChildItems, matrix.Count - 1, ancenstors, checkStructureIntegrity);
			}
			return matrix;
		}

		/// <summary>
		/// Recursively adds the children of the given document and also children of references. A document may have its children exposed twice; first when it occures
		/// in the list of documents in the session data and also when one of its ancestors also appears for a second time in the session data. When the second time
		/// occurence of an document is handled we stop traversing its children to avoid traversing the same part of the hierarchy tree twice. This is done through
		/// the use if the ancestors parameter which contains the ancestors of the document currently processed. The children of the documents being processed for the first
		/// time will still be traversed using the ansectors list; its oldest ancestor will be located at index 0 and the latest ancestor at the latest index.
		/// </summary>
		/// <param name="matrix">The <see cref="NorlarelMatrix"/> to add to.</param>
		/// <param name="documents">The documents to add to the matrix.</param>
		/// <param name="parentId">The parent id.</param>
		/// <param name="ancestors">The list of ancestors of the documents being processed.</param>
		/// <param name="checkStructureIntegrity">Indicates if structore integrity should be cheked.</param>
		private static void AddChildrenRecursively(NorlarelMatrix matrix, IEnumerable<ITreeNode<IDocumentInformation>> documents, int parentId, List<IDocumentInformation> ancestors, bool checkStructureIntegrity)
		{
			foreach (ITreeNode<IDocumentInformation> document in documents)
			{
				var norlarelObjectInfo = NorlarelItem.CreateForGettingObjectInformation(document.Content, checkStructureIntegrity);
				matrix.AddNextRow(norlarelObjectInfo, parentId);
				// The ancestors list is shared across the whole walk and is never shrunk, so a
				// document is expanded at most once per top-level tree. A repeated document still
				// gets a row but no children, which also stops endless loops on cycles.
				if (ancestors.IndexOf(document.Content) < 0)
				{
					ancestors.Add(document.Content);
					AddChildrenRecursively(matrix, document.ChildItems, matrix.Count - 1, ancestors, checkStructureIntegrity);
				}
			}
		}

		#region IDisposable Members

		/// <summary>
		/// The field is cleared before disposing, so a second call, or a call made during disposal,
		/// does nothing. Afterwards any member that uses NorlarelClient fails.
		/// </summary>
		public void Dispose()
		{
			INorlarelClient oldClient = NorlarelClient;
			if (oldClient == null)
			{
				return;
			}
			NorlarelClient = null;
			oldClient.Dispose();
		}

		#endregion

		public string GetSpecificVersionActionName()
		{
			return NorlarelClient.GetSpecificVersionMenuName;
		}

		/// <summary>
		/// Get the file from norlarel.
		/// </summary>
		/// <param name="id">The unique file id.</param>
		/// <param name="getOperation">The which file to get.</param>
		/// <param name="versionToGet">Which version to get.</param>
		/// <param name="additionlFiles">Contains the complete paths to the files that should be used with additionals. I.e. their paths copied in norlarel.</param>
		/// <returns></returns>
		public override FileFromServer GetFileFromServer(String id, GetOperation getOperation, Client.VersionToGet versionToGet, out String[] additionlFiles)
		{
			return NorlarelClient.GetFileFromServer(id, getOperation, versionToGet, out additionlFiles);
		}

		/// <summary>
		/// Gets the display name of the current version of the document at its location in norlarel.
		/// </summary>
		/// <param name="objectId"></param>
		public override String GetObjectDisplayName(String objectId)
		{
			return NorlarelClient.GetObjectDisplayName(objectId);
		}
		
		/// <summary>
		/// Get a command name to e.g. create a menu item.
		/// </summary>
		/// <param name="cmd">The command to get name for.</param>
		/// <returns></returns>
		public override string GetCommandName(Command cmd)
		{
			return GetCommandName(cmd, false);
		}

		public string GetCommandName(Command cmd, bool allowLineBreak)
		{
			if (cmd == Command.GetSpecificVersion)
			{
				return GetSpecificVersionActionName();
			}
			else
			{
				return CommandTranslations.GetCommandName(cmd, allowLineBreak);
			}
		}

		protected override string FormatExceptionMessageAboutNonRegisteredDocument(string fileName, Command command)
		{
			// A null command name becomes empty and is lower-cased for the message.
			return NorlarelFileResourceManager.Get().GetString("Norlarel.CommandNotAvailable", fileName, (GetCommandName(command) ?? String.Empty).ToLower());
		}

		public override NorlarelFileInfo GetRecentFile(int index, out bool available)
		{
			return NorlarelClient.GetRecentFile(index, out available);
		}

		public override void AddRecentFile(int fileversionId)
		{
			NorlarelClient.AddRecentFile(fileversionId);
		}

		protected override NorlarelFileInfo[] GetDirectDrawingsOfComponent(int partId, string drawingFileExtension, string componentFileExtension)
		{
			return NorlarelClient.GetDirectDrawingsOfComponent(partId, drawingFileExtension, componentFileExtension);
		}
	}
}
