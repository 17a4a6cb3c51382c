/*
 * Dialog that shows and edits the admin password and five on/off flags held in Conf. The
 * constructor fills the controls from Conf. Save writes them back as bool.ToString() text under
 * the same names, while Cancel closes without writing, so Conf keeps its earlier values.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LockSystem
{
    /// <summary>
    /// Edits the settings that Main.LoadDefault writes. Save puts them into Conf under the same
    /// names; Config.xml itself is written when Main closes.
    /// </summary>
    public class Settings : Form
    {
#region Variables
        private IContainer components = null;
        private Label label1;
        private TextBox TPassword;
        private CheckBox CRunNew;
        private CheckBox CKill;
        private CheckBox CLockTaskbar;
        private CheckBox CHideTaskbar;
        private CheckBox CShowKeyboard;
        private Button BSave;
        private Button BCancel;
        const string PasswordName = "Admin Password";
        /// <summary>
        /// The names of the flags, in the order of the check boxes in Flags.
        /// </summary>
        static readonly string[] FlagNames = { "Allow to run new instance of application",
            "Allow to kill an application", "LockTaskbar", "HideTaskbar", "ShowKeyboardButton" };
        /// <summary>
        /// Index i pairs with FlagNames[i], so both arrays must keep the same order and length.
        /// </summary>
        CheckBox[] Flags;
        GALVELIO.Configuration.Config Conf;
#endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.TPassword = new System.Windows.Forms.TextBox();
            this.CRunNew = new System.Windows.Forms.CheckBox();
            this.CKill = new System.Windows.Forms.CheckBox();
            this.CLockTaskbar = new System.Windows.Forms.CheckBox();
            this.CHideTaskbar = new System.Windows.Forms.CheckBox();
            this.CShowKeyboard = new System.Windows.Forms.CheckBox();
            this.BSave = new System.Windows.Forms.Button();
            this.BCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 20);
            this.label1.Text = "Admin Password:";
            // 
            // TPassword
            // 
            this.TPassword.Location = new System.Drawing.Point(140, 30);
            this.TPassword.Name = "TPassword";
            this.TPassword.Size = new System.Drawing.Size(120, 23);
            this.TPassword.TabIndex = 0;
            // 
            // CRunNew
            // 
            this.CRunNew.Location = new System.Drawing.Point(14, 67);
            this.CRunNew.Name = "CRunNew";
            this.CRunNew.Size = new System.Drawing.Size(300, 20);
            this.CRunNew.TabIndex = 1;
            this.CRunNew.Text = "Allow to run new instance of application";
            // 
            // CKill
            // 
            this.CKill.Location = new System.Drawing.Point(14, 97);
            this.CKill.Name = "CKill";
            this.CKill.Size = new System.Drawing.Size(300, 20);
            this.CKill.TabIndex = 2;
            this.CKill.Text = "Allow to kill an application";
            // 
            // CLockTaskbar
            // 
            this.CLockTaskbar.Location = new System.Drawing.Point(14, 127);
            this.CLockTaskbar.Name = "CLockTaskbar";
            this.CLockTaskbar.Size = new System.Drawing.Size(300, 20);
            this.CLockTaskbar.TabIndex = 3;
            this.CLockTaskbar.Text = "LockTaskbar";
            // 
            // CHideTaskbar
            // 
            this.CHideTaskbar.Location = new System.Drawing.Point(14, 157);
            this.CHideTaskbar.Name = "CHideTaskbar";
            this.CHideTaskbar.Size = new System.Drawing.Size(300, 20);
            this.CHideTaskbar.TabIndex = 4;
            this.CHideTaskbar.Text = "HideTaskbar";
            // 
            // CShowKeyboard
            // 
            this.CShowKeyboard.Location = new System.Drawing.Point(14, 187);
            this.CShowKeyboard.Name = "CShowKeyboard";
            this.CShowKeyboard.Size = new System.Drawing.Size(300, 20);
            this.CShowKeyboard.TabIndex = 5;
            this.CShowKeyboard.Text = "ShowKeyboardButton";
            // 
            // BSave
            // 
            this.BSave.Location = new System.Drawing.Point(188, 220);
            this.BSave.Name = "BSave";
            this.BSave.Size = new System.Drawing.Size(72, 30);
            this.BSave.TabIndex = 6;
            this.BSave.Text = "Save";
            this.BSave.Click += new System.EventHandler(this.BSave_Click);
            // 
            // BCancel
            // 
            this.BCancel.Location = new System.Drawing.Point(14, 220);
            this.BCancel.Name = "BCancel";
            this.BCancel.Size = new System.Drawing.Size(72, 30);
            this.BCancel.TabIndex = 7;
            this.BCancel.Text = "Cancel";
            this.BCancel.Click += new System.EventHandler(this.BCancel_Click);
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(330, 265);
            this.Controls.Add(this.BCancel);
            this.Controls.Add(this.BSave);
            this.Controls.Add(this.CShowKeyboard);
            this.Controls.Add(this.CHideTaskbar);
            this.Controls.Add(this.CLockTaskbar);
            this.Controls.Add(this.CKill);
            this.Controls.Add(this.CRunNew);
            this.Controls.Add(this.TPassword);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.ResumeLayout(false);
        }
#region Constructor
        public Settings(GALVELIO.Configuration.Config Conf)
        {
            InitializeComponent();
            // Must come after InitializeComponent, which creates the check boxes; before it every
            // element would be null.
            Flags = new CheckBox[] { CRunNew, CKill, CLockTaskbar, CHideTaskbar, CShowKeyboard };
            this.Conf = Conf;
            LoadData();
        }
#endregion
#region Methods
        private void LoadData()
        {
            TPassword.Text = Conf.ReadProperty(PasswordName).Value;
            // Each flag must already be stored and must parse with bool.Parse, for example "True"
            // or "False"; text such as "yes" throws FormatException from ToBool.
            for (int i = 0; i < Flags.Length; i++)
                Flags[i].Checked = GALVELIO.Extension.Extension.ToBool(Conf.ReadProperty(FlagNames[i]).Value);
        }
        private void Save()
        {
            // Writing a name that is already stored replaces its value, so the last write wins.
            Conf.WriteProperty(PasswordName, TPassword.Text);
            for (int i = 0; i < Flags.Length; i++)
                Conf.WriteProperty(FlagNames[i], Flags[i].Checked.ToString());
        }
#endregion
#region Events
        private void BSave_Click(object sender, EventArgs e)
        {
            Save();
            Close();
        }
        private void BCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
#endregion
    }
}
