// Stand-in for the vault server (not the real product): the data it keeps. The vault lives in the
// folder named by the environment variable NORLAREL_VAULT: vault.xml (this model, XmlSerializer),
// the stored files under files/<versionId>/<file name> and status icons under icons/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace norlarelAPI
{
    [XmlRoot("Vault")]
    public class VaultData
    {
        public const string FolderVariable = "NORLAREL_VAULT";

        /// <summary>One counter for objects, versions and persons.</summary>
        [XmlAttribute] public int NextId { get; set; } = 1;
        [XmlElement("System")] public List<VaultSystem> Systems { get; set; } = new List<VaultSystem>();
        [XmlElement("User")] public List<VaultUser> Users { get; set; } = new List<VaultUser>();
        public VaultConfiguration Configuration { get; set; } = new VaultConfiguration();
        [XmlElement("Object")] public List<VaultObject> Objects { get; set; } = new List<VaultObject>();
        [XmlElement("Relation")] public List<VaultRelation> Relations { get; set; } = new List<VaultRelation>();
        [XmlElement("LocalCopy")] public List<VaultLocalCopy> LocalCopies { get; set; } = new List<VaultLocalCopy>();

        public static VaultData Load(string folder)
        {
            string file = Path.Combine(folder, "vault.xml");
            if (!File.Exists(file))
            {
                return new VaultData();
            }
            using (var stream = File.OpenRead(file))
            {
                return (VaultData)new XmlSerializer(typeof(VaultData)).Deserialize(stream);
            }
        }

        public void Save(string folder)
        {
            Directory.CreateDirectory(folder);
            using (var stream = File.Create(Path.Combine(folder, "vault.xml")))
            {
                new XmlSerializer(typeof(VaultData)).Serialize(stream, this);
            }
        }

        public int NewId()
        {
            return NextId++;
        }

        internal VaultObject ObjectOfVersion(int versionId)
        {
            return Objects.FirstOrDefault(o => o.Versions.Any(v => v.Id == versionId));
        }

        internal VaultVersion Version(int versionId)
        {
            return Objects.SelectMany(o => o.Versions).FirstOrDefault(v => v.Id == versionId);
        }
    }

    public class VaultSystem
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int Defines { get; set; }
        [XmlAttribute] public string SpecificVersionMenuName { get; set; }
        /// <summary>The user remembered at the last log-on, 0 for none.</summary>
        [XmlAttribute] public int AutoLoginUserId { get; set; }
    }

    public class VaultUser
    {
        /// <summary>Also the person id.</summary>
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string LoginName { get; set; }
        [XmlAttribute] public string Password { get; set; }
        [XmlAttribute] public string CheckOutFolder { get; set; }
        [XmlAttribute] public bool LockedOut { get; set; }
        [XmlElement("Setting")] public List<VaultValue> Settings { get; set; } = new List<VaultValue>();
    }

    public class VaultValue
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Value { get; set; }
    }

    public class VaultConfiguration
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlElement("Status")] public List<VaultStatus> Statuses { get; set; } = new List<VaultStatus>();
        [XmlElement("ObjectType")] public List<VaultObjectType> ObjectTypes { get; set; } = new List<VaultObjectType>();
        [XmlElement("RelationType")] public List<VaultRelationType> RelationTypes { get; set; } = new List<VaultRelationType>();
        [XmlElement("Text")] public List<VaultValue> Texts { get; set; } = new List<VaultValue>();
    }

    public class VaultStatus
    {
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public string Name { get; set; }
        /// <summary>PNG file in the vault's icons folder; empty for none.</summary>
        [XmlAttribute] public string Icon { get; set; }
        /// <summary>Versions in this status are the specific versions that GetSpecificVersion fetches; with no status marked, every version is.</summary>
        [XmlAttribute] public bool Specific { get; set; }
    }

    public class VaultObjectType
    {
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public string Name { get; set; }
        /// <summary>File extensions without dot, separated by ';'.</summary>
        [XmlAttribute] public string Extensions { get; set; }
        /// <summary>Name format of the type's new objects, {0} their number within the type (e.g. P-{0:0000}); empty: the file's name.</summary>
        [XmlAttribute] public string AutoName { get; set; }
        [XmlElement("Field")] public List<VaultField> Fields { get; set; } = new List<VaultField>();
        [XmlElement("Link")] public List<VaultLink> Links { get; set; } = new List<VaultLink>();
    }

    public class VaultField
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public bool IsFriendlyName { get; set; }
    }

    /// <summary>Links a field to a file property; Direction 1 = from the file, 2 = to it, 3 = both.</summary>
    public class VaultLink
    {
        [XmlAttribute] public string Field { get; set; }
        [XmlAttribute] public string Context { get; set; }
        [XmlAttribute] public string Property { get; set; }
        [XmlAttribute] public int Direction { get; set; }
    }

    public class VaultRelationType
    {
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int ParentTypeId { get; set; }
        /// <summary>Object type ids separated by spaces.</summary>
        [XmlAttribute] public string ChildTypeIds { get; set; }

        internal int[] ChildTypes
        {
            get { return (ChildTypeIds ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray(); }
        }
    }

    public class VaultObject
    {
        [XmlAttribute] public int ObjectId { get; set; }
        [XmlAttribute] public int TypeId { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string UniqueName { get; set; }
        /// <summary>Person id of the user who has it checked out, 0 for none.</summary>
        [XmlAttribute] public int CheckedOutBy { get; set; }
        /// <summary>File staged by advFile.Commit for the next check-in.</summary>
        [XmlAttribute] public string PendingPath { get; set; }
        [XmlAttribute] public string PendingName { get; set; }
        [XmlElement("Version")] public List<VaultVersion> Versions { get; set; } = new List<VaultVersion>();
    }

    public class VaultVersion
    {
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public int Number { get; set; }
        [XmlAttribute] public string FileName { get; set; }
        [XmlAttribute] public DateTime Modified { get; set; }
        [XmlAttribute] public long Size { get; set; }
        [XmlAttribute] public int StatusId { get; set; }
        [XmlElement("Field")] public List<VaultValue> Fields { get; set; } = new List<VaultValue>();
        [XmlElement("FileProperty")] public List<VaultFileProperty> FileProperties { get; set; } = new List<VaultFileProperty>();
        [XmlElement("History")] public List<string> History { get; set; } = new List<string>();
    }

    public class VaultFileProperty
    {
        [XmlAttribute] public string Context { get; set; }
        [XmlAttribute] public string Property { get; set; }
        [XmlAttribute] public string Value { get; set; }
    }

    public class VaultRelation
    {
        [XmlAttribute] public int TypeId { get; set; }
        [XmlAttribute] public int ParentVersionId { get; set; }
        [XmlAttribute] public int ChildVersionId { get; set; }
    }

    /// <summary>A file of a version on a user's machine: a read-only copy or a writable checkout.</summary>
    public class VaultLocalCopy
    {
        [XmlAttribute] public string Path { get; set; }
        [XmlAttribute] public int VersionId { get; set; }
        [XmlAttribute] public int UserId { get; set; }
        [XmlAttribute] public bool CheckedOut { get; set; }
    }
}
