namespace Zentevik.velbeLio.DirectControlUI {
    partial class ShapedForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.SuspendLayout();
            // 
            // ShapedForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(400, 369);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Zentevik Screen Font 4", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ShapedForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ShapedForm";
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShapedForm_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ShapedForm_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ShapedForm_MouseDown);
            this.ResumeLayout(false);
        }
    }
}
