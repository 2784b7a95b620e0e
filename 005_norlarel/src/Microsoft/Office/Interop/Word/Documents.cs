/*
 * Declares the COM interface for Word's collection of documents. It can be enumerated through
 * IEnumerable, and Add creates a document and returns it as a Document interface pointer.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
	[DefaultMember("Item")]
	[Guid("0002096C-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[ComImport]
	public interface Documents : IEnumerable
	{
		/// <summary>
		/// Add is dispatched under automation id 14, and the runtime supplies its body; each
		/// optional argument crosses as a VARIANT passed by reference.
		/// </summary>
		[DispId(14)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		Document Add([Optional][MarshalAs(UnmanagedType.Struct)][In] ref object Template, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object NewTemplate, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object DocumentType, [Optional][MarshalAs(UnmanagedType.Struct)][In] ref object Visible);
	}
}
