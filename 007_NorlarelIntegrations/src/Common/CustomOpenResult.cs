namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// Defines the opening mode result set of a user prompting operation.
    /// </summary>
    public class CustomOpenResult
    {
        /// <summary>
        /// Gets the open mode.
        /// </summary>
        public CustomOpenMode OpenMode { get; private set; }
        /// <summary>
        /// Gets the custom open operation
        /// </summary>
        public CustomOpenOperation CustomOpenOperation { get; private set; }
        /// <summary>
        /// Gets the recent file identifier.
        /// </summary>
        public int RecentFileId { get; private set; }
        /// <summary>
        /// Gets the name associated with the recent file.
        /// </summary>
        public string RecentFileName { get; private set; }

        /// <summary>Initializes a new instance of this class given the parameters.</summary>
        /// <param name="openMode">The indicated open mode.</param>
        public CustomOpenResult(CustomOpenMode openMode)
        {
            // Through this constructor, RecentFileId stays 0, RecentFileName stays null and
            // CustomOpenOperation keeps its default value.
            OpenMode = openMode;
        }
        /// <summary>Initializes a new instance of this class given the parameters.</summary>
        /// <param name="openMode">The indicated open mode.</param>
        /// <param name="recentFileId">The indicated recent file identifier.</param>
        /// <param name="operation">The custom open operation.</param>
        /// <param name="recentFileName">A decorative name associated with the recent file id.</param>
        public CustomOpenResult(CustomOpenMode openMode, int recentFileId, CustomOpenOperation operation, string recentFileName)
            : this(openMode)
        {
            // The id is stored as given; UserInteraction only uses this constructor for ids
            // greater than zero.
            RecentFileId = recentFileId;
            CustomOpenOperation = operation;
            RecentFileName = recentFileName;
        }
    }
}
