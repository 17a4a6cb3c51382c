using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALVELIO.Configuration;

namespace LockSystem
{
    /// <summary>
    /// One program entry of the list. The shown Text is the entry's name; the process it started
    /// last is kept, so a running entry can be restored or killed.
    /// </summary>
    public class App : ListViewItem
    {
#region Variables
        const string AttribParam = "Param";
        const string AttribIconPath = "IconPath";
        const string AttribVisible = "Visible";
        Config Conf;
        Process Proc;
        public new string Name { get { return Text; } set { Text = value; } }
        public string Path;
        public string Param;
        public string IconPath;
        public bool Visible;
        /// <summary>
        /// True while the process this entry started last is still running.
        /// </summary>
        public bool isOn { get { return Proc != null && !Proc.HasExited; } }
        [DllImport("coredll.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);
#endregion
#region Constructors
        public App(string name, string path, string param, bool visible, Config conf, string iconPath)
        {
            Name = name;
            Path = path;
            Param = param;
            Visible = visible;
            Conf = conf;
            IconPath = iconPath;
        }
        /// <summary>
        /// Reads an entry stored by ToProperty: Name and Value hold the name and the path.
        /// </summary>
        public App(Property P)
            : this(P.Name, P.Value, P.Get(AttribParam),
                GALVELIO.Extension.Extension.ToBool(P.Get(AttribVisible)), P.Config, P.Get(AttribIconPath))
        {
        }
#endregion
#region Methods
        public Property ToProperty()
        {
            Property P = Conf.NewProperty(Name, Path);
            P.Set(AttribParam, Param);
            P.Set(AttribIconPath, IconPath);
            P.Set(AttribVisible, Visible.ToString());
            return P;
        }
        public void run()
        {
            Proc = Process.Start(Path, Param);
        }
        /// <summary>
        /// Starts another instance; it becomes the one kept, the earlier one goes on running.
        /// </summary>
        public void runNew()
        {
            run();
        }
        public void kill()
        {
            Proc.Kill();
        }
        public void restore()
        {
            SetForegroundWindow(Proc.MainWindowHandle);
        }
#endregion
    }
}
