namespace Norlarel.Client
{
    /// <summary>
    /// Creates the vault client; the client class itself is internal.
    /// </summary>
    public static class NorlarelClientFactory
    {
        public static INorlarelClient CreateInstance(int flags, bool tryAutoLoginOnInitialize, bool forceNorlarelApiOutOfProcess, bool tryAutoLoginOnRecreateApi)
        {
            return new NorlarelClient(flags, tryAutoLoginOnInitialize, forceNorlarelApiOutOfProcess, tryAutoLoginOnRecreateApi);
        }
    }
}
