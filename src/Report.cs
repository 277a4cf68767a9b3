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
		/// <param name="args">Values for the format items of format.</param>
		internal static void Log(Source source, string format, params object[] args)
		{
			velbeLioData.DCTools.WriteLogLine(source.ToString(), format, args);
		}

		#endregion
	}
}
