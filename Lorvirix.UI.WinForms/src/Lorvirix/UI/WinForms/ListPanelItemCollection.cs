using System.Collections.ObjectModel;

namespace Lorvirix.UI.WinForms {
	
	/// <summary>
	/// The items of a <see cref="ListPanel"/>; the panel follows its change notifications.
	/// </summary>
	public class ListPanelItemCollection : ObservableCollection<IListPanelItem> {
	}
}
