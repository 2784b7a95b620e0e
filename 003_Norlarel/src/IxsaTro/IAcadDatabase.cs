/*
 * Exposes a drawing database's block collection through COM. Both commands enumerate Blocks,
 * reached through IAcadDocument.Database, to find external references.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IxsaTro
{
	[Guid("236374B2-E248-484D-91D4-C13FA726645D")]
	[ComImport, TypeIdentifier]
	public interface IAcadDatabase
	{
		[DispId(3)]
		AcadBlocks Blocks { [return: MarshalAs(UnmanagedType.Interface)][MethodImpl(MethodImplOptions.InternalCall)][DispId(3)] get; }
	}
}
