using System;

namespace Norlarel.Client
{
    /// <summary>
    /// What GetFileFromServer does with the file. A specific version is fetched by copying it out.
    /// </summary>
    [Flags]
    public enum GetOperation
    {
        CopyOutFile = 0x1,
        CheckOutFile = 0x2,
        GetProperties = 0x4
    }
}
