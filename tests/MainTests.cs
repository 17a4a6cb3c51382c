/*
 * Tests the Main form end to end on a Config.xml written beside the program. It starts locked with
 * hidden entries left out, and only the right password unlocks it and enables the admin menus.
 * Saved settings reach Conf and decide which buttons show, while cancelled settings change
 * nothing. Modal dialogs are worked through Ui.Drive.
 */
using System.Reflection;
using System.Windows.Forms;
using GALVELIO.Configuration;
using Xunit;

namespace LockSystem.Tests
{
    public class MainTests
    {
        [Fact]
        public void StartsLockedWithTheStoredEntries()
        {
            // Empty password, with one visible and one hidden entry.
            Ui.WriteProgramConfig("", ("Notes", true), ("Admin", false));
            using (var main = new Main())
            {
                Assert.True(Ui.Field<bool>(main, "isLocked"));
                Assert.False(Ui.Field<MenuItem>(main, "MEdit").Enabled);
                AppList list = Ui.Field<AppList>(main, "Applications");
                Assert.Equal(new[] { "Notes" }, Ui.Shown(list));
                // Activated with no item focused, nothing is started and the form stays.
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { System.EventArgs.Empty });
                Assert.Null(Ui.Field<App>(main, "CurrApp"));
            }
        }

        [Fact]
        public void UnlockTakesOnlyTheAdminPassword()
        {
            Ui.WriteProgramConfig("secret", ("Notes", true), ("Admin", false));
            using (var main = new Main())
            {
                MenuItem unlock = Ui.Field<MenuItem>(main, "MUnlock");
                // Steps in order: an empty password, which opens a message box; closing that box;
                // then Cancel, leaving Main locked.
                Ui.Drive(unlock.PerformClick,
                    f => { Ui.Field<TextBox>(f, "TPassword").Text = ""; Ui.Click(f, "BOK"); },
                    box => box.Close(),
                    f => Ui.Click(f, "BCancel"));
                // The menu item still reads Unlock, so the lock state did not change.
                Assert.Equal("Unlock", unlock.Text);
                Assert.False(Ui.Field<MenuItem>(main, "MTools").Enabled);

                // With the right password the dialog returns Yes and Main unlocks.
                Ui.Drive(unlock.PerformClick,
                    f => { Ui.Field<TextBox>(f, "TPassword").Text = "secret"; Ui.Click(f, "BOK"); });
                Assert.Equal("Lock", unlock.Text);
                Assert.True(Ui.Field<MenuItem>(main, "MEdit").Enabled);
                Assert.True(Ui.Field<MenuItem>(main, "MExit").Enabled);
                // Once unlocked, every entry shows, the hidden one included.
                Assert.Equal(new[] { "Notes", "Admin" }, Ui.Shown(Ui.Field<AppList>(main, "Applications")));
            }
        }

        [Fact]
        public void SavedSettingsReachConfAndTheButtons()
        {
            Ui.WriteProgramConfig("");
            using (var main = new Main())
            {
                // A control reports Visible as false while its form or parent is hidden, so the
                // form and panel are shown first to let the buttons' own state be read.
                main.Show();
                Ui.Field<Panel>(main, "PanelButtons").Visible = true;
                Assert.False(Ui.Field<Button>(main, "BKill").Visible);
                Ui.Drive(Ui.Field<MenuItem>(main, "MSettings").PerformClick, f =>
                {
                    Ui.Field<TextBox>(f, "TPassword").Text = "new";
                    Ui.Field<CheckBox>(f, "CKill").Checked = true;
                    Ui.Field<CheckBox>(f, "CShowKeyboard").Checked = false;
                    Ui.Click(f, "BSave");
                });
                // This is the same Config object that Settings wrote into, so no save is needed to
                // see the values.
                Config conf = Ui.Field<Config>(main, "Conf");
                Assert.Equal("new", conf.ReadProperty("Admin Password").Value);
                Assert.Equal("True", conf.ReadProperty("Allow to kill an application").Value);
                Assert.Equal("False", conf.ReadProperty("ShowKeyboardButton").Value);
                // Kill was allowed, run-new stays off as written in the file, and the keyboard
                // flag was cleared.
                Assert.True(Ui.Field<Button>(main, "BKill").Visible);
                Assert.False(Ui.Field<Button>(main, "BRunNew").Visible);
                Assert.False(Ui.Field<Button>(main, "BKeyb").Visible);
            }
        }

        [Fact]
        public void CancelledSettingsLeaveConfAsItWas()
        {
            Config conf = Ui.WriteProgramConfig("old");
            // Settings built directly on the Config, without Main.
            Ui.Drive(() => new Settings(conf).ShowDialog(), f =>
            {
                Ui.Field<TextBox>(f, "TPassword").Text = "new";
                Ui.Field<CheckBox>(f, "CLockTaskbar").Checked = false;
                // Cancel after editing must write nothing back.
                Ui.Click(f, "BCancel");
            });
            Assert.Equal("old", conf.ReadProperty("Admin Password").Value);
            Assert.Equal("True", conf.ReadProperty("LockTaskbar").Value);
        }
    }
}
