/*
 * Form that edits one App in an AppList, or creates a new App when none is passed in. The
 * constructor builds the controls and copies the App's fields into them. Save validates the text
 * boxes, then either builds a new App and adds it, or writes the fields back and calls Modify; it
 * closes the form only when validation succeeds. Remove and Cancel close the form directly. One
 * OpenFileDialog serves both browse buttons, which switch its filter before showing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LockSystem
{
    public class AppEditor : Form
    {
#region Variables
        private IContainer components;
        private OpenFileDialog Browser;
        private Button BCancel;
        private Button BRemove;
        private Button BSave;
        private Panel panel1;
        private Panel panel4;
        private Panel panel3;
        private Panel panel2;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox TName;
        private TextBox TPath;
        private TextBox TParams;
        private CheckBox CIsVisible;
        private Button BBrowsePath;
        private Button BBrowseIcon;
        private TextBox TIcon;
        private Label label4;
        /// <summary>
        /// List that Save adds to or modifies and that Remove removes from.
        /// </summary>
        AppList Applications;
        /// <summary>
        /// Null means the form creates a new App; otherwise this App is edited in place.
        /// </summary>
        App CurrApp;
        /// <summary>
        /// Passed to the App constructor when a new entry is created.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppEditor));
            this.Browser = new System.Windows.Forms.OpenFileDialog();
            this.BCancel = new System.Windows.Forms.Button();
            this.BRemove = new System.Windows.Forms.Button();
            this.BSave = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TName = new System.Windows.Forms.TextBox();
            this.TPath = new System.Windows.Forms.TextBox();
            this.TParams = new System.Windows.Forms.TextBox();
            this.CIsVisible = new System.Windows.Forms.CheckBox();
            this.BBrowsePath = new System.Windows.Forms.Button();
            this.BBrowseIcon = new System.Windows.Forms.Button();
            this.TIcon = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Browser
            // 
            this.Browser.Filter = "exe files|*.exe";
            this.Browser.InitialDirectory = "\\";
            // 
            // BCancel
            // 
            this.BCancel.Dock = System.Windows.Forms.DockStyle.Top;
            this.BCancel.Location = new System.Drawing.Point(0, 0);
            this.BCancel.Name = "BCancel";
            this.BCancel.Size = new System.Drawing.Size(72, 43);
            this.BCancel.TabIndex = 0;
            this.BCancel.Text = "Cancel";
            this.BCancel.Click += new System.EventHandler(this.BCancel_Click);
            // 
            // BRemove
            // 
            this.BRemove.Dock = System.Windows.Forms.DockStyle.Top;
            this.BRemove.Location = new System.Drawing.Point(0, 0);
            this.BRemove.Name = "BRemove";
            this.BRemove.Size = new System.Drawing.Size(494, 43);
            this.BRemove.TabIndex = 1;
            this.BRemove.Text = "Remove";
            this.BRemove.Click += new System.EventHandler(this.BRemove_Click);
            // 
            // BSave
            // 
            this.BSave.Dock = System.Windows.Forms.DockStyle.Top;
            this.BSave.Location = new System.Drawing.Point(0, 0);
            this.BSave.Name = "BSave";
            this.BSave.Size = new System.Drawing.Size(72, 43);
            this.BSave.TabIndex = 2;
            this.BSave.Text = "Save";
            this.BSave.Click += new System.EventHandler(this.BSave_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 412);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(638, 43);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.BRemove);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(72, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(494, 43);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.BSave);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(566, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(72, 43);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.BCancel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(72, 43);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 20);
            this.label1.Text = "Name:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(14, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 20);
            this.label2.Text = "Path:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(14, 101);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 20);
            this.label3.Text = "Params:";
            // 
            // TName
            // 
            this.TName.Location = new System.Drawing.Point(78, 30);
            this.TName.Name = "TName";
            this.TName.Size = new System.Drawing.Size(100, 23);
            this.TName.TabIndex = 9;
            // 
            // TPath
            // 
            this.TPath.Location = new System.Drawing.Point(78, 64);
            this.TPath.Name = "TPath";
            this.TPath.Size = new System.Drawing.Size(65, 23);
            this.TPath.TabIndex = 10;
            // 
            // TParams
            // 
            this.TParams.Location = new System.Drawing.Point(78, 98);
            this.TParams.Name = "TParams";
            this.TParams.Size = new System.Drawing.Size(100, 23);
            this.TParams.TabIndex = 11;
            // 
            // CIsVisible
            // 
            this.CIsVisible.Checked = true;
            this.CIsVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CIsVisible.Location = new System.Drawing.Point(14, 166);
            this.CIsVisible.Name = "CIsVisible";
            this.CIsVisible.Size = new System.Drawing.Size(100, 20);
            this.CIsVisible.TabIndex = 12;
            this.CIsVisible.Text = "is visible";
            // 
            // BBrowsePath
            // 
            this.BBrowsePath.Location = new System.Drawing.Point(149, 64);
            this.BBrowsePath.Name = "BBrowsePath";
            this.BBrowsePath.Size = new System.Drawing.Size(29, 23);
            this.BBrowsePath.TabIndex = 13;
            this.BBrowsePath.Text = "...";
            this.BBrowsePath.Click += new System.EventHandler(this.BBrowsePath_Click);
            // 
            // BBrowseIcon
            // 
            this.BBrowseIcon.Location = new System.Drawing.Point(149, 132);
            this.BBrowseIcon.Name = "BBrowseIcon";
            this.BBrowseIcon.Size = new System.Drawing.Size(29, 23);
            this.BBrowseIcon.TabIndex = 20;
            this.BBrowseIcon.Text = "...";
            this.BBrowseIcon.Click += new System.EventHandler(this.BBrowseIcon_Click);
            // 
            // TIcon
            // 
            this.TIcon.Location = new System.Drawing.Point(78, 132);
            this.TIcon.Name = "TIcon";
            this.TIcon.Size = new System.Drawing.Size(65, 23);
            this.TIcon.TabIndex = 19;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(14, 135);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 20);
            this.label4.Text = "Icon:";
            // 
            // AppEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Controls.Add(this.BBrowseIcon);
            this.Controls.Add(this.TIcon);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.BBrowsePath);
            this.Controls.Add(this.CIsVisible);
            this.Controls.Add(this.TParams);
            this.Controls.Add(this.TPath);
            this.Controls.Add(this.TName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppEditor";
            this.Text = "AppEditor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
#region Constructor
        /// <summary>
        /// InitializeComponent must run before LoadData, which writes into the text boxes that it
        /// creates.
        /// </summary>
        public AppEditor(AppList Applications, App CurrApp, GALVELIO.Configuration.Config Conf)
        {
            InitializeComponent();
            this.Applications = Applications;
            this.CurrApp = CurrApp;
            this.Conf = Conf;
            LoadData();
        }
#endregion 
#region Methods
        /// <summary>
        /// With no App, the boxes stay empty and the checkbox keeps its designer default of
        /// checked.
        /// </summary>
        private void LoadData()
        {
            if (CurrApp != null)
            {
                TName.Text = CurrApp.Name;
                TPath.Text = CurrApp.Path;
                TParams.Text = CurrApp.Param;
                TIcon.Text = CurrApp.IconPath;
                CIsVisible.Checked = CurrApp.Visible;
            }
        }
        private void Save()
        {
            // If validation fails the method returns without closing, so the user can correct the
            // fields after the message box explains the problem.
            if (CurrApp == null)
            {
                if (!isNewDataCorrect())
                    return;
                CurrApp = new App(TName.Text, TPath.Text, TParams.Text, CIsVisible.Checked, Conf,TIcon.Text);
                Applications.Add(CurrApp);
                Close();
            }
            else
            {
                // Edits skip the duplicate-name check, so renaming an App to a name that already
                // exists is accepted.
                if (!isModifiedDataCorrect())
                    return;
                CurrApp.Name = TName.Text;
                CurrApp.Path = TPath.Text;
                CurrApp.Param = TParams.Text;
                CurrApp.IconPath = TIcon.Text;
                CurrApp.Visible = CIsVisible.Checked;
                Applications.Modify(CurrApp);
                Close();
            }
        }
#region Cheking
        private bool isNewDataCorrect()
        {
            // Each item's Text is compared with the typed name before the empty checks run, so a
            // duplicate is reported even ahead of an empty path.
            foreach (App App in Applications.Items)
                if (App.Text == TName.Text)
                {
                    MessageBox.Show("The name already exists.");
                    return false;
                }
            if (TName.Text == "")
            {
                MessageBox.Show("The name is empty.");
                return false;
            }
            else if (TPath.Text == "")
            {
                MessageBox.Show("The path is empty.");
                return false;
            }
            return true;
        }
        private bool isModifiedDataCorrect()
        {
            if (TName.Text == "")
            {
                MessageBox.Show("The name is empty.");
                return false;
            }
            else if (TPath.Text == "")
            {
                MessageBox.Show("The path is empty.");
                return false;
            }
            return true;
        }
#endregion
#endregion

#region Events
        private void BCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void BRemove_Click(object sender, EventArgs e)
        {
            // Removes CurrApp and closes at once, with no confirmation.
            Applications.Remove(CurrApp);
            Close();
        }
        private void BSave_Click(object sender, EventArgs e)
        {
            Save();
        }
        private void BBrowsePath_Click(object sender, EventArgs e)
        {
            // The filter is reset because the icon button leaves the shared dialog set to all
            // files.
            Browser.Filter = "exe files|*.exe";
            if (Browser.ShowDialog() != DialogResult.OK)
                return;
            TPath.Text = Browser.FileName;
            // An empty icon box defaults to the chosen executable's path.
            if (TIcon.Text == "")
                TIcon.Text = Browser.FileName;
        }
        private void BBrowseIcon_Click(object sender, EventArgs e)
        {
            Browser.Filter = "all files|*.*";
            if (Browser.ShowDialog() != DialogResult.OK)
                return;
            TIcon.Text = Browser.FileName;
        }
#endregion
    }
}
