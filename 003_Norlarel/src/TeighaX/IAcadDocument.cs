/*
 * Declares the COM view of an opened drawing, where Database reaches its blocks and Close ends it.
 * The commands pass SaveChanges false, except after a rewrite that changed a block.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{

	[ComImport, TypeIdentifier, Guid("2880199D-CEB6-40D1-9505-B26E44488341")]
	public interface IAcadDocument : IxsaTro.IAcadDatabase
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(58)]
		void Close([In][Optional][MarshalAs(UnmanagedType.Struct)] object SaveChanges, [In][Optional][MarshalAs(UnmanagedType.Struct)] object FileName);

		[DispId(67)]
		IxsaTro.AcadDatabase Database
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(67)]
			get;
		}
	}
}
