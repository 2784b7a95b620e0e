using System;
using System.Runtime.InteropServices;

namespace Norlarel.Client.Interop
{

	#region Result

	/// <summary>
	/// Result codes from various Norlarel API functions
	/// </summary>
	/// <remarks>
	/// I use the flags attribute 
	/// -> so at some point I could "or" several results together and so get several 
	///    interesting informations from one function result. (I do not know, 
	///    whether this will ever happen)
	/// => Do not use result = OK! Instead of that use 
	///    if ((OK & result)==OK) { functionFinishedWithoutError=true; }
	/// </remarks>
	[Flags]
	internal enum Result
	{
		/// <summary>
		/// Zero has no bits set, so a test with &amp; never matches Empty. Compare it with ==
		/// instead.
		/// </summary>
		Empty = 0,	// == 0x0

		/// <summary>
		/// Results may be combined with |, so check success with (result &amp; OK) == OK rather
		/// than equality; a result can carry OK together with other bits.
		/// </summary>
		OK = 0x1,	// The default result for function without any return value

		FileNotFound = 0x2,
		UnableToOpenFile = 0x4,
		UnableToSaveFile = 0x8,
		UnableToCloseFile = 0x10,

		UnableToGetRelations = 0x20,
		UnableToSetRelations = 0x40,
		PropertyNotFound = 0x80,
		UnableToGetProperty = 0x100,
		UnableToSetProperty = 0x200,
		DwgDbIsNULL = 0x400,
		/// <summary>
		/// Every value from here on is a single bit. A new member must take the next free power of
		/// two, or combined results become ambiguous.
		/// </summary>
		StructureIsInconsistentBecauseOfThisVersion	= 0x800,
		PropertyFoundInMultipleLayouts = 0x1000,
		Registered = 0x2000,
		UnknownError = 0x4000,
		ObjectVerified = 0x8000,
		ObjectNotFound = 0x10000,
		Created = 0x20000,	// == 0x20000
		FileVerified = 0x40000,	// == 0x40000
		MultipleVersionsFound = 0x80000,
		CheckInFailure = 0x100000,
		CheckOutFailure = 0x200000,
		CancelCheckOutFailure = 0x400000,
		VersionIdReplaced = 0x800000,
		/// <summary>
		/// In Catia RDO: PropertyMatrixUpdated: Normale Katalogteile (Dies ist bei Komponenten immer der Fall aufgrund des creation-Datums)
		/// </summary>
		PropertyMatrixUpdated = 0x1000000,
		/// <summary>
		/// Differs from Registered: here the object was already present in the vault.
		/// </summary>
		RegisteredExisting = 0x2000000,
		NotInValidValueList	= 0x4000000, // == 0x04000000
		ObjectNameIsNotUnique = 0x8000000, // == 0x08000000
		ValueChanged = 0x10000000, // 0x10000000
		/// <summary>
		/// Bit 0x20000000. Only bits 0x40000000 and 0x80000000 remain free in the int range.
		/// </summary>
		CanCallGetLatestVersion = 0x20000000, // 0x20000000
	}

	#endregion

	#region CommandResult

	/// <summary>
	/// Outcome of interop commands and dialogs. The values are single bits, so they can be combined
	/// and tested with &amp; like Result. Some names match members of Result, such as FileNotFound,
	/// but they use different bit values, so the two enums must never be cast into each other.
	/// </summary>
	[Flags]
	internal enum CommandResult
	{
		/// <summary>
		/// Zero, so it is never matched by a bitwise test.
		/// </summary>
		Undefined							= 0x0,	// == 0x0

		OK									= 0x1,	// Alle Parameter wurden korrekt übergeben, OK Button gedrückt wurde.
		Back								= 0x2,	// Back Button wurde gedrückt.
		Cancel								= 0x4,	// Cancel-Button wurde gedrückt.
		UnknownException					= 0x8,
		InvalidCommands						= 0x10,	// InvalidCommands in Interop Modul
		ExceptionInPrintFunction			= 0x20,	// Exception in der übergebenen PrintFunction aufgetreten
		ExceptionInGetValuesFunction		= 0x40,	// Exception in der übergebenen Get...Function aufgetreten
		ExceptionInSetValuesFunction		= 0x80,	// Exception in der übergebenen Set...Function aufgetreten
		ExceptionInGetRelationsFunction		= 0x100,// Exception in der übergebenen GetRelationsFunction aufgetreten
		ExceptionInSetRelationsFunction		= 0x200,// Exception in der übergebenen SetRelationsFunction aufgetreten
		RelMatrixIsOfWrongType				= 0x400,// RelMatrix ist nicht vom Typ double**
		/// <summary>
		/// Example of a wrong dimension: a 3x11 matrix was passed where 6x11 was expected.
		/// </summary>
		RelMatrixIsOfWrongDimension			= 0x800,// RelMatrix hat Wrong Dimension, zB soll z.B. 3x11 anstatt 6x11
		PropertyMatrixIsOfWrongType			= 0x1000,// PropertyMatrix ist nicht vom Typ double**
		PropertyMatrixIsOfWrongDimension	= 0x2000,// PropertyMatrix hat Wrong Dimension, zB soll z.B. 3x11 anstatt 6x11
		UnableToGetRelations				= 0x4000,	// Gewünschte Relations können nicht von der Norlarel- Session abgefragt werden. (Evtl. nicht online etc.)
		UnableToSetRelations				= 0x8000,	// Es konnten die gewünschte Relations nicht in Norlarel gesetzt werden. (Evtl. nicht online etc.)
		FileNotFound						= 0x10000,
		UnableToOpenFile					= 0x20000,
		UnableToSaveFile					= 0x40000,
		UnableToCloseFile					= 0x80000,
		UnableToSetPrinter					= 0x100000,
		DwgDbIsNULL							= 0x200000,// wenn komischerweise im NorlarelPart die Acad::Db NULL ist.
		InvalidFilePointer					= 0x400000,// Das File mit dem VersionId existiert nicht.
		SessionIsSilent						= 0x800000,// In einer SilentSession kann keine Oberfläche aufgemacht werden.
		FunctionNotImplemented				= 0x1000000// gewünschte Function ist nicht implementiert - sollte im AdvEDrawings nicht auftreten
	}

