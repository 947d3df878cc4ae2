/*
 * One test runs the revision-cloud commands in order, each step using what the one before left:
 * the settings stored by the settings window give the drawn cloud its colour and bulge, and the
 * cloud's handle is then the answer for every note step. The configured radius, colour and angle
 * are read first and written back in the finally block, so other tests see the settings unchanged
 * whatever fails.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using PELRADOR.Common.DAL;
using PELRADOR.Tools.CAD;
using PELRADOR.Tools.CAD.UI;
using Xunit;
using static PELRADOR.Tests.ToolsCAD.Tools;

namespace PELRADOR.Tests.ToolsCAD
{
    // Revision clouds: settings (RCSET), drawing (DRC) and their notes (WRC).
    public class CloudTests
    {
        [Fact]
        public void CloudFromSettingsAndItsNote()
        {
            int r = ConfigInfo.CloudR, angle = ConfigInfo.CloudAngle;
            short color = ConfigInfo.CloudColor;
            try
            {
                // RCSET: the window shows the settings and OK stores the new ones.
                Ui<frmSetCloud>(() => new frmSetCloud().ShowDialog(), f =>
                {
                    // The window must open showing the stored radius before any value is changed.
                    Assert.Equal(r, (int)Ctl<NumericUpDown>(f, "numR").Value);
                    Ctl<NumericUpDown>(f, "numR").Value = 10;
                    Ctl<NumericUpDown>(f, "numColor").Value = 3;
                    Ctl<NumericUpDown>(f, "numAngle").Value = 180;
                    Ctl<Button>(f, "btnOK").PerformClick();
                });
                // Reading ConfigInfo back proves OK stored the three values.
                Assert.Equal(new[] { 10, 3, 180 }, new[] { ConfigInfo.CloudR, ConfigInfo.CloudColor, ConfigInfo.CloudAngle });

                // DRC: a 40 x 20 box in arcs 10 long (bulge tan(180deg/4) = 1), marked CloudData.
                Document doc = Open("LINE start=100,100,0 end=110,100,0");
                Input("0,0", "40,20");
                new DwgCloud().ToDwgCloud();
                string[] dwg = Saved(doc);
                // The opened line is not a polyline, so the cloud is the only LWPOLYLINE.
                string cloud = Of(dwg, "LWPOLYLINE").Single();
                Assert.Equal("3", Val(cloud, "color"));
                Assert.Equal("1", Val(cloud, "closed"));
                string[][] v = Val(cloud, "vertices").Split(';').Select(x => x.Split(',')).ToArray();
                // Arcs 10 long split each 40 side into 4 and each 20 side into 2, so 4+2+4+2 gives
                // 12 vertices, starting at the top-left corner.
                Assert.Equal("0,20 0,10 0,0 10,0 20,0 30,0 40,0 40,10 40,20 30,20 20,20 10,20", string.Join(" ", v.Select(x => x[0] + "," + x[1])));
                // The third field of each vertex is its bulge, compared to 1 to 9 decimal places.
                Assert.All(v, x => Assert.Equal(1, double.Parse(x[2], System.Globalization.CultureInfo.InvariantCulture), 9));
                string handle = Val(cloud, "handle");
                // The cloud is marked with CloudData extended data right after its own entry.
                Assert.Contains(After(dwg, handle), l => l.Contains("XDATA app=\"CloudData\""));

                // WRC: the note goes beside a leader bent at the picked point and is kept on the cloud.
                Input("110,100", handle, "60,30");
                Ui<frmWriteCloudData>(() => new DwgCloud().ToWriteCloud(), f =>
                {
                    // The CR LF typed here comes out as the \P paragraph break in the MTEXT
                    // contents.
                    Ctl<TextBox>(f, "txtInfo").Text = "L1\r\nL2";
                    Ctl<Button>(f, "btnOK").PerformClick();
                });
                dwg = Saved(doc);
                Assert.Equal("L1\\PL2", Val(Of(dwg, "MTEXT").Single(), "text"));
                // Any polyline other than the cloud is the new leader.
                string leader = Of(dwg, "LWPOLYLINE").Single(l => Val(l, "handle") != handle);
                // The leader's second vertex is the third answer, 60,30, where it bends.
                Assert.Equal("60,30,0", Val(leader, "vertices").Split(';')[1]);
                // The note is also kept on the cloud as a CloudExData record, with the line break
                // stored as typed.
                Assert.Contains(After(dwg, handle), l => l.Contains("XRECORD key=\"CloudExData\"") && l.Contains("L1\\r\\nL2"));

                // A cancelled leader takes its note away with it; the window showed the stored note.
                string shown = null;
                // Cancelling the leader prompt adds nothing: the MTEXT and polyline counts below
                // stay at one and two.
                Input(handle, "*Cancel*");
                Ui<frmWriteCloudData>(() => new DwgCloud().ToWriteCloud(), f =>
                {
                    shown = Ctl<TextBox>(f, "txtInfo").Text;
                    Ctl<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal("L1\r\nL2", shown);
                dwg = Saved(doc);
                Assert.Single(Of(dwg, "MTEXT"));
                Assert.Equal(2, Of(dwg, "LWPOLYLINE").Length);

                // A note kept as several values shows its first.
                Open("LWPOLYLINE handle=C1 closed=1 vertices=0,0;10,0;10,10;0,10",
                    "  XDATA app=CloudData 1000=\"\"",
                    "  XRECORD key=CloudExData 1=\"N1\" 1=\"N2\"");
                Input("C1", "*Cancel*");
                Ui<frmWriteCloudData>(() => new DwgCloud().ToWriteCloud(), f =>
                {
                    shown = Ctl<TextBox>(f, "txtInfo").Text;
                    Ctl<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal("N1", shown);
            }
            finally
            {
                ConfigInfo.CloudR = r;
                ConfigInfo.CloudColor = color;
                ConfigInfo.CloudAngle = angle;
            }
        }
    }
}
