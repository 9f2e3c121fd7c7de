using System.ComponentModel;

namespace Lorvirix.Drawing
{
	/// <summary>
	/// Represents a base gradient map that colors an area using a collection of gradient stops.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class GradientMap<TGradientStop> where TGradientStop : GradientStop
	{
		#region Fields
		
		/// <summary>
		/// Created once in the constructor and only exposed through a getter, so the collection
		/// instance lives as long as the map.
		/// </summary>
		private GradientStopCollection<TGradientStop> gradientStops;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="GradientMap{TGradientStop}"/> class.
		/// </summary>
		protected GradientMap()
		{
			// Built before any derived constructor body runs, so subclasses can use GradientStops
			// in their own defaults.
			this.gradientStops = new GradientStopCollection<TGradientStop>();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the collection of <see cref="Lorvirix.Drawing.GradientStop"/> values associated with this gradient.
		/// </summary>
		public GradientStopCollection<TGradientStop> GradientStops
		{
			// No setter: callers change the stops through the collection itself, and the type
			// converter shows them as an expandable property.
			get
			{
				return this.gradientStops;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="GradientMap{TGradientStop}"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current <see cref="GradientMap{TGradientStop}"/>.
		/// </returns>
		public override string ToString()
		{
			// Format the string
			return StringHelper.Format("TypeName = {0}, Count = {1}", this.GetType().Name, this.gradientStops.Count);
		}

		#endregion
	}
}
