/// <summary>
/// Values are passed straight to the shell as unsigned flag bits, so the numeric values must stay
/// as they are. SmallIcon differs from LargeIcon only in its lowest bit.
/// </summary>
public enum ShellIconSize : uint
{
    /// <summary>
// ReSharper disable InconsistentNaming
    ///  The large icon view size as defined in the shell properties or folder view. 
// ReSharper restore InconsistentNaming
    /// </summary>
    LargeIcon = 0x00000100,

    /// <summary>
// ReSharper disable InconsistentNaming
    ///  The small icon view size as defined in the shell properties or folder view. 
// ReSharper restore InconsistentNaming
    /// </summary>
    SmallIcon = 0x00000101,
}
