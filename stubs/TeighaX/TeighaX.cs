// Stand-in interop declarations: the TeighaX types that 003_Norlarel and 009_TeighaX use but the
// parts lack. Only the members the code calls, or that 009's classes force, are declared; the
// GUIDs are placeholders, since the type library they come from can't be had here.
using System.Runtime.InteropServices;

namespace TeighaX
{
    [ComImport, Guid("7B14BB10-BA65-4DA7-A02F-DBB6AEB2091B")]
    public interface AcadApplication
    {
        AcadDocuments Documents { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, Guid("9210B4EF-E6A1-4374-B24A-37F91CE9FBB7")]
    public interface AcadDocuments
    {
        /// <summary>
        /// Opens a drawing; ReadOnly and Password are optional variants.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcadDocument Open([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password);
    }

    [ComImport, Guid("FAA5F789-7CA1-4338-8083-AEAEA9E283AB")]
    public interface IOdaHostApp2 { }

    [ComImport, Guid("4062E5B6-0797-41AA-A445-80E456F9C16C")]
    public interface OdaHostApp : IOdaHostApp3 { }

    public interface _IOdaHostAppEvents_Event { }

    [ComImport, Guid("F73A3913-E7CF-4897-848C-D3A49C21E8EB")]
    public interface IOdaBagFiler { }

    [ComImport, Guid("5F5702BE-F46D-41EC-9082-0EFD30DA4613")]
    public interface OdaBagFiler : IOdaBagFiler { }

    [ComImport, Guid("82652C27-5F5F-4567-86C8-6006B47842A3")]
    public interface IOdaBmpOut { }

    [ComImport, Guid("03C22659-8DF0-452A-986D-C1FBBFBEB1FA")]
    public interface OdaBmpOut : IOdaBmpOut { }

    [ComImport, Guid("8B417613-3F26-4A77-9716-D02D26074395")]
    public interface OdaPdfExport : IOdaPdfExport2 { }

    [ComImport, Guid("BAE2040F-C0DF-46D2-89AC-1041C3F48E5D")]
    public interface IOdaDwfTemplate2 { }

    [ComImport, Guid("46BAF985-F236-40A9-9C1A-573ADFE42EFD")]
    public interface OdaDwfTemplate : IOdaDwfTemplate2 { }

    [ComImport, Guid("82B70AB1-FE53-4718-803C-3212363E8C78")]
    public interface IOdaDwfImporter2 { }

    [ComImport, Guid("23353178-EFCB-4057-9AA1-08CD334A6B46")]
    public interface OdaDwfImporter : IOdaDwfImporter2 { }

    [ComImport, Guid("D28AE469-EB24-4B8D-AEE1-C7BF32EB2821")]
    public interface IOdaDwf3dExport { }

    [ComImport, Guid("B0C4AD1C-DA09-48D6-8926-80C261D640AA")]
    public interface OdaDwf3dExport : IOdaDwf3dExport { }

    [ComImport, Guid("854DC2AD-8681-4FD8-9982-9FC0D6903649")]
    public interface OdaSvgExporter : IOdaSvgExporter { }
}
