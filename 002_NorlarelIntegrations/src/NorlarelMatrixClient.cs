using System;

namespace Norlarel.Integrations {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using Norlarel;
	using Norlarel.Client;
	using Norlarel.Contracts;
	using Norlarel.Integrations.Clients;
	using Norlarel.Integrations.Interop;

	internal class NorlarelMatrixClient {
		private static readonly Int32 NumberOfColumns = Enum.GetNames(typeof(Column)).Length;
		private INorlarelMatrixClient _norlarelMatrixClient;
		private List<Object[,]> SavedPropertyMatrices;
		public NorlarelMatrixClient(INorlarelMatrixClient norlarelMatrixClient) {
			this._norlarelMatrixClient = norlarelMatrixClient;
		}
		public Boolean UseSavedPropertyMatrixForCheckins { get; set; }

		public DialogResult SendToNorlarelAndGetResultsBack(NorlarelMatrix items, out NorlarelMatrix resultItems) {
			return this.SendToNorlarelAndGetResultsBack(items, out resultItems, false);
		}

		public DialogResult SendToNorlarelAndGetResultsBack(NorlarelMatrix items, out NorlarelMatrix resultItems, Boolean includeProperties) {
			Validator.MustNotBeNull(items, "items");
			resultItems = null;
			Object paramAsObject = this.AssembleDataToServer(items, includeProperties);
			// Must run after assembly, because it overwrites the property cell that PopulateRow
			// may have left empty.
			if (this.UseSavedPropertyMatrixForCheckins) {
				this.SetPropertyMatrixforObjectsToCheckin(paramAsObject, items);
			}
			DialogResult sendResult = this.SendToServer(ref paramAsObject);
			if (sendResult != DialogResult.OK) {
				return sendResult;
			}
			else {
				resultItems = this.ParseDataFromNorlarel(items, paramAsObject, items.Count);
				// ParseDataFromNorlarel already rejects a row-count mismatch, so this check only
				// guards the rows added to the result.
				if (items.Count != resultItems.Count) {
					throw new UnexpectedDataFromServerException(String.Format("Sent {0} rows in matrix to norlarel, but received {1} rows back",
						items.Count, resultItems.Count));
				}
				return DialogResult.OK;
			}

		}


		private void PopulateRow(Object[,] array, Int32 rowIndex, IRow item, Boolean includeProperties) {
			Int32 col = array.GetLength(1);
			for (Int32 j = 0; j < col; j++) {
				// The property matrix cell is left null unless properties are requested, so
				// metadata is only sent for the rows that ask for it.
				if (includeProperties || j != (Int32)Column.PropertiesMatrix) {
					array[rowIndex, j] = item.GetColumnValue(j);
				}
			}
		}

		/// <summary>
		/// Sets the property matrixfor objects to checkin.
		/// </summary>
		/// <remarks>
		/// If checkin is being attempted, and the user forgot/neglect/refused to press "Register" button.
		/// We should save the propertymatrix which the user might have enter by accident and actually forget to
		/// click "Regsiter". In this case, we should update the DMS with the property matrix which is their before the
		/// checkin is successfully tried, so that when the user is asked to re-open the file in IS, can see the missing matrix.
		/// </remarks>
		/// <param name="matrixAsObject">The matrix as object.</param>
		/// <param name="items">The items.</param>
		private void SetPropertyMatrixforObjectsToCheckin(Object matrixAsObject, NorlarelMatrix items) {
			Object[,] asObject = (Object[,])matrixAsObject;
			Int32 rows = asObject.GetLength(0);
			for (Int32 row = 0; row < rows; row++) {
				if (!items[row].IsCommandBitSet(RowCommand.CheckIn) || this.SavedPropertyMatrices == null || row >= this.SavedPropertyMatrices.Count) {
					continue;
				}
				// Rows of the outgoing array and SavedPropertyMatrices are matched by index, so
				// this assumes the rows are still in the same order as when the previous reply was
				// parsed. A row with no saved matrix (no reply parsed yet on this instance, or a
				// shorter one) keeps the cell as assembled.
				asObject[row, (Int32)Column.PropertiesMatrix] = this.SavedPropertyMatrices[row];
			}
		}

