/*
 * Describes one document by its file name and carries its local flags, property set, session state
 * with the server and template data. Equality and hashing both compare FileName ordinally while
 * ignoring case, so two instances whose paths differ only in casing count as one. Display names
 * come from the file name, with UpdatedFileName preferred when set, while DisplayNameFromServer
 * prefers a built-in DisplayName property. Static helpers build and parse template-instance unique
 * names of the form [instance].[factory id].
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;

using Norlarel.Client;
using Norlarel.Compilations;
using Norlarel.Contracts;
using Norlarel.IO;

namespace Norlarel.Integrations
{
	public class DocumentInformation : IDocumentInformation, IDocumentId, IEquatable<IDocumentInformation>
	{
		/// <summary>
		/// Every constructor funnels into the eight-argument one; this overload sets
		/// IsTopLevelDocument only after that chain has run.
		/// </summary>
		public DocumentInformation(String fileName, Boolean isTopLevelDocument)
			: this(fileName)
		{
			IsTopLevelDocument = isTopLevelDocument;
		}

		public DocumentInformation(String fileName)
			: this(fileName, null)
		{
		}

		public DocumentInformation(String fileName, String displayName)
			: this(fileName, null, displayName, false, false, false, false)
		{
		}

		public DocumentInformation(String fileName, String internalIdentifier, String displayName, Boolean isNew, Boolean isDirty, Boolean isRebuildable, Boolean isRetainable)
			: this(fileName, internalIdentifier, displayName, isNew, isDirty, isRebuildable, isRetainable, null)
		{ }

		/// <summary>
		/// A file name is required unless isNew is true; a non-empty displayName is stored as the
		/// built-in DisplayName property, where DisplayNameFromServer reads it.
		/// </summary>
		public DocumentInformation(String fileName, String internalIdentifier, String displayName, Boolean isNew, Boolean isDirty, Boolean isRebuildable, Boolean isRetainable, String applicationVersion)
		{
			if (!isNew)
			{
				Validator.MustNotBeNullOrEmpty(fileName, "fileName");
			}

			FileName = fileName;
			InternalIdentifier = internalIdentifier;

			Properties = new DocumentProperties();

			if (!String.IsNullOrEmpty(displayName))
			{
				Properties.Set(WellKnownPropertyCategoryNames.Builtin, BuiltinProperties.DisplayName, displayName);
			}

			IsNew = isNew;
			IsDirty = isDirty;
			IsRebuildable = isRebuildable;
			IsRetainable = isRetainable;
			ApplicationVersion = applicationVersion;
		}

		#region properties
		public Boolean Exists
		{
			get { return File.Exists(FileName); }
		}

		public Boolean IsReadOnly
		{
			get { return FileAccessTest.FileExistsAndIsReadOnly(FileName); }
		}

		public Boolean Handled
		{
			get; set;
		}

		public Boolean IsTopLevelDocument { get; private set; }

		public String FileName { get; set; }
		public String UpdatedFileName { get; set; }
		public String UnsavedFileName { get; set; }

		public String InternalIdentifier { get; set; }

		public Boolean IsNew { get; protected set; }
		public Boolean IsDirty { get; protected set; }
		public Boolean IsRebuildable { get; protected set; }
		public Boolean IsRetainable { get; protected set; }

		/// <summary>
		/// UpdatedFileName wins whenever it is non-empty, the same rule DisplayName follows.
		/// </summary>
		public String FileNameOrUpdatedFileName
		{
			get
			{
				return String.IsNullOrEmpty(UpdatedFileName) ? FileName : UpdatedFileName;
			}
		}

		/// <summary>
		/// File name without folder or extension, e.g. FileName Part1.dat gives Part1; a non-empty
		/// UpdatedFileName replaces FileName as the source.
		/// </summary>
		public String DisplayName
		{
			get
			{
				if (String.IsNullOrEmpty(UpdatedFileName))
				{
					return Path.GetFileNameWithoutExtension(FileName);
				}
				else
				{
					return Path.GetFileNameWithoutExtension(UpdatedFileName);
				}
			}
		}

		/// <summary>
		/// Walks the built-in category to its DisplayName property and returns it only if it is a
		/// non-empty string; each failed step falls back to DisplayName.
		/// </summary>
		public String DisplayNameFromServer
		{
			get
			{
				if (!Properties.CategoryExists(WellKnownPropertyCategoryNames.Builtin))
				{
					return DisplayName;
				}

				var category = Properties[WellKnownPropertyCategoryNames.Builtin];

				if (!category.PropertyExists(BuiltinProperties.DisplayName))
				{
					return DisplayName;
				}

				var displayNameProperty = category[BuiltinProperties.DisplayName];

				if (!(displayNameProperty.Value is string))
				{
					return DisplayName;
				}

				var displayName = displayNameProperty.ValueAsString;

				if (String.IsNullOrEmpty(displayName))
				{
					return DisplayName;
				}

				return displayName;
			}
		}


		/// <summary>
		/// Null when no file has been received from the server.
		/// </summary>
		public String FriendlyName
		{
			get
			{
				return SessionData == null || SessionData.FileFromServer == null
					? null
					: SessionData.FileFromServer.FriendlyName;
			}
		}

		/// <summary>
		/// The FileName property of the LibraryComponent category, or null when the category or the
		/// property is absent.
		/// </summary>
		public String DesignLibraryUniqueName
		{
			get
			{
				if (!Properties.CategoryExists(WellKnownPropertyCategoryNames.LibraryComponent))
				{
					return null;
				}

				var category = Properties[WellKnownPropertyCategoryNames.LibraryComponent];

				if (!category.PropertyExists(LibraryComponentProperties.FileName))
				{
					return null;
				}

				return category[LibraryComponentProperties.FileName].ValueAsString;
			}
		}


		public String UniqueName { get; set; }

		public Boolean OverrideAutonaming { get; set; }

		public Boolean ReMapComponent { get; set; }

		/// <summary>
		/// True only when that library name is non-empty; CompilationTreeView gives such nodes the
		/// component icon ahead of any other icon.
		/// </summary>
		public Boolean IsLibraryComponent
		{
			get
			{
				return !String.IsNullOrEmpty(DesignLibraryUniqueName);
			}
		}

		public String LibraryName { get; set; }
		public String ApplicationVersion { get; set; }
		public String FileVersion { get; set; }
		public String ServerIdentifier { get; set; }

		/// <summary>
		/// Current on-disk length; 0 when the file does not exist or reading its information
		/// throws.
		/// </summary>
		public Int32 Size
		{
			get
			{
				try
				{
					if (!File.Exists(FileName))
					{
						return 0;
					}

					var fi = new FileInfo(FileName);

					return (Int32)fi.Length;
				}
				catch
				{
					return 0;
				}
			}
		}

		public IDocumentProperties Properties { get; set; }
		public IDocumentProperties UpdatedProperties { get; set; }

		public Image PreviewImage { get; set; }

		/// <summary>
		/// Created on first read, so it is never null for this class, and reading it allocates the
		/// object.
		/// </summary>
		public DocumentSessionData SessionData
		{
			get
			{
				if (_sessionData == null)
				{
					_sessionData = new DocumentSessionData();
				}

				return _sessionData;
			}
		}

		public TemplateDocumentType DocumentType { get; set; }

		public Boolean Retain { get; set; }
		#endregion

		#region methods
		public override string ToString()
		{
			return DisplayName;
		}
		#endregion

		#region IEquatable members
		/// <summary>
		/// Case-insensitive ordinal comparison of FileName, matching GetHashCode; changing FileName
		/// while the object is in a hash-based collection changes its hash.
		/// </summary>
		public Boolean Equals(IDocumentInformation other)
		{
			if (other == null)
			{
				return false;
			}

			return FileName.Equals(other.FileName, StringComparison.OrdinalIgnoreCase);
		}

		public override Boolean Equals(object obj)
		{
			return Equals(obj as IDocumentInformation);
		}

		public override Int32 GetHashCode()
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(FileName);
		}
		#endregion

		#region Static methods
		/// <summary>
		/// Convert.ToInt32 turns a null ServerIdentifier into 0 and throws FormatException for
		/// non-numeric text.
		/// </summary>
		public Int32 GetVersionId()
		{
			return (Int32)Convert.ToInt32(ServerIdentifier);
		}

		/// <summary>
		/// For example, instance display name Bolt and factory ServerIdentifier 42 give
		/// [Bolt].[42], the form GetAssociatedFactoryId parses.
		/// </summary>
		public static String FormatTemplateInstanceUniqueName(IDocumentInformation instance, IDocumentInformation factory)
		{
			return String.Format("[{0}].[{1}]", instance.DisplayName, factory.ServerIdentifier);
		}

		/// <summary>
		/// Returns 0 for documents that are not template instances. A checked-out instance takes
		/// the id from its first TemplateDefinition child, and First throws if there is none.
		/// Otherwise the unique name, local first and then the server file's, is read between its
		/// last [ and its final character. [Bolt].[42] has its last [ at index 7 and length 11, so
		/// Substring(8, 2) gives 42. A missing name, no [ or text that fails to parse all give 0.
		/// </summary>
		public static Int32 GetAssociatedFactoryId(ITreeNode<IDocumentInformation> instanceNode)
		{
			var info = instanceNode.Content;

			if (info.DocumentType != TemplateDocumentType.TemplateInstance)
			{
				return 0;
			}

			if (instanceNode.Content.SessionData.ServerStatus == ServerStatus.CheckedOut)
			{
				return GetFactoryId(instanceNode.ChildItems.First(f => f.Content.DocumentType == TemplateDocumentType.TemplateDefinition).Content);
			}

			var name = info.UniqueName
				?? (info.SessionData.FileFromServer == null ? null : info.SessionData.FileFromServer.UniqueName);

			if (String.IsNullOrEmpty(name))
			{
				return 0;
			}

			var startOfFactoryId = name.LastIndexOf("[");

			if (startOfFactoryId >= 0)
			{
				try
				{
					return Int32.Parse(name.Substring(startOfFactoryId + 1, name.Length - startOfFactoryId - 2));
				}
				catch { }
			}

			return 0;
		}

		/// <summary>
		/// Int32.Parse throws for a null or non-numeric ServerIdentifier, unlike GetVersionId.
		/// </summary>
		public static Int32 GetFactoryId(IDocumentInformation factory)
		{
			return Int32.Parse(factory.ServerIdentifier);
		}
		#endregion

		/// <summary>
		/// When set, CompilationTreeView calls it with 16 to get the node's icon, unless the
		/// document is a library component.
		/// </summary>
		public Func<Int32, Image> CustomIconDelegate { get; set; }

		public Boolean LogStructureIsInconsistent { get; set; }

		private DocumentSessionData _sessionData;
	}
}
