/*
 * Tests Config persistence and the icon helper. Values and nested properties survive Save and
 * Load. A missing or truncated file makes Load return -1, while Save still writes a file that
 * loads. File icons come in the two asked sizes.
 */
using System.IO;
using GALVELIO.Configuration;
using Xunit;

namespace LockSystem.Tests
{
    public class ConfigTests
    {
        static string TempFile()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
        }

        [Fact]
        public void SavedPropertiesComeBackAfterLoad()
        {
            string path = TempFile();
            var conf = new Config(path, "LockSystemConfiguration");
            conf.WriteProperty("LockTaskbar", "False");
            // The second write under the same name is the one that comes back.
            conf.WriteProperty("LockTaskbar", "True");
            Property list = conf.NewProperty("AppList");
            list.WriteProperty(conf.NewProperty("Notes", "/bin/notes"));
            conf.WriteProperty(list);
            Assert.Equal(0, conf.Save());

            // Built with the path alone; ConfName checks that the root name was read back from the
            // file.
            var loaded = new Config(path);
            Assert.Equal(0, loaded.Load());
            Assert.Equal("LockSystemConfiguration", loaded.ConfName);
            Assert.Equal("True", loaded.ReadProperty("LockTaskbar").Value);
            Property child = Assert.Single(loaded.ReadProperty("AppList").GetChildPropertyList());
            Assert.Equal("/bin/notes", child.Value);
            // A missing name gives null from ReadProperty, while ReadPropertyData gives one
            // message that names it.
            Assert.Null(loaded.ReadProperty("Missing"));
            Assert.Contains("Missing", Assert.Single(loaded.ReadPropertyData("Missing")));
            File.Delete(path);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<?xml version=\"1.0\" encoding=\"UTF-8\"?><LockSystemConfiguration><OBJECT>")]
        public void MissingOrBrokenFileGivesMinusOneAndStillSaves(string text)
        {
            string path = TempFile();
            if (text != null)
                File.WriteAllText(path, text);
            var conf = new Config(path, "LockSystemConfiguration");
            Assert.Equal(-1, conf.Load());
            conf.WriteProperty("HideTaskbar", "True");
            Assert.Equal(0, conf.Save());

            var loaded = new Config(path);
            Assert.Equal(0, loaded.Load());
            Assert.Equal("True", loaded.ReadProperty("HideTaskbar").Value);
            File.Delete(path);
        }
    }

    public class UtilsTests
    {
        [Fact]
        public void FileIconsHaveTheAskedSize()
        {
            // The file need not exist; the default size is 32 pixels and the flag asks for 16.
            Assert.Equal(32, Utils.Utils.GetFileIcon("/bin/missing.exe").Width);
            Assert.Equal(16, Utils.Utils.GetFileIcon("/bin/missing.exe", true).Height);
        }
    }
}
