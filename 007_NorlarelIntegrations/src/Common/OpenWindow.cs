namespace Norlarel.Integrations.Common
{
    /// <summary>
    /// A class that encapsulates information about the window.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{FileName}")]
    public class OpenWindow
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="OpenWindow"/> class.
        /// </summary>
        public OpenWindow()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenWindow"/> class given the file name.
        /// </summary>
        /// <param name="fileName">The file name that identifies the window.</param>
        public OpenWindow(string fileName)
            : this(fileName, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenWindow"/> class given the file name and custom object.
        /// </summary>
        /// <param name="fileName">The file name that identifies the window.</param>
        /// <param name="custom">The custom object that should be associated with this window.</param>
        public OpenWindow(string fileName, object custom)
            : this(fileName, custom, string.Empty, false)
        {

        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="OpenWindow"/> class given the file name, custom object, display name and dirty state.
        /// </summary>
        /// <param name="fileName">The file name that identifies the window.</param>
        /// <param name="custom">The custom object that should be associated with this window.</param>
        /// <param name="displayName">The display name to associated with this window.</param>
        /// <param name="isDirty">If <c>true</c>, the window holds dirty data.</param>
        public OpenWindow(string fileName, object custom, string displayName, bool isDirty)
        {
            // No value is validated; FileName may be null even though its remarks require a value
            // for documents.
            FileName = fileName;
            Custom = custom;
            IsDirty = isDirty;
            // This overload stores an empty display name rather than null; the parameterless
            // constructor leaves it null.
            DisplayName = displayName;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the fileName of the document pathname that identifies this window.
        /// </summary>
        /// <remarks>This is the only value that must be a valid, if it is an Norlarel document,
        /// it cannot be null should be the the provided document file name.</remarks>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the flag to determine if there is dirty data currently in the window
        /// </summary>
        /// <remarks>This is not a required value, as it is generally assumed that those instances
        /// that do not set it, do not support it, or know.  But if they know, set it to true if dirty.</remarks>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Gets or sets the display name of this window.
        /// The display name is a custom value the represents
        /// the windows display name, used in dialogs that provide information or location.
        /// If no value is provided, it is assumed that the name of the 
        /// window is the name of the file.
        /// </summary>
        /// <remarks>If no value is provided it is either assumed the FileName or the Instance.ToString() value.</remarks>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the custom object associated with this window instance.
        /// </summary>
        /// <remarks>These values are typicaly dependent upon the host application in some way or necessary
        /// or known by dependent processes.</remarks>
        public object Custom { get; set; }

        /// <summary>
        /// Gets or sets the active representation view for this OpenWindow.
        /// </summary>
        /// <remarks>This value only matters when there is a map, and multiple representations
        /// within the map.</remarks>
        public string ActiveRepresentationView { get; set; }

        /// <summary>
        /// Gets or sets the flag that if <c>true</c> leave an open window open
        /// or if <c>false</c> to close the open window.
        /// </summary>
        /// <remarks>This value is set and honored be tmanager importer/exporter controller
        /// and must be set by Attach, CreateWindow, and OpenWindow operations,
        /// when you intend to honor such activities.</remarks>
        public bool LeaveOpen { get; set; }
        #endregion
    }
}
