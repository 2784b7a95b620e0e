// Stand-in for Windows' explorer.exe: a window listing the folder it is given, called as
// explorer.exe "<folder>" or explorer.exe /select,"<file>" (the file's folder, with the file selected).
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

static class ExplorerStandIn
{
    [STAThread]
    static int Main(string[] args)
    {
        var argument = string.Join(" ", args).Trim().Trim('"');
        string selected = null;
        if (argument.StartsWith("/select,", StringComparison.OrdinalIgnoreCase))
        {
            var file = Path.GetFullPath(argument.Substring(8).Trim('"'));
            selected = Path.GetFileName(file);
            argument = Path.GetDirectoryName(file);
        }
        var folder = Path.GetFullPath(argument.Length == 0 ? "." : argument);
        if (!Directory.Exists(folder))
        {
            Console.Error.WriteLine("explorer: no such folder: " + folder);
            return 1;
        }

        var entries = Directory.GetDirectories(folder).Select(d => Path.GetFileName(d) + Path.DirectorySeparatorChar)
            .Concat(Directory.GetFiles(folder).Select(Path.GetFileName)).OrderBy(e => e, StringComparer.OrdinalIgnoreCase).ToArray();
        // The listing is also written to standard output, which Windows' explorer.exe does not do.
        Console.WriteLine(folder + ": " + string.Join(", ", entries) + (selected == null ? "" : " (selected: " + selected + ")"));
        var list = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };
        list.Items.AddRange(entries);
        list.SelectedItem = selected;
        var window = new Form { Text = folder, Width = 500, Height = 400 };
        window.Controls.Add(list);
        Application.Run(window);
        return 0;
    }
}