	#endregion

	#region LogOnType

	/// <summary>
	/// Logon Type - combinations are possible
	/// </summary>
	[Flags]
	internal enum LogOnType
	{
		/// <summary>
		/// interactive logon 
		/// -> when logon function throws exception of type LogOnFailedException user is asked for new logon info
		/// -> automatic quit when needed
		/// </summary>
		Interactive = 0x1,
		/// <summary>
		/// non-interactive logon
		/// -> default behaviour is that defaultsystem is used
		/// -> it is your responsibility to take care of logon exceptions
		/// -> quit explicitly
		/// </summary>
		Silent = 0x2,
		/// <summary>
		/// default behaviour: interactive logon when norlarel dialogs are allowed
		/// results in Interactive or Silent behavior, but never in both. 
		/// </summary>
		Configuration = 0x4,
		/// <summary>
		/// only in silent mode: to distunguish between 
		/// ApiAdmin - objects can only be created as ApiAdmin
		/// </summary>
		RespectInteractiveObjectTypeFlag = 0x8,
		/// <summary>
		/// Show a dialog in AdvPrint if a file to copy out already exists, and thus ask the user for overwrite permission
		/// </summary>
		/// <remarks>
		/// This parameter is set from the parameters of AdvPrint 
		/// You should not use it in other functions, cause it's passed along all calls
		/// </remarks>
		AskForCopyOverwrite = 0x10,
		/// <summary>
		/// returns exception after logon
		/// </summary>
		Debug = 0x20,
		/// <summary>
		/// in silent mode behaves exactly like ApiUser, 
		/// do not rely on its current behaviour below
		/// => currently (as of Norlarel 3.2) it behaves exactly like RespectInteractiveObjectTypeFlag but this could change.
		/// </summary>
		ApiUser = 0x40,
		/// <summary>
		/// added by the client to every log-on: the session belongs to an application integration
		/// </summary>
		Integration = 0x80

	}

	


	#endregion

	#region FileStatus

	/// <summary>
	/// Despite the Flags attribute, these values are sequential, not bits. CheckedOut is 0x03,
	/// which equals Unregistered | Copy, so compare them with == and never with &amp;.
	/// </summary>
	[Flags]
	internal enum FileStatus
	{
		/// <summary>
		/// Zero means not initialized yet. Determine the real status before relying on the value.
		/// </summary>
		Undefined				= 0x00,// noch nicht initialisiert -> siehe GetFileStatus()!
		Unregistered			= 0x01,
		Copy					= 0x02,
		CheckedOut				= 0x03,
		InVault					= 0x04,
		FileReplacedInVault		= 0x05		
	}


	#endregion

	#region PropertyColumn

	/// <summary>
	/// Column indexes of a property matrix row, from 0 to 6. A row therefore needs at least 7
	/// columns.
	/// </summary>
	internal enum PropertyColumn
	{
		Sheet		= 0,
		Context		= 1,
		Property	= 2,
		Value		= 3,
		NewValue	= 4,
		Direction	= 5,
		Result		= 6
	}

	#endregion

	#region PropertyDirection

	/// <summary>
	/// Direction of a property transfer. Both bits can be set (value 3) for a transfer both ways.
	/// </summary>
	[Flags]
	internal enum PropertyDirection
	{
		FromNorlarel = 1, 
		ToNorlarel =2
	};

	#endregion

	#region FileSelectionType

	/// <summary>
	/// How a selected file is fetched. AskUser leaves the choice between copy out and check out to
	/// the user.
	/// </summary>
	internal enum FileSelectionType
	{
		CopyOut = 0,
		CheckOut = 1,
		AskUser  = 2
	}

	#endregion

}
