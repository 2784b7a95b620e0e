/*
 * Runs the Properties, UpdateLinks and CopyStructure commands through a client started by
 * VaultTestBase's Start, against vault data built in the constructor. Each test then checks the
 * document files and the vault data saved to disk. In these documents each property is a line of
 * the form @Context.Property=Value, and the other expected lines are paths of referenced files.
 * Windows Forms timers fire inside the commands' modal loops to answer their dialogs. The
 * constructor only fills _data; each test adds its documents with Add before Execute starts the
 * client.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Norlarel.Integrations;
using Norlarel.Integrations.Clients;
using Norlarel.Integrations.Common;
using norlarelAPI;
using NorlarelExample;
using Xunit;

namespace NorlarelExample.Tests
{
    /// <summary>Properties, UpdateLinks and CopyStructure through WelvaNex, the example host and the vault stand-in.</summary>
    public class PropertiesAndCopyStructureTests : VaultTestBase
    {

        /// <summary>The host's save question, cancelled by the user.</summary>
        private class CancellingApi : ExampleApplicationApi
        {
            public CancellingApi(IWin32Window owner, params string[] documents) : base(owner, documents) { }

            public override IDocumentId[] GetOpenFilesRequiringSave(Command cmd)
            {
                throw new CancelCommandException();
            }
        }

        public PropertiesAndCopyStructureTests()
        {
            // AutoLoginUserId 1 is set so the client starts logged on; none of these tests answers
            // a log-on form.
            _data.Systems.Add(new VaultSystem { Name = "Vault", AutoLoginUserId = 1 });
            _data.Users.Add(new VaultUser { Id = _data.NewId(), Name = "Ann", LoginName = "ann", Password = "secret", CheckOutFolder = _checkout });
            _data.Configuration.Statuses.Add(new VaultStatus { Id = 7, Name = "In work" });
            var part = new VaultObjectType { Id = 2, Name = "Part", Extensions = "prt" };
            part.Fields.Add(new VaultField { Name = "Number" });
            // Part's Number field is linked to the document property Summary.Part; the UpdateLinks
            // test expects the field's value to overwrite that property in the file.
            part.Links.Add(new VaultLink { Field = "Number", Context = "Summary", Property = "Part", Direction = 2 });
            _data.Configuration.ObjectTypes.Add(part);
            _data.Configuration.ObjectTypes.Add(new VaultObjectType { Id = 3, Name = "Assembly", Extensions = "asm" });
            _data.Configuration.ObjectTypes.Add(new VaultObjectType { Id = 4, Name = "Drawing", Extensions = "drw" });
            // Uses relates an assembly (type 3) to parts (type 2), and Shows relates a drawing
            // (type 4) to assemblies; the CopyStructure test connects its documents through both.
            _data.Configuration.RelationTypes.Add(new VaultRelationType { Id = 5, Name = "Uses", ParentTypeId = 3, ChildTypeIds = "2" });
            _data.Configuration.RelationTypes.Add(new VaultRelationType { Id = 6, Name = "Shows", ParentTypeId = 4, ChildTypeIds = "3" });
        }

        private SelectedCommandResult Execute(Command command, ApplicationApi api)
        {
            return Start(api).Execute(command);
        }

        private string[] Lines(string fileName)
        {
            return File.ReadAllLines(Co(fileName));
        }

        private VaultVersion Stored(string fileName)
        {
            // Reads the saved vault from disk rather than _data, so it sees what the command
            // stored; Single throws unless exactly one version has that file name.
            return VaultData.Load(_vault).Objects.SelectMany(o => o.Versions).Single(v => v.FileName == fileName);
        }

        [Fact]
        public void PropertiesBringTheVaultsPropertiesIntoTheDocumentAndItsOwnIntoTheVault()
        {
            // The document carries Summary.Part and the vault's version carries Summary.Title;
            // after Properties, each side must hold both.
            Add("gear.prt", 2, true, "@Summary.Part=P-7").Versions[0].FileProperties.Add(new VaultFileProperty { Context = "Summary", Property = "Title", Value = "Gear" });

            Assert.Equal(SelectedCommandResult.Success, Execute(Command.Properties, new ExampleApplicationApi(_owner, new[] { Co("gear.prt") })));

            Assert.Equal(new[] { "@Summary.Part=P-7", "@Summary.Title=Gear" }, Lines("gear.prt"));
            // The stored properties are sorted because only their set is checked, not their order.
            Assert.Equal(new[] { "Part=P-7", "Title=Gear" }, Stored("gear.prt").FileProperties.Select(p => p.Property + "=" + p.Value).OrderBy(p => p));
        }

        [Fact]
        public void UpdateLinksWritesTheVaultsValuesAndLinkedFieldsIntoTheDocument()
        {
            // The file's Part and Title both differ from the vault: Part must take N-42, the value
            // of the linked Number field, and Title must take Gear, the vault's file property.
            var gear = Add("gear.prt", 2, true, "@Summary.Part=P-7", "@Summary.Title=Old").Versions[0];
            gear.FileProperties.Add(new VaultFileProperty { Context = "Summary", Property = "Title", Value = "Gear" });
            gear.Fields.Add(new VaultValue { Name = "Number", Value = "N-42" });

            Assert.Equal(SelectedCommandResult.Success, Execute(Command.UpdateLinks, new ExampleApplicationApi(_owner, new[] { Co("gear.prt") })));

            Assert.Equal(new[] { "@Summary.Part=N-42", "@Summary.Title=Gear" }, Lines("gear.prt"));
        }

        [Fact]
        public void CopyStructureCopiesTheStructureWithTheChosenDrawingAndChecksItIn()
        {
            // top.asm references gear.prt and top.drw references top.asm; the Uses and Shows
            // relations added to _data below mirror these references.
            var top = Add("top.asm", 3, false, "@Summary.Title=Top", "gear.prt").Versions[0];
            var gear = Add("gear.prt", 2, false).Versions[0];
            var drawing = Add("top.drw", 4, false, "top.asm").Versions[0];
            _data.Relations.Add(new VaultRelation { TypeId = 5, ParentVersionId = top.Id, ChildVersionId = gear.Id });
            _data.Relations.Add(new VaultRelation { TypeId = 6, ParentVersionId = drawing.Id, ChildVersionId = top.Id });
            var api = new ExampleApplicationApi(_owner, new[] { Co("top.asm") });
            int step = 0;
            // The timer fires inside the copy form's modal loop. The first tick that finds the
            // form visible presses OK, the second selects and ticks the related drawing's node,
            // and later ticks press OK until the form is gone.
            var timer = new Timer { Interval = 200, Enabled = true };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "CopyStructureForm" && f.Visible);
                if (form == null) return;
                var tree = Find<Control>(form, "compilationSelectorTreeRelated").Controls.OfType<TreeView>().Single();
                if (step++ == 1)
                {
                    // The related drawing of the copied assembly is chosen too: space on its node.
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    Press(tree, Keys.Space);
                    return;
                }
                Find<Button>(form, "buttonOk").PerformClick();
            };

            var result = Execute(Command.CopyStructure, api);
            // Disposed after Execute so it stops polling for forms once the command is done.
            timer.Dispose();

            Assert.Equal(SelectedCommandResult.Success, result);
            // Registering the copies gives them the built-in properties, their original name and path among them.
            Func<string, string[]> builtin = f => new[] { "OriginalName=Copy_top", "OriginalFullPath=" + Co(f), "CheckinDirectory=" + _checkout, "ApplicationVersion=", "FileVersion=" };
            // The copy keeps the Title line, gains the built-in properties and still references
            // the original gear.prt, which is not copied.
            Assert.Equal(new[] { "@Summary.Title=Top" }.Concat(builtin("Copy_top.asm").Select(p => "@Builtin." + p)).Concat(new[] { Co("gear.prt") }), Lines("Copy_top.asm"));
            Assert.Equal(builtin("Copy_top.drw").Select(p => "@Builtin." + p).Concat(new[] { Co("Copy_top.asm") }), Lines("Copy_top.drw"));
            // Both copies are opened in the host, the drawing first.
            Assert.Equal(new[] { "Copy_top.drw", "Copy_top.asm" }, api.OpenDocuments.Select(Path.GetFileName));
            var vault = VaultData.Load(_vault);
            int copy = Stored("Copy_top.asm").Id, copiedDrawing = Stored("Copy_top.drw").Id;
            // In the vault, the copy uses the original gear, and the copied drawing shows the copy
            // rather than top.asm.
            Assert.Contains(vault.Relations, r => r.ParentVersionId == copy && r.ChildVersionId == gear.Id);
            Assert.Contains(vault.Relations, r => r.ParentVersionId == copiedDrawing && r.ChildVersionId == copy);
            Assert.Equal(new[] { "Title=Top" }.Concat(builtin("Copy_top.asm")), Stored("Copy_top.asm").FileProperties.Select(p => p.Property + "=" + p.Value));
        }

        [Fact]
        public void CancellingTheSaveQuestionEndsCopyStructureWithoutChanges()
        {
            Add("top.asm", 3, false);
            var shown = new System.Collections.Generic.List<string>();
            var timer = new Timer { Interval = 200, Enabled = true };
            timer.Tick += (s, e) =>
            {
                // Every visible form other than the owner is recorded and closed, so a wizard that
                // does appear cannot block the test and makes the Empty assertion fail.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != _owner).ToArray())
                {
                    shown.Add(form.Name);
                    form.Close();
                }
            };

            var result = Execute(Command.CopyStructure, new CancellingApi(_owner, Co("top.asm")));
            timer.Dispose();

            // The wizard closes before it is shown; a cancelled wizard ends the command as Success.
            Assert.Equal(SelectedCommandResult.Success, result);
            Assert.Empty(shown);
            // The checkout folder has nothing new and the vault still has one object, so the
            // cancelled command changed neither files nor vault.
            Assert.Equal(new[] { "top.asm" }, Directory.GetFiles(_checkout).Select(Path.GetFileName));
            Assert.Equal(1, VaultData.Load(_vault).Objects.Count);
        }
    }
}
