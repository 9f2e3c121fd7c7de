using System;
using System.Drawing;
using System.Threading;

namespace Lorvirix.Drawing
{
	/// <summary>
	/// Represents a color gradient stop at offset of a gradient.
	/// </summary>
	public class ColorGradientStop : GradientStop
	{
		#region Fields

		/// <summary>
		/// Black unless a color is passed in; the offset-and-color constructor stores the value
		/// without raising ColorChanged.
		/// </summary>
		private Color color;

		/// <summary>
		/// Backing delegate for ColorChanged, swapped lock-free by the custom accessors below.
		/// </summary>
		private EventHandler colorChanged;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorGradientStop"/> class.
		/// </summary>
		public ColorGradientStop()
		{
			// Call defaults
			this.ResetColor();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorGradientStop"/> class with the specified <see cref="GradientStop.Offset"/>.
		/// </summary>
		/// <param name="offset">
		/// A <see cref="float"/> that contains the <see cref="GradientStop.Offset"/>.
		/// </param>
		public ColorGradientStop(float offset) : base(offset)
		{
			// Call defaults
			this.ResetColor();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorGradientStop"/> class with the specified <see cref="GradientStop.Offset"/> and <see cref="Color"/>.
		/// </summary>
		/// <param name="offset">
		/// A <see cref="float"/> that contains the <see cref="GradientStop.Offset"/>.
		/// </param>
		/// <param name="color">
		/// A <see cref="Color"/> that contains the <see cref="Color"/>.
		/// </param>
		public ColorGradientStop(float offset, Color color) : base(offset)
		{
			// Set initial value
			this.color = color;
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when the <see cref="Color"/> has changed.
		/// </summary>
		public event EventHandler ColorChanged
		{
			add
			{
				// Lock-free subscribe: retry until the field still holds the snapshot that the new
				// delegate was built from.
				var initial = this.colorChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Combine(comparand, value);
					initial = Interlocked.CompareExchange(ref this.colorChanged, updated, comparand);
				}
				while (initial != comparand);
			}
			remove
			{
				// Lock-free unsubscribe, using the same compare-and-exchange retry as add.
				var initial = this.colorChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Remove(comparand, value);
					initial = Interlocked.CompareExchange(ref this.colorChanged, updated, comparand);
				}
				while (initial != comparand);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the stop color of the gradient at offset value.
		/// </summary>
		public Color Color
		{
			get
			{
				return this.color;
			}
			set
			{
				// Color equality compares the stored colour value and also whether it was named,
				// so a named colour and its plain ARGB twin count as different and raise the
				// event.
				if (this.color != value)
				{
					this.color = value;
					this.OnColorChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets the default value of the <see cref="Color"/> property.
		/// </summary>
		protected virtual Color DefaultColor
		{
			get
			{
				// Also the colour used by the offset-only constructor and by AddStop(float).
				return Color.Black;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Resets the <see cref="Color"/> back to the default.
		/// </summary>
		public void ResetColor()
		{
			// Set to default
			this.Color = this.DefaultColor;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="ColorGradientStop"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current <see cref="ColorGradientStop"/>.
		/// </returns>
		public override string ToString()
		{
			// Format the string
			return base.ToString() + ", Color: " + this.color + ". ";
		}

		/// <summary>
		/// Triggers the <see cref="ColorChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnColorChanged(EventArgs e)
		{
			// Get the events
			var events = this.colorChanged;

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
