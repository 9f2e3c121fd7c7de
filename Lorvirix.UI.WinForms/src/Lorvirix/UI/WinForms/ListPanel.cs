using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Lorvirix.UI.WinForms {
	
	
	/// <summary>
	/// Provides an easy way to display a collection of items in a panel.
	/// </summary>
	public class ListPanel : Panel {
		private object dataSource;
		
		
		/// <summary>
		/// Set while changes are copied between the bound list and Items, so neither side applies
		/// the same change a second time.
		/// </summary>
		private bool inUpdate;
		
		private ListPanelItemCollection items;
		
		private ListPanelOrientation orientation;
		
		private int selectedIndex = -1;
		
		private IListPanelItem selectedItem;
		
		private IListPanelItem templateItem;
		
		
		
		
		/// <summary>
		/// Occurs when the value of the DataSource property changes.
		/// </summary>
		public event EventHandler DataSourceChanged;
		
		/// <summary>
		/// Occurs when the value of the Orientation property changes.
		/// </summary>
		public event EventHandler OrientationChanged;
		
		
		/// <summary>
		/// Occurs when the value of the SelectedIndex property changes.
		/// </summary>
		public event EventHandler SelectedIndexChanged;
		
		/// <summary>
		/// Occurs when the value of the SelectedItem property changes.
		/// </summary>
		public event EventHandler SelectedItemChanged;
		
		/// <summary>
		/// Occurs when the value of the SelectedValue property changes.
		/// </summary>
		public event EventHandler SelectedValueChanged;
		
		
		/// <summary>
		/// Occurs when the value of the TemplateItem property changes.
		/// </summary>
		public event EventHandler TemplateItemChanged;
		
		
		/// <summary>
		/// Initializes a new instance of the ListPanel class.
		/// </summary>
		public ListPanel() {
			// set default properties
			AutoScroll = true;
			BackColor = SystemColors.Window;
			
			// initialize
			items = new ListPanelItemCollection();
			items.CollectionChanged += items_CollectionChanged;
			
			// set default properties
			ResetOrientation();
			ResetTemplateItem();
		}
		
		
		
		[AttributeProvider(typeof(IListSource))]
		[DefaultValue("")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public object DataSource {
			get { return dataSource; }
			set {
				// The old source is detached (unhooked and Items cleared) before the new one is
				// attached and builds its items from TemplateItem.
				if (dataSource != value) {
					if (dataSource != null) OnDataSourceDetaching(dataSource);
					dataSource = value;
					if (dataSource != null) OnDataSourceAttached(dataSource);
					OnDataSourceChanged(EventArgs.Empty);
				}
			}
		}
		
		/// <summary>
		/// Gets a collection representing the items contained in this list panel.
		/// </summary>
		public ListPanelItemCollection Items {
			get { return items; }
		}
		
		
		
		public ListPanelOrientation Orientation {
			get { return orientation; }
			set {
				if (orientation != value) {
					orientation = value;
					UpdateItemBounds();
					OnOrientationChanged(EventArgs.Empty);
				}
			}
		}
		
		
		public int SelectedIndex {
			get { return selectedIndex; }
			
			// Changed only through Item_IsSelectedChanged, so it follows item selection rather
			// than driving it.
			private set {
				if (selectedIndex != value) {
					selectedIndex = value;
					OnSelectedIndexChanged(EventArgs.Empty);
				}
			}
		}
		
		public IListPanelItem SelectedItem {
			get { return selectedItem; }
			set {
				if (selectedItem != value) {
					selectedItem = value;
					OnSelectedItemChanged(EventArgs.Empty);
					OnSelectedValueChanged(EventArgs.Empty);
				}
			}
		}
		
		[Bindable(true)]
		public object SelectedValue {
			get { return (selectedItem != null) ? selectedItem.Value : null; }
			set {
				foreach (IListPanelItem item in items) {
					// Values are compared with object.Equals; the first match is selected and no
					// match leaves the selection as it was.
					if (!object.Equals(item.Value, value)) {
						continue;
					}
					// This raises IsSelectedChanged, and Item_IsSelectedChanged then clears the
					// other items and updates SelectedIndex and SelectedItem.
					item.IsSelected = true;
					return;
				}
			}
		}
		
		
		
		public IListPanelItem TemplateItem {
			get { return templateItem; }

			set {
				if (templateItem != value) {
					// Null is swapped for a plain ListPanelItem so CreateFrom has a template to
					// call.
					if (value == null) value = new ListPanelItem();
					templateItem = value;
					OnTemplateItemChanged(EventArgs.Empty);
				}
			}
		}
		
		
		
		
		
		
		
		protected virtual ListPanelOrientation DefaultOrientation {
			get { return ListPanelOrientation.Horizontal; }
		}
		
		protected virtual IListPanelItem DefaultTemplateItem {
			get { return new ListPanelItem(); }
		}
		
		
		
		
		
		
		public void ResetOrientation() {
			Orientation = DefaultOrientation;
		}
		
		public void ResetTemplateItem() {
			TemplateItem = DefaultTemplateItem;
		}
		
		
		
		
		
		/// <summary>
		/// Items are stretched to the client height or width, so they are laid out again on every
		/// resize.
		/// </summary>
		protected override void OnClientSizeChanged(EventArgs e) {
			base.OnClientSizeChanged(e);
			
			UpdateItemBounds();
		}

		protected virtual void OnDataSourceChanged(EventArgs e) {
			if (DataSourceChanged != null) DataSourceChanged(this, e);
		}
		
		protected virtual void OnOrientationChanged(EventArgs e) {
			if (OrientationChanged != null) OrientationChanged(this, e);
		}
		
		
		protected virtual void OnSelectedIndexChanged(EventArgs e) {
			if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
		}
		
		protected virtual void OnSelectedItemChanged(EventArgs e) {
			if (SelectedItemChanged != null) SelectedItemChanged(this, e);
		}
		
		protected virtual void OnSelectedValueChanged(EventArgs e) {
			if (SelectedValueChanged != null) SelectedValueChanged(this, e);
		}
		
		
		protected virtual void OnTemplateItemChanged(EventArgs e) {
			if (TemplateItemChanged != null) TemplateItemChanged(this, e);
		}
		
		
		
		
		
		
		private void UpdateItemBounds() {
			this.SuspendLayout();
			
			
			// Scrolling to the origin and turning AutoScroll off lets locations be computed from
			// the panel's top-left. Turning it back on afterwards recalculates the scroll range
			// from the new bounds.
			AutoScrollPosition = Point.Empty;
			AutoScroll = false;
			
			Point location = Point.Empty;
			foreach (IListPanelItem item in items) {
				// Items that are not controls are skipped and take no space.
				Control control = item as Control;
				if (control != null) {
					if (orientation == ListPanelOrientation.Horizontal) {
						location = UpdateHorizontalControlBounds(location, control);
					} else {
						location = UpdateVerticalControlBounds(location, control);
					}
				}
			}
			AutoScroll = true;
			
			this.ResumeLayout();
		}
		
		/// <summary>
		/// With margins of 1 and a client height of 100, each item gets height 98. Starting at
		/// (0,0), a 50-wide item is placed at (1,1) and returns (52,0), so the next item lands at
		/// (53,1).
		/// </summary>
		private Point UpdateHorizontalControlBounds(Point location, Control control) {
			control.Height = this.ClientRectangle.Height - control.Margin.Vertical;
			
			location.Offset(control.Margin.Left, control.Margin.Top);
			control.Location = location;
			
			location.Offset(control.Width, 0);
			location.Offset(control.Margin.Right, -control.Margin.Top);
			return location;
		}
		
		/// <summary>
		/// With margins of 1, a 30-high item starting at (0,0) is placed at (1,1) and returns
		/// (0,32), so the next item lands at (1,33).
		/// </summary>
		private Point UpdateVerticalControlBounds(Point location, Control control) {
			control.Width = this.ClientRectangle.Width - control.Margin.Horizontal;
			
			location.Offset(control.Margin.Left, control.Margin.Top);
			control.Location = location;
			
			location.Offset(0, control.Height);
			location.Offset(-control.Margin.Left, control.Margin.Bottom);
			return location;
		}
		
		
		
		private void Item_IsSelectedChanged(object sender, EventArgs e) {
			IListPanelItem item = (IListPanelItem)sender;
			// Only the transition to selected updates SelectedIndex and SelectedItem. Deselecting
			// an item leaves them unchanged.
			if (item.IsSelected) {
				foreach (IListPanelItem value in items) {
					if (value == item) continue;
					value.IsSelected = false;
				}
			}
			
			if (item.IsSelected) {
				// The index is set before the item, so SelectedIndexChanged fires before
				// SelectedItemChanged.
				SelectedIndex = items.IndexOf(item);
				SelectedItem = item;
			}
		}
		
		
		private void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			IList dataSourceAsList = dataSource as IList;
			
			if (e.Action == NotifyCollectionChangedAction.Reset) {
				// Removes every child control, not only those that came from Items, and the
				// selection with the items.
				foreach (IListPanelItem item in this.Controls.OfType<IListPanelItem>()) {
					item.IsSelectedChanged -= Item_IsSelectedChanged;
				}
				this.Controls.Clear();
				SelectedIndex = -1;
				SelectedItem = null;
				
				// Changes made to Items directly are mirrored into a bound IList. Changes coming
				// from the list itself are not, because inUpdate is set.
				if ((!inUpdate) && (dataSourceAsList != null)) {
					WriteBack(dataSourceAsList.Clear);
				}
			} else {
				if (e.NewItems != null) {
					foreach (IListPanelItem item in e.NewItems) {
						Control itemAsControl = item as Control;
						if (itemAsControl != null) {
							// Cleared before the handler is attached, so a new item never joins as
							// selected or raises a selection change here.
							item.IsSelected = false;
							item.IsSelectedChanged += Item_IsSelectedChanged;
							itemAsControl.Parent = this;
						}
						
						if ((!inUpdate) && (dataSourceAsList != null)) {
							// The value goes to the item's own position, so both keep one order.
							WriteBack(() => dataSourceAsList.Insert(items.IndexOf(item), item.Value));
						}
					}
				}
				
				if (e.OldItems != null) {
					foreach (IListPanelItem item in e.OldItems) {
						Control itemAsControl = item as Control;
						if (itemAsControl != null) {
							item.IsSelectedChanged -= Item_IsSelectedChanged;
							itemAsControl.Parent = null;
						}
						
						if ((!inUpdate) && (dataSourceAsList != null)) {
							// IList.Remove removes only the first entry equal to the value.
							WriteBack(() => dataSourceAsList.Remove(item.Value));
						}
					}
				}
				
				UpdateItemBounds();
			}
		}
		
		
		
		
		private void OnDataSourceAttached(object dataSource) {
			IEnumerable values = dataSource as IEnumerable;
			if (values != null && templateItem != null) {
				// The items come from the list, so they are not written back into it.
				inUpdate = true;
				foreach (object value in values) {
					items.Add(templateItem.CreateFrom(value));
				}
				inUpdate = false;
			}
			
			IBindingList bindingList = dataSource as IBindingList;
			if (bindingList != null) {
				bindingList.ListChanged += dataSource_ListChanged;
			}
		}
		
		
		private void OnDataSourceDetaching(object dataSource) {
			IBindingList bindingList = dataSource as IBindingList;
			if (bindingList != null) {
				bindingList.ListChanged -= dataSource_ListChanged;
			}
			
			// Clearing the items leaves the detached list as it is.
			inUpdate = true;
			items.Clear();
			inUpdate = false;
		}
		
		
		/// <summary>
		/// Writes a change made to Items into the bound list; the list's own notification of it is
		/// not applied to Items a second time.
		/// </summary>
		private void WriteBack(Action change) {
			inUpdate = true;
			try {
				change();
			} finally {
				inUpdate = false;
			}
		}
		
		private void dataSource_ListChanged(object sender, ListChangedEventArgs e) {
			// A change that Items wrote into the list is already in Items.
			if (inUpdate) return;
			IBindingList dataSourceAsBindingList = (IBindingList)sender;
			
			this.SuspendLayout();
			// The finally block restores inUpdate and layout even if CreateFrom throws.
			inUpdate = true;
			try {
				// A reset rebuilds every item from the current contents of the list.
				if (e.ListChangedType == ListChangedType.Reset) {
					items.Clear();
					foreach (object value in dataSourceAsBindingList) {
						items.Add(templateItem.CreateFrom(value));
					}
				} else if (templateItem != null) {
					if (e.ListChangedType == ListChangedType.ItemAdded) {
						items.Insert(e.NewIndex, templateItem.CreateFrom(dataSourceAsBindingList[e.NewIndex]));
					} else if (e.ListChangedType == ListChangedType.ItemDeleted) {
						// For ItemDeleted, IBindingList reports the removed position in NewIndex.
						// Other change types, such as ItemChanged, leave Items as they are.
						items.RemoveAt(e.NewIndex);
					} else if (e.ListChangedType == ListChangedType.ItemMoved) {
						items.Move(e.OldIndex, e.NewIndex);
					}
				}
			} finally {
				inUpdate = false;
				this.ResumeLayout();
			}
		}
	}
}
