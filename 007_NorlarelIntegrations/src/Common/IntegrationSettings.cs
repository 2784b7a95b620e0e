using System;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Defines informative settings for use with integration.
    /// </summary>
    public static class IntegrationSettings
    {
        /// <summary>
        /// The environment is read once, when the type is first used; changing the variable
        /// afterwards has no effect in this process.
        /// </summary>
        static IntegrationSettings()
        {
            // Standard is set first so that it stays the mode when the variable is missing, empty
            // or has any other value.
            Mode = OperationMode.Standard;

            var operationMode = Environment.GetEnvironmentVariable("NorlarelIntegrationOperationMode");
            if (string.IsNullOrEmpty(operationMode))
                return;

            // The match ignores case, so "development" or "DEVELOPMENT" also turns on Development
            // mode.
            if (operationMode.Equals("Development", StringComparison.OrdinalIgnoreCase))
                Mode = OperationMode.Development;
        }

        /// <summary>
        /// Gets the mode of operation for the integration.
        /// </summary>
        /// <remarks>This value indicates that the application should realize this status
        /// and employ information dialogs that can indicate that the service is operating
        /// in a development mode state.</remarks>
        public static OperationMode Mode { get; private set; }
    }
}
