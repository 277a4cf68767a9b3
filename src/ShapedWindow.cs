/*
 * A base window with its own minimize and close buttons and a taskbar title chosen by text ID.
 * Close and Alt+F4 only hide the window, so it can be shown again.
 */
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Zentevik.velbeLio.DirectControlUI.Properties;

namespace Zentevik.velbeLio.DirectControlUI
{
	public partial class ShapedWindow : ShapedForm
	{
		TextAssets.ID textID = TextAssets.ID.None;

		public ShapedWindow()
		{
			InitializeComponent();
		}

		private void closeButton_Clicked( object sender )
		{
			Hide();
		}

		private void minimizeButton_Clicked( object sender )
		{
			WindowState = FormWindowState.Minimized;
		}

		[Description("The window name (appears on taskbar button and taskbar icon tooltip.")]
		[Category("ShapedWindow")]
		public TextAssets.ID TextID
		{
			get
			{
				return textID;
			}
			set
			{
				textID = value;
				// Stores the ID and also sets the form's Text to the looked-up string, which the
				// taskbar shows.
				Text = TextAssets.GetString(value);
			}
		}

		protected override void OnKeyDown( KeyEventArgs e )
		{
			if ( (e.KeyCode == Keys.F4) && (e.Modifiers == Keys.Alt) )
			{
				closeButton_Clicked(this);	// Close the window when the user presses ALT-F4
			}
			else
			{
				base.OnKeyDown(e);			// Else pass the key event through
			}
		}
	}
}
