/*
 * Runs an external assessor against a uri and converts the GeoLib polygon it returns into the
 * ZenneLor Polygon type, copying scalar fields and rebuilding each point as a new Point. Both
 * methods use the same conversion steps and differ only in which assessor run they call and in how
 * failures reach the caller.
 */
using System;
using VALREREL.ZenneLor.Common.Geometries.Polygons;
using VALREREL.ZenneLor.Common.Geometries.Points;
namespace VALREREL.ZenneLor.Geocoding.Vectorizing
{
    public class Vectorizer {
        public static Polygon VectorizeSpecificPolygon(String uri, int x, int y) {
            AssessorLib.Assessor assessor = new AssessorLib.Assessor(uri);
            // Any exception from the assessor or the copy below reaches the caller unwrapped,
            // unlike in Vectorize.
            GeoLib.Polygon p = assessor.RunSingle2(x, y);

            Polygon retVal = new Polygon();
            retVal.Area = p.area;
            retVal.Cx = p.cx;
            retVal.Cy = p.cy;
            retVal.Id = p.ID;
            retVal.NumParts = p.NumParts;
            retVal.NumPoints = p.NumPoints;
            // Parts is assigned directly, not rebuilt element by element like Points.
            retVal.Parts = p.Parts;
            // Sized from the source array so each index maps one to one.
            retVal.Points = new Point[p.Points.Length];
            for (int i = 0; i < p.Points.Length; i++) {
                Point px = new Point();
                px.Id = p.Points[i].ID;
                px.X = p.Points[i].X;
                px.Y = p.Points[i].Y;
                retVal.Points[i] = px;
            }

            return retVal;
        }

        public static Polygon Vectorize(String uri) {
            Polygon retVal = null;
            try {
                AssessorLib.Assessor assessor = new AssessorLib.Assessor(uri);
                GeoLib.Polygon p = assessor.RunSingle();

                retVal = new Polygon();
                retVal.Area = p.area;
                retVal.Cx = p.cx;
                retVal.Cy = p.cy;
                retVal.Id = p.ID;
                retVal.NumParts = p.NumParts;
                retVal.NumPoints = p.NumPoints;
                retVal.Parts = p.Parts;
                retVal.Points = new Point[p.Points.Length];
                for (int i = 0; i < p.Points.Length; i++) {
                    Point px = new Point();
                    px.Id = p.Points[i].ID;
                    px.X = p.Points[i].X;
                    px.Y = p.Points[i].Y;
                    retVal.Points[i] = px;
                }
            }
            catch (Exception e) {
                // Any failure, including a null point array, surfaces as this exception with the
                // original kept as InnerException.
                throw new Exception("An error occurred running the vectorizer ", e);
            }

            return retVal;
        }
    }
}
