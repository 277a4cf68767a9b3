using System.Drawing;
using System.ComponentModel;
using System;
using System.Windows.Forms;
using Zentevik.velbeLio.DirectControlUI.Properties;
using ID = Zentevik.velbeLio.DirectControlUI.TextAssets.ID;



namespace Zentevik.velbeLio.DirectControlUI
{
    partial class AdjustAnimationDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdjustAnimationDialog));
            this.durationSlider = new DirectControlUI.TimeSlider();
            this.previewButton = new DirectControlUI.ActionButton();
            this.brightnessSlider = new DirectControlUI.DualSlider();
            this.colourSlider = new DirectControlUI.DualSlider();
            this.enableButton = new DirectControlUI.ToggleButton();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.ButtonTextID = TextAssets.ID.id053_SA_t_Cancel;
            this.cancelButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.FaderImage")));
            this.cancelButton.InfoTextID = TextAssets.ID.id053_SA_h_Cancel;
            this.cancelButton.Location = new System.Drawing.Point(360, 288);
            this.cancelButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.NormalImage")));
            this.cancelButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.SelectedImage")));
            this.cancelButton.Clicked += new DirectControlUI.ActionButton.ActionButtonClickedHandler(this.cancelButton_Clicked);
            // 
            // okButton
            // 
            this.okButton.ButtonTextID = TextAssets.ID.id052_SA_t_OK;
            this.okButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("okButton.FaderImage")));
            this.okButton.InfoTextID = TextAssets.ID.id052_SA_h_OK;
            this.okButton.Location = new System.Drawing.Point(289, 288);
            this.okButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("okButton.NormalImage")));
            this.okButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("okButton.SelectedImage")));
            this.okButton.Clicked += new DirectControlUI.ActionButton.ActionButtonClickedHandler(this.okButton_Clicked);
            // 
            // dialogTitle
            // 
            this.dialogTitle.Size = new System.Drawing.Size(218, 16);
            this.dialogTitle.Text = "CREATE OR ADJUST ANIMATION";
            // 
            // durationSlider
            // 
            this.durationSlider.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.durationSlider.InfoText = TextAssets.ID.id049_SA_h_Duration;
            this.durationSlider.Label = TextAssets.ID.id049_SA_t_Duration;
            this.durationSlider.Location = new System.Drawing.Point(42, 151);
            this.durationSlider.MaximumSize = new System.Drawing.Size(373, 53);
            this.durationSlider.MinimumSize = new System.Drawing.Size(373, 53);
            this.durationSlider.Name = "durationSlider";
            this.durationSlider.Size = new System.Drawing.Size(373, 53);
            this.durationSlider.TabIndex = 3;
            this.durationSlider.ValueInSeconds = 5;
            // 
            // previewButton
            // 
            this.previewButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.previewButton.ButtonTextID = TextAssets.ID.id050_SA_t_Preview;
            this.previewButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.previewButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.previewButton.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("previewButton.DisabledWashImage")));
            this.previewButton.FadeInTickDelta = 0.1F;
            this.previewButton.FadeOutTickDelta = 0.1F;
            this.previewButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("previewButton.FaderImage")));
            this.previewButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.previewButton.ImageOffset = new System.Drawing.Point(8, 8);
            this.previewButton.InfoTextID = TextAssets.ID.id050_SA_h_Preview;
            this.previewButton.Location = new System.Drawing.Point(95, 215);
            this.previewButton.Look = ActionButton.ActionButtonLook.Medium;
            this.previewButton.MaximumSize = new System.Drawing.Size(126, 50);
            this.previewButton.MinimumSize = new System.Drawing.Size(126, 50);
            this.previewButton.Mode = DirectControlUI.FocusFader.FaderMode.Mouse;
            this.previewButton.Name = "previewButton";
            this.previewButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("previewButton.NormalImage")));
            this.previewButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("previewButton.SelectedImage")));
            this.previewButton.Size = new System.Drawing.Size(126, 50);
            this.previewButton.TabIndex = 6;
            this.previewButton.TabStop = false;
            this.previewButton.Text = "actionButton1";
            this.previewButton.Click += new System.EventHandler(this.previewButton_Click);
            // 
            // brightnessSlider
            // 
            this.brightnessSlider.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.brightnessSlider.BrightnessStart = 0;
            this.brightnessSlider.BrightnessStop = 100;
            this.brightnessSlider.ColourStart = 0;
            this.brightnessSlider.ColourStop = 360;
            this.brightnessSlider.Direction = DirectControlUI.DualSlider.DirectionMode.Increasing;
            this.brightnessSlider.Location = new System.Drawing.Point(12, 53);
            this.brightnessSlider.MaximumSize = new System.Drawing.Size(403, 43);
            this.brightnessSlider.MinimumSize = new System.Drawing.Size(403, 43);
            this.brightnessSlider.Name = "brightnessSlider";
            this.brightnessSlider.Size = new System.Drawing.Size(403, 43);
            this.brightnessSlider.TabIndex = 7;
            this.brightnessSlider.Text = "dualSlider1";
            this.brightnessSlider.Type = DirectControlUI.DualSlider.DualSliderType.Brightness;
            this.brightnessSlider.V1InfoTextID = TextAssets.ID.id047_SA_h_SliderTop;
            this.brightnessSlider.V2InfoTextID = TextAssets.ID.id047_SA_h_SliderBottom;
            // 
            // colourSlider
            // 
            this.colourSlider.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.colourSlider.BrightnessStart = 0;
            this.colourSlider.BrightnessStop = 100;
            this.colourSlider.ColourStart = 0;
            this.colourSlider.ColourStop = 360;
            this.colourSlider.Direction = DirectControlUI.DualSlider.DirectionMode.Increasing;
            this.colourSlider.Location = new System.Drawing.Point(12, 102);
            this.colourSlider.MaximumSize = new System.Drawing.Size(403, 43);
            this.colourSlider.MinimumSize = new System.Drawing.Size(403, 43);
            this.colourSlider.Name = "colourSlider";
            this.colourSlider.Size = new System.Drawing.Size(403, 43);
            this.colourSlider.TabIndex = 8;
            this.colourSlider.Text = "dualSlider1";
            this.colourSlider.Type = DirectControlUI.DualSlider.DualSliderType.Colour;
            this.colourSlider.V1InfoTextID = TextAssets.ID.id048_SA_h_SliderTop;
            this.colourSlider.V2InfoTextID = TextAssets.ID.id048_SA_h_SliderBottom;
            // 
            // enableButton
            // 
            this.enableButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.enableButton.ButtonTextID = TextAssets.ID.id051_SA_t_Enable;
            this.enableButton.ButtonTextIDSelected = TextAssets.ID.id051_SA_t_Disable;
            this.enableButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.enableButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.enableButton.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("enableButton.DisabledWashImage")));
            this.enableButton.FadeInTickDelta = 0.1F;
            this.enableButton.FadeOutTickDelta = 0.1F;
            this.enableButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("enableButton.FaderImage")));
            this.enableButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.enableButton.ImageOffset = new System.Drawing.Point(8, 8);
            this.enableButton.InfoTextID = TextAssets.ID.id051_SA_h_Enable;
            this.enableButton.InfoTextIDSelected = TextAssets.ID.id051_SA_h_Disable;
            this.enableButton.Location = new System.Drawing.Point(227, 215);
            this.enableButton.Look = ActionButton.ActionButtonLook.Medium;
            this.enableButton.MaximumSize = new System.Drawing.Size(115, 50);
            this.enableButton.MinimumSize = new System.Drawing.Size(115, 50);
            this.enableButton.Mode = DirectControlUI.FocusFader.FaderMode.Mouse;
            this.enableButton.Name = "enableButton";
            this.enableButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("enableButton.NormalImage")));
            this.enableButton.Selected = false;
            this.enableButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("enableButton.SelectedImage")));
            this.enableButton.Size = new System.Drawing.Size(115, 50);
            this.enableButton.SwitchImages = false;
            this.enableButton.TabIndex = 9;
            this.enableButton.TabStop = false;
            this.enableButton.Text = "toggleButton1";
            this.enableButton.Toggled += new DirectControlUI.ToggleButton.ToggleButtonToggledHandler(this.enableButton_Toggled);
            // 
            // AdjustAnimationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackgroundImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.AdjustAnimationDialog_bg;
            this.ClientSize = new System.Drawing.Size(440, 320);
            this.Controls.Add(this.previewButton);
            this.Controls.Add(this.brightnessSlider);
            this.Controls.Add(this.colourSlider);
            this.Controls.Add(this.enableButton);
            this.Controls.Add(this.durationSlider);
            this.Name = "AdjustAnimationDialog";
            this.TitleText = "CREATE OR ADJUST ANIMATION";
            this.TitleTextID = TextAssets.ID.id046_SA_t_Title;
            this.Controls.SetChildIndex(this.durationSlider, 0);
            this.Controls.SetChildIndex(this.enableButton, 0);
            this.Controls.SetChildIndex(this.colourSlider, 0);
            this.Controls.SetChildIndex(this.cancelButton, 0);
            this.Controls.SetChildIndex(this.brightnessSlider, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.previewButton, 0);
            this.Controls.SetChildIndex(this.dialogTitle, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TimeSlider durationSlider;
        private ActionButton previewButton;
        private DualSlider brightnessSlider;
        private DualSlider colourSlider;
        private ToggleButton enableButton;

    }
}
