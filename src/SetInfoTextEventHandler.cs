namespace Zentevik.velbeLio.DirectControlUI
{
	/// <summary>
	/// Handles a request to show an info text, for example when the mouse moves over a control.
	/// </summary>
	/// <param name="sender">Control that asks for the text.</param>
	/// <param name="textId">ID of the text to show; TextAssets.ID.None for no text.</param>
	public delegate void SetInfoTextEventHandler(object sender, TextAssets.ID textId);
}
