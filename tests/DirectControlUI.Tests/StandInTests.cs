using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI.Tests
{
	/// <summary>
	/// The program's own startup against the velbeLio system stand-in, and its velbeLio threads
	/// when calls fail.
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

		[Fact]
		public void SendThatKeepsFailingIsGivenUp()
		{
			Assert.True(StandIn.WaitFor(() => StandIn.Find("Test light") != null));
			LightDeviceData light = (LightDeviceData)StandIn.Find("Test light");
			int mark = StandIn.Mark();
			StandIn.Fail(7);
			light.Color = new RGBColour(0, 100, 0);
			Thread.Sleep(500);
			StandIn.Fail(0);
			light.Color = new RGBColour(0, 0, 100);
			Assert.True(StandIn.WaitFor(() => StandIn.Last(StandIn.Lines().Skip(mark).ToArray(), light) == StandIn.Rgb(0, 0, 100)));
			// Three tries for each command that met the failure: the colour, and any still queued.
			int failed = StandIn.Lines().Skip(mark).Count(l => l == "failed send to server " + light.ServerId + ": 7");
			Assert.InRange(failed, 3, 15);
			Assert.Equal(0, failed % 3);
		}

		/// <summary>
		/// Sends script b while the stand-in answers script calls with the status for 1.5 s, after
		/// script a (left running or stopped), and returns how many script calls failed.
		/// </summary>
		private static int FailedScriptCalls(int status, bool running)
		{
			int mark = StandIn.Mark();
			Func<string, bool> sent = line => StandIn.WaitFor(() => StandIn.Lines().Skip(mark).Contains(line));
			velbeLioSystem.SendScript("<a/>");
			Assert.True(sent("script sent (4): <a/>"));
			if (!running)
			{
				mark = StandIn.Mark();
				velbeLioSystem.StopScript();
				Assert.True(sent("script stopped"));
			}
			mark = StandIn.Mark();
			StandIn.Fail(status);
			velbeLioSystem.SendScript("<b/>");
			Thread.Sleep(1500);
			StandIn.Fail(0);
			Assert.True(sent("script sent (4): <b/>"));
			velbeLioSystem.StopScript();
			return StandIn.Lines().Skip(mark).Count(l => l.StartsWith("failed script"));
		}

		[Fact]
		public void FailedScriptSendIsRetriedAfterAPause()
		{
			Assert.InRange(FailedScriptCalls(7, false), 1, 3);
		}

		[Fact]
		public void FailedScriptStopIsRetriedAfterAPause()
		{
			Assert.InRange(FailedScriptCalls(2, true), 1, 3);
		}

		[Fact]
		public void ClearedQueueWaitsForTheNextMessage()
		{
			object queue = Activator.CreateInstance(typeof(MessageHandler).GetNestedType("MessageQueue", BindingFlags.NonPublic));
			StandIn.Call(queue, "PutMessage", new DCStopCommand());
			StandIn.Call(queue, "ClearAllMessages");
			Task<object> next = Task.Run(() => StandIn.Call(queue, "GetMessage"));
			Assert.False(next.Wait(300));
			DCStopCommand stop = new DCStopCommand();
			StandIn.Call(queue, "PutMessage", stop);
			Assert.Same(stop, next.Result);
		}
	}
}
