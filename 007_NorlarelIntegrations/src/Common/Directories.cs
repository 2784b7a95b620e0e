/*
 * Provides per-process temporary folders under the system temp path. The static constructor runs
 * Init once, before any member is first used. Init wipes the shared Norlarel.TemplateTest root,
 * picks a new GUID-named base folder inside it, and then creates the checkout, vault and documents
 * subfolders beneath that base.
 */
using System;
using System.IO;

namespace Norlarel.Integrations.Common
{
    public static class Directories
    {
        static Directories()
        {
            Init();
        }

        private static void Init()
        {
            CleanTempRoot();
            // BaseFolder must be set before the three folder properties are read, because each of
            // them combines it. For example, CheckoutFolder becomes
            // TEMP\Norlarel.TemplateTest\<guid>\advco.
            BaseFolder = Path.Combine(GetTempRoot(), Guid.NewGuid().ToString());
            // Directory.CreateDirectory also creates missing parents, so this call creates the
            // base folder as well.
            CreateEmptyDirectory(CheckoutFolder, forceClean: true);
            CreateEmptyDirectory(VaultFolder);
            CreateEmptyDirectory(DocumentsFolder);
        }

        private static void CleanTempRoot()
        {
            string tempRootFolder = GetTempRoot();
            if (Directory.Exists(tempRootFolder))
            {
                // Clean up the whole rootfolder for temporary files, to remove obsolete structures.
                try
                {
                    // The recursive delete removes folders left by earlier runs. If it fails, the
                    // root and its content remain.
                    Directory.Delete(tempRootFolder, true);
                }
                catch
                {
                    // It's not crucial if we fail to clean up the base folder.
                }
            }

            if (!Directory.Exists(tempRootFolder))
            {
                CreateEmptyDirectory(tempRootFolder);
            }
        }

        private static string GetTempRoot()
        {
            return Path.Combine(Path.GetTempPath(), "Norlarel.TemplateTest");
        }

        private static void CreateEmptyDirectory(string directory)
        {
            CreateEmptyDirectory(directory, false);
        }

        private static void CreateEmptyDirectory(string directory, bool forceClean)
        {
            if (Directory.Exists(directory))
            {
                try
                {
                    // If deletion fails, the directory keeps its old content, and the following
                    // existence check skips creation.
                    Directory.Delete(directory, true);
                }
                catch
                {
                    // It's not crucial if we fail to clean up the base folder.
                }
            }

            if (!Directory.Exists(directory))
            {
                // Only create, if needed, to avoid update timestamps.
                Directory.CreateDirectory(directory);
            }
        }

        public static string BaseFolder { get; private set; }
        public static string DocumentsFolder { get { return Path.Combine(BaseFolder, "My Documents"); } }
        public static string CheckoutFolder { get { return Path.Combine(BaseFolder, "advco"); } }
        public static string VaultFolder { get { return Path.Combine(BaseFolder, "vault"); } }
    }
}
