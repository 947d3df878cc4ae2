/*
 * Drives two jigs from typed command-line lines. CADJigDelegatePublic.Jig is checked for the point
 * it returns, the points passed to its drawing delegate, the R switch and a cancel.
 * CADJigRotateEnts is dragged through the editor and checked for its angle and for the turned
 * line.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using PELRADOR.Common.CAD;
using Xunit;

namespace PELRADOR.Tests.CAD
{
    public class JigTests
    {
        // The point jig draws through its delegate with the typed point; with isAddR, R first sets isR and asks again.
        [Fact]
        public void PointJigFollowsInputLine()
        {
            Document doc = Cad.NewDoc();
            List<Point3d> drawnTo = new List<Point3d>();
            Point3d ptTo = new Point3d();
            bool isR = false;
            Cad.Input("R", "5,6");
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                Assert.True(CADJigDelegatePublic.Jig(doc.Editor, tr, "\nto", (t, draw, from, to) => drawnTo.Add(to),
                    new Point3d(1, 1, 0), ref ptTo, true, ref isR));
            }
            Assert.True(isR);
            Assert.Equal(new Point3d(5, 6, 0), ptTo);
            // Only membership is checked, so this test does not fix how often the delegate is
            // called.
            Assert.Contains(new Point3d(5, 6, 0), drawnTo);

            // A typed *Cancel* ends the prompt without a point, so Jig returns false; this shorter
            // call passes no R option.
            Cad.Input("*Cancel*");
            using (Transaction tr = doc.TransactionManager.StartTransaction())
                Assert.False(CADJigDelegatePublic.Jig(doc.Editor, tr, "\nto", (t, draw, from, to) => { }, new Point3d(), ref ptTo));
        }

        // The rotation jig turns its entities about the base point by the typed angle.
        [Fact]
        public void RotateJigTurnsEntities()
        {
            Document doc = Cad.NewDoc();
            Line line = new Line(new Point3d(1, 0, 0), new Point3d(2, 0, 0));
            Cad.Input("90");
            CADJigRotateEnts jig = new CADJigRotateEnts(new List<Entity> { line }, new Point3d(), "\nangle", false);

            Assert.Equal(PromptStatus.OK, doc.Editor.Drag(jig).Status);
            // The typed 90 is read as degrees and kept in radians, 90 → π/2, compared to 9 decimal
            // places.
            Assert.Equal(Math.PI / 2, jig.mAngle, 9);
            // Turning (1,0)-(2,0) by 90° about the origin gives (0,1)-(0,2); IsEqualTo allows a
            // tolerance, so rounding in cos(π/2) does not fail it.
            Assert.True(line.StartPoint.IsEqualTo(new Point3d(0, 1, 0)));
            Assert.True(line.EndPoint.IsEqualTo(new Point3d(0, 2, 0)));
        }
    }
}
