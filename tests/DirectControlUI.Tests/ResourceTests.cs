/*
 * Walks every TextAssets.ID and requires a non-empty text for each, with None as the one id mapped
 * to an empty string.
 */
using System;
using Xunit;

namespace Zentevik.velbeLio.DirectControlUI.Tests
{
	/// <summary>
	/// The program's texts come from its resources.
	/// </summary>
	public class ResourceTests
	{
		[Fact]
		public void EveryTextIdHasItsText()
		{
			Assert.Equal("", TextAssets.GetString(TextAssets.ID.None));
			foreach (TextAssets.ID id in Enum.GetValues(typeof(TextAssets.ID)))
			{
				if (id != TextAssets.ID.None)
				{
					// The id's name is the failure message, so a missing text names its id.
					Assert.False(String.IsNullOrEmpty(TextAssets.GetString(id)), id.ToString());
				}
			}
		}
	}
}
