/*
 * Declares the host object that DWGPlugin creates; its Application property is the entry point
 * through which documents are opened.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TeighaX
{
	[TypeIdentifier, Guid("097198FE-77D8-4D45-9A7B-D0604B299D52")]
	[ComImport]
	public interface IOdaHostApp
	{
		[DispId(1)]
		AcadApplication Application { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; }
	}
}
