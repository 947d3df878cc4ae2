// Stand-in for AutoCAD's Autodesk.AutoCAD.Geometry: points, vectors, scales and 3D matrices as plain math.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public double X, Y;
        public Point2d(double x, double y) { X = x; Y = y; }
        public static Point2d operator +(Point2d p, Vector2d v) => new Point2d(p.X + v.X, p.Y + v.Y);
        public static Vector2d operator -(Point2d p1, Point2d p2) => new Vector2d(p1.X - p2.X, p1.Y - p2.Y);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
    }

    public struct Vector2d
    {
        public double X, Y;
        public Vector2d(double x, double y) { X = x; Y = y; }
        public static Vector2d operator /(Vector2d v, double d) => new Vector2d(v.X / d, v.Y / d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
    }

    public struct Point3d
    {
        internal const double Tol = 1e-9;
        public double X, Y, Z;
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public double DistanceTo(Point3d p) => (this - p).Length;
        public Vector3d GetAsVector() => new Vector3d(X, Y, Z);
        public Point3d TransformBy(Matrix3d m) => m.Apply(this);
        /// <summary>
        /// IsEqualTo uses a fixed distance of 1e-9. AutoCAD compares against Tolerance.Global,
        /// whose default point tolerance is 1e-10, and also has an overload taking a Tolerance,
        /// which this stub lacks.
        /// </summary>
        public bool IsEqualTo(Point3d p) => DistanceTo(p) <= Tol;
        public override bool Equals(object obj) => obj is Point3d p && IsEqualTo(p);
        public override int GetHashCode() => Math.Round(X, 6).GetHashCode() ^ Math.Round(Y, 6).GetHashCode() * 31;
        public static bool operator ==(Point3d a, Point3d b) => a.IsEqualTo(b);
        public static bool operator !=(Point3d a, Point3d b) => !a.IsEqualTo(b);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
    }

    public struct Vector3d
    {
        public double X, Y, Z;
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        internal static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        /// <summary>
        /// Length, GetNormal and XAxis are internal in this stub. AutoCAD's Vector3d exposes them
        /// publicly, so code outside this assembly cannot use them here.
        /// </summary>
        internal double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        internal Vector3d GetNormal() { double l = Length; return l == 0 ? this : this / l; }
        // Perpendicular in the XY plane, turned clockwise: (x,y) -> (y,-x); a vector along Z gives the X axis.
        public Vector3d GetPerpendicularVector() => (X == 0 && Y == 0) ? XAxis : new Vector3d(Y, -X, 0);
        public bool IsCodirectionalTo(Vector3d v)
        {
            if (Length == 0 || v.Length == 0) return false;
            return (GetNormal() - v.GetNormal()).Length < 1e-6;
        }
        public Vector3d TransformBy(Matrix3d m) => m.Apply(this);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d v) => new Vector3d(-v.X, -v.Y, -v.Z);
        public static Vector3d operator *(Vector3d v, double d) => new Vector3d(v.X * d, v.Y * d, v.Z * d);
        public static Vector3d operator *(double d, Vector3d v) => v * d;
        public static Vector3d operator /(Vector3d v, double d) => new Vector3d(v.X / d, v.Y / d, v.Z / d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
    }

    public struct Scale3d
    {
        public double X, Y, Z;
        public Scale3d(double s) { X = Y = Z = s; }
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    }

    // Row-major 4x4 affine matrix; a default (null) matrix is the identity.
    public struct Matrix3d
    {
        /// <summary>
        /// AutoCAD's Matrix3d offers a Matrix3d.Identity property, which this stub lacks; here
        /// default(Matrix3d) serves as the identity instead.
        /// </summary>
        double[] m;
        internal Matrix3d(double[] a) { m = a; }
        internal double this[int r, int c] => m == null ? (r == c ? 1 : 0) : m[r * 4 + c];
        public static Matrix3d Displacement(Vector3d v) => new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1 });
        public static Matrix3d Scaling(double s, Point3d c) =>
            new Matrix3d(new double[] { s, 0, 0, c.X * (1 - s), 0, s, 0, c.Y * (1 - s), 0, 0, s, c.Z * (1 - s), 0, 0, 0, 1 });
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            Vector3d a = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            var r = new Matrix3d(new double[] {
                t * a.X * a.X + c, t * a.X * a.Y - s * a.Z, t * a.X * a.Z + s * a.Y, 0,
                t * a.X * a.Y + s * a.Z, t * a.Y * a.Y + c, t * a.Y * a.Z - s * a.X, 0,
                t * a.X * a.Z - s * a.Y, t * a.Y * a.Z + s * a.X, t * a.Z * a.Z + c, 0,
                0, 0, 0, 1 });
            return Displacement(center.GetAsVector()) * r * Displacement(-center.GetAsVector());
        }
        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++) sum += a[i, k] * b[k, j];
                    r[i * 4 + j] = sum;
                }
            return new Matrix3d(r);
        }
        public Vector3d Translation => new Vector3d(this[0, 3], this[1, 3], this[2, 3]);
        // Inverse of an affine matrix: the 3x3 part inverted by cofactors, the translation carried back through it.
        public Matrix3d Inverse()
        {
            double a = this[0, 0], b = this[0, 1], c = this[0, 2], d = this[1, 0], e = this[1, 1], f = this[1, 2], g = this[2, 0], h = this[2, 1], k = this[2, 2];
            double det = a * (e * k - f * h) - b * (d * k - f * g) + c * (d * h - e * g);
            var r = new Matrix3d(new double[] {
                (e * k - f * h) / det, (c * h - b * k) / det, (b * f - c * e) / det, 0,
                (f * g - d * k) / det, (a * k - c * g) / det, (c * d - a * f) / det, 0,
                (d * h - e * g) / det, (b * g - a * h) / det, (a * e - b * d) / det, 0,
                0, 0, 0, 1 });
            return r * Displacement(-Translation);
        }
        internal double GetDeterminant2d() => this[0, 0] * this[1, 1] - this[0, 1] * this[1, 0];
        internal Point3d Apply(Point3d p) => new Point3d(
            this[0, 0] * p.X + this[0, 1] * p.Y + this[0, 2] * p.Z + this[0, 3],
            this[1, 0] * p.X + this[1, 1] * p.Y + this[1, 2] * p.Z + this[1, 3],
            this[2, 0] * p.X + this[2, 1] * p.Y + this[2, 2] * p.Z + this[2, 3]);
        internal Vector3d Apply(Vector3d v) => new Vector3d(
            this[0, 0] * v.X + this[0, 1] * v.Y + this[0, 2] * v.Z,
            this[1, 0] * v.X + this[1, 1] * v.Y + this[1, 2] * v.Z,
            this[2, 0] * v.X + this[2, 1] * v.Y + this[2, 2] * v.Z);
    }

    internal struct CoordinateSystem3d
    {
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis) { Origin = origin; Xaxis = xAxis; Yaxis = yAxis; }
        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
    }

    public class Point3dCollection : IEnumerable<Point3d>
    {
        readonly List<Point3d> items = new List<Point3d>();
        public Point3dCollection() { }
        public int Count => items.Count;
        public Point3d this[int index] { get => items[index]; set => items[index] = value; }
        public int Add(Point3d value) { items.Add(value); return items.Count - 1; }
        public bool Contains(Point3d value) => items.Contains(value);
        public void Remove(Point3d value) { items.Remove(value); }
        public IEnumerator<Point3d> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
