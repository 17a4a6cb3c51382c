using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GALVELIO.Configuration;
using LockSystem;
using Xunit;

namespace LockSystem.Tests
{
    /// <summary>
    /// Drives modal dialogs as a person would and reads the forms' own fields.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Runs show, which opens a modal dialog, while a timer hands the form open at each tick to
        /// the next step: a step that opens a message box is followed by one that closes it.
        /// </summary>
        public static void Drive(Action show, params Action<Form>[] steps)
        {
            int next = 0;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                if (next >= steps.Length)
                    return;
                // Run outside the tick, so that a message box the step opens lets the timer on.
                Form open = Application.OpenForms[Application.OpenForms.Count - 1];
                Action<Form> step = steps[next++];
                open.BeginInvoke((Action)(() => step(open)));
            };
            timer.Start();
            try { show(); }
            finally { timer.Dispose(); }
            Assert.Equal(steps.Length, next);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static void Click(Form f, string button)
        {
            Field<Button>(f, button).PerformClick();
        }

        /// <summary>
        /// Writes Config.xml beside the program, with the settings that Main.LoadDefault writes
        /// and a list of the given entries, as Main saves it.
        /// </summary>
        public static Config WriteProgramConfig(string password, params (string name, bool visible)[] entries)
        {
            var conf = new Config(Path.Combine(Config.ProgramPath(), "Config.xml"), "LockSystemConfiguration");
            conf.WriteProperty("Admin Password", password);
            conf.WriteProperty("Allow to run new instance of application", false.ToString());
            conf.WriteProperty("Allow to kill an application", false.ToString());
            conf.WriteProperty("LockTaskbar", true.ToString());
            conf.WriteProperty("HideTaskbar", true.ToString());
            conf.WriteProperty("ShowKeyboardButton", true.ToString());
            var list = new AppList(conf, "AppList");
            foreach (var entry in entries)
                list.Add(new App(entry.name, "/bin/true", "", entry.visible, conf, ""));
            conf.WriteProperty(list.ToProperty());
            Assert.Equal(0, conf.Save());
            return conf;
        }

        public static List<string> Shown(AppList list)
        {
            var names = new List<string>();
            foreach (ListViewItem item in list.Items)
                names.Add(item.Text);
            return names;
        }
    }
}