		private Object AssembleDataToServer(NorlarelMatrix items, Boolean includeProperties) {
			Object[,] array = new Object[items.Count, NumberOfColumns];
			Int32 i = 0;
			foreach (NorlarelItem item in items) {
				item.IncludePropertiesForThisItem = includeProperties;
				// Rows marked for commit or copied out never send properties, even when the caller
				// asks for them, and their reply is then not applied to local properties.
				if (item.IncludePropertiesForThisItem) {
					if (item.IsCommandBitSet(RowCommand.Commit)) {
						item.IncludePropertiesForThisItem = false;
					}
					if (item.IsCopiedOut) {
						item.IncludePropertiesForThisItem = false;
					}
				}
				this.PopulateRow(array, i, item, item.IncludePropertiesForThisItem);
				i++;
			}
			return array;
		}

		private DialogResult SendToServer(ref Object paramAsObject) {
			String errorMessage = String.Empty;
			DateTime callStart = DateTime.Now;

			CommandResult result = (CommandResult)this._norlarelMatrixClient.SendMatrixToServerAndGetResultBack(ref paramAsObject, out errorMessage);
			TimeSpan callDuration = DateTime.Now - callStart;

			switch (result) {
				case CommandResult.Cancel:
				case CommandResult.UnableToOpenFile:
					return DialogResult.Cancel;
				default:
					// An Undefined result with no error message is treated as a silent cancel.
					// With a message, it falls through to the OK-bit test and is raised as a
					// warning.
					if (result == CommandResult.Undefined) {
						if (String.IsNullOrEmpty(errorMessage)) {
							return DialogResult.Cancel;
						}
					}
					break;
			}

			// CommandResult is tested as flags, so any result carrying the OK bit counts as
			// success.
			if ((result & CommandResult.OK) != CommandResult.OK) {
				throw new NorlarelWarningException(errorMessage);
			}
			return DialogResult.OK;
		}

		private NorlarelMatrix ParseDataFromNorlarel(NorlarelMatrix items, Object matrixAsObject, Int32 expectedNumberOfRecordsBack) {
			Object[,] asObject = (Object[,])matrixAsObject;
			Int32 rows = asObject.GetLength(0);
			if (rows != expectedNumberOfRecordsBack) {
				throw new UnexpectedDataFromServerException("Unexpected number of items returned from norlarel API");
			}

			NorlarelMatrix result = new NorlarelMatrix(rows);
			// Replaced on every successful exchange, so the saved matrices always come from the
			// most recent reply, one per row in row order.
			this.SavedPropertyMatrices = new List<Object[,]>(rows);
			for (Int32 row = 0; row < rows; row++) {
				NorlarelItem newItem = new NorlarelItem();
				for (Column col = Column.RowNumber; col < (Column)NumberOfColumns; col++) {
					newItem.SetColumn((Column)col, asObject[row, (Int32)col]);
				}

				Int32 norlarelId = (Int32)asObject[row, 0];
				// Rows are matched by Id rather than position, so a returned Id missing from the
				// sent items causes a failure on the next line.
				NorlarelItem toUpdate = items.FindById(newItem.Id);
				newItem.DocumentInformation = toUpdate.DocumentInformation;
				Object[,] properties = (Object[,])asObject[row, (Int32)Column.PropertiesMatrix];
				this.SavedPropertyMatrices.Add(properties);
				// Properties are reset on every row and filled only when the server reports an
				// updated matrix or the row was a register command, and never for
				// RegisteredExisting.
				newItem.DocumentInformation.UpdatedProperties = new DocumentProperties();
				if (toUpdate.IncludePropertiesForThisItem) {
					/*
					 * PropertyMatrix could be null. if the user click checkin without click register. Before
					 * Register button is hit, Column.PropertiesMatrix is the old one, so no reset on cominginto this
					 * code block.
					 */
					if (newItem.IsResultBitSet(Result.PropertyMatrixUpdated) || newItem.IsCommandBitSet(RowCommand.Register)) {
						if (!newItem.IsResultBitSet(Result.RegisteredExisting)) {
							NorlarelItem.UpdateDocumentPropertiesFromPropertyMatrix(newItem, properties);
						}
					}
				}
				NorlarelItem.UpdateDocumentInformationItemFromNorlarelItem(newItem);
				result.Add(newItem);
			}
			return result;
		}
	}
}
