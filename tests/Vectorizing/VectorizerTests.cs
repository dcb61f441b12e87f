using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using VALREREL.ZenneLor.Common.Geometries.Polygons;
using VALREREL.ZenneLor.Geocoding.Vectorizing;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Vectorizing
{
    /// <summary>
    /// A 100 x 80 parcel map the tests draw: a black frame split by a line at x = 30 into a left
    /// parcel (29 x 78 pixels) and a right one (68 x 78) with a 10 x 10 black building inside.
    /// </summary>
    public class VectorizerTests
    {
        private static string DrawMap()
        {
            string path = Path.Combine(Path.GetTempPath(), "zl_parcels_" + Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap map = new Bitmap(100, 80))
            using (Graphics g = Graphics.FromImage(map))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 0, 0, 100, 1);
                g.FillRectangle(Brushes.Black, 0, 79, 100, 1);
                g.FillRectangle(Brushes.Black, 0, 0, 1, 80);
                g.FillRectangle(Brushes.Black, 99, 0, 1, 80);
                g.FillRectangle(Brushes.Black, 30, 0, 1, 80);
                g.FillRectangle(Brushes.Black, 60, 30, 10, 10);
                map.Save(path, ImageFormat.Png);
            }
            return path;
        }

        [Fact]
        public void TheParcelAtTheCentreIsTracedWithItsHole()
        {
            Polygon parcel = Vectorizer.Vectorize(new Uri(DrawMap()).AbsoluteUri);

            Assert.Equal(68 * 78 - 100, parcel.Area);
            Assert.Equal(new[] { 0, 5 }, parcel.Parts);
            Assert.Equal(2, parcel.NumParts);
            Assert.Equal(10, parcel.NumPoints);
            Assert.Equal(65, parcel.Cx, 6);
            Assert.Equal((68 * 78 * 40.0 - 100 * 35.0) / (68 * 78 - 100), parcel.Cy, 6);
            Assert.Equal(parcel.Points[0].X, parcel.Points[4].X);
            Assert.Equal(parcel.Points[0].Y, parcel.Points[4].Y);
        }

        [Fact]
        public void TheParcelAtAPointIsTheOneHoldingIt()
        {
            Polygon parcel = Vectorizer.VectorizeSpecificPolygon(DrawMap(), 10, 10);

            Assert.Equal(29 * 78, parcel.Area);
            Assert.Equal(1, parcel.NumParts);
            Assert.Equal(new[] { 1.0, 30, 30, 1, 1 }, Array.ConvertAll(parcel.Points, p => p.X));
            Assert.Equal(new[] { 1.0, 1, 79, 79, 1 }, Array.ConvertAll(parcel.Points, p => p.Y));
        }

        [Fact]
        public void FailuresAreWrappedOnlyForTheWholeMap()
        {
            string missing = Path.Combine(Path.GetTempPath(), "zl_no_such_map.png");

            Exception wrapped = Assert.Throws<Exception>(() => Vectorizer.Vectorize(missing));
            Assert.Equal("An error occurred running the vectorizer ", wrapped.Message);
            Assert.NotNull(wrapped.InnerException);

            Exception onALine = Assert.Throws<Exception>(() => Vectorizer.VectorizeSpecificPolygon(DrawMap(), 30, 10));
            Assert.Null(onALine.InnerException);
        }
    }
}
