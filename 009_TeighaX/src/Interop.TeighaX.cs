/*
 * Declares the managed view of a set of COM classes and interfaces in the TeighaX namespace, plus
 * the integer enumerations their methods take. Each class is a ComImport coclass with no class
 * interface: constructing one asks COM to create the object by the class Guid, and each extern
 * InternalCall member is routed by the runtime through the interface it implements, so class and
 * interface members must agree on signature and DispId. Strings cross as BSTR, object parameters
 * as VARIANT, and interface parameters as COM interface pointers. No member sets PreserveSig, so a
 * failing HRESULT reaches the caller as an exception rather than as a return value. No state is
 * kept on the managed side, and every call goes straight to the COM object. The host-app class
 * also names _IOdaHostAppEvents as its event source, in the \0-separated list form that
 * ComSourceInterfaces expects, ended by an extra \0.
 */
namespace TeighaX {
    /// <summary>
    /// Class Id: 95A90E94-B308-40BE-ABCC-227233D64DF1.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("95A90E94-B308-40BE-ABCC-227233D64DF1")]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class OdaBagFilerClass : global::TeighaX.IOdaBagFiler, global::TeighaX.OdaBagFiler {
        /// <summary>
        /// Reads pObj and hands back two VARIANTs through out parameters. The runtime converts each
        /// one to a CLR object only after the call returns without an exception, so ResType and
        /// ResValue hold nothing usable if the call throws. Their VARIANT shape is the same as the
        /// ResType and ResValue inputs of BufferToObject, so the two values can be passed to it
        /// unchanged.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ObjectToBuffer(
            [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::IxsaTro.AcadObject pObj,
            [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object ResType,
            [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object ResValue);

        /// <summary>
        /// Every argument here is [In] only. The callee receives copies of the two VARIANTs, and
        /// any change it makes to those copies is not copied back into the caller's objects.
        /// Passing a null object sends an empty VARIANT.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(2)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void BufferToObject(
            [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::IxsaTro.AcadObject pObj,
            [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ResType,
            [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ResValue);
    }

    /// <summary>
    /// Interface Id: 9998BD8F-D48A-41D6-AFF1-377B857C8CCF.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("9998BD8F-D48A-41D6-AFF1-377B857C8CCF")]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IOdaPagingController {
        /// <summary>
        /// Property id: 1610743808.
        /// </summary>
        /// <value>IOdaPagingController::PagingTypeEnabled is read-only.</value>
        [global::System.Runtime.InteropServices.DispId(1610743808)]
        int PagingTypeEnabled {
            // The DispId is repeated on the getter because late-bound COM calls invoke the
            // accessor itself. No setter is declared, so assigning to PagingTypeEnabled from C#
            // does not compile.
            [global::System.Runtime.InteropServices.DispId(1610743808)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Takes the key by value and returns a VARIANT converted to a CLR object, so callers must
        /// check its runtime type before casting. DispIds on this interface run consecutively:
        /// 1610743808 for the getter, 1610743809 here, and 1610743810 for Write.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1610743809)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object Read([global::System.Runtime.InteropServices.In] int key);

        /// <summary>
        /// pStreamBuf is sent as a VARIANT. key is [In, Out]: its current value goes to the callee,
        /// and whatever the callee leaves in it is copied back into the caller's variable after the
        /// call. The bool result crosses as a VARIANT_BOOL and is separate from the exception
        /// raised for a failing HRESULT.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1610743810)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Write([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object pStreamBuf, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Out] ref int key);
    }

    /// <summary>
    /// Class Id: 27578CCE-402E-42A5-8842-959CEDF1D699.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("27578CCE-402E-42A5-8842-959CEDF1D699")]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class OdaBmpOutClass : global::TeighaX.IOdaBmpOut, global::TeighaX.OdaBmpOut {
        /// <summary>
        /// Database crosses as an interface pointer and BitmapName as a BSTR. The method returns
        /// nothing, so an error can reach the caller only as an exception converted from the
        /// HRESULT.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void WriteFile([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::IxsaTro.AcadDatabase Database, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string BitmapName);
    }

    /// <summary>
    /// Class Id: 856B12CB-9E57-4BA9-A685-C5ED5E0E8191.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("856B12CB-9E57-4BA9-A685-C5ED5E0E8191")]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class OdaPdfExportClass : global::TeighaX.IOdaPdfExport2, global::TeighaX.OdaPdfExport {
        /// <summary>
        /// Version is an int-based enum and crosses as its numeric value, so OdPdfVersion.odPDFv1_5
        /// reaches the callee as 15. This member carries DispId 1 to match
        /// IOdaPdfExport2.ExportPdf, which it implements.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ExportPdf([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::IxsaTro.AcadDatabase Database, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [global::System.Runtime.InteropServices.In] global::TeighaX.OdPdfVersion Version);

        /// <summary>
        /// Takes the layout name as a BSTR and returns an int. Because RemovePage takes its index
        /// as a VARIANT rather than an int, an int such as this result has to be boxed before it is
        /// passed there.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(2)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int AddPage([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string LayoutName);

        /// <summary>
        /// Index is marshaled as a VARIANT, so the CLR type of the argument decides the VARIANT
        /// type. A boxed int 2 goes as VT_I4 holding 2, and a string goes as VT_BSTR. This
        /// declaration does not fix which types the callee accepts.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(5)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemovePage([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);

        /// <summary>
        /// Takes no arguments and returns nothing. It implements the DispId 6 slot of
        /// IOdaPdfExport2, so a failure shows up only as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(6)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemoveAllPages();
    }

    /// <summary>
    /// Interface Id: C1163F7E-102E-4AD3-9AF3-1E2B3226D025.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("C1163F7E-102E-4AD3-9AF3-1E2B3226D025")]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IOdaPdfExport {
        /// <summary>
        /// Member order in this dual interface fixes the vtable slots that follow the IDispatch
        /// methods: ExportPdf first, then AddPage, RemovePage and RemoveAllPages. Reordering or
        /// inserting members shifts the later slots, so early-bound calls would land on the wrong
        /// native method even though the DispIds would still match for late-bound callers.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ExportPdf(
            [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::IxsaTro.AcadDatabase Database,
            [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName,
            [global::System.Runtime.InteropServices.In] global::TeighaX.OdPdfVersion Version);

        /// <summary>
        /// The layout name goes as a BSTR, and a null C# string is sent as a null BSTR pointer. The
        /// int result is returned directly, not through an out parameter.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(2)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int AddPage([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string LayoutName);

        /// <summary>
        /// DispIds jump from 2 to 5 here. Dispatch goes by number, so these values must match the
        /// native interface and cannot be renumbered to close the gap.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(5)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemovePage([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);

        /// <summary>
        /// Last slot of this interface. IOdaPdfExport2 restates it in the same position, so any
        /// member added here must be mirrored there in the same order.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(6)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveAllPages();
    }

    /// <summary>
    /// Interface Id: 10710C85-A31F-40AA-9B45-1E2251E36E05.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("10710C85-A31F-40AA-9B45-1E2251E36E05")]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IOdaPdfExport2 : global::TeighaX.IOdaPdfExport {
        /// <summary>
        /// The runtime builds a ComImport interface's vtable only from the members declared in that
        /// interface. The inherited members are therefore restated with new, in the base order and
        /// with the base DispIds. No further members follow, so this interface's slots line up with
        /// those of IOdaPdfExport.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void ExportPdf(
            [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::IxsaTro.AcadDatabase Database,
            [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName,
            [global::System.Runtime.InteropServices.In] global::TeighaX.OdPdfVersion Version);

        /// <summary>
        /// Hides IOdaPdfExport.AddPage with an identical signature. Since both layouts match, a
        /// call through either interface type reaches the same slot position.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(2)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new int AddPage([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string LayoutName);

        /// <summary>
        /// Index stays a VARIANT in the restated member. Changing its marshaling here alone would
        /// make the two interfaces disagree about the same slot.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(5)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void RemovePage([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);

        /// <summary>
        /// Restated with DispId 6, which matches both the base declaration and the class member
        /// that implements it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(6)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void RemoveAllPages();
    }

    /// <summary>
    /// Class Id: 3433BDF7-3F97-443E-A243-86D2FC02705F.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("3433BDF7-3F97-443E-A243-86D2FC02705F")]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class OdaDwfTemplateClass : global::TeighaX.IOdaDwfTemplate2, global::TeighaX.OdaDwfTemplate {
        /// <summary>
        /// FileType and Version are int-based enums sent by numeric value: odDwfAscii goes as 2,
        /// and odDwf_v60 goes as 600. Database is sent as an interface pointer and FileName as a
        /// BSTR.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void WriteFile([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::IxsaTro.AcadDatabase Database, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [global::System.Runtime.InteropServices.In] global::TeighaX.OdDwfFormat FileType, [global::System.Runtime.InteropServices.In] global::TeighaX.OdDwfVersion Version);

        /// <summary>
        /// Takes a layout name as a BSTR and returns an int. To pass that int to RemovePage it must
        /// be boxed into an object, which is then marshaled as a VARIANT.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(2)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int AddPage([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string LayoutName);

        /// <summary>
        /// Index is a VARIANT, so a boxed int 0 is sent as VT_I4 0, and a null reference is sent as
        /// VT_EMPTY. The callee decides which types it accepts.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(5)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemovePage([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index);

        /// <summary>
        /// No arguments and no result. The only feedback is an exception when the HRESULT signals
        /// failure.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(6)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemoveAllPages();
    }

    /// <summary>
    /// Interface Id: 80021C4E-7A7F-47CD-8B44-783B3D76FD69.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("80021C4E-7A7F-47CD-8B44-783B3D76FD69")]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | global::System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible)]
    public interface IOdaSvgExporter {
        /// <summary>
        /// FNonExtensible marks this dispatch interface as supporting only its listed members at
        /// run time. Export carries DispId 3, and OdaSvgExporterClass.Export repeats that same
        /// number.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(3)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Export([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::IxsaTro.AcadDatabase Database, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath);
    }

    /// <summary>
    /// Class Id: D4E15909-C533-45B5-92A9-8E810C45E5EF.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("D4E15909-C533-45B5-92A9-8E810C45E5EF")]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.ComSourceInterfaces("TeighaX._IOdaHostAppEvents\0\0")]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | global::System.Runtime.InteropServices.TypeLibTypeFlags.FLicensed | global::System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    public class OdaHostAppClass : global::TeighaX.IOdaHostApp3, global::TeighaX.OdaHostApp, global::TeighaX._IOdaHostAppEvents_Event {
        /// <summary>
        /// rootFolder and fileFilter go in as BSTRs. bOk and FileName are passed by reference, so
        /// the callee can overwrite both and the caller reads the new values after the call
        /// returns. bOk crosses as a VARIANT_BOOL, the default for bool in COM interop.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(2)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void BrowseForOpenFileName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string rootFolder, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string fileFilter, ref bool bOk, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FileName);

        /// <summary>
        /// pDoc is sent as an interface pointer, and bFixErrors as a VARIANT_BOOL. Nothing is
        /// returned, so a failure shows only as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(3)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AuditDatabase([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::TeighaX.IAcadDocument pDoc, bool bFixErrors);

        /// <summary>
        /// The method returns void, and the only value that comes back is through FileType. The
        /// VARIANT passed by reference goes to the callee, and whatever it leaves is converted back
        /// into the caller's variable. A caller passing null sends VT_EMPTY.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(5)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void OriginalFileType([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::TeighaX.IAcadDocument pDoc, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object FileType);

        /// <summary>
        /// Returns an IAcadDocument interface reference. Password is [Optional] with no default
        /// value, so a C# caller that omits it passes Type.Missing, which reaches the callee as a
        /// VARIANT marked as a missing parameter. FileName is an [In] BSTR.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(6)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::TeighaX.IAcadDocument Recover([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Password);

        /// <summary>
        /// Its DispId 1610874882 is far from the small numbers used by the other members. Dispatch
        /// uses the number as it stands, so it must match the one on IOdaHostApp3.PageObjects.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1610874882)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PageObjects([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::TeighaX.IAcadDocument doc);
    }

