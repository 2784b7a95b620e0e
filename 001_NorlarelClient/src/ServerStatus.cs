namespace Norlarel.Client
{
    /// <summary>
    /// State of a local file in relation to the vault, for use by the client.
    /// </summary>
    public enum ServerStatus
    {
        /// <summary>
        /// Default value, meaning the state has not been worked out yet.
        /// </summary>
        NotDetermined,
        Unregistered,
        CheckedOut,
        CopiedOut,
        NoLocalCopy,
        /// <summary>
        /// The file has been removed from the vault.
        /// </summary>
        Deleted
    }
}
