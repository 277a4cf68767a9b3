using System;
using System.Linq;
using Xunit;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI.Tests
{
	/// <summary>
	/// The program's own startup against the velbeLio system stand-in.
	/// </summary>
	public class StandInTests
	{
		[Fact]
		public void DevicesArriveAndAColourLeavesAsPlayV1()
		{
			DeviceDatabase database = StandIn.Database;
			Assert.True(StandIn.WaitFor(() => StandIn.Find("Test rumbler") != null && StandIn.Find("Test wash R") != null));
			foreach (string name in new[] { "Test light", "Test fan", "Test wash L", "Test wash M" })
			{
				Assert.NotNull(StandIn.Find(name));
			}
			Assert.Single(database.VisibleDevices.GetOverviewDevices().OfType<WallWasherDeviceData>());

			LightDeviceData light = (LightDeviceData)StandIn.Find("Test light");
			light.Color = new RGBColour(100, 0, 0);
			// 0x640000 = 6553600, sent as its text.
			string expected = "server " + light.ServerId + " Play_V1 00 00 02 00 01 00 03 00";
			Assert.True(StandIn.WaitFor(() => StandIn.Lines().Any(l => l.StartsWith(expected) && l.Contains("36 35 35 33 36 30 30"))));
		}
	}
}
