namespace Zentevik.velbeLio.DirectControlUI
{
	partial class ShapedWindow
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShapedWindow));
			this.minimizeButton = new ActionButton();
			this.closeButton = new ActionButton();
			this.bottomLogo = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.bottomLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// minimizeButton
			// 
			this.minimizeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.minimizeButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.minimizeButton.ButtonTextID = TextAssets.ID.None;
			this.minimizeButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.minimizeButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.minimizeButton.DisabledWashImage = null;
			this.minimizeButton.FadeInTickDelta = 0.1F;
			this.minimizeButton.FadeOutTickDelta = 0.1F;
			this.minimizeButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("minimizeButton.FaderImage")));
			this.minimizeButton.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.minimizeButton.ImageOffset = new System.Drawing.Point(1, 2);
			this.minimizeButton.InfoTextID = TextAssets.ID.id004_G_h_Minimize;
			this.minimizeButton.Location = new System.Drawing.Point(415, 0);
			this.minimizeButton.Look = ActionButton.ActionButtonLook.Custom;
			this.minimizeButton.Margin = new System.Windows.Forms.Padding(0);
			this.minimizeButton.MaximumSize = new System.Drawing.Size(23, 23);
			this.minimizeButton.MinimumSize = new System.Drawing.Size(23, 23);
			this.minimizeButton.Mode = FocusFader.FaderMode.Mouse;
			this.minimizeButton.Name = "minimizeButton";
			this.minimizeButton.NormalImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.button___normal;
			this.minimizeButton.SelectedImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.button___normal;
			this.minimizeButton.Size = new System.Drawing.Size(23, 23);
			this.minimizeButton.TabIndex = 1;
			this.minimizeButton.TabStop = false;
			this.minimizeButton.Text = "Minimize";
			this.minimizeButton.Clicked += new ActionButton.ActionButtonClickedHandler(this.minimizeButton_Clicked);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.closeButton.ButtonTextID = TextAssets.ID.None;
			this.closeButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.closeButton.DisabledWashImage = null;
			this.closeButton.FadeInTickDelta = 0.1F;
			this.closeButton.FadeOutTickDelta = 0.1F;
			this.closeButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("closeButton.FaderImage")));
			this.closeButton.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.closeButton.ImageOffset = new System.Drawing.Point(1, 2);
			this.closeButton.InfoTextID = TextAssets.ID.id005_G_h_Close;
			this.closeButton.Location = new System.Drawing.Point(438, 0);
			this.closeButton.Look = ActionButton.ActionButtonLook.Custom;
			this.closeButton.Margin = new System.Windows.Forms.Padding(0);
			this.closeButton.MaximumSize = new System.Drawing.Size(23, 23);
			this.closeButton.MinimumSize = new System.Drawing.Size(23, 23);
			this.closeButton.Mode = FocusFader.FaderMode.Mouse;
			this.closeButton.Name = "closeButton";
			this.closeButton.NormalImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_x_normal;
			this.closeButton.SelectedImage = global::Zentevik.velbeLio.DirectControlUI.Properties.Resources.button_x_normal;
			this.closeButton.Size = new System.Drawing.Size(23, 23);
			this.closeButton.TabIndex = 1;
			this.closeButton.TabStop = false;
			this.closeButton.Text = "Close";
			this.closeButton.Clicked += new ActionButton.ActionButtonClickedHandler(this.closeButton_Clicked);
			// 
			// bottomLogo
			// 
			this.bottomLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bottomLogo.BackColor = System.Drawing.Color.Transparent;
			this.bottomLogo.Image = ((System.Drawing.Image)(resources.GetObject("bottomLogo.Image")));
			this.bottomLogo.InitialImage = ((System.Drawing.Image)(resources.GetObject("bottomLogo.InitialImage")));
			this.bottomLogo.Location = new System.Drawing.Point(332, 350);
			this.bottomLogo.Margin = new System.Windows.Forms.Padding(3, 3, 50, 20);
			this.bottomLogo.Name = "bottomLogo";
			this.bottomLogo.Size = new System.Drawing.Size(77, 17);
			this.bottomLogo.TabIndex = 0;
			this.bottomLogo.TabStop = false;
			// 
			// ShapedWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(468, 396);
			this.Controls.Add(this.minimizeButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.bottomLogo);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ShapedWindow";
			this.Text = "ShapedWindow";
			((System.ComponentModel.ISupportInitialize)(this.bottomLogo)).EndInit();
			this.ResumeLayout(false);
		}

		protected System.Windows.Forms.PictureBox bottomLogo;
		protected ActionButton closeButton;
		protected ActionButton minimizeButton;
	}
}
