namespace Norlarel.Client
{
    /// <summary>
    /// The define bits the vault system is configured with.
    /// </summary>
    public class NorlarelDefines
    {
        public NorlarelDefines(int defines)
        {
            Defines = defines;
        }

        public int Defines { get; private set; }
    }
}
