/*
 * Checks that commands survive a write and a read: DCDataWriter turns a command into bytes,
 * DCCommand.FetchCommand parses them back through a DCDataReader, and the result must match in
 * type, text and bytes. Further tests pin down fixed text forms, the exact bytes of a stop, an
 * attribute whose value text is corrupted, and a leading word that is no tag.
 */
using System;
using System.Linq;
using Xunit;
using Zentevik.velbeLio.DirectControlUI.velbeLioData;

namespace Zentevik.velbeLio.DirectControlUI.Tests
{
	/// <summary>
	/// Commands the program builds, written by DCDataWriter and read back by DCCommand.FetchCommand.
	/// </summary>
	public class ProtocolTests
	{
		/// <summary>
		/// Three checks: the parsed type, the ToString text, and that writing the read-back command
		/// gives the same bytes again, so neither side drops or adds anything.
		/// </summary>
		private static void AssertRoundTrip(DCCommand command, DCControlSection.ControlType type)
		{
			byte[] bytes = new DCDataWriter(command).GetBytes();
			DCCommand readBack = DCCommand.FetchCommand(new DCDataReader(bytes), false);

			Assert.NotNull(readBack);
			Assert.Equal(type, readBack.Type);
			Assert.Equal(command.ToString(), readBack.ToString());
			Assert.Equal(bytes, new DCDataWriter(readBack).GetBytes());
		}

		[Fact]
		public void ColourWithFadeReadsBack()
		{
			DCPlayV1Command command = new DCPlayV1Command(new RGBColour(100, 50, 1), 2500);
			AssertRoundTrip(command, DCControlSection.ControlType.Play_V1);
			// The number is the colour packed as red, green, blue bytes: 100 * 65536 + 50 * 256 +
			// 1 = 6566401; the fade of 2500 does not appear in the text.
			Assert.Equal("DCPlayV1Command[6566401]", command.ToString());
		}

		[Fact]
		public void EachAttributeReadsBack()
		{
			// A disabled light at NorthWest, Top, with scaling factor 40, which the text checks
			// below read as "false", "nw top" and "40".
			LightDeviceData light = new LightDeviceData(DeviceType.SpeakerLight, null, 1, "light", "light_l", "ctl",
				false, true, true, DeviceLocation.NorthWest, DeviceHeight.Top, 40);
			foreach (DCAttributeSection.AttributeType attribute in new[] {
				DCAttributeSection.AttributeType.Position, DCAttributeSection.AttributeType.Enabled,
				DCAttributeSection.AttributeType.Suspended, DCAttributeSection.AttributeType.ScalingFactor,
				DCAttributeSection.AttributeType.NonPersistentScalingFactor })
			{
				// Every attribute is written as a Set command, whatever it is.
				AssertRoundTrip(new DCGetSetCommand(light, attribute), DCControlSection.ControlType.Set);
			}
			Assert.Equal("DCGetSetCommand[Position=nw top]", new DCGetSetCommand(light, DCAttributeSection.AttributeType.Position).ToString());
			Assert.Equal("DCGetSetCommand[Enabled=false]", new DCGetSetCommand(light, DCAttributeSection.AttributeType.Enabled).ToString());
			Assert.Equal("DCGetSetCommand[ScalingFactor=40]", new DCGetSetCommand(light, DCAttributeSection.AttributeType.ScalingFactor).ToString());
		}

		[Fact]
		public void StopReadsBack()
		{
			AssertRoundTrip(new DCStopCommand(), DCControlSection.ControlType.Stop);
			// The stop's whole encoding is fixed at these six bytes.
			Assert.Equal(new byte[] { 0, 0, 2, 0, 0, 0 }, new DCDataWriter(new DCStopCommand()).GetBytes());
		}

		[Fact]
		public void BadAttributeTextIsRejected()
		{
			byte[] bytes = new DCDataWriter(new DCGetSetCommand(
				new LightDeviceData(DeviceType.Light, null, 1, "l", "light_l", "c", true, false, true, DeviceLocation.North, DeviceHeight.None, 50),
				DCAttributeSection.AttributeType.Enabled)).GetBytes();
			// "true" -> "trux": the flag text no longer parses, so the attribute section is refused.
			bytes[bytes.Length - 1] = (byte)'x';
			DCGetSetCommand readBack = (DCGetSetCommand)DCCommand.FetchCommand(new DCDataReader(bytes), false);
			// The refused section leaves the command without an attribute, so its text falls back
			// to the bare type name.
			Assert.Equal("DCGetSetCommand", readBack.ToString());
		}

		[Fact]
		public void CommandAfterAHighByteIsRead()
		{
			// The word 200 (bytes c8 00) is no tag: the Stop after it is still found.
			byte[] bytes = new byte[] { 0xc8, 0 }.Concat(new DCDataWriter(new DCStopCommand()).GetBytes()).ToArray();
			// FetchCommand must step over the two leading bytes rather than fail or read them as a
			// command.
			Assert.Equal(DCControlSection.ControlType.Stop, DCCommand.FetchCommand(new DCDataReader(bytes), false).Type);
		}
	}
}
