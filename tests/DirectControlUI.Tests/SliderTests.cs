/*
 * Checks two slider controls by drawing them into bitmaps through their Paint handlers on the
 * tests' UI thread, then reading single pixels back.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Zentevik.velbeLio.DirectControlUI.Tests
{
	/// <summary>
	/// The sliders as their Paint handlers draw them.
	/// </summary>
	public class SliderTests
	{
		private static Bitmap Paint(Control control, string handler)
		{
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				// StandIn.Call finds the handler by name and argument count, so the handler runs
				// with a null sender and a clip covering the whole control.
				StandIn.Call(control, handler, null, new PaintEventArgs(graphics, new Rectangle(Point.Empty, control.Size)));
			}
			return bitmap;
		}

		[Fact]
		public void DisabledValueSliderFadesItsBackgroundToHalf()
		{
			StandIn.OnUi(() =>
			{
				using (ValueSlider slider = new ValueSlider())
				using (Bitmap background = new Bitmap(slider.Width, slider.Height))
				{
					using (Graphics graphics = Graphics.FromImage(background))
					{
						graphics.Clear(Color.FromArgb(200, Color.Gray));
					}
					slider.BackgroundImage = background;
					slider.Enabled = false;
					// The background's alpha is 200, so half is 100; the range allows for
					// rounding.
					Assert.InRange(Paint(slider, "ValueSlider_Paint").GetPixel(2, 2).A, 95, 105);
				}
			});
		}

		[Fact]
		public void DualSliderTypeSetAfterDirectionHighlightsTheWholeRange()
		{
			StandIn.OnUi(() =>
			{
				using (DualSlider plain = new DualSlider())
				using (DualSlider decreasingFirst = new DualSlider())
				{
					decreasingFirst.Direction = DualSlider.DirectionMode.Decreasing;
					// Type is set after Direction here, and the test expects the same mid-track
					// pixel as the slider that never had its Direction set.
					decreasingFirst.Type = plain.Type = DualSlider.DualSliderType.Colour;
					// Mid-track, between the two handles.
					Assert.Equal(Paint(plain, "DualSlider_Paint").GetPixel(250, 21), Paint(decreasingFirst, "DualSlider_Paint").GetPixel(250, 21));
				}
			});
		}
	}
}
