/*
 * A menu item that sends an info text ID to the main window while the mouse is over it, and sends
 * None again on leave. Setting TextID also sets the shown caption from TextAssets. InfoTextID is
 * only stored until the mouse enters.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Zentevik.velbeLio.DirectControlUI
{
	internal class DCUIToolStripMenuItem : ToolStripMenuItem
	{
		[Description("The tooltip text for this menu item.")]
		[Category("DCUIToolStripMenuItem")]
		public TextAssets.ID InfoTextID
		{
			get { return this.infoTextID; }
			set { this.infoTextID = value; }
		}
		/// <summary>
		/// Defaults to None, so an item with no assigned info text sends the same value on enter as
		/// on leave.
		/// </summary>
		private TextAssets.ID infoTextID = TextAssets.ID.None;

		[Description("The tooltip text for this menu item.")]
		[Category("DCUIToolStripMenuItem")]
		public TextAssets.ID TextID
		{
			get { return this.textID; }
			set { 
				this.textID = value;
				// The caption follows the ID only at the moment of assignment; later writes to
				// Text leave textID unchanged.
				this.Text = TextAssets.GetString(value);
			}
		}
		private TextAssets.ID textID = TextAssets.ID.None;

		
		/// <summary>
		/// Show info text with this item.
		/// </summary>
		/// <param name="e">Eventargs</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			MainWindow.SetInfoTextHandler(this, this.InfoTextID);
			base.OnMouseEnter(e);
		}

		
		/// <summary>
		/// Clear info text when this item isn't hot.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			// Sends None rather than restoring an earlier text, so leaving always clears what was
			// shown.
			MainWindow.SetInfoTextHandler(this, TextAssets.ID.None);
			base.OnMouseLeave(e);
		}

	}
}
