using System.Collections.Generic;
using System.Xml.Serialization;

namespace Norlarel.Client
{
    /// <summary>
    /// Property set of a document, grouped by category. Categories is marked XmlIgnore, so XML
    /// serialization of an implementing type skips it. UpdateProperties on the client takes an
    /// instance of this.
    /// </summary>
    public interface IDocumentProperties
    {
        /// <summary>
        ///     Gets the property categories.
        /// </summary>
        /// <value>
        ///     The property categories.
        /// </value>
        [XmlIgnore]
        IEnumerable<IPropertyCategory> Categories { get; }

        /// <summary>
        ///     Returns the category with the specified category name.
        /// </summary>
        /// <value>The property category.</value>
        IPropertyCategory this[string categoryName] { get; }

        /// <summary>
        ///     Checks if the specified category name exists.
        /// </summary>
        /// <param name="categoryName">Name of the category.</param>
        /// <returns>
        ///     True if the category exists.
        /// </returns>
        bool CategoryExists(string categoryName);

        /// <summary>
        ///     Gets the property with the specified category name and the specified property name.
        /// </summary>
        /// <param name="categoryName">Name of the category.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        ///     Returns the property with the specified category name and property name.
        /// </returns>
        IProperty Get(string categoryName, string propertyName);

        /// <summary>
        ///     Sets the specified property value to the property of the given category by using the specified value.
        /// </summary>
        /// <param name="categoryName">Name of the category.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">The property value.</param>
        void Set(string categoryName, string propertyName, object propertyValue);

        /// <summary>
        ///     Copies the property values of the current instance to the specified instance.
        /// </summary>
        /// <param name="other">The object where the values should be copied to.</param>
        void CopyTo(IDocumentProperties other);
    }
}
