namespace Zentevik.velbeLio.DirectControlUI {
    partial class Dialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        internal ActionButton cancelButton;
        internal ActionButton okButton;
        protected System.Windows.Forms.Label dialogTitle;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dialog));
            this.cancelButton = new ActionButton();
            this.okButton = new ActionButton();
            this.dialogTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.cancelButton.ButtonTextID = TextAssets.ID.None;
            this.cancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.DisabledWashImage")));
            this.cancelButton.FadeInTickDelta = 0.1F;
            this.cancelButton.FadeOutTickDelta = 0.1F;
            this.cancelButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.FaderImage")));
            this.cancelButton.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.cancelButton.ImageOffset = new System.Drawing.Point(0, 0);
            this.cancelButton.InfoTextID = TextAssets.ID.None;
            this.cancelButton.Location = new System.Drawing.Point(332, 141);
            this.cancelButton.Look = ActionButton.ActionButtonLook.SmallLight;
            this.cancelButton.Margin = new System.Windows.Forms.Padding(0);
            this.cancelButton.MaximumSize = new System.Drawing.Size(71, 23);
            this.cancelButton.MinimumSize = new System.Drawing.Size(71, 23);
            this.cancelButton.Mode = FocusFader.FaderMode.Mouse;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.NormalImage")));
            this.cancelButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.SelectedImage")));
            this.cancelButton.Size = new System.Drawing.Size(71, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.TabStop = false;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Clicked += new ActionButton.ActionButtonClickedHandler(this.cancelButtonClicked);
            // 
            // okButton
            // 
            this.okButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.okButton.ButtonTextID = TextAssets.ID.None;
            this.okButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.DisabledWashImage = ((System.Drawing.Image)(resources.GetObject("okButton.DisabledWashImage")));
            this.okButton.FadeInTickDelta = 0.1F;
            this.okButton.FadeOutTickDelta = 0.1F;
            this.okButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("okButton.FaderImage")));
            this.okButton.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.okButton.ImageOffset = new System.Drawing.Point(0, 0);
            this.okButton.InfoTextID = TextAssets.ID.None;
            this.okButton.Location = new System.Drawing.Point(261, 141);
            this.okButton.Look = ActionButton.ActionButtonLook.SmallLight;
            this.okButton.Margin = new System.Windows.Forms.Padding(0);
            this.okButton.MaximumSize = new System.Drawing.Size(71, 23);
            this.okButton.MinimumSize = new System.Drawing.Size(71, 23);
            this.okButton.Mode = FocusFader.FaderMode.Mouse;
            this.okButton.Name = "okButton";
            this.okButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("okButton.NormalImage")));
            this.okButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("okButton.SelectedImage")));
            this.okButton.Size = new System.Drawing.Size(71, 23);
            this.okButton.TabIndex = 0;
            this.okButton.TabStop = false;
            this.okButton.Text = "OK";
            this.okButton.Clicked += new ActionButton.ActionButtonClickedHandler(this.okButtonClicked);
            // 
            // dialogTitle
            // 
            this.dialogTitle.AutoSize = true;
            this.dialogTitle.BackColor = System.Drawing.Color.Transparent;
            this.dialogTitle.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dialogTitle.Location = new System.Drawing.Point(18, 8);
            this.dialogTitle.Name = "dialogTitle";
            this.dialogTitle.Size = new System.Drawing.Size(38, 14);
            this.dialogTitle.TabIndex = 2;
            this.dialogTitle.Text = "velbeLio";
            this.dialogTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dialogTitle_MouseDown);
            this.dialogTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dialogTitle_MouseMove);
            this.dialogTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dialogTitle_MouseUp);
            // 
            // Dialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(412, 173);
            this.Controls.Add(this.dialogTitle);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "Dialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Dialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
