namespace Lorvirix.UI.WinForms {
	
	/// <summary>
	/// How a <see cref="ListPanelItem"/> sizes itself: as set, or square (width follows height).
	/// </summary>
	public enum ListPanelItemSizeMode {
		Default,
		Square
	}
}
