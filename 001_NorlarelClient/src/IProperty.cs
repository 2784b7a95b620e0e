namespace Norlarel.Client
{
    /// <summary>
    /// A single named property of a document. Value and ValueAsString are two views of the same
    /// property, so setting one changes what the other returns.
    /// </summary>
    public interface IProperty
    {
        /// <value>
        ///     The name of the property.
        /// </value>
        string Name { get; }

        /// <value>
        ///     The property value as object. The returned object is the proper 'real' object that can be used for type conversion.
        /// </value>
        object Value { get; set; }

        /// <value>
        ///     The property value of the property as string.
        /// </value>
        string ValueAsString { get; set; }
    }
}
