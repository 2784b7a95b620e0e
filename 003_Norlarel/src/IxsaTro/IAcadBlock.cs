/*
 * Declares a COM-imported view of a drawing block that is enumerable over its entities and has
 * Name, Path and an IsXRef flag. GetXRefsCommand reads IsXRef to pick external-reference blocks,
 * and UpdateFileReferencesCommand rewrites Path and Name on the ones that match.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
using System.Reflection;

namespace IxsaTro
{
	[Guid("A1F2F50A-DEC5-4D37-B62D-393491DACB2E")]
	[ComImport, TypeIdentifier, DefaultMember("Item")]
	public interface IAcadBlock : IAcadObject, IEnumerable
	{
		/// <summary>
		/// DispId 0 is the default dispatch member, so Item acts as the indexer. Index is passed as
		/// a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new AcadEntity Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		[DispId(1537)]
		string Name
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1537)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1537)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1584)]
		bool IsXRef { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1584)] get; }

		[DispId(1596)]
		string Path
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1596)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1596)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
}
