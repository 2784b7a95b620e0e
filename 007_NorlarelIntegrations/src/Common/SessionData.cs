using Norlarel.Integrations.Compilations;

namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Defines class that encapsulates the information to provide for
    /// an application session.
    /// </summary>
    public class SessionData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SessionData"/> class given.
        /// </summary>
        /// <param name="documents">The document collection.</param>
        public SessionData(ApplicationIntegrationDocumentCompilation documents)
        {
            // Documents is stored as given and may be null; it is fixed once constructed, but
            // Custom stays mutable.
            Documents = documents;
        }

        /// <summary>
        /// Gets the document collection.
        /// </summary>
        public ApplicationIntegrationDocumentCompilation Documents { get; private set; }

        /// <summary>
        /// Gets or sets the free-hand custom object for the this session instance.
        /// </summary>
        /// <remarks>Editing sessions must set this value for their own instance management.
        /// This value can also be used to retain information available between user and 
        /// configuration sessions.</remarks>
        public object Custom { get; set; }
    }
}
