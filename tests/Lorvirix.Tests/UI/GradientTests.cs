using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Lorvirix.Drawing;
using Xunit;

namespace Lorvirix.Tests
{
    public class GradientTests
    {
        private static Bitmap Paint(Brush brush, int width, int height)
        {
            var bitmap = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(bitmap))
            using (brush)
                graphics.FillRectangle(brush, 0, 0, width, height);
            return bitmap;
        }

        private static void AssertNear(Color expected, Color actual)
        {
            Assert.True(new[] { expected.R - actual.R, expected.G - actual.G, expected.B - actual.B }.All(d => d * d < 32 * 32),
                $"expected about {expected}, got {actual}");
        }

        [Fact]
        public void GradientMapsPaintTheirStopColours()
        {
            var linear = new ColorGradientMap();
            linear.AddStop(1, Color.Blue);
            linear.AddStop(0, Color.Red);
            using (var bitmap = Paint(linear.CreateBrush(new RectangleF(0, 0, 100, 10)), 100, 10))
            {
                AssertNear(Color.Red, bitmap.GetPixel(0, 5));
                AssertNear(Color.FromArgb(128, 0, 128), bitmap.GetPixel(50, 5));
                AssertNear(Color.Blue, bitmap.GetPixel(99, 5));
            }

            var radial = new PathGradientMap { CenterColor = Color.White, CenterPoint = new PointF(50, 50) };
            radial.SurroundColors.Add(Color.Black);
            radial.GradientStops.Add(new PathGradientStop(1, 0));
            radial.GradientStops.Add(new PathGradientStop(0, 1));
            using (var path = new GraphicsPath())
            {
                path.AddRectangle(new Rectangle(0, 0, 100, 100));
                using (var bitmap = Paint(radial.CreateBrush(path), 100, 100))
                {
                    AssertNear(Color.White, bitmap.GetPixel(50, 50));
                    AssertNear(Color.Black, bitmap.GetPixel(0, 50));
                }
            }
        }

        [Fact]
        public void StopsStayInOffsetOrderAndAnAngleOverridesTheMode()
        {
            var map = new ColorGradientMap { Mode = LinearGradientMode.Horizontal, Angle = 90 };
            var green = map.AddStop(0.5f, Color.Lime);
            map.AddStop(0, Color.Red);
            map.AddStop(1, Color.Blue);
            green.Offset = 1;
            var last = map.AddStop(0.9f, Color.Yellow);
            last.Offset = 0.2f;
            last.Offset = 0.9f;
            Assert.Equal(new[] { 0, 0.9f, 1, 1 }, map.GradientStops.Select(s => s.Offset));
            Assert.Equal(new[] { Color.Red, Color.Yellow, Color.Lime, Color.Blue }, map.GradientStops.Select(s => s.Color));

            green.Offset = 0.5f;
            using (var bitmap = Paint(map.CreateBrush(new RectangleF(0, 0, 10, 100)), 10, 100))
            {
                AssertNear(Color.Red, bitmap.GetPixel(0, 0));
                AssertNear(Color.Red, bitmap.GetPixel(9, 0));
                AssertNear(Color.Lime, bitmap.GetPixel(5, 50));
            }
        }
    }
}
