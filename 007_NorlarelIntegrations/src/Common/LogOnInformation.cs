using System.Net;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Contains information used when logging on.
    /// </summary>
    public class LogOnInformation
    {
        /// <summary>
        /// Creates a new instance of LogOnInformation.
        /// </summary>
        /// <param name="systemName">
        /// The name of the System to log on to.
        /// </param>
        /// <param name="networkCredential">
        /// The current Network Credentials, including username and password.
        /// </param>
        public LogOnInformation(string systemName, NetworkCredential networkCredential)
        {
            // Both values are stored as given, with no null check; the properties stay settable
            // afterwards.
            SystemName = systemName;
            NetworkCredential = networkCredential;
        }

        /// <summary>
        /// Gets or sets the name of the System to log on to.
        /// </summary>
        public string SystemName { get; set; }

        /// <summary>
        /// Gets or sets the Network Credentials, including username and password.
        /// </summary>
        public NetworkCredential NetworkCredential { get; set; }
    }
}