    /// <summary>
    /// Class Id: 0D49F90F-08AD-47F5-B084-968DD708B328.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("0D49F90F-08AD-47F5-B084-968DD708B328")]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class OdaDwfImporterClass : global::TeighaX.IOdaDwfImporter2, global::TeighaX.OdaDwfImporter {
        /// <summary>
        /// Password, wPaper and hPaper carry DefaultParameterValue. A C# call written as Import(db,
        /// path) passes "" for Password, 297.0 for wPaper and 210.0 for hPaper. The C# compiler
        /// inserts these values at each call site, so changing a default here affects only code
        /// compiled afterwards.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Import([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::IxsaTro.AcadDatabase Database, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.DefaultParameterValue("")] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Password, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.DefaultParameterValue(297.0)] double wPaper, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.DefaultParameterValue(210.0)] double hPaper);

        /// <summary>
        /// Takes no arguments and returns nothing. As with the other members, a failing HRESULT is
        /// thrown as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(3)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Close();
    }

    /// <summary>
    /// Class Id: 8491E2A3-B367-4469-9C81-15806ED582CA.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("8491E2A3-B367-4469-9C81-15806ED582CA")]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class OdaDwf3dExportClass : global::TeighaX.IOdaDwf3dExport, global::TeighaX.OdaDwf3dExport {
        /// <summary>
        /// Database crosses as an interface pointer and FileName as a BSTR. With no return value,
        /// success is signalled only by the absence of an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Export3dDwf([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::IxsaTro.AcadDatabase Database, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
    }

    /// <summary>
    /// Interface Id: 4AAACF85-C7AA-4B06-B822-615E5846D13D.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("4AAACF85-C7AA-4B06-B822-615E5846D13D")]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IOdaHostApp3 : global::TeighaX.IOdaHostApp2 {
        /// <summary>
        /// The order of members here fixes their vtable slots after the IDispatch methods.
        /// OdaHostAppClass implements each one with the same DispId, so order and DispIds must
        /// change together with the native interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(2)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BrowseForOpenFileName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string rootFolder, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string fileFilter, ref bool bOk, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FileName);

        /// <summary>
        /// A null pDoc is sent as a null interface pointer. bFixErrors crosses as a VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(3)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AuditDatabase([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::TeighaX.IAcadDocument pDoc, bool bFixErrors);

        /// <summary>
        /// FileType is a by-reference VARIANT. A null object goes in as VT_EMPTY, and whatever the
        /// callee stores comes back converted to a CLR object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(5)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OriginalFileType([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::TeighaX.IAcadDocument pDoc, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object FileType);

        /// <summary>
        /// The returned interface is wrapped for managed use before the caller sees it. Password
        /// may be omitted in C#, in which case Type.Missing is passed for it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(6)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::TeighaX.IAcadDocument Recover([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Password);

        /// <summary>
        /// Takes one IAcadDocument and returns nothing. Its large DispId is the same one that
        /// OdaHostAppClass.PageObjects carries, and the two must stay equal.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1610874882)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PageObjects([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::TeighaX.IAcadDocument doc);
    }

    /// <summary>
    /// Class Id: DE16EF4F-B299-4B59-82D0-8F7DEDE67312.
    /// </summary>
    [global::System.Runtime.InteropServices.Guid("DE16EF4F-B299-4B59-82D0-8F7DEDE67312")]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class OdaSvgExporterClass : global::TeighaX.IOdaSvgExporter, global::TeighaX.OdaSvgExporter {
        /// <summary>
        /// Implements IOdaSvgExporter.Export with the same DispId 3. FilePath is sent as a BSTR and
        /// Database as an interface pointer.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(3)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Export([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::IxsaTro.AcadDatabase Database, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath);
    }
}

