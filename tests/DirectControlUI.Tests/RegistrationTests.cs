/*
 * Feeds device registration scripts to the database and looks for the resulting device among the
 * visible velbeLio devices by its server id. Register gives each script a fresh id from a static
 * counter, so a device from an earlier call is never taken for the new one, and a null result
 * means the script was refused. The retraction test uses a Server directly to add a device and
 * then withdraw it.
 */
using System;
using System.Text;
using Xunit;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI.Tests
{
	/// <summary>
	/// Device registration scripts, handed to a Server through DeviceDatabase.TEST_FakeServer.
	/// </summary>
	public class RegistrationTests
	{
		/// <summary>
		/// Each call increments before use, so the first script gets 1001, the next 1002, and no
		/// two calls share an id.
		/// </summary>
		private static int nextServerId = 1000;

		private static DeviceData Register(string script)
		{
			DeviceDatabase database = StandIn.Database;
			DeviceDatabase.TEST_FakeServer(++nextServerId, Encoding.UTF8.GetBytes(script));
			foreach (DeviceData device in database.VisibleDevices.GetVelbeLioDevices())
			{
				if (device.ServerId == nextServerId)
				{
					return device;
				}
			}
			return null;
		}

		[Fact]
		public void RegisteredDeviceIsVisibleWithItsValues()
		{
			DeviceData fan = Register(StandIn.Registration("Reg fan", "fan_l", "fan", "sw", "top", "false", scalingFactor: 70));

			Assert.IsType<FanDeviceData>(fan);
			Assert.Equal(DeviceType.Fan, fan.Type);
			Assert.Equal(DeviceLocation.SouthWest, fan.Location);
			Assert.Equal(DeviceHeight.Top, fan.Height);
			Assert.False(fan.Enabled);
			Assert.Equal(70, fan.ScalingFactor);
		}

		[Fact]
		public void EachRejectionRuleLeavesTheDeviceOut()
		{
			// Each call changes one value of an otherwise valid fan registration, so a null shows
			// that this one rule refused it.
			Assert.Null(Register(StandIn.Registration("Rej vendor", "fan_l", "fan", vendor: "Other")));
			// "fan_x" is the only change here: a description the rules do not accept.
			Assert.Null(Register(StandIn.Registration("Rej description", "fan_x", "fan")));
			Assert.Null(Register(StandIn.Registration("Rej type", "fan_l", "rgb_light")));
			Assert.Null(Register(StandIn.Registration("Rej boolean", "fan_l", "fan", enabled: "yes")));
			Assert.Null(Register(StandIn.Registration("Rej location", "fan_l", "fan", location: "up")));
			Assert.Null(Register(StandIn.Registration("Rej root", "fan_l", "fan").Replace("version=\"4\"", "version=\"3\"")));
		}

		[Fact]
		public void RetractionRemovesTheDevice()
		{
			string registration = StandIn.Registration("Retracted fan", "fan_l", "fan");
			// The Device element is cut out of the registration so the same device can be wrapped
			// in a Retract element below.
			string device = registration.Substring(registration.IndexOf("<Device>")).Replace("</velbeLio>", "");
			DeviceDatabase database = StandIn.Database;
			Server server = new Server(2000);

			server.ProcessFunction(Encoding.UTF8.GetBytes(registration));
			Assert.NotNull(StandIn.Find("Retracted fan"));
			server.ProcessFunction(Encoding.UTF8.GetBytes("<velbeLio version=\"4\"><Retract>" + device + "</Retract></velbeLio>"));
			Assert.Null(StandIn.Find("Retracted fan"));
		}
	}
}
