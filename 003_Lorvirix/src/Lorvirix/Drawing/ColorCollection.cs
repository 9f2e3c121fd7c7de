using System.Collections.ObjectModel;
using System.Drawing;

namespace Lorvirix.Drawing
{
	/// <summary>
	/// The surround colours of a <see cref="PathGradientMap"/>, one per point of the brush's path.
	/// </summary>
	public class ColorCollection : Collection<Color>
	{
		/// <summary>Copies the colours into a new array.</summary>
		public Color[] ToArray()
		{
			var colors = new Color[this.Count];
			this.CopyTo(colors, 0);
			return colors;
		}
	}
}
