namespace norlarel.Conversions.DwfConverter
{
    /// <summary>
    /// Units of a PDF output's paper size.
    /// </summary>
    public enum Units
    {
        Inches,
        Metric
    }
}
