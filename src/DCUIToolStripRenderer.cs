/*
 * Draws the application's menus with a custom color table. Top-level items get a drawn arrow image
 * and a text color that depends on whether they are pressed. The color table makes borders and the
 * selected and pressed gradients transparent, and uses light gray for selected items and dim gray
 * for separators. Drop-down items keep the default text color. Their images are not drawn at all.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.velbeLio.DirectControlUI
{
	internal class DCUIToolStripRenderer : ToolStripProfessionalRenderer
	{
		/// <summary>
		/// Loaded once from the project resources when the type is first used, then shared by every
		/// renderer instance.
		/// </summary>
		private static readonly Image menu_arrow_normal = Zentevik.velbeLio.DirectControlUI.Properties.Resources.menu_arrow_normal;
		private static readonly Image menu_arrow_selected = Zentevik.velbeLio.DirectControlUI.Properties.Resources.menu_arrow_selected;

		private class DCUIColorTable : ProfessionalColorTable
		{
			public override Color MenuItemSelected
			{
				get
				{
					// Highlight color for selected items; the selected and pressed gradient colors
					// below are all transparent.
					return Color.LightGray;
				}
			}

			public override Color MenuItemBorder
			{
				get
				{
					return Color.Transparent;	
				}
			}

			public override Color MenuBorder
			{
				get
				{
					return Color.Transparent;
				}
			}

			public override Color MenuItemSelectedGradientBegin
			{
				get
				{
					return Color.Transparent;
				}
			}

			public override Color MenuItemSelectedGradientEnd
			{
				get
				{
					return Color.Transparent;
				}
			}

			public override Color MenuItemPressedGradientBegin
			{
				get
				{
					return Color.Transparent;
				}
			}

			public override Color MenuItemPressedGradientMiddle
			{
				get
				{
					return Color.Transparent;
				}
			}

			public override Color MenuItemPressedGradientEnd
			{
				get
				{
					return Color.Transparent;
				}
			}


			public override Color SeparatorDark
			{
				get
				{
					return Color.DimGray;
				}
			}
		}

		/// <summary>
		/// CTOR
		/// </summary>
		public DCUIToolStripRenderer()
			: base(new DCUIColorTable())
		{

		}

		protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
		{
			// Only top-level items get the arrow. Because the base method is never called,
			// drop-down items draw no image at all.
			if (!e.Item.IsOnDropDown)
			{
				Image img;
				if (e.Item.Pressed)
				{
					img = menu_arrow_selected;
				}
				else
				{
					img = menu_arrow_normal;
				}
				// Fixed point rather than one taken from e.ImageRectangle, so the arrow lands at
				// the same place whatever the item's size or text.
				Point pt = new Point(40, 5);
				e.Graphics.DrawImage(img, pt);
			}
		}

		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
			// Drop-down items pass through to the base renderer with their text color unchanged.
			if (!e.Item.IsOnDropDown)
			{
				if (e.Item.Pressed)
				{
					e.TextColor = Color.Black;
				}
				else
				{
					e.TextColor = Color.DimGray;
				}
			}

			base.OnRenderItemText(e);
		}
	}
}
