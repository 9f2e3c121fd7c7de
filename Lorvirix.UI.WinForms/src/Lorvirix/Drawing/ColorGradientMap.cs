using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;

namespace Lorvirix.Drawing
{
	/// <summary>
	/// Represents a gradient map that colors an area using the colors in a gradient stop collection along a specified axis.
	/// </summary>
	public class ColorGradientMap : GradientMap<ColorGradientStop>
	{
		#region Fields

		/// <summary>
		/// A null angle means CreateBrush uses Mode instead; any value, including zero, makes the
		/// brush use the angle and ignore Mode.
		/// </summary>
		private float? angle;
		/// <summary>
		/// Only read when Angle is null, so changing Mode alone has no visible effect while an
		/// angle is set.
		/// </summary>
		private LinearGradientMode mode;

		/// <summary>
		/// Backing delegate for AngleChanged; the custom accessors swap it with
		/// compare-and-exchange instead of taking a lock.
		/// </summary>
		private EventHandler angleChanged;
		private EventHandler modeChanged;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorGradientMap"/> class.
		/// </summary>
		public ColorGradientMap()
		{
			// Call defaults
			this.ResetAngle();
			// Defaults go through the property setters, but no handler can be attached yet, so
			// construction raises no events.
			this.ResetMode();
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when the graident angle is changed.
		/// </summary>
		public event EventHandler AngleChanged
		{
			add
			{
				// Lock-free subscribe: build the combined delegate from a snapshot and retry if
				// another thread replaced the field in between.
				var initial = this.angleChanged;
				var comparand = initial;

				do
				{
					// Each retry starts from the value CompareExchange found, so a concurrent add
					// or remove is never lost.
					comparand = initial;
					var updated = (EventHandler)Delegate.Combine(comparand, value);
					// CompareExchange returns the field as it was before the call; equal to the
					// comparand means the swap took place.
					initial = Interlocked.CompareExchange(ref this.angleChanged, updated, comparand);
				}
				while (initial != comparand);
			}
			remove
			{
				// Same retry loop as add; removing a handler that is not attached leaves the list
				// unchanged but still completes one swap.
				var initial = this.angleChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Remove(comparand, value);
					initial = Interlocked.CompareExchange(ref this.angleChanged, updated, comparand);
				}
				while (initial != comparand);
			}
		}

		/// <summary>
		/// Raised when the gradient mode is changed.
		/// </summary>
		public event EventHandler ModeChanged
		{
			add
			{
				// Same lock-free combine loop as AngleChanged, applied to the mode handler list.
				var initial = this.modeChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Combine(comparand, value);
					initial = Interlocked.CompareExchange(ref this.modeChanged, updated, comparand);
				}
				while (initial != comparand);
			}
			remove
			{
				// Same lock-free remove loop as AngleChanged, applied to the mode handler list.
				var initial = this.modeChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Remove(comparand, value);
					initial = Interlocked.CompareExchange(ref this.modeChanged, updated, comparand);
				}
				while (initial != comparand);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the angle of the gradient.
		/// </summary>
		public float? Angle
		{
			get
			{
				return this.angle;
			}
			set
			{
				// Nullable comparison: null against null is equal, and null against any value
				// differs, so clearing the angle raises the event once.
				if (this.angle != value)
				{
					this.angle = value;
					this.OnAngleChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets mode of the gradient.
		/// </summary>
		public LinearGradientMode Mode
		{
			get
			{
				return this.mode;
			}
			set
			{
				// The event is raised only on a real change; assigning the current mode again is
				// silent.
				if (this.mode != value)
				{
					this.mode = value;
					this.OnModeChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets the default value of the <see cref="Angle"/> property.
		/// </summary>
		protected virtual float? DefaultAngle
		{
			get
			{
				// Null by default, so a new map follows Mode and draws horizontally until an angle
				// is set.
				return null;
			}
		}

		/// <summary>
		/// Gets the default value of the <see cref="Mode"/> property.
		/// </summary>
		protected virtual LinearGradientMode DefaultMode
		{
			get
			{
				// Used whenever Angle is null; a horizontal mode runs the gradient from left to
				// right across the rectangle.
				return LinearGradientMode.Horizontal;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a stop to the collection of <see cref="GradientMap{TGradientStop}.GradientStops"/> with the specified offset.
		/// </summary>
		/// <param name="offset">The offset of the new stop color.</param>
		/// <returns>The stop color a added to the collection.</returns>
		public ColorGradientStop AddStop(float offset)
		{
			// Create a new stop
			var stop = new ColorGradientStop(offset);

			// Add the stop
			this.GradientStops.Add(stop);

			// Return the stop
			return stop;
		}

		/// <summary>
		/// Adds a stop to the collection of <see cref="GradientMap{TGradientStop}.GradientStops"/> with the specified offset and color.
		/// </summary>
		/// <param name="offset">The offset of the new stop color.</param>
		/// <param name="color">The color of the new stop color.</param>
		/// <returns>The stop color a added to the collection.</returns>
		public ColorGradientStop AddStop(float offset, Color color)
		{
			// Create a new stop
			var stop = new ColorGradientStop(offset, color);

			// Add the stop
			this.GradientStops.Add(stop);

			// Return the stop
			return stop;
		}

		/// <summary>
		/// Creates a brush using this gradient.
		/// </summary>
		/// <param name="rectangle">A <see cref="System.Drawing.RectangleF"/> structure that specifies the boundaries of the linear gradient.</param>
		/// <returns>A <see cref="System.Drawing.Brush"/> that represents the gradient.</returns>
		public Brush CreateBrush(RectangleF rectangle)
		{
			// Create the brush
			LinearGradientBrush brush = null;

			// If the angle has a value
			if (this.angle.HasValue)
			{
				// Create a brush with angle
				brush = new LinearGradientBrush(rectangle, Color.Black, Color.Black, this.angle.Value);
			}

			// Otherwise use the mode
			else
			{
				// Create a brush with mode
				brush = new LinearGradientBrush(rectangle, Color.Black, Color.Black, this.mode);
			}

			// Assign the interpolation colors; stops the brush rejects release it before the error
			// is passed on
			try
			{
				brush.InterpolationColors = new ColorBlend(this.GradientStops.Count)
					{
						Colors = this.GradientStops.Select(stop => stop.Color).ToArray(),
						Positions = this.GradientStops.Select(stop => stop.Offset).ToArray()
					};
			}
			catch
			{
				brush.Dispose();
				throw;
			}

			// Return the brush
			return brush;
		}

		/// <summary>
		/// Resets the <see cref="Angle"/> back to the default.
		/// </summary>
		public void ResetAngle()
		{
			// Set to default
			this.Angle = this.DefaultAngle;
		}

		/// <summary>
		/// Resets the <see cref="Mode"/> back to the default.
		/// </summary>
		public void ResetMode()
		{
			// Set to default
			this.Mode = this.DefaultMode;
		}

		/// <summary>
		/// Triggers the <see cref="AngleChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnAngleChanged(EventArgs e)
		{
			// Get the events
			var events = this.angleChanged;

			// If events aren't null
			if (events != null)
			{
				// Invoke
				events(this, e);
			}
		}

		/// <summary>
		/// Triggers the <see cref="ModeChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnModeChanged(EventArgs e)
		{
			// Get the events
			var events = this.modeChanged;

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
