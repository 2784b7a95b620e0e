using System;
using System.IO;
using Norlarel.Common;
using Norlarel.Common.Resources;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Norlarel.Tests
{
    public class CommonTests
    {
        internal static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "norlarel-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void SettingsAreWrittenAndReadThroughTheIniCalls()
        {
            string file = Path.Combine(TempFolder(), "settings.ini");
            var settings = new ClassicSettingFileManager(file);
            settings.WriteValue("Vault", "Server", "alpha");
            settings.WriteValue("Other", "Server", "beta");
            settings.WriteValue("vault", "Server", "gamma");

            Assert.Equal("gamma", settings.ReadValue("Vault", "server"));
            Assert.Equal("beta", settings.ReadValue("Other", "Server"));
            Assert.Null(settings.ReadValue("Vault", "Missing"));
            Assert.Equal(new[] { "[Vault]", "Server=gamma", "[Other]", "Server=beta" }, File.ReadAllLines(file));
        }

        [Fact]
        public void CommandIconsLoadInBothSizes()
        {
            using (var icon = Icons.GetIcon("DesignLibrary", 32))
            {
                Assert.Equal(32, icon.Width);
            }
            using (var icon = Icons.GetIcon("CheckinCheckout", 16))
            {
                Assert.Equal(16, icon.Height);
            }
            Assert.Throws<FileNotFoundException>(() => Icons.GetIcon("NoSuchCommand", 16));
        }

        [Fact]
        public void ResourceTextsComeFromTheIniFileOfTheCulture()
        {
            string folder = TempFolder();
            File.WriteAllLines(Path.Combine(folder, "texts.default.ini"), new[] { "// comment", "Greeting = Hello %s,\\nwelcome to %s" });
            File.WriteAllLines(Path.Combine(folder, "texts.de-DE.ini"), new[] { "Greeting=Hallo %s" });
            NorlarelFileResourceManager.Initialize(folder, "texts");
            var manager = NorlarelFileResourceManager.Get();

            Assert.Equal("Hello Ann," + Environment.NewLine + "welcome to ", manager.GetString("Greeting", "Ann"));
            Assert.Equal("Hallo Bo", manager.GetString("Greeting", new System.Globalization.CultureInfo("de-DE"), "Bo"));
            Assert.Equal(SynchronizedResourceManger.KeyNotFoundLiteral, manager.GetString("Missing"));
            manager.Override("Missing", "x");
            Assert.Equal(SynchronizedResourceManger.KeyNotFoundLiteral, manager.GetString("Missing"));
        }
    }
}
