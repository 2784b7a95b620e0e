namespace norlarel.Conversions.DwfConverter
{
    /// <summary>
    /// Turns a file the viewer can't open into one it can, replacing the caller's file name.
    /// </summary>
    internal interface IFileConverter
    {
        bool CanConvert(string filename);

        void Convert(ref string filename);
    }
}
