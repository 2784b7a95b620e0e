// Word interop declaration the converter uses beside the part's Word fragments; `new Application()`
// creates the managed Word stand-in (WordStandIn.cs).
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
	[Guid("00020970-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	[CoClass(typeof(ApplicationClass))]
	public interface Application
	{
		Documents Documents { get; }

		void Quit([Optional] ref object SaveChanges);
	}
}