namespace TeighaX {
    /// <summary>
    /// Enumeration OdDwfFormat.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("19596F7A-5050-4122-BCDA-E8258AF8462B")]
    public enum OdDwfFormat : int {
        /// <summary>
        /// Members are sent to WriteFile's FileType by number, so each keeps its explicit value of
        /// 0, 1 or 2. The GuidAttribute on the enum gives it a type-library identity but does not
        /// change the 32-bit int it is marshaled as.
        /// </summary>
        odDwfCompressedBinary = (int)0,
        odDwfUncompressedBinary = (int)1,
        odDwfAscii = (int)2,
    }

    /// <summary>
    /// Enumeration OdDwfVersion.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("26E4FAE1-B241-4B17-B5F0-FD0A8EA4EFF4")]
    public enum OdDwfVersion : int {
        /// <summary>
        /// Declaration order is not numeric order: odDwf_v55 is 55 and comes before odDwf_v42 at
        /// 42. Enum.GetValues sorts by value, so it yields 42, 55, 600.
        /// </summary>
        odDwf_v55 = (int)55,
        odDwf_v42 = (int)42,
        /// <summary>
        /// This member's value is 600, not 60. (int)OdDwfVersion.odDwf_v60 yields 600, and that is
        /// the number WriteFile sends.
        /// </summary>
        odDwf_v60 = (int)600,
    }

