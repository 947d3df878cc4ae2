/*
 * Planar geometry helpers on AutoCAD Point3d values, most of which read only X and Y.
 * GetLineByTwoPt turns two points into the line A·x + B·y + C = 0, and the other methods build on
 * that form. IsInPtLineLine intersects two such lines, GetPtInLineLocation classifies a point by
 * the sign of the line expression, and IsIntersectWith and IsReTwoLine combine the two to test
 * segments for crossing or overlap. The polygon test sums signed angles that each edge subtends at
 * the query point. Every member is static and no state is shared, but IsPtInPL edits the list it
 * is given and InPtLineCircle appends to the caller's list.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;

namespace PELRADOR.Common.CAD
{
    public class CADDwg
    {
        #region 计算部分

        /// <summary>
        /// 判断点是否在PL线内部
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="ptList"></param>
        /// <returns></returns>
        public static bool IsPtInPL(Point3d pt, List<Point3d> ptList)
        {
            //删除首尾相连以及连续相同点的影响
            if (ptList.Count > 1)
            {
                // A closed ring that repeats its first point would make the wrap-around edge zero
                // length, and dDist_Line would then be 0 in the division below. The removal edits
                // the caller's list in place.
                if (ptList[ptList.Count - 1].Equals(ptList[0]))
                {
                    ptList.RemoveAt(ptList.Count - 1);
                }

                // This pass drops consecutive duplicates, so no edge has zero length.
                for (int n = 1; n < ptList.Count; n++)
                {
                    if (ptList[n].Equals(ptList[n - 1]))
                    {
                        ptList.RemoveAt(n);
                        // Stepping back re-checks the element that slid into slot n. For example,
                        // [a,b,b,b,c] shrinks to [a,b,c] in one pass.
                        n--;
                    }
                }
            }

            // The sum is in degrees. A point inside the ring gives about ±360 and a point outside
            // gives about 0.
            double rLeftAngle = 0; //射线左支旋转角度总和
            for (int j = 0; j < ptList.Count; j++)
            {
                //取相邻两个点
                Point3d pt1 = ptList[j];
                Point3d pt2;
                // Edge j runs from point j to point j+1, and the last edge wraps back to point 0
                // to close the ring.
                if (j == ptList.Count - 1)
                {
                    pt2 = ptList[0];
                }
                else
                {
                    pt2 = ptList[j + 1];
                }

                //根据余弦定理计算射线左支旋转角度
                double dDist = GetDistByPtToPt(pt, pt1);
                double dDist_Line = GetDistByPtToPt(pt1, pt2);
                double dDist_Line1 = GetDistByPtToPt(pt, pt2);
                // By the law of cosines, this is the distance along the edge from pt1 to the foot
                // of the perpendicular dropped from pt: (d² + L² − d1²)/(2L).
                double dcosA = (Math.Pow(dDist, 2) - Math.Pow(dDist_Line1, 2) + Math.Pow(dDist_Line, 2)) / (2 * dDist_Line);
                // Pythagoras gives the perpendicular distance from pt to the edge's line.
                double dNotHeight = Math.Sqrt(Math.Pow(dDist, 2) - Math.Pow(dcosA, 2));
                // The two arctangents split the angle pt1–pt–pt2 at the foot of the perpendicular.
                // For pt=(0,0), pt1=(1,−1), pt2=(1,1): L=2, dcosA=1, height=1, so the angle is
                // π/4+π/4 = π/2.
                double dLeftAngle = Math.Atan(dcosA / dNotHeight) +
                                    Math.Atan((dDist_Line - dcosA) / dNotHeight); //射线左支旋转角度
                // Converting to degrees lets the total be compared with 360 below.
                dLeftAngle = dLeftAngle * 180 / Math.PI;

                // Each slope ratio |dy|/|dx| (or its inverse) compares how steep pt1 and pt2 look
                // from pt. Within one quadrant around pt, this tells which endpoint lies at the
                // larger polar angle.
                bool bInRight1 = Math.Abs(pt2.Y - pt.Y) / Math.Abs(pt2.X - pt.X) >= Math.Abs(pt1.Y - pt.Y) / Math.Abs(pt1.X - pt.X);
                bool bInRight2 = Math.Abs(pt2.X - pt.X) / Math.Abs(pt2.Y - pt.Y) >= Math.Abs(pt1.X - pt.X) / Math.Abs(pt1.Y - pt.Y);
                bool bInRight3 = Math.Abs(pt2.Y - pt.Y) / Math.Abs(pt2.X - pt.X) >= Math.Abs(pt1.Y - pt.Y) / Math.Abs(pt1.X - pt.X);
                bool bInRight4 = Math.Abs(pt2.Y - pt.Y) / Math.Abs(pt2.X - pt.X) <= Math.Abs(pt1.Y - pt.Y) / Math.Abs(pt1.X - pt.X);
                // The flags bDiff1–4 match cases where both endpoints share a quadrant around pt
                // and pt2 is further counter-clockwise. For example, in quadrant I, pt2 must be
                // the steeper one.
                bool bDiff1 = pt1.X >= pt.X && pt2.X >= pt.X && pt1.Y >= pt.Y && pt2.Y >= pt.Y && bInRight1;
                bool bDiff2 = pt1.X <= pt.X && pt2.X <= pt.X && pt1.Y >= pt.Y && pt2.Y >= pt.Y && bInRight2;
                bool bDiff3 = pt1.X <= pt.X && pt2.X <= pt.X && pt1.Y <= pt.Y && pt2.Y <= pt.Y && bInRight3;
                bool bDiff4 = pt1.X >= pt.X && pt2.X >= pt.X && pt1.Y <= pt.Y && pt2.Y <= pt.Y && bInRight4;
                bool bInLeft1 = Math.Abs((pt1.X - pt.X) / (pt1.Y - pt.Y)) <= Math.Abs((pt2.X - pt.X) / (pt2.Y - pt.Y));
                bool bDiff5 = pt1.X >= pt.X && pt1.Y >= pt.Y && pt2.X <= pt.X && pt2.Y >= pt.Y;
                bool bDiff6 = pt1.X >= pt.X && pt1.Y >= pt.Y && pt2.X <= pt.X && pt2.Y <= pt.Y && bInLeft1;
                bool bDiff7 = pt1.X <= pt.X && pt1.Y >= pt.Y && pt2.X <= pt.X && pt2.Y <= pt.Y;
                bool bDiff8 = pt1.X <= pt.X && pt1.Y >= pt.Y && pt2.X >= pt.X && pt2.Y <= pt.Y && !bInLeft1;
                bool bDiff9 = pt1.X <= pt.X && pt1.Y <= pt.Y && pt2.X >= pt.X && pt2.Y <= pt.Y;
                bool bDiff10 = pt1.X <= pt.X && pt1.Y <= pt.Y && pt2.X >= pt.X && pt2.Y >= pt.Y && bInLeft1;
                bool bDiff11 = pt1.X >= pt.X && pt1.Y <= pt.Y && pt2.X >= pt.X && pt2.Y >= pt.Y;
                bool bDiff12 = pt1.X >= pt.X && pt1.Y <= pt.Y && pt2.X <= pt.X && pt2.Y >= pt.Y && !bInLeft1;

                // An edge that matches none of the counter-clockwise cases is taken as a clockwise
                // sweep, and its angle counts negative.
                if (!bDiff1 && !bDiff2 && !bDiff3 && !bDiff4 && !bDiff5 && !bDiff6 && !bDiff7 && !bDiff8 && !bDiff9 && !bDiff10 && !bDiff11 && !bDiff12)
                {
                    dLeftAngle = -dLeftAngle;
                }

                // For a square centred on pt and listed counter-clockwise, each of the four edges
                // adds +90, giving 360.
                rLeftAngle += dLeftAngle;
            }

            // Rounding to whole degrees absorbs floating error, so 359.9999 counts as 360.
            // Math.Abs lets a total near −360 also count as inside. Any total other than 0 or 360
            // after rounding returns false.
            if (Math.Abs(Math.Round(rLeftAngle)) == 0) //异侧
            {
                return false;
            }
            else if (Math.Abs(Math.Round(rLeftAngle)) == 360) //同侧
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取两点距离
        /// </summary>
        /// <returns></returns>
        public static double GetDistByPtToPt(Point3d pt, Point3d otherPt)
        {
            // Z is ignored, so points at different elevations that stack vertically are 0 apart.
            // GetDistByPtToPtBy3 includes Z.
            return Math.Sqrt(Math.Pow(pt.X - otherPt.X, 2) + Math.Pow(pt.Y - otherPt.Y, 2));
        }

        /// <summary>
        /// 根据两点获取角度
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static double GetAngleByTwoPt(Point3d pt1, Point3d pt2)
        {
            // The arctangent of |dy|/|dx| gives a reference angle in [0, π/2], and the branches
            // below move it into the right quadrant. For pt1=(0,0), pt2=(−1,1), the reference
            // angle π/4 becomes 3π/4. A point straight to the right falls into the fourth-quadrant
            // branch and yields 2π.
            double dAnge = Math.Atan(Math.Abs(pt2.Y - pt1.Y) / Math.Abs(pt2.X - pt1.X));
            if (pt2.Y - pt1.Y >= 0 && pt2.X - pt1.X <= 0) //第二象限
            {
                dAnge = Math.PI - dAnge;
            }
            else if (pt2.Y - pt1.Y <= 0 && pt2.X - pt1.X <= 0) //第三象限
            {
                dAnge = Math.PI + dAnge;
            }
            else if (pt2.Y - pt1.Y <= 0 && pt2.X - pt1.X >= 0) //第四象限
            {
                dAnge = 2 * Math.PI - dAnge;
            }

            return dAnge;
        }

        /// <summary>
        /// 两点求直线参数
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static void GetLineByTwoPt(Point3d pt1, Point3d pt2, ref double A, ref double B, ref double C)
        {
            // A and B are the coordinate differences, so both endpoints satisfy the equation. For
            // (0,0) and (2,1), A=1, B=−2, C=0, giving x − 2y = 0.
            A = pt2.Y - pt1.Y;
            B = pt1.X - pt2.X;
            C = -(A * pt1.X + B * pt1.Y);
        }

        /// <summary>
        /// 两直线是否相交
        /// </summary>
        /// <returns></returns>
        public static bool IsInPtLineLine(double A1, double B1, double C1, double A2, double B2, double C2,
            ref Point3d pt)
        {
            // This determinant is zero for parallel or coincident lines. In that case the method
            // returns false and leaves pt untouched, and the test is an exact comparison with no
            // tolerance.
            double dResult = A1 * B2 - A2 * B1;
            if (dResult != 0) //直线相交
            {
                // Cramer's rule solves the system. For x − y = 0 and x + y − 2 = 0, the
                // determinant is 2, x = (0 + 2)/2 = 1 and y = (2 + 0)/2 = 1.
                double x = (-C1 * B2 + C2 * B1) / dResult;
                double y = (-A1 * C2 + A2 * C1) / dResult;
                // The intersection is placed at Z = 0 whatever the inputs' elevations.
                pt = new Point3d(x, y, 0);
                return true;
            }

            return false;
        }
        /// <summary>
        /// 直线与圆交点
        /// </summary>
        /// <param name="ptLine1"></param>
        /// <param name="ptLine2"></param>
        /// <param name="ptCirCenter"></param>
        /// <param name="cirR"></param>
        /// <param name="lstPt"></param>
        public static void InPtLineCircle(Point3d ptLine1, Point3d ptLine2, Point3d ptCirCenter, double cirR,
            ref List<Point3d> lstPt)
        {
            double A = 0, B = 0, C = 0;
            // The segment becomes its infinite line. Each branch below substitutes the line into
            // the circle equation to get a quadratic, then keeps only the roots that fall on the
            // segment.
            GetLineByTwoPt(ptLine1, ptLine2, ref A, ref B, ref C);
            double a, b, c, d;
            double x, y;
            double A1, B1;
            double x1 = ptCirCenter.X;
            double y1 = ptCirCenter.Y;
            double dDelta;
            Point3d pt;
            Point3d pt1;
            bool bInLine;
            /*
             * A * x + B * y + C = 0
             * (x - x1)^2 + (y - y1)^2 = r^2
             * 
             * 求解
             */
            if (A != 0 && B != 0) //不平行于y轴或x轴
            {
                // Substituting y = (−C − A·x)/B into the circle gives a·x² + b·x + c = 0 with
                // these coefficients.
                a = 1 + Math.Pow((A / B), 2);
                b = -2 * x1 + 2 * A * C / Math.Pow(B, 2) + 2 * A * y1 / B;
                c = Math.Pow(x1, 2) + Math.Pow(C / B, 2) + 2 * C * y1 / B +
                    Math.Pow(y1, 2) - Math.Pow(cirR, 2);
                // The discriminant picks the root count. Because the comparisons are exact, a
                // tangent line only reaches the one-root branch when the discriminant is exactly
                // 0.
                dDelta = Math.Pow(b, 2) - 4 * a * c;
                if (dDelta < 0) //无交点
                {
                    // When there is no intersection, lstPt is left as the caller passed it.
                    return;
                }
                else if (dDelta == 0) //1个交点
                {
                    x = -b / (2 * a);
                    y = (-C - A * x) / B;
                    A1 = x;
                    B1 = y;
                    pt = new Point3d(x, y, 0);
                    pt1 = new Point3d(A1, B1, 0);
                    bInLine = IsPtInLine(pt, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt);
                    }

                    bInLine = IsPtInLine(pt1, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt1);
                    }
                }
                else //2个交点
                {
                    x = (-b + Math.Sqrt(dDelta)) / (2 * a);
                    // Each x-root gets its y back from the line equation, which divides by B. B is
                    // non-zero in this branch.
                    y = (-C - A * x) / B;
                    A1 = (-b - Math.Sqrt(dDelta)) / (2 * a);
                    B1 = (-C - A * A1) / B;
                    pt = new Point3d(x, y, 0);
                    pt1 = new Point3d(A1, B1, 0);
                    // IsPtInLine limits results to the segment between ptLine1 and ptLine2, not
                    // the infinite line. An intersection beyond either end is dropped.
                    bInLine = IsPtInLine(pt, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt);
                    }

                    bInLine = IsPtInLine(pt1, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt1);
                    }
                }
            }
            else if (B == 0) //平行于y轴
            {
                // A vertical line (B == 0) fixes x = −C/A, so the quadratic is solved in y
                // instead: (−C/A − x1)² + (y − y1)² = r² expanded.
                a = 1;
                b = -2 * y1;
                c = Math.Pow(y1, 2) - Math.Pow(cirR, 2) +
                    Math.Pow(C / A, 2) + 2 * C * x1 / A + Math.Pow(x1, 2);
                dDelta = Math.Pow(b, 2) - 4 * a * c;
                if (dDelta < 0) //无交点
                {
                    return;
                }
                else if (dDelta == 0) //1个交点
                {
                    // The x value is shared by both roots because the line is vertical.
                    x = -C / A;
                    y = -b / (2 * a);
                    A1 = x;
                    B1 = y;
                    pt = new Point3d(x, y, 0);
                    pt1 = new Point3d(A1, B1, 0);
                    bInLine = IsPtInLine(pt, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt);
                    }

                    bInLine = IsPtInLine(pt1, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt1);
                    }
                }
                else //2个交点
                {
                    x = -C / A;
                    y = (-b + Math.Sqrt(dDelta)) / (2 * a);
                    A1 = x;
                    B1 = (-b - Math.Sqrt(dDelta)) / (2 * a);
                    pt = new Point3d(x, y, 0);
                    pt1 = new Point3d(A1, B1, 0);
                    bInLine = IsPtInLine(pt, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt);
                    }

                    bInLine = IsPtInLine(pt1, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt1);
                    }
                }
            }
            else if (A == 0) //平行于x轴
            {
                // A horizontal line (A == 0) fixes y = −C/B, and the quadratic is solved in x.
                a = 1;
                b = -2 * x1;
                c = Math.Pow(x1, 2) - Math.Pow(cirR, 2) +
                    Math.Pow(C / B, 2) + 2 * C * y1 / B + Math.Pow(y1, 2);
                dDelta = Math.Pow(b, 2) - 4 * a * c;
                if (dDelta < 0) //无交点
                {
                    return;
                }
                else if (dDelta == 0) //1个交点
                {
                    x = -b / (2 * a);
                    y = -C / B;
                    A1 = x;
                    B1 = y;
                    pt = new Point3d(x, y, 0);
                    pt1 = new Point3d(A1, B1, 0);
                    bInLine = IsPtInLine(pt, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt);
                    }

                    bInLine = IsPtInLine(pt1, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt1);
                    }
                }
                else //2个交点
                {
                    x = (-b + Math.Sqrt(dDelta)) / (2 * a);
                    y = -C / B;
                    A1 = (-b - Math.Sqrt(dDelta)) / (2 * a);
                    B1 = y;
                    pt = new Point3d(x, y, 0);
                    pt1 = new Point3d(A1, B1, 0);
                    bInLine = IsPtInLine(pt, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt);
                    }

                    bInLine = IsPtInLine(pt1, ptLine1, ptLine2);
                    if (bInLine)
                    {
                        lstPt.Add(pt1);
                    }
                }
            }
        }
        /// <summary>
        /// 点是否在直线上
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="ptLine1"></param>
        /// <param name="ptLine2"></param>
        /// <returns></returns>
        public static bool IsPtInLine(Point3d pt, Point3d ptLine1, Point3d ptLine2)
        {
            // By the triangle inequality, the two distances to the ends add up to the segment
            // length only for points on the segment, endpoints included. For the segment
            // (0,0)–(2,0), (1,0) gives 1+1=2 and is accepted, while (3,0) gives 3+1=4 and is
            // rejected.
            double dDist1 = GetDistByPtToPt(pt, ptLine1) + GetDistByPtToPt(pt, ptLine2);
            double dDist2 = GetDistByPtToPt(ptLine1, ptLine2);
            // The tolerance is an absolute 1e-6 in drawing units, whatever the segment length.
            if (Math.Abs(dDist1 - dDist2) < 0.000001)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 求空间两点距离
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="otherPt"></param>
        /// <returns></returns>
        public static double GetDistByPtToPtBy3(Point3d pt, Point3d otherPt)
        {
            return Math.Sqrt(Math.Pow(pt.X - otherPt.X, 2) +
                             Math.Pow(pt.Y - otherPt.Y, 2) + Math.Pow(pt.Z - otherPt.Z, 2));
        }

        /// <summary>
        /// 判断两直线是否相交
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="ptStart"></param>
        /// <param name="ptEnd"></param>
        /// <returns></returns>
        public static bool IsIntersectWith(Point3d pt1, Point3d pt2, Point3d ptStart, Point3d ptEnd, ref Point3d pt)
        {
            double A1 = 0, B1 = 0, C1 = 0;
            double A2 = 0, B2 = 0, C2 = 0;
            // Both segments become infinite lines in general form so that their intersection and
            // point sides can be computed.
            GetLineByTwoPt(pt1, pt2, ref A1, ref B1, ref C1);
            GetLineByTwoPt(ptStart, ptEnd, ref A2, ref B2, ref C2);
            //设直线上点为(x0,y0)则直线的两侧点为：A*x+B*y+C与A*x0+B*y0+C异号的点，在线上为0
            bool bInter = IsInPtLineLine(A1, B1, C1, A2, B2, C2, ref pt);
            if (bInter)
            {
                int num1 = GetPtInLineLocation(A1, B1, C1, ptStart.X, ptStart.Y);
                int num2 = GetPtInLineLocation(A1, B1, C1, ptEnd.X, ptEnd.Y);
                int num3 = GetPtInLineLocation(A2, B2, C2, pt1.X, pt1.Y);
                int num4 = GetPtInLineLocation(A2, B2, C2, pt2.X, pt2.Y);
                // The segments cross only if each segment's endpoints fall on different sides of
                // the other segment's line. An endpoint lying on the line returns 3, which differs
                // from 1 and 2, so a segment that touches the other counts as intersecting.
                if (num1 == num2 || num3 == num4)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 判断点是否在直线同侧
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="C"></param>
        /// <param name="x0"></param>
        /// <param name="y0"></param>
        /// <returns></returns>
        public static int GetPtInLineLocation(double A, double B, double C, double x0, double y0)
        {
            // The value is proportional to the signed distance from the line. It scales with the
            // segment length, because A and B are coordinate differences.
            double num = A * x0 + B * y0 + C;
            if (num < -0.00001)
                return 1;
            if (num > 0.00001)
                return 2;
            if (num > -0.00001 && num < 0.00001)
                return 3;
            // This is reached only for NaN or for a value exactly at ±0.00001, where neither
            // strict band test holds.
            return 0;
        }

        /// <summary>
        /// 判断两直线是否重叠
        /// </summary>
        /// <param name="ptS1"></param>
        /// <param name="ptE1"></param>
        /// <param name="ptS2"></param>
        /// <param name="ptE2"></param>
        /// <returns></returns>
        public static bool IsReTwoLine(Point3d ptS1, Point3d ptE1, Point3d ptS2, Point3d ptE2)
        {
            Point3d pt = new Point3d();
            // Overlap is only examined when the segments do not cross. Crossing, non-parallel
            // segments return false.
            bool bInter = IsIntersectWith(ptS1, ptE1, ptS2, ptE2, ref pt);
            if (!bInter)
            {
                // The same segment given in either direction counts as overlapping.
                if ((ptS1.Equals(ptS2) && ptE1.Equals(ptE2)) || ((ptE1.Equals(ptS2) && ptS1.Equals(ptE2))))
                {
                    return true;
                }

                double A1 = 0, B1 = 0, C1 = 0;
                GetLineByTwoPt(ptS1, ptE1, ref A1, ref B1, ref C1);
                int nPos1 = GetPtInLineLocation(A1, B1, C1, ptS2.X, ptS2.Y);
                int nPos2 = GetPtInLineLocation(A1, B1, C1, ptE2.X, ptE2.Y);
                // Collinearity is accepted when either endpoint of the second segment lies on the
                // first segment's line.
                if (nPos1 == 3 || nPos2 == 3) //都在一根直线上
                {
                    double dDist = GetDistByPtToPt(ptS1, ptE1);
                    double dDist1 = GetDistByPtToPt(ptS2, ptE2);
                    if (ptS1.Equals(ptS2) ||
                        ptE1.Equals(ptE2) ||
                        ptE1.Equals(ptS2) ||
                        ptS1.Equals(ptE2)) //有至少一个点相同
                    {
                        // Each endpoint is added, or removed if already present, so a shared
                        // endpoint cancels out and the two unshared ends remain. Identical
                        // segments were handled above, so at least two points are left.
                        List<Point3d> lstPt = new List<Point3d>();
                        //去除两个相同点只存一份
                        if (!lstPt.Contains(ptS1))
                            lstPt.Add(ptS1);
                        else
                            lstPt.Remove(ptS1);

                        if (!lstPt.Contains(ptE1))
                            lstPt.Add(ptE1);
                        else
                            lstPt.Remove(ptE1);

                        if (!lstPt.Contains(ptS2))
                            lstPt.Add(ptS2);
                        else
                            lstPt.Remove(ptS2);

                        if (!lstPt.Contains(ptE2))
                            lstPt.Add(ptE2);
                        else
                            lstPt.Remove(ptE2);

                        var dDistOld = GetDistByPtToPt(lstPt[0], lstPt[1]);
                        // If the outer ends are as far apart as both lengths combined, the
                        // segments only meet end to end. For (0,0)–(2,0) and (2,0)–(5,0), the
                        // distance is 5 = 2+3, so the result is false. With (2,0)–(1,0) instead,
                        // the distance is 1 ≠ 3, so the result is true.
                        if (Math.Abs(dDistOld - (dDist + dDist1)) < 0.001)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }

                    double dTempDist1 = 0, dTempDist2 = 0, dTempDist3 = 0;
                    // Either end of the shorter segment is tested for lying between the ends of the
                    // longer one, with a 0.01 tolerance.
                    if (dDist > dDist1)
                    {
                        dTempDist1 = GetDistByPtToPt(ptS1, ptS2);
                        dTempDist2 = GetDistByPtToPt(ptS2, ptE1);
                        dTempDist3 = GetDistByPtToPt(ptS1, ptE1);
                    }
                    else
                    {
                        dTempDist1 = GetDistByPtToPt(ptS1, ptS2);
                        dTempDist2 = GetDistByPtToPt(ptS1, ptE2);
                        dTempDist3 = GetDistByPtToPt(ptS2, ptE2);
                    }

                    // For (0,0)–(4,0) and (1,0)–(6,0), the else branch applies. S1 is not between
                    // S2 and E2, since 1+6−5 = 2. E1 is between them, since 3+2−5 = 0, so the
                    // result is true.
                    if (Math.Abs(dTempDist1 + dTempDist2 - dTempDist3) < 0.01 ||
                        (dDist > dDist1
                            ? Math.Abs(GetDistByPtToPt(ptS1, ptE2) + GetDistByPtToPt(ptE2, ptE1) - dTempDist3) < 0.01
                            : Math.Abs(GetDistByPtToPt(ptE1, ptS2) + GetDistByPtToPt(ptE1, ptE2) - dTempDist3) < 0.01))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // This covers segments that cross, and non-collinear segments that do not meet.
            return false;
        }

        /// <summary>
        /// 根据直线上一点求直线上另一点
        /// </summary>
        /// <returns></returns>
        public static bool GetPtInLineDistEqusDist(Point3d ptS, Point3d ptE, double dist, ref Point3d ptRe)
        {
            // A vertical segment is rejected, and ptRe is not assigned on this or any other false
            // return.
            if (ptE.X - ptS.X == 0)
                return false;
            // The reference angle gives the X and Y offsets of a point dist away from ptS along
            // the segment.
            double dangle = Math.Atan(Math.Abs(ptE.Y - ptS.Y) / Math.Abs(ptE.X - ptS.X));
            double dCosX = dist * Math.Cos(dangle);
            double dSinY = dist * Math.Sin(dangle);
            // A distance that would pass beyond ptE on either axis is rejected. A distance equal
            // to the segment length returns ptE itself.
            if (dCosX > Math.Abs(ptE.X - ptS.X) || dSinY > Math.Abs(ptE.Y - ptS.Y))
                return false;

            double x = 0;
            double y = 0;
            // The offsets are applied toward ptE on each axis. For ptS=(0,0), ptE=(3,4) and
            // dist=2.5, cos=0.6 and sin=0.8, giving (1.5, 2).
            if (ptS.X > ptE.X)
            {
                x = ptS.X - dCosX;
            }
            else
            {
                x = ptS.X + dCosX;
            }

            if (ptS.Y > ptE.Y)
            {
                y = ptS.Y - dSinY;
            }
            else
            {
                y = ptS.Y + dSinY;
            }

            // The result is placed at Z = 0.
            ptRe = new Point3d(x, y, 0);

            return true;
        }
        /// <summary>
        /// 点与线段垂线与线段的交点坐标
        /// </summary>
        /// <param name="xc"></param>
        /// <param name="yc"></param>
        /// <param name="xd"></param>
        /// <param name="yd"></param>
        /// <param name="xa"></param>
        /// <param name="ya"></param>
        /// <param name="xb"></param>
        /// <param name="yb"></param>
        /// <returns></returns>
        public static bool CalPNearLine(double xc, double yc, double xd, double yd, double xa, double ya, out double xb,
            out double yb)
        {
            // The perpendicular foot on the infinite line through (xc,yc)–(xd,yd) is then kept
            // only if it lies inside the segment's bounding box, which for collinear points means
            // on the segment. xb and yb still hold the foot when false is returned.
            if (calPfoot(xc, yc, xd, yd, xa, ya, out xb, out yb))
            {
                double minx = Math.Min(xc, xd);
                double maxx = Math.Max(xc, xd);
                double miny = Math.Min(yc, yd);
                double maxy = Math.Max(yc, yd);
                if (xb < minx || xb > maxx || yb < miny || yb > maxy)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 作垂线的数学公式计算
        /// </summary>
        public static bool calPfoot(double xc, double yc, double xd, double yd, double xa, double ya, out double xb,
            out double yb)
        {
            // Out parameters must be set before any return, so a degenerate segment reports (0,0).
            xb = 0;
            yb = 0;
            // A segment shorter than 0.001 on both axes has no usable direction, and the
            // denominator below would be near zero.
            if (Math.Abs(xc - xd) < 0.001 && Math.Abs(yc - yd) < 0.001)
            {
                return false;
            }

            // The foot is c + t·(c − d), with t = ((a − c)·(c − d)) / |c − d|², written out term
            // by term. For c=(0,0), d=(4,0), a=(1,3): t = −4/16 = −0.25, so xb = 0 + (−4)(−0.25) =
            // 1 and yb = 0.
            xb = xc +
                 (xc - xd) * (xa * xc - xc * xc - xa * xd + xc * xd + ya * yc - yc * yc - ya * yd + yc * yd) /
                 (xc * xc - 2 * xc * xd + xd * xd + yc * yc - 2 * yc * yd + yd * yd);

            yb = yc +
                 (yc - yd) * (xa * xc - xc * xc - xa * xd + xc * xd + ya * yc - yc * yc - ya * yd + yc * yd) /
                 (xc * xc - 2 * xc * xd + xd * xd + yc * yc - 2 * yc * yd + yd * yd);
            return true;
        }

        #endregion
        

        /// <summary>
        /// 判断点是否是处于一条线的左侧
        /// </summary>
        /// <returns></returns>
        public static bool IsLeftOfCurve(Curve pCurve, Point3d pt)
        {
            // Passing true extends the curve, so points beyond its ends are measured against the
            // extension.
            Point3d curvePt = pCurve.GetClosestPointTo(pt, true);
            // The first derivative at the closest point gives the curve's direction of travel
            // there.
            Vector3d curveVec = pCurve.GetFirstDerivative(curvePt);
            // The result is true only when the vector returned by GetPerpendicularVector for the
            // offset from curve to pt points the same way as the tangent.
            return (pt.GetAsVector() - curvePt.GetAsVector()).GetPerpendicularVector().IsCodirectionalTo(curveVec);
        }

        /// <summary>
        /// 判断点是否在闭合矩形线内部（逆时针矩形）
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="ptMin"></param>
        /// <param name="ptMax"></param>
        /// <returns></returns>
        public static bool IsPtInPL(Point3d pt, Point3d ptMin, Point3d ptMax)
        {
            List<Point3d> lstPt = new List<Point3d>();
            // The corners go top-left, bottom-left, bottom-right, top-right, which is
            // counter-clockwise. The list is freshly built, so the in-place edits in IsPtInPL
            // touch no caller data.
            lstPt.Add(new Point3d(ptMin.X, ptMax.Y, 0));
            lstPt.Add(ptMin);
            lstPt.Add(new Point3d(ptMax.X, ptMin.Y, 0));
            lstPt.Add(ptMax);
            return IsPtInPL(pt, lstPt);
        }
    }
}
