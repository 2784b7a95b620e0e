/*
 * Exchanges a matrix with the server, reached through INorlarelClient.NorlarelMatrixClient.
 */
namespace Norlarel.Client
{
    public interface INorlarelMatrixClient
    {
        int SendMatrixToServerAndGetResultBack(ref object matrixAsObject, out string failureMessage);
    }
}
