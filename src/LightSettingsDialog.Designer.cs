namespace Zentevik.velbeLio.DirectControlUI
{
	partial class LightSettingsDialog
	{
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LightSettingsDialog));
			this.colourSelector = new ColourSelector();
			this.SuspendLayout();
			// 
			// enabledToggle
			// 
			this.enabledToggle.ButtonTextID = TextAssets.ID.id028_SPL_t_Enable;
			this.enabledToggle.ButtonTextIDSelected = TextAssets.ID.id028_SPL_t_Disable;
			this.enabledToggle.InfoTextID = TextAssets.ID.id028_SPL_h_Enable;
			this.enabledToggle.InfoTextIDSelected = TextAssets.ID.id028_SPL_h_Disable;
			this.enabledToggle.Location = new System.Drawing.Point(6, 222);
			this.enabledToggle.Padding = new System.Windows.Forms.Padding(10);
			this.enabledToggle.SwitchImages = false;
			this.enabledToggle.Toggled += new ToggleButton.ToggleButtonToggledHandler(this.enabledToggle_Toggled);
			// 
			// cancelButton
			// 
			this.cancelButton.ButtonTextID = TextAssets.ID.id030_SPL_t_Cancel;
			this.cancelButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.FaderImage")));
			this.cancelButton.InfoTextID = TextAssets.ID.id030_SPL_h_Cancel;
			this.cancelButton.Location = new System.Drawing.Point(187, 222);
			this.cancelButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.NormalImage")));
			this.cancelButton.Padding = new System.Windows.Forms.Padding(10);
			this.cancelButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.SelectedImage")));
			this.cancelButton.Clicked += new ActionButton.ActionButtonClickedHandler(this.cancelButton_Clicked);
			// 
			// okButton
			// 
			this.okButton.ButtonTextID = TextAssets.ID.id029_SPL_t_OK;
			this.okButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("okButton.FaderImage")));
			this.okButton.InfoTextID = TextAssets.ID.id029_SPL_h_OK;
			this.okButton.Location = new System.Drawing.Point(113, 222);
			this.okButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("okButton.NormalImage")));
			this.okButton.Padding = new System.Windows.Forms.Padding(10);
			this.okButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("okButton.SelectedImage")));
			this.okButton.Clicked += new ActionButton.ActionButtonClickedHandler(this.okButton_Clicked);
			// 
			// dialogTitle
			// 
			this.dialogTitle.Font = new System.Drawing.Font("Zentevik Screen Font 4", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dialogTitle.Location = new System.Drawing.Point(224, 1);
			this.dialogTitle.Size = new System.Drawing.Size(38, 14);
			// 
			// colourSelector
			// 
			this.colourSelector.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.colourSelector.ColourPickerLabel = TextAssets.ID.id027_SPL_t_Hue;
			this.colourSelector.HueInfoText = TextAssets.ID.id027_SPL_h_Hue;
			this.colourSelector.Location = new System.Drawing.Point(56, 33);
			this.colourSelector.MaximumSize = new System.Drawing.Size(203, 184);
			this.colourSelector.MinimumSize = new System.Drawing.Size(203, 184);
			this.colourSelector.Name = "colourSelector";
			this.colourSelector.SaturationInfoText = TextAssets.ID.id027_SPL_h_Saturation;
			this.colourSelector.Size = new System.Drawing.Size(203, 184);
			this.colourSelector.SliderInfoText = TextAssets.ID.id026_SPL_h_Brightness;
			this.colourSelector.SliderLabel = TextAssets.ID.id026_SPL_t_Brightness;
			this.colourSelector.TabIndex = 4;
			this.colourSelector.Changed += new ColourSelector.ColourSelectorChangedHandler(this.colourSelector_Changed);
			// 
			// LightSettingsDialog
			// 
			this.BackgroundImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.LightSettingsDialog_bg;
			this.ClientSize = new System.Drawing.Size(271, 248);
			this.Controls.Add(this.colourSelector);
			this.Name = "LightSettingsDialog";
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.enabledToggle, 0);
			this.Controls.SetChildIndex(this.dialogTitle, 0);
			this.Controls.SetChildIndex(this.okButton, 0);
			this.Controls.SetChildIndex(this.colourSelector, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private ColourSelector colourSelector;
	}
}
