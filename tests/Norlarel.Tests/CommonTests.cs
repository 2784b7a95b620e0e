/*
 * Tests helpers the client code shares: an ini-style settings file, command icons at stored and
 * scaled sizes, and culture-specific resource texts. It also provides TempFolder, which
 * ClientTests uses for its vault and text folders. The assembly attribute turns off parallel test
 * runs for the whole assembly, because the tests change process-wide state such as environment
 * variables and the resource manager's folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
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
            // The GUID in N format gives 32 hex digits without dashes, so each call creates a new,
            // empty folder.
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
            // Section and key names compare without regard to case. Writing to "vault" replaces
            // the value in the existing [Vault] section, which keeps its first spelling, and
            // reading "server" finds Server.
            settings.WriteValue("vault", "Server", "gamma");

            Assert.Equal("gamma", settings.ReadValue("Vault", "server"));
            Assert.Equal("beta", settings.ReadValue("Other", "Server"));
            // A missing key reads as null, not as an empty string.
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
            // A command without an icon throws FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => Icons.GetIcon("NoSuchCommand", 16));
        }

        [Fact]
        public void IconsOfOtherSizesAreScaledDownFromTheLargeOne()
        {
            // 24 is neither of the stored sizes, so the icon is scaled; the check that its corner
            // pixel is fully transparent shows transparency survives the scaling.
            using (var icon = Icons.GetIcon("DesignLibrary", 24))
            {
                Assert.Equal(new Size(24, 24), icon.Size);
                Assert.Equal(0, icon.GetPixel(0, 0).A);
            }
            using (var red = new Bitmap(32, 32))
            {
                using (var graphics = Graphics.FromImage(red))
                {
                    graphics.Clear(Color.Red);
                }
                // Resize is private and static, so it is reached by reflection and called with a
                // bitmap and the target width and height.
                var resize = typeof(Icons).GetMethod("Resize", BindingFlags.NonPublic | BindingFlags.Static);
                using (var icon = (Bitmap)resize.Invoke(null, new object[] { red, 24, 24 }))
                {
                    // Only the centre pixel is checked; a solid red source must still be solid red
                    // there after scaling from 32 to 24.
                    Assert.Equal(Color.Red.ToArgb(), icon.GetPixel(12, 12).ToArgb());
                }
            }
        }

        [Fact]
        public void ResourceTextsComeFromTheIniFileOfTheCulture()
        {
            string folder = TempFolder();
            // The default file has a comment line, spaces around the equals sign, two %s
            // placeholders and a literal backslash-n, which comes back as Environment.NewLine.
            File.WriteAllLines(Path.Combine(folder, "texts.default.ini"), new[] { "// comment", "Greeting = Hello %s,\\nwelcome to %s" });
            File.WriteAllLines(Path.Combine(folder, "texts.de-DE.ini"), new[] { "Greeting=Hallo %s" });
            NorlarelFileResourceManager.Initialize(folder, "texts");
            var manager = NorlarelFileResourceManager.Get();

            // One argument is given for two placeholders, so the second %s becomes empty.
            Assert.Equal("Hello Ann," + Environment.NewLine + "welcome to ", manager.GetString("Greeting", "Ann"));
            // Asking for de-DE reads texts.de-DE.ini instead of the default file.
            Assert.Equal("Hallo Bo", manager.GetString("Greeting", new System.Globalization.CultureInfo("de-DE"), "Bo"));
            Assert.Equal(SynchronizedResourceManger.KeyNotFoundLiteral, manager.GetString("Missing"));
            // Override does not add a key the files lack; the lookup still returns
            // KeyNotFoundLiteral.
            manager.Override("Missing", "x");
            Assert.Equal(SynchronizedResourceManger.KeyNotFoundLiteral, manager.GetString("Missing"));
        }
    }
}
