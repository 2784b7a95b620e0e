using Norlarel.Client;
using Norlarel.Compilations;
using Norlarel.Integrations.Common;

namespace Norlarel.Integrations.Compilations
{
    /// <summary>
    /// Application-level base for node compilations; it adds nothing to the base class.
    /// </summary>
    public abstract class ApplicationNodeCompilation<TKeyType, TNodeType>
        : NodeCompilation<TKeyType, TNodeType>
    {
        protected ApplicationNodeCompilation()
        { }
    }
}
