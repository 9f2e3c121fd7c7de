using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lorvirix.Drawing
{
	/// <summary>
	/// The stops of a gradient map, kept in ascending <see cref="GradientStop.Offset"/> order (also when an
	/// offset changes later); stops of equal offset keep their order.
	/// </summary>
	public class GradientStopCollection<TGradientStop> : IEnumerable<TGradientStop> where TGradientStop : GradientStop
	{
		private List<TGradientStop> stops = new List<TGradientStop>();

		/// <summary>Gets the number of stops.</summary>
		public int Count
		{
			get { return this.stops.Count; }
		}

		/// <summary>Adds a stop at the place its offset gives it.</summary>
		public void Add(TGradientStop stop)
		{
			this.stops.Add(stop);
			stop.OffsetChanged += (sender, e) => this.Sort();
			this.Sort();
		}

		public IEnumerator<TGradientStop> GetEnumerator()
		{
			return this.stops.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		private void Sort()
		{
			this.stops = this.stops.OrderBy(stop => stop.Offset).ToList();
		}
	}
}
