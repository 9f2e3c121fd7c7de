using System;
using System.ComponentModel;
using System.Threading;

namespace Lorvirix.Drawing
{
	/// <summary>
	/// Represents a base gradient stop at offset of a gradient.
	/// </summary>
	public abstract class GradientStop
	{
		#region Fields

		/// <summary>
		/// Relative position along the gradient, meant to lie between 0.0 and 1.0; the setter does
		/// not check the range.
		/// </summary>
		private float offset;

		/// <summary>
		/// Backing delegate for OffsetChanged, swapped lock-free by the custom accessors below.
		/// </summary>
		private EventHandler offsetChanged;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="GradientStop"/> class.
		/// </summary>
		protected GradientStop()
		{
			// Call defaults
			this.ResetOffset();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GradientStop"/> class with the specified <see cref="Offset"/>.
		/// </summary>
		/// <param name="offset">
		/// A <see cref="float"/> that contains the <see cref="Offset"/>.
		/// </param>
		protected GradientStop(float offset)
			: this()
		{
			// Set initial value
			this.offset = offset;
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when <see cref="Offset"/> has changed.
		/// </summary>
		public event EventHandler OffsetChanged
		{
			add
			{
				// Lock-free subscribe: build the combined list from a snapshot, retry if another
				// thread swapped the field first.
				var initial = this.offsetChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Combine(comparand, value);
					initial = Interlocked.CompareExchange(ref this.offsetChanged, updated, comparand);
				}
				while (initial != comparand);
			}
			remove
			{
				// Lock-free unsubscribe, using the same retry loop as add.
				var initial = this.offsetChanged;
				var comparand = initial;

				do
				{
					comparand = initial;
					var updated = (EventHandler)Delegate.Remove(comparand, value);
					initial = Interlocked.CompareExchange(ref this.offsetChanged, updated, comparand);
				}
				while (initial != comparand);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the relative position (from 0.0 to 1.0) of this <see cref="GradientStop"/> along the gradient.
		/// </summary>
		[DefaultValue(1.0F)]
		public float Offset
		{
			get
			{
				return this.offset;
			}
			set
			{
				// Exact float comparison: any bit-level difference raises the event, but NaN never
				// equals itself, so assigning NaN raises it every time.
				if (this.offset != value)
				{
					this.offset = value;
					this.OnOffsetChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets the default value of the <see cref="Offset"/> property.
		/// </summary>
		protected virtual float DefaultOffset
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
		/// Resets the <see cref="Offset"/> back to the default.
		/// </summary>
		public void ResetOffset()
		{
			// Set to default
			this.Offset = this.DefaultOffset;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="GradientStop"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current <see cref="GradientStop"/>.
		/// </returns>
		public override string ToString()
		{
			// Format the string
			return this.GetType().Name + ", Offset: " + this.offset + ". ";
		}

		/// <summary>
		/// Triggers the <see cref="OffsetChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnOffsetChanged(EventArgs e)
		{
			// Get the events
			var events = this.offsetChanged;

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
