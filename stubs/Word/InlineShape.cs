// Word interop declaration returned by InlineShapes.AddPicture (stand-in in WordStandIn.cs).
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
	[Guid("000209A8-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface InlineShape
	{
	}
}
