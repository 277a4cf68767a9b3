namespace Zentevik.velbeLio.DirectControlUI {
    partial class LargeDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        internal System.Windows.Forms.Label dialogText;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LargeDialog));
            this.dialogText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.FaderImage")));
            this.cancelButton.Location = new System.Drawing.Point(332, 143);
            this.cancelButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.NormalImage")));
            this.cancelButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.SelectedImage")));
            // 
            // okButton
            // 
            this.okButton.FaderImage = ((System.Drawing.Image)(resources.GetObject("okButton.FaderImage")));
            this.okButton.Location = new System.Drawing.Point(261, 143);
            this.okButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("okButton.NormalImage")));
            this.okButton.SelectedImage = ((System.Drawing.Image)(resources.GetObject("okButton.SelectedImage")));
            // 
            // dialogText
            // 
            this.dialogText.AutoEllipsis = true;
            this.dialogText.AutoSize = true;
            this.dialogText.BackColor = System.Drawing.Color.Transparent;
            this.dialogText.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dialogText.Location = new System.Drawing.Point(39, 51);
            this.dialogText.Margin = new System.Windows.Forms.Padding(0);
            this.dialogText.MaximumSize = new System.Drawing.Size(350, 80);
            this.dialogText.Name = "dialogText";
            this.dialogText.Size = new System.Drawing.Size(0, 15);
            this.dialogText.TabIndex = 2;
            // 
            // LargeDialog
            // 
            this.BackgroundImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.dialog_bg;
            this.ClientSize = new System.Drawing.Size(412, 173);
            this.Controls.Add(this.dialogText);
            this.Name = "LargeDialog";
            this.Text = "``";
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.dialogText, 0);
            this.Controls.SetChildIndex(this.cancelButton, 0);
            this.Controls.SetChildIndex(this.dialogTitle, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
