/*
 * Keeps a document's properties as an ordered list of categories, each an ordered list of named
 * values, found by linear search with case-sensitive name equality. Both indexers create what they
 * look up, so reading through them adds entries, while Get and the Exists checks read without
 * changing the set. CopyTo replays every value through the other set's Set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Norlarel.Client
{
    /// <summary>
    /// Property set of a document, grouped by category name. Set creates what is missing; Get
    /// returns null for a missing category or property.
    /// </summary>
    public class DocumentProperties : IDocumentProperties
    {
        /// <summary>
        /// Kept in order of first use, and Categories and CopyTo walk it in that order.
        /// </summary>
        private readonly List<PropertyCategory> _categories = new List<PropertyCategory>();

        public IEnumerable<IPropertyCategory> Categories
        {
            get { return _categories.Cast<IPropertyCategory>(); }
        }

        public IPropertyCategory this[string categoryName]
        {
            get
            {
                // Names compare with ==, so "Title" and "title" are separate categories.
                PropertyCategory category = _categories.FirstOrDefault(c => c.Name == categoryName);
                if (category == null)
                {
                    category = new PropertyCategory(categoryName);
                    _categories.Add(category);
                }
                return category;
            }
        }

        public bool CategoryExists(string categoryName)
        {
            return _categories.Any(c => c.Name == categoryName);
        }

        public IProperty Get(string categoryName, string propertyName)
        {
            // Both checks come first because the indexers would otherwise add an empty category
            // and a null-valued property for a lookup that misses.
            if (!CategoryExists(categoryName) || !this[categoryName].PropertyExists(propertyName))
            {
                return null;
            }
            return this[categoryName][propertyName];
        }

        public void Set(string categoryName, string propertyName, object propertyValue)
        {
            this[categoryName].Set(propertyName, propertyValue);
        }

        public void CopyTo(IDocumentProperties other)
        {
            // Set on the other side adds or overwrites, so values that exist only in other stay
            // there.
            foreach (PropertyCategory category in _categories)
            {
                foreach (IProperty property in category.Properties)
                {
                    other.Set(category.Name, property.Name, property.Value);
                }
            }
        }
    }

    public class PropertyCategory : IPropertyCategory
    {
        private readonly List<Property> _properties = new List<Property>();

        public PropertyCategory(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public int Length
        {
            get { return _properties.Count; }
        }

        public IEnumerable<IProperty> Properties
        {
            get { return _properties.Cast<IProperty>(); }
        }

        /// <summary>
        /// Creates the property when it is missing.
        /// </summary>
        public IProperty this[string propertyName]
        {
            get
            {
                Property property = _properties.FirstOrDefault(p => p.Name == propertyName);
                if (property == null)
                {
                    property = new Property(propertyName, null);
                    _properties.Add(property);
                }
                return property;
            }
        }

        public bool PropertyExists(string propertyName)
        {
            return _properties.Any(p => p.Name == propertyName);
        }

        public void Set(string name, object value)
        {
            // Overwrites the value of an existing property, so a repeated name never gives a
            // second entry.
            this[name].Value = value;
        }
    }

    public class Property : IProperty
    {
        public Property(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }

        public string ValueAsString
        {
            // A null Value reads as an empty string, and a double 1.5 reads as "1.5" in any
            // culture.
            get { return Convert.ToString(Value, CultureInfo.InvariantCulture); }
            // The string itself is stored, so after setting "1.5" Value holds a string, not the
            // number it held before.
            set { Value = value; }
        }
    }
}
