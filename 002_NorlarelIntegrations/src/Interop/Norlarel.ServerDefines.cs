using System;
using System.Windows.Forms;

namespace Norlarel.Integrations.Interop
{
    #region enums

/// <summary>
/// Bit flags: one row result can hold several errors and notices at once.
/// </summary>
[Flags]
enum Result
{
    Empty = 0,
    OK = 1, /* Result contains NO warnings or errors. */
    FileNotFound = 2, /* Result contains file not found error. */
    UnableToOpenFile = 4, /* Result contains unable to open file error. */
    UnableToSaveFile = 8, /* Result contains unable to save file error. */
    UnableToCloseFile = 16, /* Result contains unable to close file error. */
    UnableToGetRelations = 32, /* Result contains unable to get relations error. */
    UnableToSetRelations = 64, /* Result contains unable to set relations error. */
    PropertyNotFound = 128, /* Result contains property not found error. */
    UnableToGetProperty = 256, /* Result contains unable to get property error. */
    UnableToSetProperty = 512, /* Result contains unable to set property error. */
    DwgDbIsNULL = 1024, /* Result contains error that dwg database is equal to NULL. */
    StructureIsInconsistentBecauseOfThisVersion = 2048, /* Result contains structure integrity error. */
    PropertyFoundInMultipleLayouts = 4096, /* Result contains warning about property was found in multiple layouts. */
    Registered = 8192, /* The file was registered in the vault. */
    UnknownError = 16384, /* Result contains an unknown error. Error message should clarify the details. */
    ObjectVerified = 32768, /* Result contains information that the object has been verified. */
    ObjectNotFound = 65536, /* Result contains information that the specified object was not found. */
    Created = 131072, /* Result contains information that the object was created. */
	FileVerified		 = 262144,	/* Result contains information that the file has been verified. */
	MultipleVersionsFound		 = 524288,	/* Result contains multiple versions matching a specified version. */
	CheckInFailure		 = 1048576,	/* Result contains a check in failure. */
	CheckOutFailure		 = 2097152,	/* Result contains a checkout failure. */
	CancelCheckOutFailure		 = 4194304,	/* Result contains a cancel checkout failure. */
	VersionIdReplaced		 = 8388608,	/* Result indicates that the file version Id was replaced by another version Id which more precisely meads the criterias in the request. */
    PropertyMatrixUpdated = 16777216,   /* Result indicates that the properties was replaced. This occurs might occur as a result of a check out, or a copy out. */
    RegisteredExisting = 33554432,  /* Result indicated that the file was registered as an existing file */
    NotInValidValueList = 67108864, /* Result indicates that an added property value is not in valid valie list */
    ObjectNameIsNotUnique = 134217728,  /* Result indicates that an object (ofter place marker or project) with this name (path) has already been registered */
    ValueChanged = 268435456,   /* Result indicates that value has been changed due Apply Change Limit */
    CanCallGetLatestVersion = 536870912,
    StructureIsInconsistent = 1073741824,  /* Result indicates that the document structure is inconsistent. You cannot register the document because there is a newer version than yours that has a reference with a different version. */
}

/// <summary>
/// Values are the column indexes of the row matrix; they are not in order, with 24 and 25 listed
/// after 16.
/// </summary>
enum Column
{
    RowNumber = 0,
    ParentRowNumber = 1,
    Name = 2,
    NewName = 3,
    Path = 4,
    NewPath = 5,
    DisplayText = 6,
    VersionId = 7 /* For package define as vector and index is a version ID. Columnindex 7 is reserved for further enhancements */, 
    FileTypeId = 8 /*For packages columnindex 8 is not in use*/, 
    StatusId = 9,

    // For package define as vector and index.
    Rights   = 10,
    Relation = 11, 
    COStatus = 12, /* CO status */ 
    COToUser = 13, /* Checked out to user */
    IsLatestVersion = 14,
    VersionName = 15,

    /// <summary>
    /// This is the specific version of whatever versionmode you have selected when getting object information.
    /// If a release is asked for, and you have selected a release, this is the name of the specific release.
    /// Either release "A", but can also be released "B" if release "B" is closer than a more specific version in the requested branch.
    /// LatestVersionName contains the name of your latest version. This is used to determine if it exists a new version on the server or not.
    /// (or even to determine if you must call GetLatestVersion).
    /// </summary>
    LatestVersionName = 16,

