using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Zentevik.velbeLio.DirectControlUI
{
	/// <summary>
	/// A warning dialog.
	/// </summary>
	public class WarningDialog : LargeDialog
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Creates a new warning dialog.
		/// </summary>
		public WarningDialog()
		{
			// InitializeComponent hides and disables the inherited cancel button and clears
			// CancelButton, leaving OK as the only button.
			InitializeComponent();
		}

		/// <summary>
		/// Creates a new warning dialog.
		/// </summary>
		/// <param name="dialogTextId">The text of the dialog specified as a TextAssets.ID.</param>
		public WarningDialog( TextAssets.ID dialogTextId ) : this()
		{
			// this() runs first, so the layout exists before the text is set. The text is resolved
			// once, here.
			DialogText = TextAssets.GetString( dialogTextId );	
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			cancelButton.Enabled = false;
			cancelButton.Location = new System.Drawing.Point( 193, 143 );
			cancelButton.Visible = false;
			// 
			// okButton
			// 
			okButton.ButtonTextID = TextAssets.ID.id091_G_t_OK;
			okButton.InfoTextID = TextAssets.ID.id090_G_h_warning;
			okButton.Location = new System.Drawing.Point( 332, 143 );
			// 
			// dialogTitle
			// 
			dialogTitle.Size = new System.Drawing.Size( 72, 16 );
			dialogTitle.Text = "WARNING";
			// 
			// WarningDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6, 13 );
			this.CancelButton = null;
			this.ClientSize = new System.Drawing.Size( 412, 173 );
			this.Name = "WarningDialog";
			this.TitleText = "WARNING";
			this.TitleTextID = TextAssets.ID.id080_G_T_warning;
			this.ResumeLayout( false );
			this.PerformLayout();
		}
		#endregion
	}
}
