using System.Collections.Generic;
using System.Xml.Serialization;

namespace Norlarel.Client
{
    /// <summary>
    /// A named group of properties. The property indexer may create a property the category does
    /// not know yet, so PropertyExists is the check that does not add anything.
    /// </summary>
    public interface IPropertyCategory
    {
        /// <summary>
        ///     Gets the name of the category.
        /// </summary>
        /// <value>
        ///     The name of the category.
        /// </value>
        string Name { get; }

        /// <summary>
        /// Gets the number of properties within this category
        /// </summary>
        int Length { get; }

        /// <summary>
        ///     Gets the properties.
        /// </summary>
        /// <value>
        ///     The properties.
        /// </value>
        [XmlIgnore]
        IEnumerable<IProperty> Properties { get; }

        /// <summary>
        ///     Returns the property of the current category with the given name. If the current category instance does not
        ///     know in a native way whether a specific property exist - right after a property change it may happen that a
        ///     category does not know yet about a new property - it will be created by Norlarel Client and it is garantueed
        ///     that the internal configuration is updated after a call with the new property.
        /// </summary>
        /// <value>The property.</value>
        IProperty this[string propertyName] { get; }

        /// <summary>
        /// Checks if the specified property name (not display name!) is known within this category (see 'this[string pName])
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns>True if the property is known</returns>
        bool PropertyExists(string propertyName);

        /// <summary>
        /// Changes or adds a property with the given name to the specified value
        /// </summary>
        /// <param name="name">The name of the property to set</param>
        /// <param name="value">The value of the property</param>
        void Set(string name, object value);
    }
}
