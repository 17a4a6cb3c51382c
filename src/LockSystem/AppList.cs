using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALVELIO.Configuration;

namespace LockSystem
{
    /// <summary>
    /// The list of program entries. Every entry is kept in Apps; Items holds the ones shown, which
    /// while locked are only the visible ones.
    /// </summary>
    public class AppList : ListView
    {
#region Variables
        Config Conf;
        string ListName;
        List<App> Apps = new List<App>();
#endregion
#region Constructors
        public AppList(Config Conf, string name)
        {
            this.Conf = Conf;
            ListName = name;
            LargeImageList = new ImageList();
            LargeImageList.ImageSize = new Size(32, 32);
        }
        public AppList(Property P)
            : this(P.Config, P.Name)
        {
        }
#endregion
#region Methods
        /// <summary>
        /// Adds one entry for each child of P.
        /// </summary>
        public void Load(Property P)
        {
            foreach (Property child in P.GetChildPropertyList())
                Add(new App(child));
        }
        /// <summary>
        /// A new property holding every entry, hidden ones included.
        /// </summary>
        public Property ToProperty()
        {
            Property P = Conf.NewProperty(ListName);
            foreach (App app in Apps)
                P.WriteProperty(app.ToProperty());
            return P;
        }
        public void Add(App app)
        {
            Apps.Add(app);
            Items.Add(app);
            SetIcon(app);
        }
        /// <summary>
        /// Called after the entry's fields were changed; the name shows already, the icon follows.
        /// </summary>
        public void Modify(App app)
        {
            SetIcon(app);
        }
        public void Remove(App app)
        {
            if (app == null) return;
            Apps.Remove(app);
            Items.Remove(app);
        }
        public void HideInvisibleApps()
        {
            foreach (App app in Apps)
                if (!app.Visible)
                    Items.Remove(app);
        }
        public void ShowAllApps()
        {
            Items.Clear();
            Items.AddRange(Apps.ToArray());
        }
        private void SetIcon(App app)
        {
            LargeImageList.Images.Add(Utils.Utils.GetFileIcon(app.IconPath));
            app.ImageIndex = LargeImageList.Images.Count - 1;
        }
#endregion
    }
}
