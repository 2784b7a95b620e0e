/*
 * Declares the COM interface for a Word text range, exposing its text and the inline shapes it
 * contains.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
	[Guid("0002095E-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[DefaultMember("Text")]
	[ComImport]
	public interface Range
	{
		/// <summary>
		/// DispId 0 is the COM default-value id and matches DefaultMember("Text"); the string
		/// crosses as a BSTR in both directions.
		/// </summary>
		[DispId(0)]
		string Text
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		/// <summary>
		/// This property is read-only and returns the range's InlineShapes collection, which is how
		/// AddPicture is reached.
		/// </summary>
		[DispId(319)]
		InlineShapes InlineShapes
		{
			[DispId(319)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
