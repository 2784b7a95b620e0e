/*
 * Declares managed wrappers for two COM classes so .NET code can call them through the runtime's
 * COM interop. Each class is a ComImport shell whose extern methods have no body: the runtime
 * forwards each call to the native object, marshalling strings as BSTRs, object parameters as
 * VARIANTs and interface results as COM interface pointers. Both classes share the same
 * extended-data, delete and extension-dictionary members under matching dispatch IDs, and both
 * declare IAcadObjectEvents as their event source. The section manager adds indexed access and
 * enumeration, while the settings class adds lookup of per-type settings.
 */
namespace IxsaTro
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
#pragma warning disable 1591

    /// <summary>
    /// DefaultMember("Item") pairs with Item's dispatch ID 0, so late-bound callers that index the
    /// object reach Item. The ComSourceInterfaces string is a null-separated list of event
    /// interfaces that ends in a double null.
    /// </summary>
    [ComImport]
    [DefaultMember("Item")]
    [Guid("69FB70BF-58EE-41FD-9681-1A19C5B1C16B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("IxsaTro.IAcadObjectEvents\0\0")]
    public class AcadSectionManagerClass : IAcadSectionManager, AcadSectionManager, IAcadObjectEvents_Event, IEnumerable
    {
        /// <summary>
        /// The native side fills both out parameters as VARIANTs. AppName is passed as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1026)]
        public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1028)]
        public virtual extern void Delete();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();

        /// <summary>
        /// FHidden keeps this member out of type-library browsers, but callers can still invoke it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1141)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Erase();

        /// <summary>
        /// Index is passed as a VARIANT, so any type the native side accepts can be used.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadSection Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

        /// <summary>
        /// Dispatch ID -4 is DISPID_NEWENUM. The custom marshaler wraps the returned IEnumVARIANT
        /// as an IEnumerator, which lets foreach run over the manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadSection GetLiveSection();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetUniqueSectionName([In, MarshalAs(UnmanagedType.BStr)] string pBaseName);
    }

    /// <summary>
    /// This class has no DefaultMember and no IEnumerable, so it cannot be indexed or enumerated.
    /// </summary>
    [ComImport]
    [Guid("8A8339F2-B920-4F28-82E6-468650649C46")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("IxsaTro.IAcadObjectEvents\0\0")]
    public class AcadSectionSettingsClass : IAcadSectionSettings, AcadSectionSettings, IAcadObjectEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1026)]
        public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1028)]
        public virtual extern void Delete();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1141)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Erase();

        /// <summary>
        /// The enum value is passed by value to the native call, and the result comes back as an
        /// interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IAcadSectionTypeSettings GetSectionTypeSettings([In] AcSectionType secType);
    }
#pragma warning restore 1591
}
