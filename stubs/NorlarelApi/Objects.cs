// Stand-in for the vault server's API (not the real product): vault objects, their versions and
// files, relations, and the configuration (object types, links, relation types, statuses, texts).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace norlarelAPI
{
    /// <summary>
    /// Wraps an in-memory vault model, reached through advSystem's Vault, Store, User and
    /// ActiveConfiguration, in wrapper objects that keep only an id and look up their record on
    /// every access, so an advCollection re-runs its query each time Count, the indexer or FindBy
    /// is read. advData finds versions and objects by id or unique name, and can register a local
    /// file as a new object related to an owner version. advObject copies a version and its
    /// referenced children into a folder, either read-only or writable and checked out, and buffers
    /// field edits until Commit writes them. advFile.Commit stages a path and name that the next
    /// advObject.CheckIn uses, falling back to the local checkout, to store the next version.
    /// Methods that change vault records end with Store.Save. advConfiguration caches object types,
    /// relation types and statuses per id, so each object type fetched through it keeps a single
    /// advFileType.
    /// </summary>
    [Flags] public enum advLinkDirection_Enum { advLinkDirectionFromFile = 1, advLinkDirectionToFile = 2 }
    public enum advProperty_Enum { advPropertyField = 1 }
    public enum advSource_Enum { advSourceField = 1 }
    public enum advOrigin_Enum { advOriginThis = 1 }
    public enum advIconFormat_Enum { advIconFormatPng = 1 }
    public enum advEvent_Enum { advEventBeforeImportNewVersion = 1, advEventAfterImportNewVersion = 2 }
    public enum advHistory_Enum { advHistoryInconsistentCheckIn = 1 }

    /// <summary>A 0-based list; FindBy compares the named property's text, ignoring case and a leading dot.</summary>
    public class advCollection<T>
    {
        private readonly Func<IEnumerable<T>> _items;

        internal advCollection(Func<IEnumerable<T>> items)
        {
            _items = items;
        }

        public int Count { get { return _items().Count(); } }
        public T this[int index] { get { return _items().ElementAt(index); } }

        public T FindBy(string property, object value)
        {
            string wanted = Convert.ToString(value, CultureInfo.InvariantCulture).TrimStart('.');
            return _items().FirstOrDefault(item => string.Equals(Convert.ToString(typeof(T).GetProperty(property).GetValue(item, null), CultureInfo.InvariantCulture).TrimStart('.'), wanted, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class advObjectReadOnlyRefs : advCollection<advObject>
    {
        internal advObjectReadOnlyRefs(Func<IEnumerable<advObject>> items) : base(items) { }
    }

    public class advData
    {
        private readonly advSystem _system;

        internal advData(advSystem system)
        {
            _system = system;
        }

        public advObject FindVersion(int versionId)
        {
            return _system.Version(versionId);
        }

        /// <summary>The latest version of the object with this object id or version id.</summary>
        public advObject FindObject(int id)
        {
            VaultObject found = _system.Vault.Objects.FirstOrDefault(o => o.ObjectId == id) ?? _system.Vault.ObjectOfVersion(id);
            return found == null ? null : _system.Version(found.Versions.Last().Id);
        }

        public advObjectReadOnlyRefs ObjectsByUniqueName(string uniqueName)
        {
            return new advObjectReadOnlyRefs(() => _system.Vault.Objects
                .Where(o => !string.IsNullOrEmpty(uniqueName) && string.Equals(o.UniqueName, uniqueName, StringComparison.OrdinalIgnoreCase))
                .Select(o => _system.Version(o.Versions.Last().Id)));
        }

        /// <summary>
        /// Stores a local file as version 1 of a new object, related to the owner version, and records
        /// the file as a read-only copy. Returns the new version id.
        /// </summary>
        public int MarkFileAsCopiedOut(string fileName, int ownerVersionId)
        {
            VaultData vault = _system.Vault;
            VaultObject owner = vault.ObjectOfVersion(ownerVersionId);
            VaultObjectType type = _system.ActiveConfiguration.TypeForFile(fileName);
            if (owner == null || type == null || !File.Exists(fileName))
            {
                return 0;
            }
            VaultVersion version = _system.Register(type, Path.GetFileNameWithoutExtension(fileName), null, fileName);
            _system.StoreFile(version, fileName);
            VaultRelationType relationType = _system.ActiveConfiguration.RelationTypeFor(owner.TypeId, type.Id);
            vault.Relations.Add(new VaultRelation { TypeId = relationType == null ? 0 : relationType.Id, ParentVersionId = ownerVersionId, ChildVersionId = version.Id });
            vault.ObjectOfVersion(version.Id).CheckedOutBy = 0;
            _system.PutLocal(version, fileName, false);
            _system.Store.Save();
            return version.Id;
        }
    }

    /// <summary>A version of a vault object, or a person (a user's vault object).</summary>
    public class advObject
    {
        private readonly advSystem _system;
        private readonly int _id;
        private readonly bool _isPerson;
        private readonly Dictionary<string, object> _editedFields = new Dictionary<string, object>();

        internal advObject(advSystem system, int id, bool isPerson)
        {
            _system = system;
            _id = id;
            _isPerson = isPerson;
            File_ = isPerson ? null : new advFile(system, this);
        }

        internal VaultVersion Record { get { return _system.Vault.Version(_id); } }
        internal VaultObject Object { get { return _system.Vault.ObjectOfVersion(_id); } }
        private VaultUser Person { get { return _system.Vault.Users.First(u => u.Id == _id); } }

        public int Id { get { return _id; } }
        public int ObjectId { get { return _isPerson ? _id : Object.ObjectId; } }
        public string Name { get { return _isPerson ? Person.Name : Object.Name; } }
        public string VersionName { get { return _isPerson ? null : Record.Number.ToString(CultureInfo.InvariantCulture); } }
        public int VersionNumber { get { return _isPerson ? 0 : Record.Number; } }
        public string UniqueName { get { return _isPerson ? null : Object.UniqueName; } }
        public string LastError { get; internal set; }
        public bool IsHighestVersion { get { return !_isPerson && Object.Versions.Last().Id == _id; } }
        public DateTime Modified { get { return _isPerson ? DateTime.MinValue : Record.Modified; } }
        public advFile File_ { get; private set; }
        public advObjectType ObjectType { get { return _isPerson ? advObjectType.PersonType : _system.ActiveConfiguration.ObjectType(Object.TypeId); } }
        public advObject CheckedOutBy { get { return _isPerson || Object.CheckedOutBy == 0 ? null : _system.Person(Object.CheckedOutBy); } }
        public advUser User_ { get { return _isPerson ? new advUser(_system, _id) : null; } }

        public advObjectReadOnlyRefs Versions
        {
            get { return new advObjectReadOnlyRefs(() => Object.Versions.Select(v => _system.Version(v.Id))); }
        }

        public advRelations RelationsWhereParent
        {
            get { return new advRelations(_system, this); }
        }

        /// <summary>Action 0 is this file in the folder; the others are the files it references.</summary>
        public advObjectActions CopyOutBegin(string folder, bool withReferences)
        {
            var actions = new List<advObjectAction> { new advObjectAction(0, Path.Combine(folder, Record.FileName)) };
            if (withReferences)
            {
                actions.AddRange(Children().Select(c => new advObjectAction(0, Path.Combine(folder, c.FileName))));
            }
            return new advObjectActions(actions);
        }

        public bool CopyOut(string folder, bool overwriteCheckedOut, out string path)
        {
            path = Fetch(folder, false, true);
            return path != null;
        }

        public bool CopyOutSingle(string folder, ref string path)
        {
            path = Fetch(folder, false, false);
            return path != null;
        }

        /// <summary>Checks out the object; the result is its latest version, fetched writable.</summary>
        public bool CheckOut(string folder, bool overwrite, ref advObject checkedOut)
        {
            checkedOut = _system.Version(Object.Versions.Last().Id);
            return checkedOut.Fetch(folder, true, true) != null;
        }

        public bool CheckOutSingle(string folder, ref advObject checkedOut)
        {
            checkedOut = _system.Version(Object.Versions.Last().Id);
            return checkedOut.Fetch(folder, true, false) != null;
        }

        /// <summary>
        /// Stores the file staged by advFile.Commit, or else the local checkout, as the next version.
        /// </summary>
        public bool CheckIn(bool keepCheckedOut)
        {
            VaultObject obj = Object;
            VaultLocalCopy local = _system.LocalCopyOfObject(obj);
            string source = obj.PendingPath ?? (local == null ? null : local.Path);
            if (obj.CheckedOutBy != _system.User.Id || source == null || !File.Exists(source))
            {
                LastError = "The object is not checked out to you with a file to check in";
                return false;
            }
            VaultVersion version = _system.NewVersion(obj, source, obj.PendingName);
            obj.PendingPath = obj.PendingName = null;
            _system.FinishCheckIn(obj, version, local, source, keepCheckedOut);
            _system.Store.Save();
            return true;
        }

        public bool Edit()
        {
            _editedFields.Clear();
            return !_isPerson && (Object.CheckedOutBy == 0 || Object.CheckedOutBy == _system.User.Id);
        }

        public bool Commit()
        {
            foreach (var field in _editedFields)
            {
                SetValue(Record.Fields, field.Key, Convert.ToString(field.Value, CultureInfo.InvariantCulture));
            }
            _editedFields.Clear();
            _system.Store.Save();
            return true;
        }

        public advObjectField FieldByName(string name)
        {
            return new advObjectField(this, name);
        }

        internal object GetField(string name)
        {
            object edited;
            if (_editedFields.TryGetValue(name, out edited))
            {
                return edited;
            }
            VaultValue stored = Record.Fields.FirstOrDefault(f => f.Name == name);
            return stored == null ? null : stored.Value;
        }

        internal void SetField(string name, object value)
        {
            _editedFields[name] = value;
        }

        /// <summary>The file properties as rows: sheet, context, property, value, new value, direction, result.</summary>
        public object GetProperties(object fileType)
        {
            return MatrixCommands.PropertyMatrix(Record.FileProperties);
        }

        public advReturnValues GetValue(advSource_Enum source, advOrigin_Enum origin, object reserved1, bool reserved2, object reserved3, advField field)
        {
            object value = GetField(field.Name);
            return new advReturnValues(value == null ? new object[0] : new[] { value });
        }

        /// <summary>Parents (children false) or children of this version by the relation type.</summary>
        public advObjectReadOnlyRefs RelatedObjects(advRelationType relationType, bool children, object reserved1, object reserved2)
        {
            return new advObjectReadOnlyRefs(() => _system.Vault.Relations
                .Where(r => r.TypeId == relationType.Id && (children ? r.ParentVersionId == _id : r.ChildVersionId == _id))
                .Select(r => _system.Version(children ? r.ChildVersionId : r.ParentVersionId))
                .Where(v => v != null));
        }

        public void EventCheck(advEvent_Enum vaultEvent)
        {
            WriteToHistory(vaultEvent.ToString(), null);
        }

        public void WriteToHistory(advHistory_Enum entry, string text)
        {
            WriteToHistory(entry.ToString(), text);
        }

        private void WriteToHistory(string entry, string text)
        {
            Record.History.Add(string.Format(CultureInfo.InvariantCulture, "{0:s} {1}: {2} {3}", DateTime.Now, _system.User.LoginName, entry, text).TrimEnd());
            _system.Store.Save();
        }

        internal IEnumerable<VaultVersion> Children()
        {
            return _system.Vault.Relations.Where(r => r.ParentVersionId == _id).Select(r => _system.Vault.Version(r.ChildVersionId)).Where(v => v != null);
        }

        /// <summary>
        /// Copies this version (and the versions it references) into the folder: read-only, or
        /// writable and checked out. Returns the local path, or null with LastError set.
        /// </summary>
        internal string Fetch(string folder, bool checkOut, bool withReferences)
        {
            VaultObject obj = Object;
            int user = _system.User.Id;
            if (checkOut && obj.CheckedOutBy != 0 && obj.CheckedOutBy != user)
            {
                LastError = "Checked out by " + CheckedOutBy.Name;
                return null;
            }
            string path = Path.Combine(folder, Record.FileName);
            VaultLocalCopy existing = _system.LocalCopy(path);
            if (!checkOut && existing != null && existing.CheckedOut)
            {
                LastError = "A checked-out file is in the way: " + path;
                return null;
            }
            if (checkOut)
            {
                obj.CheckedOutBy = user;
            }
            _system.PutLocal(Record, path, checkOut);
            if (withReferences)
            {
                foreach (VaultVersion child in Children())
                {
                    string childPath = Path.Combine(folder, child.FileName);
                    VaultLocalCopy local = _system.LocalCopy(childPath);
                    if (local == null || !local.CheckedOut)
                    {
                        _system.PutLocal(child, childPath, false);
                    }
                }
            }
            _system.Store.Save();
            return path;
        }

        internal static void SetValue(List<VaultValue> values, string name, string value)
        {
            values.RemoveAll(v => v.Name == name);
            values.Add(new VaultValue { Name = name, Value = value });
        }
    }

    public class advObjectField
    {
        private readonly advObject _owner;
        private readonly string _name;

        internal advObjectField(advObject owner, string name)
        {
            _owner = owner;
            _name = name;
        }

        public object Value_
        {
            get { return _owner.GetField(_name); }
            set { _owner.SetField(_name, value); }
        }
    }

    public class advReturnValue
    {
        public object Value { get; internal set; }
    }

    public class advReturnValues : advCollection<advReturnValue>
    {
        internal advReturnValues(object[] values) : base(() => values.Select(v => new advReturnValue { Value = v })) { }
    }

    public class advFile
    {
        private readonly advSystem _system;
        private readonly advObject _owner;
        private string _name;
        private string _checkedOutPath;

        internal advFile(advSystem system, advObject owner)
        {
            _system = system;
            _owner = owner;
        }

        public string Name
        {
            get { return _name ?? _owner.Record.FileName; }
            set { _name = value; }
        }

        /// <summary>Where the current user has this version locally (checked out first).</summary>
        public string Path
        {
            get
            {
                VaultLocalCopy local = _system.Vault.LocalCopies.Where(l => l.VersionId == _owner.Id && l.UserId == _system.User.Id).OrderByDescending(l => l.CheckedOut).FirstOrDefault();
                return local == null ? null : local.Path;
            }
        }

        public object FileType { get { return _owner.ObjectType.FileType; } }
        public long Size { get { return _owner.Record.Size; } }
        public string CheckedOutPath { set { _checkedOutPath = value; } }
        public string OriginalPath { set { } }

        public void Edit()
        {
            _name = null;
            _checkedOutPath = null;
        }

        /// <summary>Stages the new file and name for the next check-in.</summary>
        public bool Commit()
        {
            VaultObject obj = _owner.Object;
            if (obj.CheckedOutBy != _system.User.Id || (_checkedOutPath != null && !File.Exists(_checkedOutPath)))
            {
                return false;
            }
            obj.PendingPath = _checkedOutPath;
            obj.PendingName = _name;
            _system.Store.Save();
            return true;
        }
    }

    public class advObjectAction
    {
        internal advObjectAction(int action, string referenceFile)
        {
            Action = action;
            ReferenceFile = referenceFile;
        }

        public int Action { get; private set; }
        public string ReferenceFile { get; private set; }
    }

    public class advObjectActions
    {
        private readonly List<advObjectAction> _actions;

        internal advObjectActions(List<advObjectAction> actions)
        {
            _actions = actions;
        }

        public int Count { get { return _actions.Count; } }

        public advObjectAction get_Actions(int index)
        {
            return _actions[index];
        }
    }

    public class advRelations : advCollection<advRelation>
    {
        private readonly advSystem _system;
        private readonly advObject _parent;

        internal advRelations(advSystem system, advObject parent)
            : base(() => system.Vault.Relations.Where(r => r.ParentVersionId == parent.Id).Select(r => new advRelation(system) { Parent = parent, Child = system.Version(r.ChildVersionId) }))
        {
            _system = system;
            _parent = parent;
        }

        public advRelation New()
        {
            return new advRelation(_system) { Parent = _parent };
        }
    }

    /// <summary>A relation; a new one is kept only when Commit finds its type allows the two objects.</summary>
    public class advRelation
    {
        private readonly advSystem _system;

        internal advRelation(advSystem system)
        {
            _system = system;
        }

        public advObject Parent { get; set; }
        public advObject Child { get; set; }
        public advRelationType RelationType { get; set; }

        public bool Commit()
        {
            VaultRelationType type = RelationType == null ? null : _system.Vault.Configuration.RelationTypes.FirstOrDefault(t => t.Id == RelationType.Id);
            if (type == null || Parent == null || Child == null || type.ParentTypeId != Parent.ObjectType.Id || !type.ChildTypes.Contains(Child.ObjectType.Id))
            {
                return false;
            }
            _system.Vault.Relations.Add(new VaultRelation { TypeId = type.Id, ParentVersionId = Parent.Id, ChildVersionId = Child.Id });
            _system.Store.Save();
            return true;
        }

        public void Cancel()
        {
            Child = null;
        }
    }

    public class advConfiguration
    {
        private readonly advSystem _system;
        private readonly Dictionary<int, advObjectType> _types = new Dictionary<int, advObjectType>();
        private readonly Dictionary<int, advRelationType> _relationTypes = new Dictionary<int, advRelationType>();
        private readonly Dictionary<int, advStatus> _statuses = new Dictionary<int, advStatus>();

        internal advConfiguration(advSystem system)
        {
            _system = system;
            Texts = new advTexts(system);
        }

        private VaultConfiguration Record { get { return _system.Vault.Configuration; } }

        public string Name { get { return Record.Name; } }
        public advTexts Texts { get; private set; }

        public advCollection<advFileExtension> FileExtensions
        {
            get
            {
                return new advCollection<advFileExtension>(() => Record.ObjectTypes
                    .SelectMany(t => (t.Extensions ?? "").Split(';').Where(e => e.Length > 0).Select(e => new advFileExtension(e.TrimStart('.'), ObjectType(t.Id).FileType))));
            }
        }

        public advCollection<advRelationType> RelationTypes
        {
            get { return new advCollection<advRelationType>(() => Record.RelationTypes.Select(r => RelationType(r.Id))); }
        }

        public advCollection<advStatus> Statuses
        {
            get { return new advCollection<advStatus>(() => Record.Statuses.Select(s => Cached(_statuses, s.Id, () => new advStatus(_system, s.Id)))); }
        }

        internal advObjectType ObjectType(int id)
        {
            return Cached(_types, id, () => new advObjectType(_system, id));
        }

        internal advRelationType RelationType(int id)
        {
            return Cached(_relationTypes, id, () => new advRelationType(_system, id));
        }

        internal VaultObjectType TypeForFile(string fileName)
        {
            string extension = Path.GetExtension(fileName).TrimStart('.');
            return Record.ObjectTypes.FirstOrDefault(t => (t.Extensions ?? "").Split(';').Any(e => string.Equals(e.TrimStart('.'), extension, StringComparison.OrdinalIgnoreCase)));
        }

        internal VaultRelationType RelationTypeFor(int parentTypeId, int childTypeId)
        {
            return Record.RelationTypes.FirstOrDefault(r => r.ParentTypeId == parentTypeId && r.ChildTypes.Contains(childTypeId));
        }

        internal static T Cached<TKey, T>(Dictionary<TKey, T> cache, TKey id, Func<T> create)
        {
            if (!cache.ContainsKey(id))
            {
                cache[id] = create();
            }
            return cache[id];
        }
    }

    public class advTexts
    {
        private readonly advSystem _system;

        internal advTexts(advSystem system)
        {
            _system = system;
        }

        public string Get(string key)
        {
            VaultValue text = _system.Vault.Configuration.Texts.FirstOrDefault(t => t.Name == key);
            return text == null ? null : text.Value;
        }
    }

    public class advFileExtension
    {
        internal advFileExtension(string name, advFileType fileType)
        {
            Name = name;
            FileTypes = new advCollection<advFileType>(() => new[] { fileType });
        }

        public string Name { get; private set; }
        public advCollection<advFileType> FileTypes { get; private set; }
    }

    /// <summary>The file type of one object type; one instance per type, compared by reference.</summary>
    public class advFileType
    {
        internal advFileType(advObjectType objectType)
        {
            ObjectTypes = new advCollection<advObjectType>(() => new[] { objectType });
        }

        public advCollection<advObjectType> ObjectTypes { get; private set; }
    }

    public class advObjectType
    {
        internal static readonly advObjectType PersonType = new advObjectType(null, 0) { IsPerson = true };
        private readonly advSystem _system;
        private readonly int _id;

        internal advObjectType(advSystem system, int id)
        {
            _system = system;
            _id = id;
            FileType = new advFileType(this);
        }

        private VaultObjectType Record { get { return _system.Vault.Configuration.ObjectTypes.First(t => t.Id == _id); } }

        public int Id { get { return _id; } }
        public string Name { get { return IsPerson ? "Person" : Record.Name; } }
        public bool IsPerson { get; private set; }
        internal advFileType FileType { get; private set; }

        public advCollection<advRelationType> RelationTypesWhereParent
        {
            get { return new advCollection<advRelationType>(() => _system.Vault.Configuration.RelationTypes.Where(r => r.ParentTypeId == _id).Select(r => _system.ActiveConfiguration.RelationType(r.Id))); }
        }

        public advCollection<advObjectTypeLink> Links
        {
            get { return new advCollection<advObjectTypeLink>(() => IsPerson ? new advObjectTypeLink[0] : Record.Links.Select(l => new advObjectTypeLink(this, l))); }
        }

        public advCollection<advObjectTypeField> Fields
        {
            get { return new advCollection<advObjectTypeField>(() => IsPerson ? new advObjectTypeField[0] : Record.Fields.Select(f => new advObjectTypeField { Field = new advField(f.Name, f.IsFriendlyName) })); }
        }
    }

    /// <summary>A link between a field of the object and a property of its file.</summary>
    public class advObjectTypeLink
    {
        internal advObjectTypeLink(advObjectType type, VaultLink link)
        {
            Direction = (advLinkDirection_Enum)link.Direction;
            Type_ = advProperty_Enum.advPropertyField;
            Field = new advField(link.Field, false);
            Link = new advLink(new advLinkItem { FileType = type.FileType, Context = link.Context, Property_ = link.Property });
        }

        public advLinkDirection_Enum Direction { get; private set; }
        public advProperty_Enum Type_ { get; private set; }
        public advField Field { get; private set; }
        public advLink Link { get; private set; }
    }

    public class advLink
    {
        internal advLink(advLinkItem item)
        {
            LinkItems = new advCollection<advLinkItem>(() => new[] { item });
        }

        public advCollection<advLinkItem> LinkItems { get; private set; }
    }

    public class advLinkItem
    {
        public object FileType { get; internal set; }
        public string Context { get; internal set; }
        public string Property_ { get; internal set; }
    }

    public class advObjectTypeField
    {
        public advField Field { get; internal set; }
    }

    public class advField
    {
        internal advField(string name, bool isFriendlyNameField)
        {
            Name = name;
            IsFriendlyNameField = isFriendlyNameField;
        }

        public string Name { get; private set; }
        public bool IsFriendlyNameField { get; private set; }
    }

    public class advRelationType
    {
        private readonly advSystem _system;

        internal advRelationType(advSystem system, int id)
        {
            _system = system;
            Id = id;
        }

        private VaultRelationType Record { get { return _system.Vault.Configuration.RelationTypes.First(r => r.Id == Id); } }

        public int Id { get; private set; }
        public string Name { get { return Record.Name; } }

        public advCollection<advRelationTypeChild> Children
        {
            get { return new advCollection<advRelationTypeChild>(() => Record.ChildTypes.Select(t => new advRelationTypeChild { ObjectType = _system.ActiveConfiguration.ObjectType(t) })); }
        }
    }

    public class advRelationTypeChild
    {
        public advObjectType ObjectType { get; internal set; }
    }

    public class advStatus
    {
        private readonly advSystem _system;

        internal advStatus(advSystem system, int id)
        {
            _system = system;
            Id = id;
        }

        private VaultStatus Record { get { return _system.Vault.Configuration.Statuses.First(s => s.Id == Id); } }

        public int Id { get; private set; }
        public string Name { get { return Record.Name; } }

        public advIcon Icon
        {
            get { return string.IsNullOrEmpty(Record.Icon) ? null : new advIcon(Path.Combine(_system.Store.Folder, "icons", Record.Icon)); }
        }
    }

    public class advIcon
    {
        private readonly string _file;

        internal advIcon(string file)
        {
            _file = file;
        }

        public void SaveToFile(string path, advIconFormat_Enum format)
        {
            File.Copy(_file, path, true);
        }
    }
}
