/*
 * A user control that stands for one list entry: it paints a gradient background with a
 * translucent tint when selected, becomes selected when clicked or focused, and reports each
 * change of IsSelected through IsSelectedChanged. It holds the bound value in Value, and
 * CreateFrom builds a new item that carries a given value.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Lorvirix.UI.WinForms {
	
	/// <summary>
	/// Provides a visible element displayed by instances of the ListPanel class.
	/// </summary>
	public class ListPanelItem : UserControl, IListPanelItem {
		
		
		
		/// <summary>
		/// Null, or a map with no stops, makes OnPaintBackground fall back to the standard
		/// background.
		/// </summary>
		private Lorvirix.Drawing.ColorGradientMap backGradient;
		
		private bool isSelected;
		
		private ListPanelItemSizeMode sizeMode;
		
		private object value;
		
		
		
		public event EventHandler IsSelectedChanged;
		
		
		public event EventHandler SizeModeChanged;
		
		
		
		public ListPanelItem() {
			SetStyle(ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			
			
			ResetBackGradient();
			
			ResetSizeMode();
		}
		
		
		
		
		public Lorvirix.Drawing.ColorGradientMap BackGradient {
			get {
				return backGradient;
			}
			set {
				if (backGradient != value) {
					backGradient = value;
					this.Invalidate();
				}
			}
		}
		
		
		/// <summary>
		/// The event is raised before Focus is called; the OnGotFocus that Focus may cause then
		/// sets true again, which changes nothing because the value already matches.
		/// </summary>
		public bool IsSelected {
			get { return isSelected; }
			set {
				if (isSelected != value) {
					isSelected = value;
					OnIsSelectedChanged(EventArgs.Empty);
					if (isSelected) this.Focus();
					this.Invalidate(false);
				}
			}
		}
		
		
		
		public ListPanelItemSizeMode SizeMode {
			get { return sizeMode; }
			set {
				if (sizeMode != value) {
					sizeMode = value;
					OnSizeModeChanged(EventArgs.Empty);
				}
			}
		}
		
		
		/// <summary>
		/// Setting the value raises no event and does not repaint.
		/// </summary>
		public virtual object Value {
			get { return value; }
			set { this.value = value; }
		}
		
		
		
		
		
		
		
		/// <summary>
		/// A new map is built on each read, so every item gets its own map; stop 0 is white at the
		/// top edge and stop 1 is silver at the bottom.
		/// </summary>
		protected virtual Lorvirix.Drawing.ColorGradientMap DefaultBackGradient {
			get {
				Lorvirix.Drawing.ColorGradientMap map = new Lorvirix.Drawing.ColorGradientMap();
				map.Mode = LinearGradientMode.Vertical;
				map.AddStop(0, Color.White);
				map.AddStop(1, Color.Silver);
				return map;
			}
		}
		
		
		protected override Padding DefaultMargin {
			get {
				return new Padding(1);
			}
		}
		
		
		
		protected override Padding DefaultPadding {
			get {
				return new Padding(1);
			}
		}
		
		protected virtual ListPanelItemSizeMode DefaultSizeMode {
			get { return ListPanelItemSizeMode.Default; }
		}
		
		
		
		
		
		
		/// <summary>
		/// The new item starts with its own defaults; only the value is taken, and nothing else is
		/// copied from this instance.
		/// </summary>
		public virtual IListPanelItem CreateFrom(object value) {
			ListPanelItem item = new ListPanelItem();
			item.Value = value;
			return item;
		}
		
		
		
		public void ResetBackGradient() {
			BackGradient = DefaultBackGradient;
		}
		
		
		
		public void ResetSizeMode() {
			SizeMode = DefaultSizeMode;
		}
		
		
		
		
		protected override void OnClick(EventArgs e) {
			base.OnClick(e);
			
			IsSelected = true;
		}
		
		
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			
			IsSelected = true;
		}
		
		
		protected virtual void OnIsSelectedChanged(EventArgs e) {
			if (IsSelectedChanged != null) IsSelectedChanged(this, e);
		}
		
		
		protected override void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;
			g.CompositingQuality = CompositingQuality.HighQuality;
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;
			g.SmoothingMode = SmoothingMode.HighQuality;
			
			base.OnPaint(e);
			
			// An alpha of 120 out of 255 leaves the gradient visible beneath the tint.
			if (isSelected) {
				using (SolidBrush selectionBrush = new SolidBrush(Color.FromArgb(120, SystemColors.ActiveCaption))) {
					g.FillRectangle(selectionBrush, this.ClientRectangle);
				}
			}
		}
		
		protected override void OnPaintBackground(PaintEventArgs e) {
			Graphics g = e.Graphics;
			g.CompositingQuality = CompositingQuality.HighQuality;
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;
			g.SmoothingMode = SmoothingMode.HighQuality;
			
			// With no stops, CreateBrush is never called.
			if ((backGradient == null) || (backGradient.GradientStops.Count == 0)) {
				base.OnPaintBackground(e);
				return;
			}
			
			using (Brush brush = backGradient.CreateBrush(this.ClientRectangle)) {
				g.FillRectangle(brush, this.ClientRectangle);
			}
		}
		
		protected override void OnSizeChanged(EventArgs e) {
			// Width follows height, so 40 by 25 becomes 25 by 25; this runs before
			// base.OnSizeChanged, so handlers see the square size.
			if (sizeMode == ListPanelItemSizeMode.Square) {
				this.Size = new Size(Height, Height);
			}
			
			base.OnSizeChanged(e);
		}
		
		protected virtual void OnSizeModeChanged(EventArgs e) {
			if (SizeModeChanged != null) SizeModeChanged(this, e);
		}
	} 
}