    /// <summary>
    /// Enumeration OdPdfColorPolicy.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("91A47E19-DBA5-4CBB-AB31-89D0A8491AF0")]
    public enum OdPdfColorPolicy : int {
        /// <summary>
        /// Explicit values run from 0 to 2. Since 0 is also default(OdPdfColorPolicy), an unset
        /// field of this type reads as odPDFNoColorPolicy.
        /// </summary>
        odPDFNoColorPolicy = (int)0,
        odPDFMono = (int)1,
        odPDFGrayscale = (int)2,
    }

    /// <summary>
    /// Enumeration OdPdfVersion.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("9F96B6A0-2B74-4973-8E19-1946859A355E")]
    public enum OdPdfVersion : int {
        /// <summary>
        /// The values are 14, 15 and 16, and each is sent by number to ExportPdf.
        /// default(OdPdfVersion) is 0, which matches none of these members, so Enum.IsDefined
        /// returns false for it.
        /// </summary>
        odPDFv1_4 = (int)14,
        odPDFv1_5 = (int)15,
        odPDFv1_6 = (int)16,
    }

    /// <summary>
    /// Enumeration OdPRCSupport.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("8B96F8F2-3F84-4C78-8A5A-296A1ED5C73F")]
    public enum OdPRCSupport : int {
        /// <summary>
        /// Explicit values run from 0 to 2. odPRCDisabled, at 0, is also the default value of the
        /// type.
        /// </summary>
        odPRCDisabled = (int)0,
        odPRCAsBrep = (int)1,
        odPRCAsMesh = (int)2,
    }

