/*
 * Models the rows of a matrix exchanged with the server and the property data attached to each
 * row. NorlarelItem holds one row's fields. SetColumn fills it from raw column values, and
 * GetColumnValue turns each field back into a plain boxed value. Its Command and Result fields are
 * bit flags that the properties test with IsBitSet. NorlarelMatrix keeps the rows in a list and
 * hands out ids from one counter: a top-level row has ParentId equal to its Id, and a child row
 * points at its parent's id. Properties travel as a separate two-dimensional array, built by
 * CreatePropertyMatrix and applied back by UpdateDocumentPropertiesFromPropertyMatrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norlarel.Integrations.Interop;
using Norlarel.Client;
using System.IO;

namespace Norlarel.Integrations.Clients
{
    /// <summary>
    /// Lets a caller read a row by integer column index; NorlarelItem maps that index onto the
    /// Column enum.
    /// </summary>
    internal interface IRow
    {
        /// <summary>
        /// In NorlarelItem's implementation, an index that is not a defined Column value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        object GetColumnValue(int columnIndex);
    }

    // A row in the matrix
    internal sealed class NorlarelItem : IRow
    {
        // Used to find information about an object after a NewDrawingNotification.
        // Also finds information about xrefs.
        public static NorlarelItem CreateForGettingObjectInformation(IDocumentInformation document, bool checkStructureIntegrity)
        {
            // Id is set to 0 here and ParentId keeps its default of 0, so the new item counts as
            // top-level through IsTopLevelItem.
            NorlarelItem norlarelItem = new NorlarelItem();
            norlarelItem.DocumentInformation = document;
            // The document must also implement IDocumentId, or this cast throws
            // InvalidCastException.
            norlarelItem.Path = (((IDocumentId)document).FileName);
            norlarelItem.Name = System.IO.Path.GetFileNameWithoutExtension(norlarelItem.Path);
            norlarelItem.Id = 0;
            // Command is a flag set; with the integrity check it becomes GetObjectInformation |
            // CheckStructureIntegrity, that is 16384 | 4096 = 20480.
            norlarelItem.Command = RowCommand.GetObjectInformation;
            if (checkStructureIntegrity)
            {
                norlarelItem.Command |= RowCommand.CheckStructureIntegrity;
            }
            norlarelItem.Relation = RelationType.Extern;
            norlarelItem.FileStatus = FileStatus.Unregistered;
            norlarelItem.IsLatestVersion = true;
            norlarelItem.UniqueName = document.UniqueName;

            return norlarelItem;
        }

        /// <summary>
        /// Command and Result are left at 0 (Empty), so a fresh item reports ResultIsOk as false
        /// until a Result is assigned.
        /// </summary>
        public NorlarelItem()
        {
            // default values
            this.Relation = RelationType.Extern;
            this.FileStatus = FileStatus.Unregistered;
            this.IsLatestVersion = true;
        }

        public bool IncludePropertiesForThisItem { get; set; }

        /// <summary>
        /// A null string is treated as empty, wrapped in single quotes and padded on the left, and
        /// the quotes count toward the width. For example "ab" becomes "'ab'" with 11 leading
        /// spaces at width 15. Longer strings are not cut.
        /// </summary>
        private static string SafePadLeft(string s, int totalWidth)
        {
            if (s == null)
            {
                s = "";
            }
            s = "'" + s + "'";

            return s.PadLeft(totalWidth);
        }

        public override string ToString()
        {
            // Argument {9} is printed first, so top-level rows (Id equal to ParentId) start with
            // '*' and other rows start with a space.
            char isTopLevelCharacter = (this.Id == this.ParentId) ? '*' : ' ';
            return string.Format("{9}Id:{0,3}, ParentId:{1,3}, Name:{2}, NewName:{3}, Cmd:'{4}', Result:'{5}', FileStatus:'{6}', Path:'{7}', NewPath:'{8}'.", this.Id, this.ParentId, SafePadLeft(this.Name, 15), SafePadLeft(this.NewName, 15), this.Command, this.Result, this.FileStatus, this.Path, this.NewPath, isTopLevelCharacter);
        }

        public int Id { get; set; }

        public int ParentId { get; set; }

        public IDocumentInformation DocumentInformation { get; set; }

        public string Name { get; set; }

        public string NewName { get; set; }

        public string UniqueName { get; set; }

        public string DisplayText { get; set; }

        public string Path { get; set; }

        public string NewPath { get; set; }

        public string VersionId { get; set; }

        public RelationType Relation { get; set; }

        public FileStatus FileStatus { get; set; }

        public string CheckedOutTo { get; set; }

        public bool IsLatestVersion { get; set; }

        public bool IsLatestSpecificVersion { get; set; }

        public bool LaterSpecificVersionExists { get; set; }

        public string VersionName { get; set; }

        public string LatestVersionName { get; set; }

        public int StatusId { get; set; }

        public Righs Rights { get; set; }

        public Righs LatestVersionRights { get; set; }

        public int LatestVersionId { get; set; }

        public RowCommand Command { get; set; }

        public Interop.Result Result { get; set; }

        /// <summary>
        /// Only the OK bit is tested, so a Result of 3 (OK | FileNotFound) still gives true.
        /// </summary>
        public bool ResultIsOk
        {
            get
            {
                return this.IsResultBitSet(Interop.Result.OK);
            }
        }

        public bool CanCallGetLatestVersion
        {
            get
            {
                return this.IsResultBitSet(Interop.Result.CanCallGetLatestVersion);
            }
        }

        public string FileType { get; set; }

        // In principle, IsTopLevelItem is the same as IsTopLevelDrawing. 
        public bool IsTopLevelItem
        {
            get
            {
                // Depends on the convention set by NorlarelMatrix.AddTopLevelItem, which gives a
                // top-level row the same value for Id and ParentId.
                return this.Id == this.ParentId;
            }
        }

        /// <summary>
        /// Returns true if any bit of the mask is present in value, so a multi-bit mask matches on
        /// partial overlap, and a zero mask always gives false.
        /// </summary>
        private static bool IsBitSet(uint value, uint bit)
        {
            if ((value & bit) == 0) return false;
            return true;
        }

        public bool IsResultBitSet(Interop.Result bit)
        {
            return IsBitSet((uint)this.Result, (uint)bit);
        }

        public bool IsCommandBitSet(RowCommand bit)
        {
            return IsBitSet((uint)this.Command, (uint)bit);
        }

        public bool IsCopiedOut
        {
            get
            {
                // FileReplacedInVault counts as copied out as well as Copy; CheckedOut does not.
                return this.FileStatus == FileStatus.Copy || this.FileStatus == FileStatus.FileReplacedInVault;
            }
        }

        public bool IsCheckedOut
        {
            get
            {
                return this.FileStatus == FileStatus.CheckedOut;
            }
        }

        public bool StructureIsInconsistent
        {
            get
            {
                return this.IsResultBitSet(Interop.Result.StructureIsInconsistent);
            }
        }

        public bool ComponentIsInconsistent
        {
            get
            {
                // Tests StructureIsInconsistentBecauseOfThisVersion (2048), a different bit from
                // the StructureIsInconsistent (1073741824) tested by StructureIsInconsistent.
                return this.IsResultBitSet(Interop.Result.StructureIsInconsistentBecauseOfThisVersion);
            }
        }

        public bool IsPropertyMatrixUpdated { get; set; }



        /// <summary>
        /// Accepts a boxed Int32, a boxed UInt32, or a string. A string is parsed as Int32 first
        /// and then as UInt32, so "3000000000" is still accepted and converted through UInt32.
        /// Null, or any other boxed type such as long, reaches the throw.
        /// </summary>
        private static int CastToInt(object value)
        {
            if (value is Int32) return (Int32)value;
            if (value is UInt32) return (Int32)(UInt32)value;
            if (value is string)
            {
                {
                    Int32 i;
                    bool success = Int32.TryParse((string)value, out i);
                    if (success) return i;
                }
                {
                    UInt32 i;
                    bool success = UInt32.TryParse((string)value, out i);
                    if (success) return (Int32)i;
                }
            }
            throw new UnexpectedDataFromServerException("Data from norlarel could not be interpreted correctly. Advanced: CastToInt failed.");
        }

        /// <summary>
        /// Goes through CastToInt, so it accepts the same input types and throws in the same cases.
        /// </summary>
        private static UInt32 CastToUInt(object value)
        {
            return (UInt32)CastToInt(value);
        }

        /// <summary>
        /// Stores one raw value in the matching property. String and bool columns use direct casts,
        /// so a value of the wrong type throws InvalidCastException, and a null bool fails to
        /// unbox. Numeric and flag columns go through CastToInt or Convert.ToInt32, which accept
        /// more input types.
        /// </summary>
        public void SetColumn(Column column, object value)
        {
            switch (column)
            {
                case Column.RowNumber:
                    this.Id = CastToInt(value);
                    break;
                case Column.ParentRowNumber:
                    this.ParentId = CastToInt(value);
                    break;
                case Column.Name:
                    this.Name = (string)value;
                    break;
                case Column.NewName:
                    this.NewName = (string)value;
                    break;
                case Column.Path:
                    this.Path = (string)value;
                    break;
                case Column.NewPath:
                    this.NewPath = (string)value;
                    break;
                case Column.VersionId:
                    // Needs a boxed Int32 exactly; 42 is stored as the string "42", and
                    // GetColumnValue turns it back into an int.
                    this.VersionId = ((Int32)value).ToString();
                    break;
                case Column.Relation:
                    this.Relation = (RelationType) CastToUInt(value);
                    break;
                case Column.COStatus:
                    this.FileStatus = (FileStatus) CastToUInt(value);
                    break;
                case Column.COToUser:
                    this.CheckedOutTo = (string)value;
                    break;
                case Column.IsLatestVersion:
                    this.IsLatestVersion = (bool)value;
                    break;
                case Column.VersionName:
                    this.VersionName = (string)value;
                    break;
                case Column.LatestVersionName:
                    this.LatestVersionName = (string)value;
                    break;
                case Column.Command:
                    this.Command = (RowCommand) CastToUInt(value);
                    break;
                case Column.Result:
                    this.Result = (Interop.Result) CastToUInt(value);
                    break;
                case Column.FileTypeId:
                    this.FileType = ((Int32)value).ToString();
                    break;
                case Column.UniqueName:
                    this.UniqueName = (string)value;
                    break;
                case Column.IsLatestSpecificVersion:
                    this.IsLatestSpecificVersion = (bool)value;
                    break;
                case Column.LaterSpecificVersionExists:
                    this.LaterSpecificVersionExists = (bool)value;
                    break;
                case Column.DisplayText:
                    this.DisplayText = (string)value;
                    break;
                case Column.Rights:
                    // Convert.ToInt32 accepts any convertible numeric type or numeric string here,
                    // unlike the direct unboxing used for StatusId.
                    this.Rights = (Righs)Convert.ToInt32(value);
                    break;
                case Column.LatestVersionRights:
                    this.LatestVersionRights = (Righs)Convert.ToInt32(value);
                    break;
                case Column.LatestVersionId:
                    this.LatestVersionId = Convert.ToInt32(value);
                    break;
                case Column.StatusId:
                    // Unboxes directly, so the value must be a boxed int.
                    this.StatusId = (int) value;
                    break;

                // These two columns are accepted without error but not stored; property data
                // reaches the document through UpdateDocumentPropertiesFromPropertyMatrix instead.
                case Column.PropertiesMatrix:
                case Column.ObjectTypes:
                    // No action. NorlarelItem has no room for this.
                    break;

                // Every Column member has a case above, so this is reached only by a number cast
                // to Column that is not a defined member.
                default:
                    throw new ArgumentException("Column does not exist", "column");
            }
        }

        /// <summary>
        /// Writes matrix values into the document's Properties and UpdatedProperties.
        /// IsPropertyMatrixUpdated is set only when Update returns without throwing.
        /// </summary>
        internal static void UpdateDocumentPropertiesFromPropertyMatrix(NorlarelItem item, object[,] propertyMatrix)
        {
            try
            {
                DocumentPropertiesFromPropertyMatrixToDocument.Update(propertyMatrix, item.DocumentInformation.Properties, item.DocumentInformation.UpdatedProperties);
            }
            catch (InvalidPropertyException exception)
            {
                // The new exception keeps the message and adds the document's current or updated
                // file name, so the caller knows which file failed.
                throw new InvalidPropertyException(exception.Message, item.DocumentInformation.FileNameOrUpdatedFileName);
            }
            item.IsPropertyMatrixUpdated = true;
        }

        /// <summary>
        /// Makes two passes over the categories: the first counts properties to size the array, and
        /// the second fills one row per property. For example, categories with 3 and 1 properties
        /// give a 4 by 7 array, and no properties give a 0 by 7 array. Each category must be a
        /// PropertyCategory, or the cast throws.
        /// </summary>
        public static object[,] CreatePropertyMatrix(IDocumentProperties properties)
        {
            int propertyCount = 0;

            foreach (IPropertyCategory ipropertyCategory in properties.Categories)
            {
                PropertyCategory propertyCategory = (PropertyCategory)ipropertyCategory;
                foreach (IProperty iproperty in propertyCategory.Properties)
                {
                    propertyCount++;
                }
            }

            // The width follows the number of PropertyColumn names, which is 7. The fixed indices
            // 0 to 6 below match Sheet, Context, Property, Value, NewValue, Direction and Result.
            int columnsCount = Enum.GetNames(typeof(PropertyColumn)).Length;
            object[,] result = new object[propertyCount, columnsCount];

            int row = 0;
            foreach (IPropertyCategory ipropertyCategory in properties.Categories)
            {
                PropertyCategory propertyCategory = (PropertyCategory) ipropertyCategory;
                foreach (IProperty iproperty in propertyCategory.Properties)
                {
                    result[row, 0] = "";
                    result[row, 1] = propertyCategory.Name;
                    result[row, 2] = iproperty.Name;
                    result[row, 3] = iproperty.Value;
                    result[row, 4] = "";
                    // Direction is stored as the int 2, while the Result column below holds the
                    // boxed enum value rather than an int.
                    result[row, 5] = (int)PropertyDirection.FromDocumentToNorlarel;
                    result[row, 6] = Interop.Result.OK;

                    row++;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks the index with Enum.IsDefined, so 26 or -1 throws before the switch. Enum fields
        /// are returned as Int32 and strings as they are, with the null handling at the end.
        /// </summary>
        public object GetColumnValue(int columnIndex)
        {
            if (!Enum.IsDefined(typeof(Column), columnIndex))
            {
                throw new ArgumentOutOfRangeException("columnIndex", "Invalid column index");
            }
            Column column = (Column)columnIndex;

            object result;
            switch (column)
            {
                case Column.RowNumber:
                    result = this.Id;
                    break;
                case Column.ParentRowNumber:
                    result = this.ParentId;
                    break;
                case Column.Name:
                    result = this.Name;
                    break;
                case Column.NewName:
                    result = this.NewName;
                    break;
                case Column.Path:
                    result = this.Path;
                    break;
                case Column.NewPath:
                    result = this.NewPath;
                    break;

                case Column.VersionId:
                    // Convert.ToInt32 turns a null string into 0 and throws FormatException on
                    // text that is not numeric; FileTypeId below behaves the same way.
                    result = Convert.ToInt32(this.VersionId);
                    break;
                case Column.Relation:
                    result = (Int32)this.Relation;
                    break;
                case Column.COStatus:
                    result = (Int32)this.FileStatus;
                    break;
                case Column.COToUser:
                    result = this.CheckedOutTo;
                    break;
                case Column.IsLatestVersion:
                    result = this.IsLatestVersion;
                    break;
                case Column.VersionName:
                    result = this.VersionName;
                    break;
                case Column.LatestVersionName:
                    result = this.LatestVersionName;
                    break;
                case Column.PropertiesMatrix:
                    // Builds a new matrix from the current document properties on each call, so
                    // DocumentInformation must be set before this column is read.
                    result = NorlarelItem.CreatePropertyMatrix(this.DocumentInformation.Properties);
                    break;
                case Column.Command:
                    result = (Int32)this.Command;
                    break;
                case Column.Result:
                    result = (Int32)this.Result;
                    break;
                case Column.FileTypeId:
                    result = Convert.ToInt32(this.FileType);
                    break;
                case Column.ObjectTypes:
                    result = null;
                    break;
                case Column.UniqueName:
                    result = this.UniqueName;
                    break;
                case Column.IsLatestSpecificVersion:
                    result = this.IsLatestSpecificVersion;
                    break;
                case Column.LaterSpecificVersionExists:
                    result = this.LaterSpecificVersionExists;
                    break;
                case Column.DisplayText:
                    result = this.DisplayText;
                    break;
                case Column.Rights:
                    result = (Int32)this.Rights;
                    break;
                case Column.LatestVersionRights:
                    result = (Int32)this.LatestVersionRights;
                    break;
                case Column.LatestVersionId:
                    result = this.LatestVersionId;
                    break;
                case Column.StatusId:
                    result = this.StatusId;
                    break;

                default:
                    throw new ArgumentException("Column does not exist", "column");
            }
            // A null value becomes an empty string for every column except ObjectTypes, which is
            // the only column that may return null.
            if (result == null)
            {
                if (column != Column.ObjectTypes)
                {
                    result = "";
                }
            }

            return result;
        }

        public bool ExistsInNorlarel
        {
            get
            {
                // Copy, CheckedOut, InVault and FileReplacedInVault mean the file is known to the
                // server; Undefined, Unregistered and any undefined number give false.
                switch (this.FileStatus)
                {
                    case FileStatus.Copy:
                    case FileStatus.CheckedOut:
                    case FileStatus.InVault:
                    case FileStatus.FileReplacedInVault:
                        return true;

                    default:
                    case FileStatus.Undefined:
                    case FileStatus.Unregistered:
                        return false;
                }
            }
        }

        internal static void UpdateDocumentInformationItemFromNorlarelItem(NorlarelItem item)
        {
            // Copies only VersionId, as a string, into the document's ServerIdentifier.
            item.DocumentInformation.ServerIdentifier = item.VersionId;
        }
    }

    /// <summary>
    /// Keeps rows in a list, in the order they were added. Ids come from the nextId counter only
    /// when AddTopLevelItem or AddNextRow is used; Add keeps whatever Id the item already has and
    /// leaves the counter alone.
    /// </summary>
    internal sealed class NorlarelMatrix : System.Collections.Generic.IEnumerable<NorlarelItem>, System.Collections.IEnumerable
    {
        /// <summary>
        /// Starts at 0 and goes up by one for each row added through AddTopLevelItem or AddNextRow.
        /// </summary>
        private Int32 nextId;

        public NorlarelMatrix()
            : this(0)
        {
            // no action
        }

        /// <summary>
        /// Capacity is only the list's initial capacity and does not limit the number of rows.
        /// </summary>
        public NorlarelMatrix(Int32 capacity)
        {
            this.Items = new System.Collections.Generic.List<NorlarelItem>(capacity);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public void ForEach(Action<NorlarelItem> action)
        {
            this.Items.ForEach(action);
        }

        /// <summary>
        /// Scans every row, so with duplicate ids the last match wins. It throws
        /// KeyNotFoundException when no row has the id.
        /// </summary>
        public NorlarelItem FindById(Int32 id)
        {
            NorlarelItem result = null;
            this.ForEach(item =>
            {
                if (item.Id == id)
                {
                    result = item;
                }
            });
            if (result == null)
            {
                throw new KeyNotFoundException();
            }

            return result;
        }

        /// <summary>
        /// Indexes by position in the list, not by the row's Id.
        /// </summary>
        public NorlarelItem this[int index]
        {
            get
            {
                return this.Items[index];
            }
            set
            {
                this.Items[index] = value;
            }
        }

        internal List<NorlarelItem> Items { get; private set; }

        public Int32 NextId { get { return this.nextId; } }

        public void Add(NorlarelItem item)
        {
            this.Items.Add(item);
        }

        public void AddTopLevelItem(NorlarelItem item)
        {
            // For an empty matrix the first top-level row gets Id 0 and ParentId 0, and a
            // following AddNextRow(child, 0) gives the child Id 1 and ParentId 0.
            item.Id = item.ParentId = this.nextId++;
            this.Add(item);
        }

        public void AddNextRow(NorlarelItem item, Int32 parentId)
        {
            item.Id = this.nextId++;
            item.ParentId = parentId;
            this.Add(item);
        }

        /// <summary>
        /// nextId is not reset, so rows added after clearing keep getting higher ids.
        /// </summary>
        public void Clear()
        {
            this.Items.Clear();
        }

        /// <summary>
        /// NorlarelItem does not override Equals, so this compares references, not field values.
        /// </summary>
        public bool Contains(NorlarelItem item)
        {
            return this.Items.Contains(item);
        }

        public void CopyTo(NorlarelItem[] array, int arrayIndex)
        {
            this.Items.CopyTo(array, arrayIndex);
        }

        public Int32 Count
        {
            get { return this.Items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(NorlarelItem item)
        {
            return this.Items.Remove(item);
        }

        public System.Collections.Generic.IEnumerator<NorlarelItem> GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }
    }
}
