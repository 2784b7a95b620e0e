using Norlarel.Common;
using Norlarel.Common.Resources;
using Norlarel.Contracts;
using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Provides a set of helper methods to support the documentation parsing methods.
    /// </summary>
    /// <remarks>These methods reside in the Common assembly, such that both
    /// <see cref="Norlarel.Client.NorlarelCompiler"/> and Norlarel.Integration assemblies
    /// can employ them.<c>Norlarel.Client</c> can provide stand alone operations
    /// and Norlarel.Integrations that commands which integrate applications may employ.
    /// </remarks>
    public static class DocumentParsingHelpers
    {
        /// <summary>
        /// Gets a value indicating if the parse method indicates explicit fetch of properties.
        /// </summary>
        /// <param name="method">The parsing method</param>
        /// <returns><c>true</c>, if to include properties, otherwise <c>false</c> to not.</returns>
        public static bool IncludeProperties(DocumentParsingMethod method)
        {
            // Of the methods listed, only ExternalReferences returns false; the other two ask for
            // properties.
            switch (method)
            {
                case DocumentParsingMethod.ExternalReferences:
                    return false;
                case DocumentParsingMethod.ExternalReferencesAndProperties:
                    return true;
                case DocumentParsingMethod.Properties:
                    return true;
            }

            // A value not in this switch, such as a newly added enum member, ends up here; a new
            // member needs its own case.
            Validator.ShouldNeverReachHere();
            // If the validator returns instead of throwing, an unknown method falls back to not
            // including properties.
            return false;
        }
    }
}
