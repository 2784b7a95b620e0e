using Norlarel.Compilations;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Contains functionality to select documents for the Properties 
    /// dialog.
    /// </summary>
    public class PropertiesCompilationSelector : PropertiesCompilationSelector<string, IDocumentInformation>
    {
        /// <summary>
        /// Pairs the compilation with a properties node selector.
        /// </summary>
        public PropertiesCompilationSelector(ApplicationNodeCompilation<string, IDocumentInformation> compilation) :
            base(
                compilation,
                new PropertiesNodeSelector())
        {
        }
    }
}
