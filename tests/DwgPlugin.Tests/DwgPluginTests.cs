using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DwgPlugin.Net;
using Norlarel.DwgPlugin.Interface;
using Xunit;

public class DwgPluginTests
{
	readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

	// A drawing of the Teigha X host stand-in: one "name<TAB>XRef path<TAB>inserts" line per block.
	string Drawing(string name, params string[] blocks)
	{
		var path = Path.Combine(dir, name);
		File.WriteAllLines(path, new[] { "TeighaX stand-in drawing" }.Concat(blocks));
		return path;
	}

	string[] GetXRefs(string drawing)
	{
		var list = Path.Combine(dir, "list.txt");
		CommandRunner.Run(new[] { "GetXRefs", drawing, list });
		// Each listing line is Base64 of UTF-8 text, decoded so the asserts compare plain strings.
		return File.ReadAllLines(list).Select(l => Encoding.UTF8.GetString(Convert.FromBase64String(l))).ToArray();
	}

	[Fact]
	public void GetXRefs_WritesNameParentAndPathOfEveryReference()
	{
		// The expected listing has no entry for model space or for B|D, which has 0 inserts. D.dwg
		// appears once, under B with parent 1, and each relative path is resolved against the
		// drawing's folder.
		var a = Drawing("A.dwg", "*Model_Space\t\t0", "B\tB.dwg\t2", "B|D\tD.dwg\t0");
		Drawing("B.dwg", "D\tD.dwg\t1");
		Drawing("D.dwg");
		Assert.Equal(new[] { "A", "0", a, "B.dwg", "0", Path.Combine(dir, "B.dwg"), "D.dwg", "1", Path.Combine(dir, "D.dwg") }, GetXRefs(a));
	}

	[Fact]
	public void UpdateFileReferences_RepointsTheXRefToTheNewFile()
	{
		var a = Drawing("A.dwg", "B\tB.dwg\t1");
		Drawing("B2.dwg", "D\tD.dwg\t1");
		Drawing("D.dwg");
		// The old name is given as b.DWG, so matching ignores case. The rewritten block takes the
		// new file's base name and a ./ relative path and keeps its insert count, and the tree
		// then reaches B2's own reference D.dwg.
		CommandRunner.Run(new[] { "UpdateFileReferences", a, "b.DWG", "B2.dwg" });
		Assert.Equal("B2\t./B2.dwg\t1", File.ReadAllLines(a)[1]);
		Assert.Equal(new[] { "A", "B2.dwg", "D.dwg" }, GetXRefs(a).Where((l, i) => i % 3 == 0));
	}

	[Fact]
	public void Window_ShowsTheTreeBeforeAndAfterUpdatingReferences()
	{
		var a = Drawing("A.dwg", "B\tB.dwg\t1");
		Drawing("B.dwg", "D\tD.dwg\t1");
		Drawing("B2.dwg");
		Drawing("D.dwg");
		using (var form = new Form1())
		{
			T Field<T>(string name) => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			var tree = Field<TreeView>("References");
			var dialog = Field<OpenFileDialog>("openDWGDialog");
			// ReadReferences is private, so it is called by reflection with the tree control's
			// name and the drawing, and it fills the tree with nodes tagged by INorlarelReference.
			typeof(Form1).GetMethod("ReadReferences", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { "References", a });
			Assert.Equal(new[] { "A", "B.dwg", "D.dwg" }, new[] { tree.Nodes[0], tree.Nodes[0].Nodes[0], tree.Nodes[0].Nodes[0].Nodes[0] }.Select(n => ((INorlarelReference)n.Tag).Name));
			Field<TextBox>("oldFilename").Text = "B.dwg";
			Field<TextBox>("newFilename").Text = "B2.dwg";
			dialog.FileName = a;
			// The click handler shows a modal window that blocks the call. A WinForms timer ticks
			// on the same thread's message loop and clicks the accept button of the newest other
			// open form. Afterwards B2.dwg, having no references, must have no children.
			var timer = new Timer { Interval = 500 };
			timer.Tick += (s, e) => { timer.Stop(); Application.OpenForms.Cast<Form>().Last(f => f != form).AcceptButton.PerformClick(); };
			timer.Start();
			typeof(Form1).GetMethod("updateFileReferences_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
			Assert.Equal("References after updates", form.Text);
			Assert.Equal("B2.dwg", ((INorlarelReference)tree.Nodes[0].Nodes[0].Tag).Name);
			Assert.Equal(0, tree.Nodes[0].Nodes[0].Nodes.Count);
		}
	}

	[Fact]
	public void GetXRefs_StopsAtACircularReference()
	{
		var x = Drawing("X.dwg", "Y\tY.dwg\t1");
		Drawing("Y.dwg", "X\tX.dwg\t1");
		// The walk runs on a task with a 30 s wait, so a loop that never ends fails instead of
		// hanging. X and Y refer to each other, and the walk must stop once Y.dwg is reached a
		// second time.
		var run = Task.Run(() => GetXRefs(x));
		Assert.True(run.Wait(30000));
		Assert.Equal(new[] { "X", "Y.dwg", "X.dwg", "Y.dwg" }, run.Result.Where((l, i) => i % 3 == 0));
	}

	[Fact]
	public void UpdateFileReferences_WithoutAMatch_LeavesTheDrawingUnsaved()
	{
		var a = Drawing("A.dwg", "B\tB.dwg\t1");
		// The write time is pinned to a past date, so an unchanged value shows the drawing was not
		// saved when no block matches C.dwg.
		File.SetLastWriteTimeUtc(a, new DateTime(2000, 1, 1));
		CommandRunner.Run(new[] { "UpdateFileReferences", a, "C.dwg", "C2.dwg" });
		Assert.Equal(new DateTime(2000, 1, 1), File.GetLastWriteTimeUtc(a));
	}

	[Fact]
	public void UnknownOrNumericCommand_IsRejected()
	{
		// Assert.Throws matches the exact type, so both an unknown name and a numeric command must
		// throw plain Exception.
		Assert.Throws<Exception>(() => CommandRunner.Run(new[] { "Explode", "a", "b" }));
		Assert.Throws<Exception>(() => CommandRunner.Run(new[] { "5", "a", "b" }));
	}
}
