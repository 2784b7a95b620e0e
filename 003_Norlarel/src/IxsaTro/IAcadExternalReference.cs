/*
 * Declares the COM view of an external-reference entity, adding a read-write Path that
 * HandleReferenceEntity reads as the stored location of the referenced drawing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IxsaTro
{

	[ComImport, TypeIdentifier, Guid("CD8AF174-69E8-4044-841A-7CDC34FE43BF")]
	public interface IAcadExternalReference : IAcadBlockReference
	{
		[DispId(256)]
		string Path
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(256)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(256)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
}
