using Norlarel.Client;

namespace Norlarel.Integrations
{
    /// <summary>
    /// Reads the template flags of a document from its "Template" property category. A flag is
    /// set when its value is "true" or a non-zero number; missing properties, a missing category
    /// or null properties read as not set.
    /// </summary>
    public static class TemplateProperties
    {
        public const string CategoryName = "Template";
        public const string TemplateDefinition = "IsTemplateDefinition";
        public const string TemplateInstance = "IsTemplateInstance";
        public const string RenameProhibited = "IsRenameProhibited";

        public static bool IsTemplateDefinition(IDocumentProperties properties)
        {
            return IsSet(properties, TemplateDefinition);
        }

        public static bool IsTemplateInstance(IDocumentProperties properties)
        {
            return IsSet(properties, TemplateInstance);
        }

        public static bool IsRenameProhibited(IDocumentProperties properties)
        {
            return IsSet(properties, RenameProhibited);
        }

        private static bool IsSet(IDocumentProperties properties, string propertyName)
        {
            var property = properties == null ? null : properties.Get(CategoryName, propertyName);
            if (property == null)
                return false;
            var value = (property.ValueAsString ?? string.Empty).Trim();
            bool flag;
            if (bool.TryParse(value, out flag))
                return flag;
            long number;
            return long.TryParse(value, out number) && number != 0;
        }
    }
}
