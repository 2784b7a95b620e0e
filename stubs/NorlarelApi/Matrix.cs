// Stand-in for the vault server's API (not the real product): the row matrix that the integration
// sends through advSystem.ExecuteCommand, and the file handling behind it. Column numbers and bit
// values are a private copy of the integration's layout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace norlarelAPI
{
    public partial class advSystem
    {
        internal bool SamePath(string a, string b)
        {
            return string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        internal VaultLocalCopy LocalCopy(string path)
        {
            return Vault.LocalCopies.FirstOrDefault(l => SamePath(l.Path, path));
        }

        internal VaultLocalCopy LocalCopyOfObject(VaultObject obj)
        {
            return Vault.LocalCopies.FirstOrDefault(l => l.UserId == User.Id && l.CheckedOut && obj.Versions.Any(v => v.Id == l.VersionId));
        }

        /// <summary>A new object with version 1 (no file stored yet), checked out by the user.</summary>
        internal VaultVersion Register(VaultObjectType type, string name, string uniqueName, string path)
        {
            var obj = new VaultObject { ObjectId = Vault.NewId(), TypeId = type.Id, Name = name, UniqueName = uniqueName, CheckedOutBy = User.Id };
            var version = new VaultVersion { Id = Vault.NewId(), Number = 1, FileName = Path.GetFileName(path), Modified = DateTime.Now, StatusId = Vault.Configuration.Statuses.Select(s => s.Id).FirstOrDefault() };
            obj.Versions.Add(version);
            Vault.Objects.Add(obj);
            return version;
        }

        /// <summary>The next version of the object, with the file stored and fields and properties carried over.</summary>
        internal VaultVersion NewVersion(VaultObject obj, string source, string name)
        {
            VaultVersion last = obj.Versions.Last();
            var version = new VaultVersion
            {
                Id = Vault.NewId(),
                Number = last.Number + 1,
                FileName = name ?? Path.GetFileName(source),
                StatusId = last.StatusId,
                Fields = last.Fields.Select(f => new VaultValue { Name = f.Name, Value = f.Value }).ToList(),
                FileProperties = last.FileProperties.Select(p => new VaultFileProperty { Context = p.Context, Property = p.Property, Value = p.Value }).ToList()
            };
            obj.Versions.Add(version);
            StoreFile(version, source);
            return version;
        }

        internal void StoreFile(VaultVersion version, string source)
        {
            string stored = Store.StoredFile(version);
            CopyOver(source, stored);
            File.SetAttributes(stored, FileAttributes.Normal);
            version.Size = new FileInfo(stored).Length;
            version.Modified = DateTime.Now;
        }

        /// <summary>
        /// Puts the version's stored file at path (when copy is set) and records the local copy:
        /// writable when checked out, read-only otherwise.
        /// </summary>
        internal VaultLocalCopy PutLocal(VaultVersion version, string path, bool checkedOut, bool copy = true)
        {
            string stored = Store.StoredFile(version);
            if (copy && File.Exists(stored) && !SamePath(stored, path))
            {
                CopyOver(stored, path);
            }
            if (File.Exists(path))
            {
                File.SetAttributes(path, checkedOut ? FileAttributes.Normal : FileAttributes.ReadOnly);
            }
            VaultLocalCopy local = LocalCopy(path);
            if (local == null)
            {
                local = new VaultLocalCopy { Path = Path.GetFullPath(path) };
                Vault.LocalCopies.Add(local);
            }
            local.VersionId = version.Id;
            local.UserId = User.Id;
            local.CheckedOut = checkedOut;
            return local;
        }

        /// <summary>Copies source over target, a read-only one too, making target's folder when missing.</summary>
        private static void CopyOver(string source, string target)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
            if (File.Exists(target))
            {
                File.SetAttributes(target, FileAttributes.Normal);
            }
            File.Copy(source, target, true);
        }

        /// <summary>After a check-in the local file holds the new version, still checked out or read-only.</summary>
        internal void FinishCheckIn(VaultObject obj, VaultVersion version, VaultLocalCopy local, string source, bool keepCheckedOut)
        {
            obj.CheckedOutBy = keepCheckedOut ? User.Id : 0;
            string target = local == null ? source : local.Path;
            PutLocal(version, target, keepCheckedOut, !SamePath(target, source));
        }
    }

    internal class MatrixCommands
    {
        // Columns of a row.
        private const int RowNumber = 0, ParentRowNumber = 1, Name = 2, NewName = 3, PathColumn = 4, NewPath = 5, DisplayText = 6,
            VersionId = 7, FileTypeId = 8, StatusId = 9, Rights = 10, COStatus = 12, COToUser = 13, IsLatestVersion = 14,
            VersionName = 15, LatestVersionName = 16, PropertiesMatrix = 17, Command = 18, Result = 19, UniqueName = 21,
            IsLatestSpecificVersion = 22, LaterSpecificVersionExists = 23, LatestVersionId = 24, LatestVersionRights = 25;
        // Row commands.
        private const int Register = 0x4, CheckOut = 0x10, CheckIn = 0x20, CopyOut = 0x40, Properties = 0x80, UpdateOptions = 0x100, CancelCO = 0x200,
            GetLatestVersion = 0x800, GetObjectInformation = 0x4000, GetObjectProperties = 0x8000, SetProperty = 0x10000, Commit = 0x20000,
            KeepCheckedOut = 0x80000, GetSpecificVersion = 0x200000, UpdateRelations = 0x1000000, IgnoreRow = 0x2000000, OverrideAutoname = 0x40000000;
        // Row results.
        private const int OK = 0x1, FileNotFound = 0x2, Registered = 0x2000, UnknownError = 0x4000, ObjectNotFound = 0x10000,
            CheckInFailure = 0x100000, CheckOutFailure = 0x200000, CancelCheckOutFailure = 0x400000, VersionIdReplaced = 0x800000,
            PropertyMatrixUpdated = 0x1000000, CanCallGetLatestVersion = 0x20000000;
        // File status and rights.
        private const int Unregistered = 1, Copy = 2, CheckedOut = 3;
        private const int ReadRights = 0x1 | 0x2, WriteRights = 0x4 | 0x8 | 0x10 | 0x20;

        private readonly advSystem _system;
        private object[,] _m;

        public MatrixCommands(advSystem system)
        {
            _system = system;
        }

        private VaultData Vault { get { return _system.Vault; } }
        private int User { get { return _system.User.Id; } }

        /// <summary>Runs every row, then stores the relations rows ask for. Returns 1 (OK).</summary>
        public int Execute(object[,] matrix)
        {
            _m = matrix;
            int rows = matrix.GetLength(0);
            for (int r = 0; r < rows; r++)
            {
                Run(r);
            }
            for (int r = 0; r < rows; r++)
            {
                if ((Int(r, Command) & UpdateRelations) != 0 && (Int(r, Result) & OK) != 0)
                {
                    Relate(r);
                }
            }
            return 1;
        }

        internal static object[,] PropertyMatrix(IList<VaultFileProperty> properties)
        {
            var matrix = new object[properties.Count, 7];
            for (int i = 0; i < properties.Count; i++)
            {
                matrix[i, 0] = "";
                matrix[i, 1] = properties[i].Context;
                matrix[i, 2] = properties[i].Property;
                matrix[i, 3] = properties[i].Value ?? "";
                matrix[i, 4] = "";
                matrix[i, 5] = 1;
                matrix[i, 6] = 1;
            }
            return matrix;
        }

        private int Int(int r, int column)
        {
            return Convert.ToInt32(_m[r, column], CultureInfo.InvariantCulture);
        }

        private string Text(int r, int column)
        {
            return _m[r, column] as string;
        }

        private void Run(int r)
        {
            int command = Int(r, Command);
            if (command == 0 || (command & IgnoreRow) != 0)
            {
                return;
            }
            string path = Text(r, PathColumn);
            VaultLocalCopy local = string.IsNullOrEmpty(path) ? null : _system.LocalCopy(path);
            int result = OK;
            bool registered = false;
            if ((command & Register) != 0 && local == null)
            {
                result = RegisterRow(r, path, out local);
                registered = local != null;
            }
            if (local == null && (command & CopyOut) != 0 && !string.IsNullOrEmpty(path))
            {
                VaultVersion listed = Vault.Version(Int(r, VersionId));
                if (listed != null)
                {
                    local = _system.PutLocal(listed, path, false);
                }
            }
            if (local == null)
            {
                _m[r, COStatus] = Unregistered;
                if ((command & (GetObjectInformation | CheckOut | CheckIn | CancelCO | CopyOut | Commit)) != 0 && (result & Registered) == 0)
                {
                    result = (command & GetObjectInformation) != 0 ? FileNotFound : ObjectNotFound;
                }
                _m[r, Result] = result;
                return;
            }
            if ((command & CheckOut) != 0 && (result & OK) != 0) result = DoCheckOut(r, local);
            if ((command & CancelCO) != 0 && (result & OK) != 0) result = DoCancelCheckOut(local);
            if ((command & CopyOut) != 0 && (result & OK) != 0) result = DoCopyOut(r, local, command);
            if ((command & CheckIn) != 0 && (result & OK) != 0) result = DoCheckIn(r, local, command);
            if ((command & Commit) != 0 && (result & OK) != 0) result = DoCommit(r, local, command);
            result |= UpdateProperties(r, local, command, registered);
            _m[r, Result] = result | Fill(r, local);
        }

        private int RegisterRow(int r, string path, out VaultLocalCopy local)
        {
            local = null;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return FileNotFound;
            }
            VaultObjectType type = _system.ActiveConfiguration.TypeForFile(path);
            if (type == null)
            {
                return UnknownError;
            }
            string name = string.IsNullOrEmpty(Text(r, Name)) ? Path.GetFileNameWithoutExtension(path) : Text(r, Name);
            if (!string.IsNullOrEmpty(type.AutoName) && (Int(r, Command) & OverrideAutoname) == 0)
            {
                name = string.Format(CultureInfo.InvariantCulture, type.AutoName, Vault.Objects.Count(o => o.TypeId == type.Id) + 1);
            }
            string uniqueName = string.IsNullOrEmpty(Text(r, UniqueName)) ? null : Text(r, UniqueName);
            VaultVersion version = _system.Register(type, name, uniqueName, path);
            local = new VaultLocalCopy { Path = Path.GetFullPath(path), VersionId = version.Id, UserId = User, CheckedOut = true };
            Vault.LocalCopies.Add(local);
            _m[r, NewName] = name;
            return OK | Registered;
        }

        private int DoCheckOut(int r, VaultLocalCopy local)
        {
            VaultObject obj = Vault.ObjectOfVersion(local.VersionId);
            if (obj.CheckedOutBy != 0 && obj.CheckedOutBy != User)
            {
                return CheckOutFailure;
            }
            VaultVersion latest = obj.Versions.Last();
            int result = latest.Id == local.VersionId ? OK : OK | VersionIdReplaced;
            obj.CheckedOutBy = User;
            _system.PutLocal(latest, local.Path, true, latest.Id != local.VersionId);
            _m[r, NewPath] = local.Path;
            return result;
        }

        private int DoCancelCheckOut(VaultLocalCopy local)
        {
            VaultObject obj = Vault.ObjectOfVersion(local.VersionId);
            if (!local.CheckedOut || obj.CheckedOutBy != User)
            {
                return CancelCheckOutFailure;
            }
            obj.CheckedOutBy = 0;
            _system.PutLocal(obj.Versions.Last(), local.Path, false);
            return OK;
        }

        private int DoCopyOut(int r, VaultLocalCopy local, int command)
        {
            if (local.CheckedOut)
            {
                return UnknownError;
            }
            VaultObject obj = Vault.ObjectOfVersion(local.VersionId);
            VaultVersion version = (command & GetLatestVersion) != 0 ? obj.Versions.Last()
                : (command & GetSpecificVersion) != 0 ? LatestSpecific(obj) ?? Vault.Version(local.VersionId)
                : obj.Versions.FirstOrDefault(v => v.Id == Int(r, VersionId)) ?? Vault.Version(local.VersionId);
            int result = version.Id == local.VersionId ? OK : OK | VersionIdReplaced;
            _system.PutLocal(version, local.Path, false);
            return result;
        }

        private string Source(int r, VaultLocalCopy local)
        {
            string newPath = Text(r, NewPath);
            return !string.IsNullOrEmpty(newPath) && File.Exists(newPath) ? Path.GetFullPath(newPath) : local.Path;
        }

        private int DoCheckIn(int r, VaultLocalCopy local, int command)
        {
            VaultObject obj = Vault.ObjectOfVersion(local.VersionId);
            string source = Source(r, local);
            if (!local.CheckedOut || obj.CheckedOutBy != User || !File.Exists(source))
            {
                return CheckInFailure;
            }
            VaultVersion version = _system.NewVersion(obj, source, null);
            local.Path = source;
            _system.FinishCheckIn(obj, version, local, source, (command & KeepCheckedOut) != 0);
            return OK;
        }

        private int DoCommit(int r, VaultLocalCopy local, int command)
        {
            VaultObject obj = Vault.ObjectOfVersion(local.VersionId);
            VaultVersion version = Vault.Version(local.VersionId);
            string source = Source(r, local);
            if (!File.Exists(source))
            {
                return FileNotFound;
            }
            version.FileName = Path.GetFileName(source);
            _system.StoreFile(version, source);
            local.Path = source;
            _system.FinishCheckIn(obj, version, local, source, (command & KeepCheckedOut) != 0);
            return OK;
        }

        /// <summary>
        /// Properties sent with a registration, check-in or commit (or with Properties on a checkout)
        /// are stored; for a read-only copy the vault's values win and the row reports them.
        /// UpdateOptions stores the properties of a checked-out copy, with the vault's values of the
        /// properties it lacks, and reports them; SetProperty reports the vault's values, which win
        /// over those sent, with the values of fields linked to the file.
        /// </summary>
        private int UpdateProperties(int r, VaultLocalCopy local, int command, bool registered)
        {
            object[,] incoming = _m[r, PropertiesMatrix] as object[,];
            bool asked = (command & (Properties | GetObjectProperties | UpdateOptions | SetProperty)) != 0;
            if (incoming == null && !asked)
            {
                return 0;
            }
            VaultVersion version = Vault.Version(local.VersionId);
            var rows = new List<VaultFileProperty>();
            for (int i = 0; incoming != null && i < incoming.GetLength(0); i++)
            {
                rows.Add(new VaultFileProperty
                {
                    Context = Convert.ToString(incoming[i, 1], CultureInfo.InvariantCulture),
                    Property = Convert.ToString(incoming[i, 2], CultureInfo.InvariantCulture),
                    Value = Convert.ToString(incoming[i, 3], CultureInfo.InvariantCulture)
                });
            }
            bool store = registered || (command & (CheckIn | Commit)) != 0 || ((command & (Properties | UpdateOptions)) != 0 && local.CheckedOut);
            bool changed = false;
            if ((command & UpdateOptions) != 0)
            {
                foreach (VaultFileProperty stored in version.FileProperties.Where(s => !rows.Any(p => p.Context == s.Context && p.Property == s.Property)))
                {
                    rows.Add(new VaultFileProperty { Context = stored.Context, Property = stored.Property, Value = stored.Value });
                    changed = true;
                }
            }
            if (store && incoming != null)
            {
                version.FileProperties = rows;
            }
            else if ((!local.CheckedOut || (command & SetProperty) != 0) && !store)
            {
                foreach (VaultFileProperty stored in version.FileProperties)
                {
                    VaultFileProperty row = rows.FirstOrDefault(p => p.Context == stored.Context && p.Property == stored.Property);
                    if (row == null)
                    {
                        rows.Add(row = new VaultFileProperty { Context = stored.Context, Property = stored.Property });
                    }
                    changed |= row.Value != stored.Value;
                    row.Value = stored.Value;
                }
                VaultObjectType type = Vault.Configuration.ObjectTypes.FirstOrDefault(t => t.Id == Vault.ObjectOfVersion(version.Id).TypeId);
                foreach (VaultLink link in (command & SetProperty) == 0 || type == null ? new List<VaultLink>() : type.Links.Where(l => (l.Direction & 2) != 0).ToList())
                {
                    VaultValue field = version.Fields.FirstOrDefault(f => f.Name == link.Field);
                    VaultFileProperty row = rows.FirstOrDefault(p => p.Context == link.Context && p.Property == link.Property);
                    if (field == null || (row != null && row.Value == field.Value))
                    {
                        continue;
                    }
                    if (row == null)
                    {
                        rows.Add(row = new VaultFileProperty { Context = link.Context, Property = link.Property });
                    }
                    row.Value = field.Value;
                    changed = true;
                }
            }
            _m[r, PropertiesMatrix] = PropertyMatrix(store || incoming != null || (command & SetProperty) != 0 ? rows : version.FileProperties);
            return changed || asked || registered ? PropertyMatrixUpdated : 0;
        }

        /// <summary>Reports what the vault knows of the row's local copy.</summary>
        private int Fill(int r, VaultLocalCopy local)
        {
            VaultVersion version = Vault.Version(local.VersionId);
            VaultObject obj = Vault.ObjectOfVersion(version.Id);
            VaultVersion latest = obj.Versions.Last();
            bool isLatest = version.Id == latest.Id;
            VaultUser checkedOutBy = Vault.Users.FirstOrDefault(u => u.Id == obj.CheckedOutBy);
            VaultObjectType type = Vault.Configuration.ObjectTypes.FirstOrDefault(t => t.Id == obj.TypeId);
            VaultField friendly = type == null ? null : type.Fields.FirstOrDefault(f => f.IsFriendlyName);
            VaultValue friendlyName = friendly == null ? null : version.Fields.FirstOrDefault(f => f.Name == friendly.Name);
            int rights = ReadRights | (obj.CheckedOutBy == 0 || obj.CheckedOutBy == User ? WriteRights : 0);
            _m[r, VersionId] = version.Id;
            _m[r, Name] = obj.Name;
            _m[r, COStatus] = !File.Exists(_system.Store.StoredFile(version)) ? Unregistered : local.CheckedOut ? CheckedOut : Copy;
            _m[r, COToUser] = checkedOutBy == null ? "" : checkedOutBy.Name;
            _m[r, IsLatestVersion] = isLatest;
            VaultVersion specific = LatestSpecific(obj);
            _m[r, IsLatestSpecificVersion] = specific != null && specific.Id == version.Id;
            _m[r, LaterSpecificVersionExists] = specific != null && specific.Number > version.Number;
            _m[r, VersionName] = version.Number.ToString(CultureInfo.InvariantCulture);
            _m[r, LatestVersionName] = latest.Number.ToString(CultureInfo.InvariantCulture);
            _m[r, LatestVersionId] = latest.Id;
            _m[r, StatusId] = Vault.Configuration.Statuses.Any(s => s.Id == version.StatusId) ? version.StatusId : 0;
            _m[r, Rights] = rights;
            _m[r, LatestVersionRights] = rights;
            _m[r, FileTypeId] = obj.TypeId;
            _m[r, UniqueName] = obj.UniqueName ?? "";
            _m[r, DisplayText] = friendlyName == null || string.IsNullOrEmpty(friendlyName.Value) ? obj.Name : friendlyName.Value;
            return isLatest ? 0 : CanCallGetLatestVersion;
        }

        /// <summary>The object's latest version in a specific status, null when it has none.</summary>
        private VaultVersion LatestSpecific(VaultObject obj)
        {
            var specific = Vault.Configuration.Statuses.Where(s => s.Specific).Select(s => s.Id).ToList();
            return obj.Versions.LastOrDefault(v => specific.Count == 0 || specific.Contains(v.StatusId));
        }

        /// <summary>Relates the row's version to its parent row's and to its child rows' versions.</summary>
        private void Relate(int r)
        {
            int id = Int(r, RowNumber);
            int rows = _m.GetLength(0);
            for (int other = 0; other < rows; other++)
            {
                if (other == r) continue;
                if (Int(other, RowNumber) == Int(r, ParentRowNumber) && Int(r, ParentRowNumber) != id) Relate(other, r);
                if (Int(other, ParentRowNumber) == id && Int(other, RowNumber) != id) Relate(r, other);
            }
        }

        private void Relate(int parentRow, int childRow)
        {
            VaultObject parent = Vault.ObjectOfVersion(Int(parentRow, VersionId));
            VaultObject child = Vault.ObjectOfVersion(Int(childRow, VersionId));
            if (parent == null || child == null)
            {
                return;
            }
            int parentVersion = Int(parentRow, VersionId), childVersion = Int(childRow, VersionId);
            VaultRelationType type = _system.ActiveConfiguration.RelationTypeFor(parent.TypeId, child.TypeId);
            Vault.Relations.RemoveAll(x => x.ParentVersionId == parentVersion && child.Versions.Any(v => v.Id == x.ChildVersionId));
            Vault.Relations.Add(new VaultRelation { TypeId = type == null ? 0 : type.Id, ParentVersionId = parentVersion, ChildVersionId = childVersion });
        }
    }
}
