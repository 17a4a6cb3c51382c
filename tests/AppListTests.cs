/*
 * Tests AppList and App against a Config in a random temporary file. A saved list loads back with
 * every field, and locking hides only the entries marked invisible while saving still keeps all of
 * them. Edits and removals show both on screen and after a reload, and an entry tracks the process
 * it started last.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using GALVELIO.Configuration;
using Xunit;

namespace LockSystem.Tests
{
    public class AppListTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own file name.
        /// </summary>
        readonly Config Conf = new Config(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml"),
            "LockSystemConfiguration");

        AppList NewList()
        {
            var list = new AppList(Conf, "AppList");
            list.Add(new App("Notes", "/bin/notes", "-n", true, Conf, "/icons/notes.ico"));
            // The second entry is hidden, so tests can see locking at work.
            list.Add(new App("Admin", "/bin/admin", "", false, Conf, ""));
            return list;
        }

        AppList Reload()
        {
            // A second Config over the same file proves the data comes from disk and not from the
            // object in memory.
            var conf = new Config(Conf.PathConfigFile);
            Assert.Equal(0, conf.Load());
            // The AppList constructor takes only the name and Config from the property; Load then
            // adds its children.
            var list = new AppList(conf.ReadProperty("AppList"));
            list.Load(conf.ReadProperty("AppList"));
            return list;
        }

        [Fact]
        public void SavedListLoadsBackWithEveryField()
        {
            Conf.WriteProperty(NewList().ToProperty());
            Assert.Equal(0, Conf.Save());

            AppList list = Reload();
            Assert.Equal(new[] { "Notes", "Admin" }, Ui.Shown(list));
            var notes = (App)list.Items[0];
            Assert.Equal("/bin/notes", notes.Path);
            Assert.Equal("-n", notes.Param);
            Assert.Equal("/icons/notes.ico", notes.IconPath);
            Assert.True(notes.Visible);
            Assert.False(((App)list.Items[1]).Visible);
        }

        [Fact]
        public void LockHidesInvisibleEntriesAndUnlockShowsThem()
        {
            AppList list = NewList();
            list.HideInvisibleApps();
            Assert.Equal(new[] { "Notes" }, Ui.Shown(list));
            Conf.WriteProperty(list.ToProperty());
            // Both entries are saved even though one is hidden at the time.
            Assert.Equal(2, Conf.ReadProperty("AppList").GetChildPropertyList().Count);
            list.ShowAllApps();
            Assert.Equal(new[] { "Notes", "Admin" }, Ui.Shown(list));
        }

        [Fact]
        public void AddModifyAndRemoveChangeWhatIsShownAndSaved()
        {
            AppList list = NewList();
            var mail = new App("Mail", "/bin/mail", "", true, Conf, "");
            list.Add(mail);
            mail.Name = "Post";
            mail.Path = "/bin/post";
            list.Modify(mail);
            // Items[0] is Notes here, so Admin and the renamed Mail remain; Remove(null) must
            // change nothing.
            list.Remove((App)list.Items[0]);
            list.Remove(null);
            Assert.Equal(new[] { "Admin", "Post" }, Ui.Shown(list));

            Conf.WriteProperty(list.ToProperty());
            Conf.Save();
            AppList loaded = Reload();
            Assert.Equal(new[] { "Admin", "Post" }, Ui.Shown(loaded));
            Assert.Equal("/bin/post", ((App)loaded.Items[1]).Path);
        }

        [Fact]
        public void RunKillAndRunNewManageTheProcess()
        {
            var app = new App("Sleep", "/bin/sleep", "30", true, Conf, "");
            Assert.False(app.isOn);
            app.run();
            Assert.True(app.isOn);
            // Proc is private, so the test reads it by reflection.
            Process first = Ui.Field<Process>(app, "Proc");
            app.runNew();
            Process second = Ui.Field<Process>(app, "Proc");
            Assert.NotEqual(first.Id, second.Id);
            Assert.False(first.HasExited);
            app.kill();
            Assert.True(second.WaitForExit(5000));
            // isOn may lag behind the exit, so this polls for up to five seconds (50 x 100 ms).
            for (int i = 0; i < 50 && app.isOn; i++)
                Thread.Sleep(100);
            Assert.False(app.isOn);
            // runNew leaves the first process running, so the test ends it itself.
            first.Kill();
        }
    }
}
