using System;

namespace Zentevik.velbeLio.DirectControlUI
{
	/// <summary>
	/// Diagnostic log of the user interface. Every message is written as one line to the console,
	/// prefixed with the part of the program that reports it.
	/// </summary>
	internal static class Report
	{
		#region Sources

		/// <summary>
		/// The part of the program a message comes from; it is shown in brackets at the start of
		/// the line.
		/// </summary>
		internal enum Source
		{
			App,
			ConfigurationView,
			CustomControls,
			DCUI,
			FrontEnd,
			Other,
			SceneData,
			SceneSettingsView,
			Settings
		}

		#endregion
		#region Logging

		/// <summary>
		/// Writes one line "[source] text" to the console.
		/// </summary>
		/// <param name="source">Part of the program that reports the message.</param>
		/// <param name="format">Message text; a composite format string when args are given.</param>
		/// <param name="args">Values for the format items of format. Without any, format is
		/// written as it is, so a text containing braces needs no escaping.</param>
		internal static void Log(Source source, string format, params object[] args)
		{
			string text = format;
			if (args != null && args.Length > 0)
			{
				try
				{
					text = String.Format(format, args);
				}
				catch (FormatException)
				{
					// A malformed format string must not break the caller; the raw text is logged.
					text = format;
				}
			}

			// One WriteLine call per message; Console.Out is synchronised, so lines written from
			// several threads do not interleave.
			Console.Out.WriteLine("[" + source.ToString() + "] " + text);
		}

		#endregion
	}
}