    LatestVersionRights = 25,
    LatestVersionId = 24,
    PropertiesMatrix = 17,
    Command = 18,
    Result = 19,
    ObjectTypes = 20,
    UniqueName = 21,	//For packages columnindex 21 is not in use
    IsLatestSpecificVersion = 22,
    LaterSpecificVersionExists = 23
}

// This is copy out type
enum FileSelectionType
{
    CopyOut = 0,
    CheckOut = 1,
    AskUser = 2
}

[Flags]
enum RelationType
{
    Undefined = 0,
    Intern = 1,
    Extern = 2,
    Virtual = 4,
    IgnoreFile = 8
}

[Flags]
enum CommandResult
{
    Undefined = 0,
    OK = 1,
    Back = 2,
    Cancel = 4,
    UnknownException = 8,
    InvalidCommands = 16,
    ExceptionInPrintFunction = 32,
    ExceptionInGetValuesFunction = 64,
    ExceptionInSetValuesFunction = 128,
    ExceptionInGetRelationsFunction = 256,
    ExceptionInSetRelationsFunction = 512,
    RelMatrixIsOfWrongType = 1024,
    RelMatrixIsOfWrongDimension = 2048,
    PropertyMatrixIsOfWrongType = 4096,
    PropertyMatrixIsOfWrongDimension = 8192,
    UnableToGetRelations = 16384,
    UnableToSetRelations = 32768,
    FileNotFound = 65536,
    UnableToOpenFile = 131072,
    UnableToSaveFile = 262144,
    UnableToCloseFile = 524288,
    UnableToSetPrinter = 1048576,
    DwgDbIsNULL = 2097152,
    InvalidFilePointer = 4194304,
    SessionIsSilent = 8388608,
    FunctionNotImplemented = 16777216
}

[Flags]
enum LogOnType : int
{
    Interactive                 = 1,
    Silent                      = 2,
    /// <summary> Application specific to support setup in client. </summary>
    Configuration               = 4,
    /// <summary> User of silent session specific to support running in an environment where it is unknown if silent is set or not.</summary>
    RespectInteractiveObjectTypeFlag  = 8,
    /// <summary>Session will prompt user if copyout replaces an existing file </summary>
    AskForCopyOverwrite         = 16,
    Debug                       = 32,
    /// <summary>The Api integration executes on behalf of a user that is capable of Api (Logged on type has to be"Api User" when creating the session)</summary>
    ApiUser                     = 64
}

/// <summary>
/// Not marked Flags, yet the values are bit masks, one bit each; All sets the low 15 bits.
/// </summary>
enum Righs
{
    None                        = 0,
    ReadProperties              = 1,
    ReadDocument                = 2,
    WriteProperties             = 4,
    WriteDocument               = 8,
    New                         = 16,
    Register                    = 32,
    Delete                      = 64,
    UnDelete                    = 128,
    PowerDelete                 = 256,
    ManagePreviews              = 512,
    ManageRedlines              = 1024,
    AdministrateRedlines        = 2048,
    RestrictedToViewDocument    = 4096,
    AllowRebuild                = 8192,
    ReadPreview                 = 16384,
    All                         = 32767
}

/// <summary>
/// Plain values, not flags; a row has exactly one status.
/// </summary>
enum FileStatus
{
    Undefined   = 0,
    Unregistered = 1,
    Copy        = 2,
    CheckedOut  = 3,
    InVault     = 4,
    FileReplacedInVault = 5
}

[Flags]
enum RowCommand
{
    Empty = 0,
    SuppressInformationMessagesAndWarnings = 1,
    Cancel = 2,
 	Register = 4,
 	ReplaceFileInVault = 8,
 	CheckOut = 16,
	CheckIn = 32,
 	CopyOut = 64,
 	Properties = 128, /* Overrules the row result. The actual values can be obtained in response to calling Adi::requestKzCO() */
	UpdateOptions = 256, /* Writes the row's property matrix to the vault object, then returns the vault's values like SetProperty. */
 	CancelCO = 512,
 	GetVersion = 1024,
	GetLatestVersion = 2048,
	CheckStructureIntegrity = 4096,
 	ViewInfo = 8192,
 	GetObjectInformation = 16384,
	GetObjectProperties = 32768,
	Unused2 = 65536,
	SetProperty = 65536, /* Returns the vault object's property values as the row's property matrix (Result PropertyMatrixUpdated). */
	Commit = 131072,
	KeepLocalFile = 262144,
	KeepCheckedOut = 524288,
	UseFilePlugIn = 1048576,
	GetSpecificVersion = 2097152,
	ShowDebugInformationBefore = 4194304,
	IgnoreFileAccessCheck = 8388608,
	UpdateRelations = 16777216,
	IgnoreRow = 33554432,
	RegisterOptional = 67108864,
	IgnoreExistingCheck = 134217728,
	NoUserInteractionIfPossible = 268435456,
    KeepSubPath = 536870912,
    OverrideAutoname = 1073741824
}

/// <summary>
/// Column indexes of the property matrix built in CreatePropertyMatrix.
/// </summary>
enum PropertyColumn
{
    Sheet       = 0,
    Context     = 1,
    Property    = 2,
    Value       = 3,
    NewValue    = 4,
    Direction   = 5,
    Result      = 6
}

[Flags]
enum PropertyDirection
{
    FromNorlarelToDocument  = 1,
    FromDocumentToNorlarel  = 2
}
    #endregion
}