    /// <summary>
    /// Enumeration OdaPagingType.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("F461255D-094E-4534-812B-F2E55115BFAE")]
    public enum OdaPagingType : int {
        /// <summary>
        /// Numbering starts at 1, so default(OdaPagingType) is 0 and matches neither kUnload nor
        /// kPage. ToString on that value returns "0".
        /// </summary>
        kUnload = (int)1,
        kPage = (int)2,
    }

    /// <summary>
    /// Enumeration OdPDFAMode.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("763EA759-F252-4466-8BDF-F8214D858667")]
    public enum OdPDFAMode : int {
        /// <summary>
        /// OdPDFANone is 0 and is the type's default; the other two members are 1 and 2.
        /// </summary>
        OdPDFANone = (int)0,
        OdPDFA1b = (int)1,
        OdPDFA2b = (int)2,
    }

    /// <summary>
    /// Enumeration OdPDFExportHatchesType.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("6912EBB5-2B44-4332-8219-CA7725722E8D")]
    public enum OdPDFExportHatchesType : int {
        /// <summary>
        /// Explicit values run from 0 to 2. Wherever this type crosses to COM, it goes as its
        /// 32-bit integer value.
        /// </summary>
        OdPDFExportHatchesAsBitmap = (int)0,
        OdPDFExportHatchesAsDrawing = (int)1,
        OdPDFExportHatchesAsPdfPaths = (int)2,
    }

    /// <summary>
    /// Enumeration OdPDFSearchableTextType.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("3A347EDF-5170-448C-A16D-F6B64DC4F23D")]
    public enum OdPDFSearchableTextType : int {
        /// <summary>
        /// The enum is not marked [Flags], and OdPDFSearchAllText is a member in its own right with
        /// value 3. ToString on 3 returns that name, while an undefined value such as 4 prints as
        /// "4".
        /// </summary>
        OdPDFNoTextSearch = (int)0,
        OdPDFSearchSHX = (int)1,
        OdPDFSearchTTF = (int)2,
        OdPDFSearchAllText = (int)3,
    }
}
