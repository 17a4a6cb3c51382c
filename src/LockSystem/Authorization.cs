/*
 * Modal password prompt. OK compares the typed text with the stored "Admin Password" setting and
 * closes with DialogResult.Yes on a match; on a mismatch it warns and stays open. Cancel, or
 * Escape through CancelButton, closes it without Yes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LockSystem
{
    /// <summary>
    /// Asks for the admin password. It closes with DialogResult.Yes only when the entry equals the
    /// "Admin Password" setting.
    /// </summary>
    public class Authorization : Form
    {
#region Variables
        private IContainer components = null;
        private Label label1;
        private TextBox TPassword;
        private Button BOK;
        private Button BCancel;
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
            this.BOK = new System.Windows.Forms.Button();
            this.BCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Password:";
            // 
            // TPassword
            // 
            this.TPassword.Location = new System.Drawing.Point(100, 30);
            this.TPassword.Name = "TPassword";
            this.TPassword.PasswordChar = '*';
            this.TPassword.Size = new System.Drawing.Size(120, 23);
            this.TPassword.TabIndex = 0;
            // 
            // BOK
            // 
            this.BOK.Location = new System.Drawing.Point(148, 70);
            this.BOK.Name = "BOK";
            this.BOK.Size = new System.Drawing.Size(72, 30);
            this.BOK.TabIndex = 1;
            this.BOK.Text = "OK";
            this.BOK.Click += new System.EventHandler(this.BOK_Click);
            // 
            // BCancel
            // 
            this.BCancel.Location = new System.Drawing.Point(14, 70);
            this.BCancel.Name = "BCancel";
            this.BCancel.Size = new System.Drawing.Size(72, 30);
            this.BCancel.TabIndex = 2;
            this.BCancel.Text = "Cancel";
            this.BCancel.Click += new System.EventHandler(this.BCancel_Click);
            // 
            // Authorization
            // 
            this.AcceptButton = this.BOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.BCancel;
            this.ClientSize = new System.Drawing.Size(240, 115);
            this.Controls.Add(this.BCancel);
            this.Controls.Add(this.BOK);
            this.Controls.Add(this.TPassword);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Authorization";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Unlock";
            this.ResumeLayout(false);
        }
#region Constructor
        public Authorization(GALVELIO.Configuration.Config Conf)
        {
            InitializeComponent();
            this.Conf = Conf;
        }
#endregion
#region Events
        private void BOK_Click(object sender, EventArgs e)
        {
            // Exact, case-sensitive string compare, so an empty stored password is matched by an
            // empty box; the setting must be present in Conf.
            if (TPassword.Text == Conf.ReadProperty("Admin Password").Value)
            {
                // Setting DialogResult on a modal form closes it, and the caller checks for Yes.
                DialogResult = DialogResult.Yes;
                return;
            }
            MessageBox.Show("Wrong password.");
            // Clears the box for another try while the dialog stays open.
            TPassword.Text = "";
        }
        private void BCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
#endregion
    }
}
