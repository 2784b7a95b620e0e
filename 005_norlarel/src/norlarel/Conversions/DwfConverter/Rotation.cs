namespace norlarel.Conversions.DwfConverter
{
    /// <summary>
    /// Rotation angles in degrees about each axis; a struct, so the viewer's rotation reads as 0
    /// before one is set.
    /// </summary>
    public struct Rotation
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
