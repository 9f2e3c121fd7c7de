using System.Collections.ObjectModel;
using System.Drawing;

namespace Lorvirix.Drawing
{
	/// <summary>
	/// The surround colours of a <see cref="PathGradientMap"/>, one per point of the brush's path.
	/// </summary>
	public class ColorCollection : Collection<Color>
	{
	}
}
