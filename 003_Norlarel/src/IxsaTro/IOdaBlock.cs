/*
 * Extends the block interface with Detach and GetReferences. GetXRefsCommand casts
 * external-reference blocks to it, detaches blocks temporarily while probing for duplicates, and
 * calls GetReferences to reach the reference entities.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;

namespace IxsaTro
{
	[Guid("D288082B-EC5B-4B26-A983-3AAD6F980D6C")]
	[ComImport, TypeIdentifier, DefaultMember("Item")]
	public interface IOdaBlock : IAcadBlock
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		new AcadEntity Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1594)]
		void Detach();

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

		/// <summary>
		/// Returns a VARIANT. Callers treat it as an object array of external-reference entities
		/// and ignore anything else.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1793)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetReferences();
	}
}
