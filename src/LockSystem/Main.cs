/*
 * Turns the form into a full-screen launcher that limits the device to a configured list of
 * applications until an authorised user unlocks it. The constructor loads settings and the
 * application list from Config.xml in the folder given by ProgramPath, or writes defaults when
 * that fails, and then locks straight away. While locked, activating a list item starts the
 * application, or, if it is already running, shows a button row to restore it, kill it or start
 * another instance. While unlocked, activating an item opens its editor. Locking disables the
 * Exit, Edit and Tools menus and, depending on settings, disables or hides the taskbar; unlocking
 * needs the authorization dialog and undoes all of it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.WindowsCE.Forms;
using System.Runtime.InteropServices;

namespace LockSystem
{
	/// <summary>
	/// Main form
	/// </summary>
	public class Main : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu MainMenu;
		private System.Windows.Forms.MenuItem MFile;
		private System.Windows.Forms.MenuItem MUnlock;
		private System.Windows.Forms.MenuItem MExit;
		private System.Windows.Forms.MenuItem MEdit;
		private System.Windows.Forms.MenuItem MAdd;
		private System.Windows.Forms.MenuItem MModify;
		private System.Windows.Forms.MenuItem MDelete;
		private System.Windows.Forms.MenuItem MTools;
		private System.Windows.Forms.MenuItem MSettings;
		private System.Windows.Forms.MenuItem MAbout;
		private System.Windows.Forms.Panel PanelMain;
		private System.Windows.Forms.Panel PanelTop;
		private System.Windows.Forms.Panel PanelButtons;
		private System.Windows.Forms.Panel PanelButtonKR;
		private System.Windows.Forms.Button BRunNew;
		private System.Windows.Forms.Button BKill;
		private System.Windows.Forms.Panel PanelButtonRC;
		private System.Windows.Forms.Button BRestore;
		private System.Windows.Forms.Button BCancel;	
		private Microsoft.WindowsCE.Forms.InputPanel Keyboard;
		private System.Windows.Forms.Button BKeyb;
		private System.Windows.Forms.Panel PanelStatus;
		private System.Windows.Forms.StatusBar Status;
		private System.Windows.Forms.ImageList imageList1;
		
		/// <summary>
		/// Core state flag: it decides what activating an item does and whether the form may close.
		/// </summary>
		bool isLocked = false;
		AppList Applications;
		/// <summary>
		/// The application most recently activated from the list; the Restore, Kill and Run buttons
		/// act on it, so they depend on Applications_ItemActivate having set it first.
		/// </summary>
		App CurrApp;
		private GALVELIO.Configuration.Config Conf;
		/// <summary>
		/// Win32 calls from the Windows CE core library, used to find the taskbar window by class
		/// name and then hide, show, disable or enable it.
		/// </summary>
		[DllImport("coredll.dll", CharSet = CharSet.Auto)]
		static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
		[DllImport("coredll.dll", CharSet = CharSet.Auto)]
		static extern bool ShowWindow(IntPtr hwnd, int nCmdShow); 
		[DllImport("coredll.dll", CharSet = CharSet.Auto)]
		static extern bool EnableWindow(IntPtr hwnd, bool enabled);
		string version = "0.1 beta"; //hehe ver

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout: the action button row is docked at the bottom of the main panel, and
		/// the status bar and keyboard button share a bottom panel. The form has no border and no
		/// control box, so it shows no close box.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			this.MainMenu = new System.Windows.Forms.MainMenu();
			this.MFile = new System.Windows.Forms.MenuItem();
			this.MUnlock = new System.Windows.Forms.MenuItem();
			this.MExit = new System.Windows.Forms.MenuItem();
			this.MEdit = new System.Windows.Forms.MenuItem();
			this.MAdd = new System.Windows.Forms.MenuItem();
			this.MModify = new System.Windows.Forms.MenuItem();
			this.MDelete = new System.Windows.Forms.MenuItem();
			this.MTools = new System.Windows.Forms.MenuItem();
			this.MSettings = new System.Windows.Forms.MenuItem();
			this.MAbout = new System.Windows.Forms.MenuItem();
			this.PanelMain = new System.Windows.Forms.Panel();
			this.PanelButtons = new System.Windows.Forms.Panel();
			this.PanelButtonKR = new System.Windows.Forms.Panel();
			this.BRunNew = new System.Windows.Forms.Button();
			this.BKill = new System.Windows.Forms.Button();
			this.PanelButtonRC = new System.Windows.Forms.Panel();
			this.BRestore = new System.Windows.Forms.Button();
			this.BCancel = new System.Windows.Forms.Button();
			this.PanelTop = new System.Windows.Forms.Panel();
			this.Keyboard = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.BKeyb = new System.Windows.Forms.Button();
			this.PanelStatus = new System.Windows.Forms.Panel();
			this.Status = new System.Windows.Forms.StatusBar();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.PanelMain.SuspendLayout();
			this.PanelButtons.SuspendLayout();
			this.PanelButtonKR.SuspendLayout();
			this.PanelButtonRC.SuspendLayout();
			this.PanelStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainMenu
			// 
			this.MainMenu.MenuItems.Add(this.MFile);
			this.MainMenu.MenuItems.Add(this.MEdit);
			this.MainMenu.MenuItems.Add(this.MTools);
			this.MainMenu.MenuItems.Add(this.MAbout);
			// 
			// MFile
			// 
			this.MFile.MenuItems.Add(this.MUnlock);
			this.MFile.MenuItems.Add(this.MExit);
			this.MFile.Text = "File";
			// 
			// MUnlock
			// 
			this.MUnlock.Text = "Unlock";
			this.MUnlock.Click += new System.EventHandler(this.MUnlock_Click);
			// 
			// MExit
			// 
			this.MExit.Text = "Exit";
			this.MExit.Click += new System.EventHandler(this.MExit_Click);
			// 
			// MEdit
			// 
			this.MEdit.MenuItems.Add(this.MAdd);
			this.MEdit.MenuItems.Add(this.MModify);
			this.MEdit.MenuItems.Add(this.MDelete);
			this.MEdit.Text = "Edit";
			// 
			// MAdd
			// 
			this.MAdd.Text = "Add";
			this.MAdd.Click += new System.EventHandler(this.MAdd_Click);
			// 
			// MModify
			// 
			this.MModify.Text = "Modify";
			this.MModify.Click += new System.EventHandler(this.MModify_Click);
			// 
			// MDelete
			// 
			this.MDelete.Text = "Delete";
			this.MDelete.Click += new System.EventHandler(this.MDelete_Click);
			// 
			// MTools
			// 
			this.MTools.MenuItems.Add(this.MSettings);
			this.MTools.Text = "Tools";
			// 
			// MSettings
			// 
			this.MSettings.Text = "Settings";
			this.MSettings.Click += new System.EventHandler(this.MSettings_Click);
			// 
			// MAbout
			// 
			this.MAbout.Text = "About";
			this.MAbout.Click += new System.EventHandler(this.MAbout_Click);
			// 
			// PanelMain
			// 
			this.PanelMain.Controls.Add(this.PanelButtons);
			this.PanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelMain.Location = new System.Drawing.Point(0, 29);
			this.PanelMain.Name = "PanelMain";
			this.PanelMain.Size = new System.Drawing.Size(638, 402);
			// 
			// PanelButtons
			// 
			this.PanelButtons.Controls.Add(this.PanelButtonKR);
			this.PanelButtons.Controls.Add(this.PanelButtonRC);
			this.PanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PanelButtons.Location = new System.Drawing.Point(0, 376);
			this.PanelButtons.Name = "PanelButtons";
			this.PanelButtons.Size = new System.Drawing.Size(638, 26);
			this.PanelButtons.VisibleChanged += new System.EventHandler(this.PanelButtons_VisibleChanged);
			// 
			// PanelButtonKR
			// 
			this.PanelButtonKR.Controls.Add(this.BRunNew);
			this.PanelButtonKR.Controls.Add(this.BKill);
			this.PanelButtonKR.Dock = System.Windows.Forms.DockStyle.Right;
			this.PanelButtonKR.Location = new System.Drawing.Point(527, 0);
			this.PanelButtonKR.Name = "PanelButtonKR";
			this.PanelButtonKR.Size = new System.Drawing.Size(111, 26);
			// 
			// BRunNew
			// 
			this.BRunNew.Dock = System.Windows.Forms.DockStyle.Right;
			this.BRunNew.Location = new System.Drawing.Point(56, 0);
			this.BRunNew.Name = "BRunNew";
			this.BRunNew.Size = new System.Drawing.Size(55, 26);
			this.BRunNew.TabIndex = 5;
			this.BRunNew.Text = "Run";
			this.BRunNew.Click += new System.EventHandler(this.BRunNew_Click);
			// 
			// BKill
			// 
			this.BKill.Dock = System.Windows.Forms.DockStyle.Left;
			this.BKill.Location = new System.Drawing.Point(0, 0);
			this.BKill.Name = "BKill";
			this.BKill.Size = new System.Drawing.Size(55, 26);
			this.BKill.TabIndex = 4;
			this.BKill.Text = "Kill";
			this.BKill.Click += new System.EventHandler(this.BKill_Click);
			// 
			// PanelButtonRC
			// 
			this.PanelButtonRC.Controls.Add(this.BRestore);
			this.PanelButtonRC.Controls.Add(this.BCancel);
			this.PanelButtonRC.Dock = System.Windows.Forms.DockStyle.Left;
			this.PanelButtonRC.Location = new System.Drawing.Point(0, 0);
			this.PanelButtonRC.Name = "PanelButtonRC";
			this.PanelButtonRC.Size = new System.Drawing.Size(111, 26);
			// 
			// BRestore
			// 
			this.BRestore.Dock = System.Windows.Forms.DockStyle.Right;
			this.BRestore.Location = new System.Drawing.Point(56, 0);
			this.BRestore.Name = "BRestore";
			this.BRestore.Size = new System.Drawing.Size(55, 26);
			this.BRestore.TabIndex = 4;
			this.BRestore.Text = "Restore";
			this.BRestore.Click += new System.EventHandler(this.BRestore_Click);
			// 
			// BCancel
			// 
			this.BCancel.Dock = System.Windows.Forms.DockStyle.Left;
			this.BCancel.Location = new System.Drawing.Point(0, 0);
			this.BCancel.Name = "BCancel";
			this.BCancel.Size = new System.Drawing.Size(55, 26);
			this.BCancel.TabIndex = 2;
			this.BCancel.Text = "Cancel";
			this.BCancel.Click += new System.EventHandler(this.BCancel_Click);
			// 
			// PanelTop
			// 
			this.PanelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelTop.Location = new System.Drawing.Point(0, 0);
			this.PanelTop.Name = "PanelTop";
			this.PanelTop.Size = new System.Drawing.Size(638, 29);
			// 
			// BKeyb
			// 
			this.BKeyb.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.BKeyb.Dock = System.Windows.Forms.DockStyle.Right;
			this.BKeyb.Location = new System.Drawing.Point(609, 0);
			this.BKeyb.Name = "BKeyb";
			this.BKeyb.Size = new System.Drawing.Size(29, 24);
			this.BKeyb.TabIndex = 1;
			this.BKeyb.Text = "abc";
			this.BKeyb.Click += new System.EventHandler(this.BKeyb_Click);
			// 
			// PanelStatus
			// 
			this.PanelStatus.Controls.Add(this.Status);
			this.PanelStatus.Controls.Add(this.BKeyb);
			this.PanelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PanelStatus.Location = new System.Drawing.Point(0, 431);
			this.PanelStatus.Name = "PanelStatus";
			this.PanelStatus.Size = new System.Drawing.Size(638, 24);
			// 
			// Status
			// 
			this.Status.Location = new System.Drawing.Point(0, 0);
			this.Status.Name = "Status";
			this.Status.Size = new System.Drawing.Size(609, 24);
			// 
			// imageList1
			// 
			this.imageList1.Images.Clear();
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
			// 
			// Main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.ControlBox = false;
			this.Controls.Add(this.PanelMain);
			this.Controls.Add(this.PanelStatus);
			this.Controls.Add(this.PanelTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Menu = this.MainMenu;
			this.Name = "Main";
			this.Text = "LockSystem";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Main_Closing);
			this.PanelMain.ResumeLayout(false);
			this.PanelButtons.ResumeLayout(false);
			this.PanelButtonKR.ResumeLayout(false);
			this.PanelButtonRC.ResumeLayout(false);
			this.PanelStatus.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		public Main()
		{   
			InitializeComponent();
			// Sizes the form to the full bounds of the primary screen, including the area the
			// taskbar would occupy.
			Height = Screen.PrimaryScreen.Bounds.Height;
			Width = Screen.PrimaryScreen.Bounds.Width;
			Conf = new GALVELIO.Configuration.Config(GALVELIO.Configuration.Config.ProgramPath()
				+"\\"+"Config.xml", "LockSystemConfiguration");
			// LoadConfig must run before Lock, because Lock reads settings from Conf and hides
			// apps through Applications, and LoadConfig is what creates Applications.
			LoadConfig();
			Lock();
			Applications.Update();
		}
		private void Main_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing is refused while locked, but the configuration is still saved on every close
			// attempt, including refused ones.
			if (isLocked) e.Cancel = true;
			SaveConfig();			
		}
		#region method init
		private void LoadConfig()
		{					
			// A Load result of 0 is treated as success; a missing AppList property also sends
			// control to the defaults branch.
			if (Conf.Load() == 0 && 
				Conf.ReadProperty("AppList") != null)
			{
				Applications = new AppList(Conf.ReadProperty("AppList"));
				Applications.Load(Conf.ReadProperty("AppList"));
			}
			else
			{				
				MessageBox.Show("Incorrect or missing configuration. \nLoading defaults...");
				LoadDefault();					
				// The default branch builds an AppList from Conf and its key, then writes the list
				// back into Conf as a property.
				Applications = new AppList(Conf, "AppList");				
				Conf.WriteProperty(Applications.ToProperty());				
			}
			// Passed null arguments because the same method also serves as the Settings dialog's
			// Closed handler.
			LoadSettings(null,null);			
			// Places the list inside the main panel so it fills the space above the docked button
			// row, which stays hidden until a running application is activated.
			Applications.Parent = PanelMain;
			Applications.Dock = DockStyle.Fill;			
			Applications.ItemActivate += new EventHandler(Applications_ItemActivate);
			PanelButtons.Visible = false;
		}		
		private void LoadDefault()
		{
			// Defaults: an empty admin password, running new instances and killing both
			// disallowed, the taskbar locked and hidden, and the keyboard button shown.
			Conf.WriteProperty("Admin Password","");
			Conf.WriteProperty("Allow to run new instance of application",false.ToString());
			Conf.WriteProperty("Allow to kill an application",false.ToString());
			Conf.WriteProperty("LockTaskbar",true.ToString());
			Conf.WriteProperty("HideTaskbar",true.ToString());
			Conf.WriteProperty("ShowKeyboardButton",true.ToString());
		}
		private void LoadSettings(object sender, System.EventArgs e)
		{
			// If a key is missing or its value fails to convert, the exception is caught and
			// shown; buttons set before the failing line keep their new visibility.
			try
			{
				BKill.Visible = GALVELIO.Extension.Extension.ToBool (Conf.ReadProperty("Allow to kill an application").Value);
				BRunNew.Visible = GALVELIO.Extension.Extension.ToBool (Conf.ReadProperty("Allow to run new instance of application").Value);
				BKeyb.Visible = GALVELIO.Extension.Extension.ToBool (Conf.ReadProperty("ShowKeyboardButton").Value);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Settings not loaded properly. \n" + ex);
			}
		}
		#endregion
		#region Applications methods		
		private void Applications_ItemActivate(object sender, System.EventArgs e)
		{
 			// FocusedItem is cast to App, so every item in the list is expected to be an App; it
 			// may be null when nothing is focused, and then there is nothing to do.
 			CurrApp = (App)Applications.FocusedItem;			
			if (CurrApp == null) return;
			// Locked: a running app disables the list and shows the action row, which the row's
			// buttons later undo; a stopped app is simply started. Unlocked: the item opens in the
			// editor.
			if (isLocked )
			{
				try
				{
					
					if (CurrApp.isOn)
					{
						Applications.Enabled = false;
						PanelButtons.Visible = true;
					}
					else
					{					
						CurrApp.run();
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show("Problem starting application: "+CurrApp.Text+"\n" + ex);
				}				
			}
			else
			{
				ModifyApplication(CurrApp);
			}
		}
		#endregion
		#region Configuration methods
		private void SaveConfig() 
		{
			// Writes the current list back as a property before saving, so changes made to
			// Applications reach the file.
			Conf.WriteProperty(Applications.ToProperty());			
			Conf.Save();
		}
		#endregion
		#region Lock
		/////////////////////////////LOCK/////////////////////////////
		private void Lock()
		{
			isLocked = true;			
			HideMenus();
			Applications.HideInvisibleApps();			
			try
			{
				// The two taskbar settings are read independently; hiding also sets the window
				// back to Normal, reversing the Maximized state that UnLock sets.
				if (GALVELIO.Extension.Extension.ToBool(Conf.ReadProperty("LockTaskbar").Value)) LockTaskbar();
				if (GALVELIO.Extension.Extension.ToBool(Conf.ReadProperty("HideTaskbar").Value))
				{
					HideTaskbar();
					WindowState = FormWindowState.Normal;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("Settings not loaded properly. \n" + ex);
			}
		}
		private void UnLock()
		{
			// Unlocking restores the taskbar whatever the LockTaskbar and HideTaskbar settings
			// say, and maximizes the window.
			isLocked = false;
			PanelButtons.Visible = false;
			ShowMenus();
			Applications.ShowAllApps();			
			UnLockTaskbar();
			ShowTaskbar();
			WindowState = FormWindowState.Maximized;
		}
		private void HideTaskbar() //use it only with locked taskbar
		{		
			// HHTaskBar is the class name of the Windows CE shell taskbar; ShowWindow command 0
			// hides it.
			IntPtr hwnd = FindWindow("HHTaskBar",null);
			ShowWindow(hwnd,0);				
		}
		private void ShowTaskbar()
		{
			IntPtr hwnd = FindWindow("HHTaskBar",null);
			// ShowWindow command 5 shows the taskbar again.
			ShowWindow(hwnd,5);	
		}
		private void LockTaskbar()
		{
			IntPtr hwnd = FindWindow("HHTaskBar",null);
			// Disabling the window stops it from taking input while it stays on screen.
			EnableWindow(hwnd,false);
		}
		private void UnLockTaskbar()
		{
			IntPtr hwnd = FindWindow("HHTaskBar",null);
			EnableWindow(hwnd,true);
		}
		
		/// <summary>
		/// The File menu, which holds Unlock, and the About menu stay enabled, so the user can
		/// still unlock.
		/// </summary>
		private void HideMenus()
		{
			MExit.Enabled = false;
			MEdit.Enabled = false;
			MTools.Enabled = false;
		}
		private void ShowMenus()
		{
			MExit.Enabled = true;
			MEdit.Enabled = true;
			MTools.Enabled = true;
		}
		#endregion
		#region Main Menu
		/////////////////////////////MAIN MENU////////////////////////
		private void MUnlock_Click(object sender, System.EventArgs e)
		{			
			MenuItem mUnlock = (MenuItem)sender;			
			// The item's caption also records the state: "Lock" means the program is currently
			// unlocked. Unlocking happens only when the authorization dialog returns Yes.
			if (mUnlock.Text == "Lock") 
			{
				Lock();
				mUnlock.Text = "Unlock";
			}
			else 
			{
				Authorization A = new Authorization(Conf);
				if (A.ShowDialog() == DialogResult.Yes)
				{					
					UnLock();
					mUnlock.Text = "Lock";
				}
			}			
		}
		private void MExit_Click(object sender, System.EventArgs e)
		{
			// Exit is enabled only while unlocked, so Main_Closing lets this close go through
			// after saving.
			Close();
		}
		private void MAdd_Click(object sender, System.EventArgs e)
		{
			// Opens the same editor as ModifyApplication, but with no App passed.
			AppEditor AEd = new AppEditor(Applications,null,Conf);
			AEd.ShowDialog();
		}
		private void MModify_Click(object sender, System.EventArgs e)
		{
			ModifyApplication((App)Applications.FocusedItem);
		}
		private void ModifyApplication(App app)
		{
			// Returns quietly when nothing is focused.
			if (app == null) return;
			try
			{
				AppEditor AEd = new AppEditor(Applications,app,Conf);
				AEd.ShowDialog();
			}
			catch(Exception ex)
			{
				MessageBox.Show("Problem editing application: "+app.Text+"\n" + ex);
			}
		}
		private void MDelete_Click(object sender, System.EventArgs e)
		{
			Applications.Remove((App)Applications.FocusedItem);
		}
		#endregion
		#region Buttons methods
		/////////////////////////BUTTONS METHODS///////////////////
		#region Cancel Restore btns
		private void BCancel_Click(object sender, System.EventArgs e)
		{
			// Leaves the running app untouched; it only hides the row and re-enables the list that
			// activation disabled.
			PanelButtons.Visible = false;
			Applications.Enabled = true;
		}
		private void BRestore_Click(object sender, System.EventArgs e)
		{
			// The finally block re-enables the list and hides the row whether or not restoring
			// failed; Kill and Run follow the same pattern.
			try
			{
				CurrApp.restore();			
			}			
			catch(Exception ex)
			{
				MessageBox.Show("Problem restoring application: "+CurrApp.Text+"\n" + ex);
			}
			finally
			{
				Applications.Enabled = true;
				PanelButtons.Visible = false;
			}
		}
		#endregion 

		#region Kill RunNew btns
		private void BKill_Click(object sender, System.EventArgs e)
		{
			try
			{
				CurrApp.kill();
			}
			catch(Exception ex)
			{
				MessageBox.Show("Problem killing application: "+CurrApp.Text+"\n" + ex);
			}
			finally
			{
				Applications.Enabled = true;
				PanelButtons.Visible = false;
			}
		}
		private void BRunNew_Click(object sender, System.EventArgs e)
		{
			try
			{
				CurrApp.runNew();
			}
			catch(Exception ex)
			{
				MessageBox.Show("Problem starting new instance of application: "+CurrApp.Text+"\n" + ex);
			}
			finally
			{
				Applications.Enabled = true;
				PanelButtons.Visible = false;
			}		
		}
		#endregion
		#endregion
		#region About, Settings  keyb
		////////////////////ABOUT, SETTINGS & KEYB/////////////////////
		private void MSettings_Click(object sender, System.EventArgs e)
		{
			Settings s = new Settings(Conf);
			// Hooked before ShowDialog, so closing the Settings dialog re-reads the flags and
			// updates button visibility.
			s.Closed += new EventHandler(LoadSettings);
			s.ShowDialog();
		}		
		private void BKeyb_Click(object sender, System.EventArgs e)
		{			
			// Each press toggles the soft input panel.
			Keyboard.Enabled = !Keyboard.Enabled;
		}
		#endregion
		#region Buttons Visible - StatusBar
		/// <summary>
		/// Fires when the panel is shown or hidden through Visible, and sets the status text to
		/// match.
		/// </summary>
		private void PanelButtons_VisibleChanged(object sender, System.EventArgs e)
		{
			if (PanelButtons.Visible) 
			{
				Status.Text = "What to do with selected app?";
			}
			else 
			{
				Status.Text = "";
			}
		}
		#endregion
		#region About & info
		private void MAbout_Click(object sender, System.EventArgs e)
		{
			// Shows the program name together with the version field.
			MessageBox.Show("ELock "+version+ "\n\n" +
				"Programmer contact and support:\nJan Nowak, support@vendor.example");
		}
		#endregion
	}
}
