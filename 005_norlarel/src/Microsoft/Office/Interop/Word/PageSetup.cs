/*
 * Declares the COM interface for a Word page setup, with read-write access to the four margins as
 * floats and to the page orientation. Every accessor is implemented by the runtime, so each get or
 * set is a call on the COM object rather than a read or write of local state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
	[Guid("00020971-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface PageSetup
	{
		/// <summary>
		/// The getter and setter carry the same DispId as the property, so a read and a write
		/// address the same automation member: 100 here, and 101 to 103 for the other margins.
		/// </summary>
		[DispId(100)]
		float TopMargin
		{
			[DispId(100)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(100)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		[DispId(101)]
		float BottomMargin
		{
			[DispId(101)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(101)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		[DispId(102)]
		float LeftMargin
		{
			[DispId(102)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(102)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		[DispId(103)]
		float RightMargin
		{
			[DispId(103)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(103)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// Exchanges WdOrientation values, whose integer numbers are what actually cross to COM.
		/// </summary>
		[DispId(107)]
		WdOrientation Orientation
		{
			[DispId(107)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(107)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			set;
		}
	}
}
