using System;

namespace Lorvirix.UI.WinForms {
	
	/// <summary>
	/// An item shown by a <see cref="ListPanel"/>: selectable, carrying a value of the panel's data source.
	/// </summary>
	public interface IListPanelItem {
		/// <summary>
		/// Occurs when <see cref="IsSelected"/> changes.
		/// </summary>
		event EventHandler IsSelectedChanged;
		
		/// <summary>
		/// Gets or sets whether the item is selected.
		/// </summary>
		bool IsSelected { get; set; }
		
		/// <summary>
		/// Gets the data source value the item shows.
		/// </summary>
		object Value { get; }
		
		/// <summary>
		/// Creates a new item of this kind for the given value (the item serves as template).
		/// </summary>
		IListPanelItem CreateFrom(object value);
	}
}
