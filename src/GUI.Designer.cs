#pragma warning disable 1591

namespace Zentevik.velbeLio.DirectControlUI
{
    partial class SplashScreen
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
            this.components = new System.ComponentModel.Container();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.progressBar = new Zentevik.velbeLio.DirectControlUI.CustomControls.SmoothProgressBar();
            this.SuspendLayout();
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.AutoSize = true;
            this.copyrightLabel.BackColor = System.Drawing.Color.White;
            this.copyrightLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.copyrightLabel.Location = new System.Drawing.Point(12, 460);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(0, 15);
            this.copyrightLabel.TabIndex = 0;
            // 
            // timer
            // 
            this.timer.Interval = 33;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 430);
            this.progressBar.Size = new System.Drawing.Size(430, 5);
            this.progressBar.Value = 0;
            this.progressBar.BackColor = System.Drawing.Color.White;
            this.progressBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.progressBar.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackgroundImage = Properties.Resources.splashscreen_bg;
            this.ClientSize = new System.Drawing.Size(642, 483);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.progressBar);
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label copyrightLabel;
        private System.Windows.Forms.Timer timer;
        private Zentevik.velbeLio.DirectControlUI.CustomControls.SmoothProgressBar progressBar;
    }
}

namespace Zentevik.velbeLio.DirectControlUI
{
    partial class SmallDialog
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
            this.dialogText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.ButtonTextID = TextAssets.ID.id092_G_t_Cancel;
            this.cancelButton.InfoTextID = TextAssets.ID.id092_G_h_Cancel;
            this.cancelButton.Location = new System.Drawing.Point(190, 113);
            // 
            // okButton
            // 
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(57, 113);
            this.okButton.Visible = false;
            // 
            // dialogTitle
            // 
            this.dialogTitle.Location = new System.Drawing.Point(11, 0);
            this.dialogTitle.Size = new System.Drawing.Size(0, 16);
            this.dialogTitle.Text = "";
            // 
            // dialogText
            // 
            this.dialogText.AutoEllipsis = true;
            this.dialogText.AutoSize = true;
            this.dialogText.BackColor = System.Drawing.Color.Transparent;
            this.dialogText.Font = new System.Drawing.Font("Zentevik Screen Font 4", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dialogText.Location = new System.Drawing.Point(26, 38);
            this.dialogText.Margin = new System.Windows.Forms.Padding(0);
            this.dialogText.MaximumSize = new System.Drawing.Size(225, 70);
            this.dialogText.Name = "dialogText";
            this.dialogText.Size = new System.Drawing.Size(0, 15);
            this.dialogText.TabIndex = 3;
            // 
            // SmallDialog
            // 
            this.AcceptButton = this.cancelButton;
			this.BackgroundImage = Zentevik.velbeLio.DirectControlUI.Properties.Resources.SmallDialog_bg;
            this.ClientSize = new System.Drawing.Size(270, 145);
            this.Controls.Add(this.dialogText);
            this.Name = "SmallDialog";
            this.TitleText = "";
            this.TitleTextID = TextAssets.ID.None;
            this.Controls.SetChildIndex(this.cancelButton, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.dialogTitle, 0);
            this.Controls.SetChildIndex(this.dialogText, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label dialogText;
    }
}

#pragma warning restore 1591
