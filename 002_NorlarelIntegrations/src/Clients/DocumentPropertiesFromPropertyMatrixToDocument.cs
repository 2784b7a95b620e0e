using System;
using System.Globalization;
using Norlarel.Integrations.Interop;
using Norlarel.Client;

namespace Norlarel.Integrations.Clients
{
    /// <summary>
    /// Writes the rows of a property matrix the server sent back (columns as in PropertyColumn)
    /// into a document's property sets, the same way the client reads the matrix of a file.
    /// </summary>
    internal static class DocumentPropertiesFromPropertyMatrixToDocument
    {
        /// <summary>
        /// Sets each row's value, or its NewValue when the server changed it, in properties and
        /// in updatedProperties (either may be null). A row without the OK bit throws
        /// InvalidPropertyException; rows before it stay written. A null matrix does nothing.
        /// </summary>
        public static void Update(object[,] propertyMatrix, IDocumentProperties properties, IDocumentProperties updatedProperties)
        {
            if (propertyMatrix == null)
            {
                return;
            }
            if (propertyMatrix.GetLength(1) != Enum.GetNames(typeof(PropertyColumn)).Length)
            {
                throw new ArgumentException("Invalid size of property propertyMatrix");
            }
            for (int row = 0; row < propertyMatrix.GetLength(0); row++)
            {
                string context = (string)propertyMatrix[row, (int)PropertyColumn.Context];
                string propertyName = (string)propertyMatrix[row, (int)PropertyColumn.Property];
                object value = propertyMatrix[row, (int)PropertyColumn.Value];
                // The result may come as a number, a numeric string or a boxed Result.
                Result result = (Result)Convert.ToUInt32(propertyMatrix[row, (int)PropertyColumn.Result], CultureInfo.InvariantCulture);
                if ((result & Result.OK) != Result.OK)
                {
                    string message;
                    if ((result & Result.NotInValidValueList) == Result.NotInValidValueList)
                    {
                        message = string.Format(CultureInfo.CurrentUICulture, "The value '{0}' for property/link '{1}/'{2}' is not in the valid value list.", value, context, propertyName);
                    }
                    else if ((result & Result.ObjectNameIsNotUnique) == Result.ObjectNameIsNotUnique)
                    {
                        message = string.Format(CultureInfo.CurrentUICulture, "The object name '{0}' for property/link '{1}/'{2}' is not unique.", value, context, propertyName);
                    }
                    else
                    {
                        message = string.Format(CultureInfo.CurrentUICulture, "Failed ({0}) to set value '{1}' for property/link '{2}/'{3}'.", result, value, context, propertyName);
                    }
                    throw new InvalidPropertyException(message);
                }
                if ((result & Result.ValueChanged) == Result.ValueChanged)
                {
                    value = propertyMatrix[row, (int)PropertyColumn.NewValue];
                }
                if (properties != null)
                {
                    properties.Set(context, propertyName, value);
                }
                if (updatedProperties != null)
                {
                    updatedProperties.Set(context, propertyName, value);
                }
            }
        }
    }
}
