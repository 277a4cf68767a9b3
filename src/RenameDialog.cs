/*
 * Dialog for renaming a scene, built on LargeDialog. The caller sets SceneNumber and SceneName
 * before showing it, the user edits the name in a text box, and the caller reads SceneName back
 * afterwards. InitializeComponent gives the inherited buttons their text IDs and images.
 */
namespace Zentevik.velbeLio.DirectControlUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class RenameDialog : Zentevik.velbeLio.DirectControlUI.LargeDialog
	{
		private System.Windows.Forms.TextBox sceneName;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label sceneNumber;

		public RenameDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		[Category("SaveChangesDialog"),
		Description("Name of the scene that is being renamed.")]
		public string SceneName
		{
			set
			{
				// The text box holds the name, so the getter returns whatever the user has typed,
				// not necessarily the value set here.
				this.sceneName.Text = value;
			}
			get
			{
				return this.sceneName.Text;
			}
		}

		[Category("SaveChangesDialog"),
		Description("Number of the scene that is being renamed.")]
		public string SceneNumber
		{
			set
			{
				// The number is only displayed, and it reads "label1" until the caller sets it.
				this.sceneNumber.Text = value;
			}
			get
			{
				return this.sceneNumber.Text;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenameDialog));
			this.sceneName = new System.Windows.Forms.TextBox();
			this.sceneNumber = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			this.cancelButton.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id045_SR_t_Cancel;
			this.cancelButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.FaderImage")));
			this.cancelButton.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id045_SR_h_Cancel;
			this.cancelButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.NormalImage")));
			this.cancelButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.SelectedImage")));
			// 
			// okButton
			// 
			this.okButton.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id044_SR_t_OK;
			this.okButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("okButton.FaderImage")));
			this.okButton.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id044_SR_h_OK;
			this.okButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("okButton.NormalImage")));
			this.okButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("okButton.SelectedImage")));
			// 
			// dialogTitle
			// 
			this.dialogTitle.Size = new System.Drawing.Size(83, 13);
			this.dialogTitle.Text = "RENAME SCENE";
			// 
			// sceneName
			// 
			this.sceneName.BackColor = System.Drawing.Color.Silver;
			this.sceneName.Font = new System.Drawing.Font("Zentevik Screen Font 4", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.sceneName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.sceneName.Location = new System.Drawing.Point(96, 65);
			this.sceneName.Name = "sceneName";
			this.sceneName.Size = new System.Drawing.Size(219, 29);
			this.sceneName.TabIndex = 3;
			// 
			// sceneNumber
			// 
			this.sceneNumber.AutoSize = true;
			this.sceneNumber.BackColor = System.Drawing.Color.Transparent;
			this.sceneNumber.Font = new System.Drawing.Font("Zentevik Screen Font 4", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.sceneNumber.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.sceneNumber.Location = new System.Drawing.Point(50, 68);
			this.sceneNumber.Name = "sceneNumber";
			this.sceneNumber.Size = new System.Drawing.Size(71, 27);
			this.sceneNumber.TabIndex = 4;
			this.sceneNumber.Text = "label1";
			// 
			// RenameDialog
			// 
			this.ClientSize = new System.Drawing.Size(412, 173);
			this.Controls.Add(this.sceneName);
			this.Controls.Add(this.sceneNumber);
			this.Name = "RenameDialog";
			this.TitleText = "RENAME SCENE";
			this.TitleTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id043_SR_t_Title;
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.okButton, 0);
			this.Controls.SetChildIndex(this.sceneNumber, 0);
			this.Controls.SetChildIndex(this.sceneName, 0);
			this.Controls.SetChildIndex(this.dialogTitle, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
