using System;
using System.ComponentModel;
using System.Threading;

namespace Lorvirix.Drawing
{
	/// <summary>
	/// Represents a path gradient stop at offset of a gradient.
	/// </summary>
	public class PathGradientStop : GradientStop
	{
		#region Fields

		/// <summary>
		/// One by default; CreateBrush passes it to the brush blend as that stop's factor.
		/// </summary>
		private float opacity;
		/// <summary>
		/// Backing delegate for OpacityChanged, swapped lock-free by the custom accessors below.
		/// </summary>
		private EventHandler opacityChanged;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PathGradientStop"/> class.
		/// </summary>
		public PathGradientStop()
		{
			// Call defaults
			this.ResetOpacity();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PathGradientStop"/> class with the specified <see cref="GradientStop.Offset"/>.
		/// </summary>
		/// <param name="offset">
		/// A <see cref="float"/> that contains the <see cref="GradientStop.Offset"/>.
		/// </param>
		public PathGradientStop(float offset)
			: base(offset)
		{
			// Call defaults
			this.ResetOpacity();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PathGradientStop"/> class with the specified <see cref="GradientStop.Offset"/> and <see cref="Opacity"/>.
		/// </summary>
		/// <param name="offset">
		/// A <see cref="float"/> that contains the <see cref="GradientStop.Offset"/>.
		/// </param>
		/// <param name="opacity">
		/// A <see cref="float"/> that contains the <see cref="Opacity"/>.
		/// </param>
		public PathGradientStop(float offset, float opacity)
			: base(offset)
		{
			// Set initial value
			this.opacity = opacity;
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when the <see cref="Opacity"/> has changed.
		/// </summary>
		public event EventHandler OpacityChanged
		{
			add
			{
				// Lock-free subscribe: retry until the field still holds the snapshot the new
				// delegate was built from.
				var initial = this.opacityChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Combine(comparand, value);
					initial = Interlocked.CompareExchange(ref this.opacityChanged, updated, comparand);
				}
				while (initial != comparand);
			}
			remove
			{
				// Lock-free unsubscribe, using the same retry loop as add.
				var initial = this.opacityChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Remove(comparand, value);
					initial = Interlocked.CompareExchange(ref this.opacityChanged, updated, comparand);
				}
				while (initial != comparand);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the opacity of the gradient at offset value.
		/// </summary>
		[DefaultValue(1.0F)]
		public float Opacity
		{
			get
			{
				return this.opacity;
			}
			set
			{
				// Exact float comparison, so any change raises the event and NaN raises it on
				// every assignment.
				if (this.opacity != value)
				{
					this.opacity = value;
					this.OnOpacityChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets the default value of the <see cref="Opacity"/> property.
		/// </summary>
		protected virtual float DefaultOpacity
		{
			get
			{
				// Matches the DefaultValue attribute, so the designer treats 1.0 as unchanged;
				// keep the two in step.
				return 1.0F;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Resets the <see cref="Opacity"/> back to the default.
		/// </summary>
		public void ResetOpacity()
		{
			// Set to default
			this.Opacity = this.DefaultOpacity;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="PathGradientStop"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current <see cref="PathGradientStop"/>.
		/// </returns>
		public override string ToString()
		{
			// Format the string
			return base.ToString() + ", Opacity: " + this.opacity + ". ";
		}

		/// <summary>
		/// Triggers the <see cref="OpacityChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnOpacityChanged(EventArgs e)
		{
			// Get the events
			var events = this.opacityChanged;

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
