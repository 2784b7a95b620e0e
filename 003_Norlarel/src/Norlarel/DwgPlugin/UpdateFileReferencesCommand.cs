/*
 * Rewrites a drawing's external references from one file name to another. It resolves the source
 * drawing and opens it through the host, then gives each external-reference block whose file name
 * matches oldFilename case-insensitively a relative path and a cleaned block name. The document is
 * saved on close only if at least one block changed; on error it is closed unsaved and the
 * exception is rethrown.
 */
using System;
using System.Linq;
using IxsaTro;
using TeighaX;
using System.IO;

namespace Norlarel.DwgPlugin
{
    internal class UpdateFileReferencesCommand
    {
        /// <summary>
        /// Characters removed from the new block name; every other character, including spaces and
        /// dots, is kept.
        /// </summary>
        readonly char[] InvalidCharacters = new char[] { '/', '\\', '?', ':', ';', '*', '\"', '|', '>', '<', ',', '=', '`' };
        internal void Execute(IOdaHostApp application, string sourceFile, string oldFilename, string newFilename)
        {
            Logger.Log($"UpdateFileReferencesCommand.Execute(sourceFile: {sourceFile}, oldFilename: {oldFilename}, newFilename: {newFilename}) - Start{Environment.NewLine}");
	        var sourceFileDir = System.IO.Path.GetDirectoryName(sourceFile);
            // Tries the path resolved against the source file's directory, then the bare name in
            // that directory. If neither exists, the method logs and returns without opening
            // anything.
            string filePath = ToAbsolutePath(sourceFileDir, sourceFile);
            if (!File.Exists(filePath))
            {
                filePath = Path.Combine(sourceFileDir, Path.GetFileName(sourceFile));
                if (!File.Exists(filePath))
                {
                Logger.Log($"UpdateFileReferencesCommand.Execute(sourceFile: {sourceFile}, oldFilename: {oldFilename}, newFilename: {newFilename}) - File not found: {filePath}{Environment.NewLine}");
                return;
                }
            }
            var changed = false;

            Logger.Log($"UpdateFileReferencesCommand.Execute(sourceFile: {sourceFile}, oldFilename: {oldFilename}, newFilename: {newFilename}) - Open file {filePath}{Environment.NewLine}");
            IAcadDocument theDoc = application.Application.Documents.Open(filePath, false, "");
            try
            {
                foreach (IAcadBlock block in theDoc.Database.Blocks)
                {
                    if (block.IsXRef)
                    {
                        var xRefFileName = System.IO.Path.GetFileName(block.Path);
                        // Only the file-name parts are compared, so a directory in oldFilename or
                        // in the stored path has no effect.
                        oldFilename = System.IO.Path.GetFileName(oldFilename);
                        Logger.Log($"UpdateFileReferencesCommand.Execute(sourceFile: {sourceFile}, oldFilename: {oldFilename}, newFilename: {newFilename}) - Found XRef: {xRefFileName}{Environment.NewLine}");
                        if (xRefFileName.ToLowerInvariant() == oldFilename.ToLowerInvariant())
                        {
                            // The new path is relative to the drawing: newFilename c:\x\b.dwg
                            // gives .\b.dwg on Windows, so the reference resolves next to the
                            // drawing.
                            block.Path = $".{Path.DirectorySeparatorChar}{System.IO.Path.GetFileName(newFilename)}";
                            // The block name becomes the new file name without extension, stripped
                            // of InvalidCharacters, so b=1.dwg becomes b1.
                            block.Name = RemoveInvalidCharacters(System.IO.Path.GetFileNameWithoutExtension(newFilename));
                            Logger.Log($"UpdateFileReferencesCommand.Execute(sourceFile: {sourceFile}, oldFilename: {oldFilename}, newFilename: {newFilename}) - New XRef.Path: {block.Path}, XRef.Name: {block.Name}{Environment.NewLine}");
                            changed = true;
                        }
                    }
                }
            }
            catch
            {
                // On any failure the drawing is closed without saving before the error is passed on.
                theDoc.Close(false, System.Type.Missing);
                throw;
            }
            Logger.Log($"UpdateFileReferencesCommand.Execute(sourceFile: {sourceFile}, oldFilename: {oldFilename}, newFilename: {newFilename}) - Close document {(changed ? "Save changes" : "No changes made")}{Environment.NewLine}");
            // Saves only if at least one block was changed.
            theDoc.Close(changed, System.Type.Missing);
            Logger.Log($"UpdateFileReferencesCommand.Execute(sourceFile: {sourceFile}, oldFilename: {oldFilename}, newFilename: {newFilename}) - Clean up{Environment.NewLine}");
            theDoc = null;
        }

        /// <summary>
        /// Appends each character that is not in InvalidCharacters, so an empty input, or one made
        /// only of those characters, yields an empty name.
        /// </summary>
        private string RemoveInvalidCharacters(string orgName)
        {
            var newName = "";
            var partsName = orgName;

            foreach (var name in partsName)
            {
                if (!InvalidCharacters.Contains(name))
                {
                    newName = $"{newName}{name}";
                    continue;
                }
            }

            return newName;
        }
        private static string ToAbsolutePath(string basePath, string relativePath)
        {
            if (relativePath.Length == 0 || Path.IsPathRooted(relativePath))
                return relativePath;

            return Path.GetFullPath(new Uri(Path.Combine(basePath, relativePath)).LocalPath);
        }
    }
}
