using System;
using System.Windows.Forms;

namespace DwgPlugin.Net
{
	static class Program
	{
		/// <summary>
		/// With arguments the command line runs the named command; without, the window is shown.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			if (args.Length > 0)
			{
				CommandRunner.Run(args);
				return;
			}
			Application.Run(new Form1());
		}
	}
}
