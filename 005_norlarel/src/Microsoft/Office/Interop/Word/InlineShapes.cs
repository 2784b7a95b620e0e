/*
 * Declares the COM interface for Word's collection of inline shapes. It can be enumerated, and
 * AddPicture inserts the image named by FileName and returns the new InlineShape.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
	[DefaultMember("Item")]
	[Guid("000209A9-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface InlineShapes : IEnumerable
	{
		/// <summary>
		/// FileName crosses as a BSTR, and the three optional by-reference arguments cross as
		/// VARIANTs, all under automation id 100.
		/// </summary>
		[DispId(100)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		InlineShape AddPicture([In][MarshalAs(UnmanagedType.BStr)] string FileName, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object LinkToFile, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object SaveWithDocument, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object Range);
	}
}
