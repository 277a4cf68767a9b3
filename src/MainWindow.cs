/*
 * The application's main form is a fixed-size shaped window, 802 by 602, holding two panels that
 * overlap, a top menu strip, and a tray icon with its own context menu. The State property is the
 * hub: panel events, tray clicks and menu clicks all set it, which activates one panel and brings
 * the window back to normal size and to the front. The constructor stores one static instance, and
 * the static members reach the form through it. The system menu is altered with user32 calls:
 * Close is swapped for an entry that hides the window, Move is greyed, and the caption style is
 * removed. Exiting stops the scene and saves before the form closes.
 */
using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using Zentevik.velbeLio.DirectControlUI.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Zentevik.velbeLio.DirectControlUI{
   public class MainWindow : ShapedWindow{
        #region Constants

        /// <summary>
        /// This size is applied again on restore, on a system colour change and on every State set.
        /// It matches the designer's ClientSize.
        /// </summary>
        const int MAIN_WINDOW_WIDTH = 802;
        const int MAIN_WINDOW_HEIGHT= 602;

        #region targeting custom system menu
        const string USER_32_DLL = "user32.dll";

        // Menu flags
        const uint SC_CLOSE = 0xf060;
        const uint SC_MOVE = 0xf010;
        /// <summary>
        /// With MF_BYCOMMAND (zero), the position argument of the menu calls is read as a command
        /// identifier rather than a zero-based index.
        /// </summary>
        const uint MF_BYCOMMAND = 0x00000000;
        const uint MF_GRAYED = 0x00000001;
        const uint MF_STRING = 0x00000000;

        // SetWindowPos Flags
        const UInt32 SWP_NOSIZE = 0x0001;
        /// <summary>
        /// Together with SWP_FRAMECHANGED, these make SetWindowPos only recompute the frame after
        /// the style change, without moving, resizing or reordering the window.
        /// </summary>
        const UInt32 SWP_NOMOVE = 0x0002;
        const UInt32 SWP_NOZORDER = 0x0004;
        const UInt32 SWP_FRAMECHANGED = 0x0020;

        // Window Styles
        const int GWL_STYLE = -16;
        const int WS_CAPTION = 0xC00000;

        // Constants for windows messages
        const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// For this message, WParam carries the handle of the menu that is about to open.
        /// </summary>
        const int WM_INITMENUPOPUP = 0x0117;

        // Special constants
        const int SC_RESTORE = 0xF120;
        /// <summary>
        /// This is the command identifier given to the replaced Close entry; WndProc intercepts it
        /// inside WM_SYSCOMMAND.
        /// </summary>
        const int SYSTEM_MENU_CLOSE_ID = 1001;

        // Imports
        [DllImport(USER_32_DLL)]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport(USER_32_DLL)]
        static extern bool ModifyMenu(IntPtr hMenu, uint uPosition, uint uFlags,
                                       uint uIDNewItem, string lpNewItem);

        [DllImport(USER_32_DLL)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport(USER_32_DLL)]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport(USER_32_DLL)]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx,
                                        int cy, UInt32 uFlags);

        [DllImport(USER_32_DLL)]
        static extern bool SetMenuItemBitmaps(IntPtr hMenu, uint uPosition, uint uFlags,
                                                IntPtr hBitmapUnchecked, IntPtr hBitmapChecked);


        [DllImport(USER_32_DLL, EntryPoint = "EnableMenuItem")]
        static extern Boolean EnableMenuItem(IntPtr hMenu, UInt32 uIDEnableItem, UInt32 uEnable);

        #endregion
        #endregion Constants

        public enum DCUIState { Configuration, Scenes };
        #region Fields
        /// <summary>
        /// The static members use this instance; InitializeCustom sets it, so it refers to the last
        /// MainWindow constructed.
        /// </summary>
        static MainWindow instance = null;
        DCUIState currentState = DCUIState.Configuration;
        /// <summary>
        /// OnShown reads this value; any value other than None shows a warning and closes the
        /// window.
        /// </summary>
        static TextAssets.ID errorStateText;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// The error text is stored before initialization so that OnShown sees it.
        /// InitializeComponent must run before InitializeCustom, which wires events on the panels
        /// the designer code creates.
        /// </summary>
        public MainWindow(TextAssets.ID initialErrorText) {
            MainWindow.ErrorStateText = initialErrorText;

            InitializeComponent();
            InitializeCustom();
        }
        #endregion Constructors

        #region system menu handling

        /// <summary>
        /// Passing false to GetSystemMenu edits the window's live menu rather than resetting it.
        /// The same bitmap is used for the checked and unchecked states. Any exception is logged
        /// and swallowed, so the window still opens with the default menu.
        /// </summary>
        private void SetupSystemMenu() {
            try {
                this.FormBorderStyle = FormBorderStyle.FixedSingle;
                this.MaximizeBox = false;
                IntPtr hWnd = this.Handle;
                IntPtr sysMenu = GetSystemMenu(hWnd, false);

                // Replace the Close entry of the system menu with a custom one
                ModifyMenu(sysMenu, MainWindow.SC_CLOSE, (uint)MF_BYCOMMAND, MainWindow.SYSTEM_MENU_CLOSE_ID, "Close");
                IntPtr iptr;
                Bitmap closeImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.systemMenuCross;
                iptr = closeImage.GetHbitmap();
                SetMenuItemBitmaps(sysMenu, SYSTEM_MENU_CLOSE_ID, MF_BYCOMMAND, iptr, iptr);

                // Clearing WS_CAPTION in GWL_STYLE takes effect only after the SetWindowPos call
                // below with SWP_FRAMECHANGED.
                int windowStyle = GetWindowLong(hWnd, GWL_STYLE);
                windowStyle = windowStyle & ~WS_CAPTION;
                SetWindowLong(hWnd, GWL_STYLE, windowStyle);

                SetWindowPos(hWnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOZORDER | SWP_NOSIZE | SWP_FRAMECHANGED | SWP_NOMOVE);
                this.Width = MAIN_WINDOW_WIDTH;
                this.Height = MAIN_WINDOW_HEIGHT;
            } catch (Exception ex) {
                Report.Log(Report.Source.DCUI, "System menu error, {0}", ex.Message);
            }
        }

        /// <summary>
        /// The custom Close returns early, so base processing never sees it and the window is
        /// hidden rather than closed. Restore and colour-change messages reset the size and then
        /// fall through to base processing.
        /// </summary>
        protected override void WndProc(ref Message msg) {
            if (msg.Msg == WM_SYSCOMMAND) {
                switch (msg.WParam.ToInt32()) {
                    case (int)SYSTEM_MENU_CLOSE_ID:
                        this.Hide();
                        return;
                    case SC_RESTORE:
                        this.Width = MAIN_WINDOW_WIDTH;
                        this.Height = MAIN_WINDOW_HEIGHT;
                        break;
                }
            } else if (msg.Msg == WM_INITMENUPOPUP) {
                try {
                    IntPtr sysMenu = new IntPtr(msg.WParam.ToInt32());
                    // This runs for every popup that is initialized, greying Move by command
                    // identifier.
                    EnableMenuItem(sysMenu, SC_MOVE, MF_GRAYED);
                } catch (Exception ex) {
                    Report.Log(Report.Source.DCUI, "System menu error, {0}", ex.Message);
                }
            } else if (msg.Msg == 0x0015) { // WM_SYSCOLORCHANGE
                this.Width = MAIN_WINDOW_WIDTH;
                this.Height = MAIN_WINDOW_HEIGHT;
            }

            base.WndProc(ref msg);
        }

        #endregion system menu handling

        /// <summary>
        /// The two panels share SetState, and the top menu and the tray menu share one renderer.
        /// The Menu dropdown shows no image or check margins. SetupSystemMenu runs last and reads
        /// Handle, which creates the native window if it does not exist yet.
        /// </summary>
        private void InitializeCustom(){
            MainWindow.instance = this;

            configurationViewPanel.StateChangeEvent += SetState;
            scenesViewPanel.StateChangeEvent += SetState;

            // customize menus
            ToolStripRenderer renderer = new DCUIToolStripRenderer();
            menuStrip.Renderer = renderer;
            systemTrayMenuStrip.Renderer = renderer;
            ((ToolStripDropDownMenu)(this.menuToolStripMenuItem.DropDown)).ShowImageMargin = false;
            ((ToolStripDropDownMenu)(this.menuToolStripMenuItem.DropDown)).ShowCheckMargin = false;

            //set the text of the notify icon
            notifyIcon.Text = TextAssets.GetString(this.TextID);

            SetupSystemMenu();
		}

      /// <summary>
      /// This adapts the panels' StateChangeEvent to the State setter.
      /// </summary>
      private void SetState(DCUIState newState) {
         State = newState;
      }

      /// <summary>
      /// The setter deactivates the other panel before activating the requested one. An
      /// unrecognized value is logged but still stored, and the window is still shown. Every set,
      /// even to the current state, re-shows a hidden window, restores it from minimized and brings
      /// it to the front.
      /// </summary>
      public DCUIState State {
         get {
            return currentState;
         }
            
         set {
            switch (value) {
               case DCUIState.Configuration:
                  scenesViewPanel.Active = false;
                  configurationViewPanel.Active = true;
                  break;
               case DCUIState.Scenes:
                  configurationViewPanel.Active = false;
                  scenesViewPanel.Active = true;
                  break;
               default:
                  Report.Log(Report.Source.DCUI, "[EE] Internal error: unrecognized state: {0}.", value);
                  break;
            }
            currentState = value;
            this.ShowInTaskbar = true;
            this.Width = MAIN_WINDOW_WIDTH;
            this.Height = MAIN_WINDOW_HEIGHT;
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
         }
      }

      public static TextAssets.ID ErrorStateText {
         get {
            return errorStateText;
         }
            
         set {
            errorStateText = value;
         }
      }

      /// <summary>
      /// This handler is also wired to the tray's scenes item.
      /// </summary>
      private void notifyIcon_DoubleClick(object sender, EventArgs e) {
         State = DCUIState.Scenes;
         this.BringToFront();
      }

      private void configurationToolStripMenuItem_Click(object sender, EventArgs e) {
         State = DCUIState.Configuration;
         this.BringToFront();
      }


      /// <summary>
      /// This flips the Selected flag on the configuration panel's StopButton; the item's label is
      /// swapped through Suspended.
      /// </summary>
      private void enableAllToolStripMenuItem_Click(object sender, EventArgs e) {
         configurationViewPanel.StopButton.Selected = !configurationViewPanel.StopButton.Selected;
      }

      /// <summary>
      /// Both Exit items, in the tray and in the top menu, use this handler. A minimized window is
      /// restored first. The scene is then stopped, a scene save is checked, and the configuration
      /// is saved before Close raises FormClosing.
      /// </summary>
      private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
         if (this.WindowState == FormWindowState.Minimized) {
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
         }

         SceneDatabase.GetInstance().StopScene(false);
         scenesViewPanel.CheckForSceneSave(false);
         ConfigurationData.Save();
         this.Close();
      }

      /// <summary>
      /// The dialog is modal and owned by this form, and it is disposed once it returns.
      /// </summary>
      private void aboutToolStripMenuItem_Click(object sender, EventArgs e) {
         SmallDialog aboutDialog = new SmallDialog(TextAssets.ID.id113_AM_t_about, TextAssets.ID.id114_version);
         aboutDialog.ShowDialog(this);
         aboutDialog.Dispose();
      }


      private void helpToolStripMenuItem_Click(object sender, EventArgs e){
            Execute(Zentevik.velbeLio.DirectControlUI.Properties.Resources.menu_help);
      }


      private void registerToolStripMenuItem_Click(object sender, EventArgs e){
            Execute(Zentevik.velbeLio.DirectControlUI.Properties.Resources.menu_register);
      }

      private void softwareUpgradeToolStripMenuItem_Click(object sender, EventArgs e){
            Execute(Zentevik.velbeLio.DirectControlUI.Properties.Resources.menu_upgrade);
      }

      /// <summary>
      /// Process.Start receives the resource string as the command. Any failure is logged, not
      /// rethrown, so a menu click cannot crash the form.
      /// </summary>
      private static void Execute(string command){
         try {
            Report.Log(Report.Source.DCUI, "[__] Execute: Execute command '{0}'.", command);
            System.Diagnostics.Process.Start(command);
         } catch (Exception e) {
            Report.Log(Report.Source.DCUI, "[EE] Execute: error executing shell command '{0}': {1}.", command, e.Message);
         }
      }

      /// <summary>
      /// The Configuration state is set first, which also shows the window. When an error text is
      /// pending, the warning is shown modally, the form closes, and the version check is skipped.
      /// </summary>
      protected override void OnShown(EventArgs e){
         base.OnShown(e);

         this.State = DCUIState.Configuration;
         if (MainWindow.ErrorStateText != TextAssets.ID.None) { 
            WarningDialog warningDialog = new WarningDialog(MainWindow.ErrorStateText);
            warningDialog.ShowDialog();
            this.Close();
            return;
         }

         // A version that matches neither accepted string exactly shows a modal warning, but
         // startup continues.
         string version = velbeLioSystem.GetVersion();
                  
            // Warn when the installed version is not a supported one
            if (string.Compare(version, "1.1.1.14 Final (2006-12-22) Retail") != 0 &&
                string.Compare(version, "1.1.2.8 Final (2007-10-10) Retail") != 0)
            { 
                // Show message
                WarningDialog warningIncompatibleVersion = new WarningDialog(TextAssets.ID.id115_unsupported_velbeLio_system);
                warningIncompatibleVersion.ShowDialog(); 
            }            
        }

      private void MainWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            // This flag is raised before the form goes away, during closing.
            DeviceDatabase.GetInstance().Closing = true;
            // Hidden here, on the UI thread: under Mono, a tray icon still shown at exit is hidden
            // by its finalizer after the window system is gone, and the process crashes or hangs.
            notifyIcon.Visible = false;
      }

      /// <summary>
      /// The parameters follow the (sender, argument) shape of an event handler. Nothing happens
      /// until a MainWindow exists; otherwise the text goes to the panel of the current state.
      /// </summary>
      public static void SetInfoTextHandler(Object sender, TextAssets.ID textId) {
            if (MainWindow.instance != null) {
                ViewPanel viewPanel = null;
            switch (instance.State) {
               case DCUIState.Configuration:
                        viewPanel = MainWindow.instance.configurationViewPanel;
                  break;
               case DCUIState.Scenes:
                        viewPanel = MainWindow.instance.scenesViewPanel;
                  break;
               default:
                  Report.Log(Report.Source.DCUI, "[EE] Internal error: unrecognised state: {0}.", MainWindow.instance.State);
                  break;
            }
                viewPanel.InfoText = textId;
         }
      }

      /// <summary>
      /// This property is write-only. True switches the tray item's text and hint to Restart, and
      /// false switches them to Suspend All. Like the two setters below, it assumes the instance
      /// has been set.
      /// </summary>
      public static bool Suspended {
         set {
            MainWindow.instance.enableAllToolStripMenuItem.TextID = value ? TextAssets.ID.id122_TXT_t_Restart : TextAssets.ID.id123_TXT_t_SuspendAll;
            MainWindow.instance.enableAllToolStripMenuItem.InfoTextID = value ? TextAssets.ID.id120_TM_h_Restart : TextAssets.ID.id121_TM_h_SuspendAll;
         }
      }

      /// <summary>
      /// This enables or disables the tray item that opens the scenes view.
      /// </summary>
      public static bool GoToScenesMenuItemEnabled {
         set {
            MainWindow.instance.scenesToolStripMenuItem.Enabled = value;
         }
      }

      public static bool GoToConfigurationMenuItemEnabled {
         set {
            MainWindow.instance.configurationToolStripMenuItem.Enabled = value;
         }
      }

      /// <summary>
      /// Disposing the container also releases the components registered with it, including the
      /// notify icon and the tray menu.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.configurationViewPanel = new Zentevik.velbeLio.DirectControlUI.ConfigurationViewPanel();
            this.scenesViewPanel = new Zentevik.velbeLio.DirectControlUI.ScenesViewPanel();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.systemTrayMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.scenesToolStripMenuItem = new Zentevik.velbeLio.DirectControlUI.DCUIToolStripMenuItem();
            this.configurationToolStripMenuItem = new Zentevik.velbeLio.DirectControlUI.DCUIToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.enableAllToolStripMenuItem = new Zentevik.velbeLio.DirectControlUI.DCUIToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripMenuItem2 = new Zentevik.velbeLio.DirectControlUI.DCUIToolStripMenuItem();
            this.toolStripSeparator3a = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new Zentevik.velbeLio.DirectControlUI.DCUIToolStripMenuItem();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuToolStripMenuItem = new Zentevik.velbeLio.DirectControlUI.DCUIToolStripMenuItem();
            this.helpToolStripMenuItem = new Zentevik.velbeLio.DirectControlUI.DCUIToolStripMenuItem();
            this.aboutToolStripMenuItem = new Zentevik.velbeLio.DirectControlUI.DCUIToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.registerToolStripMenuItem = new Zentevik.velbeLio.DirectControlUI.DCUIToolStripMenuItem();
            this.softwareUpgradeToolStripMenuItem = new Zentevik.velbeLio.DirectControlUI.DCUIToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem1 = new Zentevik.velbeLio.DirectControlUI.DCUIToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.bottomLogo)).BeginInit();
            this.systemTrayMenuStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomLogo
            // 
            this.bottomLogo.Location = new System.Drawing.Point(666, 565);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(775, 2);
            // 
            // minimizeButton
            // 
            this.minimizeButton.Location = new System.Drawing.Point(752, 2);
            // 
            // configurationViewPanel
            // 
            this.configurationViewPanel.BackColor = System.Drawing.Color.Black;
            this.configurationViewPanel.BackgroundImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.configuration_panel_bg;
            this.configurationViewPanel.Font = new System.Drawing.Font("Zentevik Screen Font 4", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.configurationViewPanel.ForeColor = System.Drawing.Color.White;
            this.configurationViewPanel.Location = new System.Drawing.Point(17, 26);
            this.configurationViewPanel.Margin = new System.Windows.Forms.Padding(4);
            this.configurationViewPanel.Name = "configurationViewPanel";
            this.configurationViewPanel.Size = new System.Drawing.Size(768, 523);
            this.configurationViewPanel.TabIndex = 2;
            // 
            // scenesViewPanel
            // 
            this.scenesViewPanel.BackColor = System.Drawing.Color.White;
            this.scenesViewPanel.BackgroundImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.scenes_panel_bg;
            this.scenesViewPanel.Font = new System.Drawing.Font("Zentevik Screen Font 4", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.scenesViewPanel.Location = new System.Drawing.Point(17, 26);
            this.scenesViewPanel.Margin = new System.Windows.Forms.Padding(4);
            this.scenesViewPanel.Name = "scenesViewPanel";
            this.scenesViewPanel.Size = new System.Drawing.Size(768, 523);
            this.scenesViewPanel.TabIndex = 3;
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.systemTrayMenuStrip;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // systemTrayMenuStrip
            // 
            this.systemTrayMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scenesToolStripMenuItem,
            this.configurationToolStripMenuItem,
            this.toolStripSeparator2,
            this.enableAllToolStripMenuItem,
            this.toolStripSeparator3,
            this.helpToolStripMenuItem2,
            this.toolStripSeparator3a,
            this.exitToolStripMenuItem});
            this.systemTrayMenuStrip.Name = "contextMenuStrip";
            this.systemTrayMenuStrip.ShowImageMargin = false;
            this.systemTrayMenuStrip.Size = new System.Drawing.Size(186, 132);
            // 
            // scenesToolStripMenuItem
            // 
            this.scenesToolStripMenuItem.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.scenesToolStripMenuItem.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id060_TM_h_Scene;
            this.scenesToolStripMenuItem.Name = "scenesToolStripMenuItem";
            this.scenesToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.scenesToolStripMenuItem.Text = "Open Scene Settings";
            this.scenesToolStripMenuItem.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id060_TM_t_Scene;
            this.scenesToolStripMenuItem.Click += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.configurationToolStripMenuItem.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id061_TM_h_Configuration;
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.configurationToolStripMenuItem.Text = "Open Configuration";
            this.configurationToolStripMenuItem.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id061_TM_t_Configuration;
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(182, 6);
            // 
            // enableAllToolStripMenuItem
            // 
            this.enableAllToolStripMenuItem.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.enableAllToolStripMenuItem.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id062_TM_h_Stop;
            this.enableAllToolStripMenuItem.Name = "enableAllToolStripMenuItem";
            this.enableAllToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.enableAllToolStripMenuItem.Text = "Stop";
            this.enableAllToolStripMenuItem.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id062_TM_t_Stop;
            this.enableAllToolStripMenuItem.Click += new System.EventHandler(this.enableAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(182, 6);
            // 
            // helpToolStripMenuItem2
            // 
            this.helpToolStripMenuItem2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.helpToolStripMenuItem2.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.helpToolStripMenuItem2.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id055_AM_h_Help;
            this.helpToolStripMenuItem2.Name = "helpToolStripMenuItem2";
            this.helpToolStripMenuItem2.Size = new System.Drawing.Size(185, 22);
            this.helpToolStripMenuItem2.Text = "Help";
            this.helpToolStripMenuItem2.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id055_AM_t_Help;
            this.helpToolStripMenuItem2.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // toolStripSeparator3a
            // 
            this.toolStripSeparator3a.Name = "toolStripSeparator3a";
            this.toolStripSeparator3a.Size = new System.Drawing.Size(182, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.exitToolStripMenuItem.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id063_TM_h_Exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id063_TM_t_Exit;
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.menuStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(55, 2);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.menuStrip.Size = new System.Drawing.Size(163, 24);
            this.menuStrip.TabIndex = 4;
            this.menuStrip.Text = "menuStrip1";
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.toolStripSeparator4,
            this.registerToolStripMenuItem,
            this.softwareUpgradeToolStripMenuItem,
            this.toolStripSeparator5,
            this.exitToolStripMenuItem1});
            this.menuToolStripMenuItem.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.menuToolStripMenuItem.ForeColor = System.Drawing.Color.DimGray;
            this.menuToolStripMenuItem.Image = Zentevik.velbeLio.DirectControlUI.Properties.Resources.menu_arrow_normal;
            this.menuToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
          this.menuToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.menuToolStripMenuItem.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id054_AM_h_Root;
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            this.menuToolStripMenuItem.Size = new System.Drawing.Size(59, 24);
            this.menuToolStripMenuItem.Text = "Menu";
          this.menuToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.menuToolStripMenuItem.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id054_AM_t_Root;
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.helpToolStripMenuItem.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.helpToolStripMenuItem.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id055_AM_h_Help;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id055_AM_t_Help;
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.aboutToolStripMenuItem.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.aboutToolStripMenuItem.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id113_AM_h_about;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.aboutToolStripMenuItem.Text = "about";
            this.aboutToolStripMenuItem.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id113_AM_t_about;
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(164, 6);
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.registerToolStripMenuItem.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.registerToolStripMenuItem.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id057_AM_h_Register;
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.registerToolStripMenuItem.Text = "Register";
            this.registerToolStripMenuItem.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id057_AM_t_Register;
            this.registerToolStripMenuItem.Click += new System.EventHandler(this.registerToolStripMenuItem_Click);
            // 
            // softwareUpgradeToolStripMenuItem
            // 
            this.softwareUpgradeToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.softwareUpgradeToolStripMenuItem.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.softwareUpgradeToolStripMenuItem.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id058_AM_h_Update;
            this.softwareUpgradeToolStripMenuItem.Name = "softwareUpgradeToolStripMenuItem";
            this.softwareUpgradeToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.softwareUpgradeToolStripMenuItem.Text = "Software update";
            this.softwareUpgradeToolStripMenuItem.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id058_AM_t_Update;
            this.softwareUpgradeToolStripMenuItem.Click += new System.EventHandler(this.softwareUpgradeToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(164, 6);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.exitToolStripMenuItem1.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.exitToolStripMenuItem1.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id059_AM_h_Exit;
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(167, 22);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id059_AM_t_Exit;
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // MainWindow
            // 
            this.BackgroundImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.main_window_bg;
            this.ClientSize = new System.Drawing.Size(802, 602);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.scenesViewPanel);
            this.Controls.Add(this.configurationViewPanel);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Direct Control";
            this.TextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id001_G_t_AppName;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.Controls.SetChildIndex(this.closeButton, 0);
            this.Controls.SetChildIndex(this.bottomLogo, 0);
            this.Controls.SetChildIndex(this.minimizeButton, 0);
            this.Controls.SetChildIndex(this.configurationViewPanel, 0);
            this.Controls.SetChildIndex(this.scenesViewPanel, 0);
            this.Controls.SetChildIndex(this.menuStrip, 0);
            ((System.ComponentModel.ISupportInitialize)(this.bottomLogo)).EndInit();
            this.systemTrayMenuStrip.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

      }
      #endregion

      private System.ComponentModel.IContainer components;
      /// <summary>
      /// Both panels share the location (17, 26) and the size 768 by 523, and State makes only one
      /// of them active.
      /// </summary>
      private ConfigurationViewPanel configurationViewPanel;
      private ScenesViewPanel scenesViewPanel;
      private System.Windows.Forms.NotifyIcon notifyIcon;
      private System.Windows.Forms.ContextMenuStrip systemTrayMenuStrip;
      private DCUIToolStripMenuItem scenesToolStripMenuItem;
      private DCUIToolStripMenuItem configurationToolStripMenuItem;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
      /// <summary>
      /// This tray item starts with the Stop texts from the designer code, and Suspended replaces
      /// them later.
      /// </summary>
      private DCUIToolStripMenuItem enableAllToolStripMenuItem;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator3a;
      private DCUIToolStripMenuItem exitToolStripMenuItem;
      private System.Windows.Forms.MenuStrip menuStrip;
      private DCUIToolStripMenuItem menuToolStripMenuItem;
      private DCUIToolStripMenuItem helpToolStripMenuItem;
      /// <summary>
      /// This is the tray copy of Help, and it uses the same click handler as the top menu's Help
      /// item.
      /// </summary>
      private DCUIToolStripMenuItem helpToolStripMenuItem2;
      private DCUIToolStripMenuItem aboutToolStripMenuItem;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
      private DCUIToolStripMenuItem registerToolStripMenuItem;
      private DCUIToolStripMenuItem softwareUpgradeToolStripMenuItem;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
      /// <summary>
      /// This is the top menu's Exit item, and it shares exitToolStripMenuItem_Click with the tray
      /// Exit item.
      /// </summary>
      private DCUIToolStripMenuItem exitToolStripMenuItem1;
   }
}
