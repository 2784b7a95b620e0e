using System;

namespace norlarel.Conversions.DwfConverter
{
    /// <summary>
    /// What the open document can do; 3D documents can also be rotated about every axis.
    /// </summary>
    [Flags]
    public enum Capabilities
    {
        None = 0,
        Rotate2D = 1,
        Rotate3D = 2
    }
}
