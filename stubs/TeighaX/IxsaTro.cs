// Stand-in interop declarations: the IxsaTro types that 003_Norlarel and 008_IxsaTro use but the
// parts lack. Only the members the code calls, or that 008's classes force, are declared; the
// GUIDs are placeholders, since the type library they come from can't be had here.
using System.Collections;
using System.Runtime.InteropServices;

namespace IxsaTro
{
    [ComImport, Guid("208D7A4C-6C3B-42DC-AEB0-024B7AB66F87")]
    public interface IAcadObject { }

    [ComImport, Guid("C71DC247-03DB-482E-B0A5-B13279ECF871")]
    public interface AcadObject : IAcadObject { }

    [ComImport, Guid("F52D9EF5-96FD-42E4-8EF4-A6BAE3A32892")]
    public interface AcadEntity { }

    [ComImport, Guid("EEDA46CC-0C26-43ED-9512-FB65F85EF6A2")]
    public interface IAcadBlockReference { }

    /// <summary>
    /// The block table of a database; the commands only enumerate it.
    /// </summary>
    [ComImport, Guid("9C75AE18-999B-4262-8424-073BD8D9FB9D")]
    public interface AcadBlocks : IEnumerable { }

    [ComImport, Guid("E564651A-109C-4747-9A7C-EB2F40A15E5C")]
    public interface AcadDatabase : IAcadDatabase { }

    [ComImport, Guid("393812F2-71CB-40C0-BF13-65FDB6DD50E5")]
    public interface AcadDictionary { }

    [ComImport, Guid("2AE315CC-9AF4-4D0B-9A04-CC9AEFDC2915")]
    public interface AcadSection { }

    [ComImport, Guid("829421C8-C910-4D7C-9BDB-24AB835615B1")]
    public interface IAcadSectionManager { }

    [ComImport, Guid("8A38F1DE-54CD-4C34-9CA0-ECEB2D516528")]
    public interface AcadSectionManager : IAcadSectionManager { }

    [ComImport, Guid("3A7D14F6-390F-4302-B199-E8F2A9793EBB")]
    public interface IAcadSectionSettings { }

    [ComImport, Guid("AA2626A7-646F-45E4-8B07-24A705233D97")]
    public interface AcadSectionSettings : IAcadSectionSettings { }

    [ComImport, Guid("3A9E5F4E-87B7-4A4E-BB0E-AA26920CFB5D")]
    public interface IAcadSectionTypeSettings { }

    public interface IAcadObjectEvents_Event { }

    public enum AcSectionType { }
}
