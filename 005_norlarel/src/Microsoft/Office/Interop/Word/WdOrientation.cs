/*
 * Defines page orientation values for PageSetup.Orientation; the numbers 0 and 1 are what the COM
 * call passes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
	[Guid("35023E17-F1A4-3D19-A3C9-B28D30158769")]
	[TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdOrientation")]
	public enum WdOrientation
	{
		wdOrientPortrait = 0,
		wdOrientLandscape = 1
	}
}
