/*
 * Runs the UpdateFileReferences command. It expects [command word, source drawing, old filename,
 * new filename] and passes the last three to DWGPlugin.UpdateFileReferences. The host application
 * is disposed whether or not the update throws.
 */
using System;
using Norlarel.DwgPlugin;
using TeighaX;

namespace DwgPlugin.Net
{
	public static class UpdateFileReferencesCommand
	{
		public static void Run(string[] args)
		{
			if (args.Length != 4)
			{
				throw new Exception(string.Format("Command: {0} should have four arguments: UpdateFileReferencesCommand \"Path to source file\" \"Old filename\" \"New filename\"", "UpdateFileReferencesCommand"));
			}

			string sourceFilename = args[1];
			string oldFilename = args[2];
			string newFilename = args[3];
		    DWGPlugin genDoc = new DWGPlugin();
		    IOdaHostApp app = genDoc.CreateApplication();
			try
			{
				genDoc.UpdateFileReferences(app, sourceFilename, oldFilename, newFilename);
			}
			finally
			{
				genDoc.DisposeApplication(app);
			}
		}
	}
}
