/*
 * Runs the GetXRefs command: reads a drawing's references and writes them to a text file. Run
 * expects [command word, source drawing, output file]. For each reference it keeps Name,
 * ParentRowNumber and Path, then writes them as three lines. Each line is Base64 of the value's
 * UTF-8 bytes, so one reference always takes three lines in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Norlarel.DwgPlugin;
using TeighaX;

namespace DwgPlugin.Net
{
	public class XRefColumns
	{
		public string Name { get; set; }
		public int ParentRowNumber { get; set; }
		public string Path { get; set; }
	}

	public static class GetXRefsCommand
	{
		public static void Run(string[] args)
		{
			// The first argument is the command word itself, so three items means two real
			// arguments.
			if (args.Length != 3)
			{
				throw new Exception(string.Format("Command: {0} should have three arguments.", "GetXRefsCommand"));
			}

			string sourceFilename = args[1];
			string xRefListFilename = args[2];
			List<XRefColumns> relations = new List<XRefColumns>();
			DWGPlugin genDoc = new DWGPlugin();
			IOdaHostApp app = genDoc.CreateApplication();
			Norlarel.DwgPlugin.Interface.INorlarelReferences references;
			try
			{
				references = genDoc.GetReferences(app, sourceFilename);
			}
			finally
			{
				// The references are read only after the application is disposed.
				genDoc.DisposeApplication(app);
			}

		    for (int i = 0; i < references.Count; i++)
		    {
                Norlarel.DwgPlugin.Interface.INorlarelReference reference = references.Get_Item(i);
                relations.Add(new XRefColumns { Name = reference.Name, ParentRowNumber = reference.ParentRowNumber, Path = reference.Path });
            }

			// Base64 output is pure ASCII, so ASCII encoding loses nothing. Passing false
			// overwrites any existing file.
			using (StreamWriter sw = new StreamWriter(xRefListFilename, false, Encoding.ASCII))
			{
				foreach (var relation in relations)
				{
					sw.WriteLine(Base64Encode(relation.Name));
					sw.WriteLine(Base64Encode(relation.ParentRowNumber.ToString()));
					sw.WriteLine(Base64Encode(relation.Path));
				}
			}
		}

		/// <summary>
		/// For example, "A" becomes byte 0x41 and then "QQ==". A null value makes GetBytes throw
		/// ArgumentNullException.
		/// </summary>
		public static string Base64Encode(string plainText)
		{
			var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
			return Convert.ToBase64String(plainTextBytes);
		}

	}
}
