using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;

namespace Lorvirix.Drawing
{
	/// <summary>
	/// Represents a path gradient map that colors an area using a collection gradient stops and colors.
	/// </summary>
	public class PathGradientMap : GradientMap<PathGradientStop>
	{
		#region Fields

		/// <summary>
		/// White by default; copied to the brush centre by CreateBrush.
		/// </summary>
		private Color centerColor;
		/// <summary>
		/// Defaults to the origin, and CreateBrush always assigns it, so the path's own centre is
		/// replaced unless CenterPoint is set to match it.
		/// </summary>
		private PointF centerPoint;
		/// <summary>
		/// Defaults to (1, 0), and CreateBrush always passes it to the brush.
		/// </summary>
		private PointF focusScales;
		/// <summary>
		/// Only applied when non-empty, so an empty collection keeps the brush's own surround
		/// colours.
		/// </summary>
		private ColorCollection surroundColors;

		/// <summary>
		/// Backing delegates for the three change events, each swapped lock-free by its accessors.
		/// </summary>
		private EventHandler centerColorChanged;
		private EventHandler centerPointChanged;
		private EventHandler focusScalesChanged;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PathGradientMap"/> class.
		/// </summary>
		public PathGradientMap()
		{
			// Create new
			this.surroundColors = new ColorCollection();

			// Call defaults
			this.ResetCenterColor();
			// All defaults go through the setters while no handler is attached, so construction
			// raises no events.
			this.ResetCenterPoint();
			// Surround colours have no reset: the collection is created empty above and has no
			// default value.
			this.ResetFocusScales();
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when the center color is changed.
		/// </summary>
		public event EventHandler CenterColorChanged
		{
			add
			{
				// Lock-free subscribe: retry until the field still holds the snapshot the new
				// delegate was built from.
				var initial = this.centerColorChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Combine(comparand, value);
					initial = Interlocked.CompareExchange(ref this.centerColorChanged, updated, comparand);
				}
				while (initial != comparand);
			}
			remove
			{
				// Lock-free unsubscribe, using the same retry loop as add.
				var initial = this.centerColorChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Remove(comparand, value);
					initial = Interlocked.CompareExchange(ref this.centerColorChanged, updated, comparand);
				}
				while (initial != comparand);
			}
		}

