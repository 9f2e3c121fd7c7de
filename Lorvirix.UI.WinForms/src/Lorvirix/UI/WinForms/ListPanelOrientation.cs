namespace Lorvirix.UI.WinForms {
	
	/// <summary>
	/// How a <see cref="ListPanel"/> lays out its items: side by side or one below the other.
	/// </summary>
	public enum ListPanelOrientation {
		Horizontal,
		Vertical
	}
}
