// Word interop declaration the converter uses beside the part's Word fragments (stand-in in
// WordStandIn.cs).
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
	[Guid("0002096B-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface Document
	{
		PageSetup PageSetup { get; }

		Range Range([Optional] ref object Start, [Optional] ref object End);

		void SaveAs2([Optional] ref object FileName, [Optional] ref object FileFormat);

		void Close([Optional] ref object SaveChanges);
	}
}
