/*
 * Describes a document within an integration. It holds identity through IDocumentId, existence and
 * state flags, plain, updated and unsaved file names, and library and naming data. It also carries
 * application and file versions, server identity, current and updated properties, a preview image,
 * session data, template role and the retain choice.
 */
using System;
using System.Drawing;

using Norlarel.Integrations.Common;
using Norlarel.Client;

namespace Norlarel.Integrations
{
    /// <summary>
    /// Because it inherits IEquatable, implementations define when two documents count as equal,
    /// and equality-based lookups depend on that.
    /// </summary>
    public interface IDocumentInformation : IDocumentId, IEquatable<IDocumentInformation>
    {
        //General identification attributes
        bool Exists { get; }
        bool IsReadOnly { get; }
        bool IsTopLevelDocument { get; }
        bool IsNew { get; }
        bool IsDirty { get; }
        bool IsRebuildable { get; }
        bool IsRetainable { get; }
        string UpdatedFileName { get; set; }
        string UnsavedFileName { get; set; }
        string FileNameOrUpdatedFileName { get;}
        string DisplayNameFromServer { get; }

        string LibraryName { get; set; }
        string DesignLibraryUniqueName { get; }
        string UniqueName { get; set; }
        bool OverrideAutonaming { get; set; }
        bool IsLibraryComponent { get; }
        bool ReMapComponent { get; set; }

        string FriendlyName { get; }

        string ApplicationVersion { get; set; }

        string FileVersion{ get; set; }

        string ServerIdentifier { get; set; }

        /// <summary>
        /// The version id comes back as an int from a method, while FileVersion is a separate
        /// settable string.
        /// </summary>
        int GetVersionId();
       
        //Info about file
        int Size { get; }

        //Document documentProperties
        IDocumentProperties Properties { get; set; }
        IDocumentProperties UpdatedProperties { get; set; }
        
        //Preview attributes
        Image PreviewImage { get; set; }

        DocumentSessionData SessionData { get; }
        TemplateDocumentType DocumentType { get; set; }

        Func<int, Image> CustomIconDelegate { get; set; }

        bool Retain { get; set; }

        bool LogStructureIsInconsistent { get; set; }
    }
}
