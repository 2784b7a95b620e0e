/*
 * Supplies the owner window to a client through INorlarelClient.Initialize.
 */
using System.Windows.Forms;

namespace Norlarel.Client
{
    public interface INorlarelClientHost
    {
        IWin32Window OwnerWindow { get; }
    }
}
