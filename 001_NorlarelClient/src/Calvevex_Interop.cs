// INorlarelClient.cs imports this namespace; no server-API type lives in it.
namespace Norlarel.Client.Calvevex_Interop
{
}