		/// <summary>
		/// Raised when the center point of the gradient is changed.
		/// </summary>
		public event EventHandler CenterPointChanged
		{
			add
			{
				// Same lock-free combine loop as CenterColorChanged, applied to the centre point
				// handlers.
				var initial = this.centerPointChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Combine(comparand, value);
					initial = Interlocked.CompareExchange(ref this.centerPointChanged, updated, comparand);
				}
				while (initial != comparand);
			}
			remove
			{
				// Same lock-free remove loop as CenterColorChanged, applied to the centre point
				// handlers.
				var initial = this.centerPointChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Remove(comparand, value);
					initial = Interlocked.CompareExchange(ref this.centerPointChanged, updated, comparand);
				}
				while (initial != comparand);
			}
		}

		/// <summary>
		/// Raised when the focus scales property is changed.
		/// </summary>
		public event EventHandler FocusScalesChanged
		{
			add
			{
				// Same lock-free combine loop as CenterColorChanged, applied to the focus scale
				// handlers.
				var initial = this.focusScalesChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Combine(comparand, value);
					initial = Interlocked.CompareExchange(ref this.focusScalesChanged, updated, comparand);
				}
				while (initial != comparand);
			}
			remove
			{
				// Same lock-free remove loop as CenterColorChanged, applied to the focus scale
				// handlers.
				var initial = this.focusScalesChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Remove(comparand, value);
					initial = Interlocked.CompareExchange(ref this.focusScalesChanged, updated, comparand);
				}
				while (initial != comparand);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the color of the center of the gradient.
		/// </summary>
		public Color CenterColor
		{
			get
			{
				return this.centerColor;
			}
			set
			{
				// Raised only on a real change; equality also compares whether the colour is
				// named.
				if (this.centerColor != value)
				{
					this.centerColor = value;
					this.OnCenterColorChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the center point of this gradient.
		/// </summary>
		public PointF CenterPoint
		{
			get
			{
				return this.centerPoint;
			}
			set
			{
				// PointF compares X and Y exactly, so any change in either coordinate raises the
				// event.
				if (this.centerPoint != value)
				{
					this.centerPoint = value;
					this.OnCenterPointChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets focus scales for this gradient.
		/// </summary>
		public PointF FocusScales
		{
			get
			{
				return this.focusScales;
			}
			set
			{
				// Exact X and Y comparison, as for CenterPoint.
				if (this.focusScales != value)
				{
					this.focusScales = value;
					this.OnFocusScalesChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets the array of colors that correspond to the points, in the <see cref="System.Drawing.Drawing2D.GraphicsPath"/> passed to <see cref="CreateBrush"/>.
		/// </summary>
		public ColorCollection SurroundColors
		{
			// No setter, so the same collection instance is kept for the life of the map.
			get
			{
				return this.surroundColors;
			}
		}

		/// <summary>
		/// Gets the default value of the <see cref="CenterColor"/> property.
		/// </summary>
		protected virtual Color DefaultCenterColor
		{
			get
			{
				// White matches the centre colour of a plain path gradient brush.
				return Color.White;
			}
		}

		/// <summary>
		/// Gets the default value of the <see cref="CenterPoint"/> property.
		/// </summary>
		protected virtual PointF DefaultCenterPoint
		{
			get
			{
				// The origin in the path's coordinate space, not the centre of the path's bounds.
				return new PointF(0.0F, 0.0F);
			}
		}

		/// <summary>
		/// Gets the default value of the <see cref="FocusScales"/> property.
		/// </summary>
		protected virtual PointF DefaultFocusScales
		{
			get
			{
				// The X scale of 1 and Y scale of 0 are passed to the brush as they are.
				return new PointF(1.0F, 0.0F);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Creates a brush using this gradient.
		/// </summary>
		/// <param name="path">The <see cref="GraphicsPath"/> that specifies the brush gradient.</param>
		/// <returns>A <see cref="Brush"/> that represents the gradient.</returns>
		public Brush CreateBrush(GraphicsPath path)
		{
			// Create a new brush
			var brush = new PathGradientBrush(path);

			// Set center color
			brush.CenterColor = this.centerColor;

			// Set center point
			brush.CenterPoint = this.centerPoint;

			// Set focus points
			brush.FocusScales = this.focusScales;

			// If surround colors are set
			if (this.surroundColors.Count != 0)
			{
				// Set colors array
				brush.SurroundColors = this.surroundColors.ToArray();
			}

			// If stops are set
			if (this.GradientStops.Count != 0)
			{
				// Reverse the order
				var order = this.GradientStops.Reverse();

				// Set blend; its positions run from the boundary (0) to the centre (1), so the
				// offsets (from the centre) are mirrored
				brush.Blend = new Blend(this.GradientStops.Count)
				{
					Positions = order.Select(stop => 1 - stop.Offset).ToArray(),
					Factors = order.Select(stop => stop.Opacity).ToArray()
				};
			}

			// Return the brush
			return brush;
		}

		/// <summary>
		/// Resets the <see cref="CenterColor"/> back to the default.
		/// </summary>
		public void ResetCenterColor()
		{
			// Set to default
			this.CenterColor = this.DefaultCenterColor;
		}

		/// <summary>
		/// Resets the <see cref="CenterPoint"/> back to the default.
		/// </summary>
		public void ResetCenterPoint()
		{
			// Set to default
			this.CenterPoint = this.DefaultCenterPoint;
		}

		/// <summary>
		/// Resets the <see cref="FocusScales"/> back to the default.
		/// </summary>
		public void ResetFocusScales()
		{
			// Set to default
			this.FocusScales = this.DefaultFocusScales;
		}

		/// <summary>
		/// Triggers the <see cref="CenterColorChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnCenterColorChanged(EventArgs e)
		{
			// Get the events
			var events = this.centerColorChanged;

			// If events aren't null
			if (events != null)
			{
				// Invoke
				events(this, e);
			}
		}

		/// <summary>
		/// Triggers the <see cref="CenterPointChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnCenterPointChanged(EventArgs e)
		{
			// Get the events
			var events = this.centerPointChanged;

			// If events aren't null
			if (events != null)
			{
				// Invoke
				events(this, e);
			}
		}

		/// <summary>
		/// Triggers the <see cref="FocusScalesChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnFocusScalesChanged(EventArgs e)
		{
			// Get the events
			var events = this.focusScalesChanged;

			// If events aren't null
			if (events != null)
			{
				// Invoke
				events(this, e);
			}
		}

		#endregion
	}
}
