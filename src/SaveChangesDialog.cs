/*
 * Asks the user to confirm saving changes to a scene, whose name is shown in a label. The
 * constructor's flag picks one of two text sets for the title, the message lines and the OK/cancel
 * button texts and hints. The caller sets SceneName before showing the dialog.
 */
namespace Zentevik.velbeLio.DirectControlUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class SaveChangesDialog : Zentevik.velbeLio.DirectControlUI.LargeDialog
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label sceneName;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label2;

		public SaveChangesDialog(bool directSave)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This runs after InitializeComponent so these texts replace the designer values. With
			// true the SS1 set is used and the second message line is blanked; with false the SS2
			// set fills both lines.
			if (directSave)
			{
				this.dialogTitle.Text = TextAssets.GetString(TextAssets.ID.id035_SS1_t_Title);
				this.label1.Text = TextAssets.GetString(TextAssets.ID.id036_SS1_t_Save);
				this.label2.Text = "";
				this.okButton.ButtonTextID        = TextAssets.ID.id037_SS1_t_OK;
				this.okButton.InfoTextID          = TextAssets.ID.id037_SS1_h_OK;
				this.cancelButton.ButtonTextID    = TextAssets.ID.id038_SS1_t_Cancel;
				this.cancelButton.InfoTextID      = TextAssets.ID.id038_SS1_h_Cancel;
			}
			else
			{
				this.dialogTitle.Text = TextAssets.GetString(TextAssets.ID.id039_SS2_t_Title);
				this.label1.Text = TextAssets.GetString(TextAssets.ID.id040_SS2_t_Save);
				this.label2.Text = TextAssets.GetString(TextAssets.ID.id095_SS2_t_Save2);
				this.okButton.ButtonTextID        = TextAssets.ID.id041_SS2_t_OK;
				this.okButton.InfoTextID          = TextAssets.ID.id041_SS2_h_OK;
				this.cancelButton.ButtonTextID    = TextAssets.ID.id042_SS2_t_Cancel;
				this.cancelButton.InfoTextID      = TextAssets.ID.id042_SS2_h_Cancel;
			}
		}

		[Category("SaveChangesDialog"),
		Description("Name of the scene that changed.")]
		public string SceneName
		{
			set
			{
				// Until this is set, the label shows the designer text "03 WEIRD LIGHTS".
				this.sceneName.Text = value;
			}
			get
			{
				return this.sceneName.Text;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only when disposing is true; the base class then
			// releases its own resources.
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveChangesDialog));
			this.label1 = new System.Windows.Forms.Label();
			this.sceneName = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			this.cancelButton.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id038_SS1_t_Cancel;
			this.cancelButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.FaderImage")));
			this.cancelButton.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id038_SS1_h_Cancel;
			this.cancelButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.NormalImage")));
			this.cancelButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.SelectedImage")));
			// 
			// okButton
			// 
			this.okButton.ButtonTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id037_SS1_t_OK;
			this.okButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("okButton.FaderImage")));
			this.okButton.InfoTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id037_SS1_h_OK;
			this.okButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("okButton.NormalImage")));
			this.okButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("okButton.SelectedImage")));
			// 
			// dialogTitle
			// 
			this.dialogTitle.Size = new System.Drawing.Size(94, 14);
			this.dialogTitle.Text = "SAVE CHANGES";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(40, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(211, 15);
			this.label1.TabIndex = 3;
			this.label1.Text = "Saving these changes will overwrite scene";
			// 
			// sceneName
			// 
			this.sceneName.AutoSize = true;
			this.sceneName.BackColor = System.Drawing.Color.Transparent;
			this.sceneName.Font = new System.Drawing.Font("Zentevik Screen Font 4", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.sceneName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.sceneName.Location = new System.Drawing.Point(39, 73);
			this.sceneName.Name = "sceneName";
			this.sceneName.Size = new System.Drawing.Size(156, 22);
			this.sceneName.TabIndex = 3;
			this.sceneName.Text = "03 WEIRD LIGHTS";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(39, 105);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(211, 15);
			this.label2.TabIndex = 4;
			this.label2.Text = "Saving these changes will overwrite scene";
			// 
			// SaveChangesDialog
			// 
			this.ClientSize = new System.Drawing.Size(412, 173);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.sceneName);
			this.Name = "SaveChangesDialog";
			this.TitleText = "SAVE CHANGES";
			this.TitleTextID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID.id039_SS2_t_Title;
			this.Controls.SetChildIndex(this.okButton, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.sceneName, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.dialogTitle, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
