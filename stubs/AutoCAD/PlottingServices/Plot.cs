// Stand-in for AutoCAD's plotting (Autodesk.AutoCAD.PlottingServices) and its -PLOT command. Plotting is a renderer
// and is not rebuilt: -PLOT takes its answers from the command line and, when they name a file, writes a plain-text
// plot file: device, media, area and the entities inside it. Devices and media are PlotSettingsValidator's list.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.PlottingServices
{
    public class PlotInfo
    {
        public ObjectId Layout { get; set; }
    }

    /// <summary>The -PLOT command's dialogue, prompt by prompt, as its script answers it.</summary>
    internal class Plotter
    {
        readonly Document doc;
        internal Plotter(Document doc) { this.doc = doc; }

        string Ask(string message) { return CommandLine.ReadAnswer(message); }
        // A yes/no answer (empty = def); null on cancel.
        bool? YesNo(string message, bool def)
        {
            string s = Ask(message + " [Yes/No] <" + (def ? "Y" : "N") + ">: ");
            if (s == null) return null;
            s = s.Trim().ToUpperInvariant();
            return s.Length == 0 ? def : s.StartsWith("Y");
        }
        // An answer that is one of the options (any case, empty = def); null on cancel; asks again otherwise.
        string Choice(string message, string def, params string[] options)
        {
            while (true)
            {
                string s = Ask(message + " [" + string.Join("/", options) + "] <" + def + ">: ");
                if (s == null) return null;
                s = s.Trim();
                if (s.Length == 0) return def;
                string o = options.FirstOrDefault(x => x.StartsWith(s, StringComparison.OrdinalIgnoreCase));
                if (o != null) return o;
                Console.Out.WriteLine("Invalid option keyword.");
            }
        }

        internal void Run()
        {
            var ps = PlotSettingsValidator.Current;
            bool? detailed = YesNo("Detailed plot configuration?", false);
            if (detailed == null) return;
            string layout = Ask("Enter a layout name or [?] <Model>: ");
            if (layout == null) return;
            if (layout.Trim().Length == 0) layout = "Model";

            var settings = new PlotSettings(true);
            string device;
            while (true)
            {
                device = Ask("Enter an output device name or [?] <" + settings.PlotConfigurationName + ">: ");
                if (device == null) return;
                if (device.Trim().Length == 0) device = settings.PlotConfigurationName;
                try { ps.SetPlotConfigurationName(settings, device.Trim(), null); break; }
                catch (InvalidOperationException) { Console.Out.WriteLine("No matching output device."); }
            }

            string media = settings.CanonicalMediaName, units = "Millimeters", orientation = "Landscape", area = "Extents", scale = "Fit", style = "", offset = "0,0";
            bool upside = false, lineweights = true;
            Point3d? w1 = null, w2 = null;
            if (detailed.Value)
            {
                var list = ps.GetCanonicalMediaNameList(settings).Cast<string>().ToList();
                while (true)
                {
                    string m = Ask("Enter paper size or [?] <" + ps.GetLocaleMediaName(settings, media) + ">: ");
                    if (m == null) return;
                    m = m.Trim();
                    if (m.Length == 0) break;
                    string found = list.FirstOrDefault(c => string.Equals(c, m, StringComparison.OrdinalIgnoreCase) || string.Equals(ps.GetLocaleMediaName(settings, c), m, StringComparison.OrdinalIgnoreCase));
                    if (found != null) { media = found; break; }
                    Console.Out.WriteLine("Paper size not found.");
                }
                if ((units = Choice("Enter paper units", "Millimeters", "Inches", "Millimeters")) == null) return;
                if ((orientation = Choice("Enter drawing orientation", "Landscape", "Portrait", "Landscape")) == null) return;
                bool? u = YesNo("Plot upside down?", false);
                if (u == null) return;
                upside = u.Value;
                if ((area = Choice("Enter plot area", "Display", "Display", "Extents", "Limits", "View", "Window")) == null) return;
                if (area == "Window")
                {
                    w1 = Editor.ParsePoint(Ask("Enter lower left corner of window <0.000000,0.000000>: "));
                    w2 = w1 == null ? null : Editor.ParsePoint(Ask("Enter upper right corner of window <0.000000,0.000000>: "));
                    if (w2 == null) return;
                }
                // The scale and offset are kept only as text for the plot file and are not applied
                // to any geometry.
                if ((scale = Ask("Enter plot scale (Plotted Millimeters=Drawing Units) or [Fit] <Fit>: ")) == null) return;
                scale = scale.Trim().Length == 0 || "FIT".StartsWith(scale.Trim().ToUpperInvariant()) ? "Fit" : scale.Trim();
                if ((offset = Ask("Enter plot offset (x,y) or [Center] <0.00,0.00>: ")) == null) return;
                offset = offset.Trim().Length == 0 ? "0,0" : "CENTER".StartsWith(offset.Trim().ToUpperInvariant()) ? "Center" : offset.Trim();
                bool? withStyles = YesNo("Plot with plot styles?", true);
                if (withStyles == null) return;
                if (withStyles.Value)
                {
                    string st = Ask("Enter plot style table name or [?] (enter . for none) <>: ");
                    if (st == null) return;
                    style = st.Trim() == "." ? "" : st.Trim();
                }
                bool? lw = YesNo("Plot with lineweights?", true);
                if (lw == null) return;
                lineweights = lw.Value;
                // The shade plot answer is read only to check for cancel and plays no part in the
                // output.
                if (layout.Equals("Model", StringComparison.OrdinalIgnoreCase)
                    && Choice("Enter shade plot setting", "As displayed", "As displayed", "legacy Wireframe", "legacy Hidden", "Visual styles", "Rendered") == null) return;
            }

            // "Y" asks for the file name, "N" plots to the device (nothing is written), any other answer is the file name.
            string file = Ask("Write the plot to a file [Yes/No] <N>: ");
            if (file == null) return;
            file = file.Trim();
            if (file.Equals("Y", StringComparison.OrdinalIgnoreCase) || file.Equals("Yes", StringComparison.OrdinalIgnoreCase))
            {
                string def = Path.ChangeExtension(doc.Name, device.ToUpperInvariant().Contains("PDF") ? ".pdf" : ".plt");
                file = Ask("Enter file name <" + def + ">: ");
                if (file == null) return;
                file = file.Trim().Length == 0 ? def : file.Trim();
            }
            else if (file.Length == 0 || file.Equals("N", StringComparison.OrdinalIgnoreCase) || file.Equals("No", StringComparison.OrdinalIgnoreCase)) file = null;
            // This answer is only checked for cancel, and no page setup is saved.
            if (YesNo("Save changes to page setup?", false) == null) return;
            bool? go = YesNo("Proceed with plot?", true);
            if (go == null || !go.Value) return;

            Database db = doc.Database;
            Point3d a, b;
            // Limits takes the drawing extents just as Extents does, not the LIMMIN/LIMMAX corners
            // that AutoCAD's -PLOT uses.
            if (area == "Window") { a = w1.Value; b = w2.Value; }
            else if (area == "Extents" || area == "Limits") { a = db.Extmin; b = db.Extmax; }
            else
            {
                // Display and View both take the current view. AutoCAD's View option asks for a
                // named view, which this dialogue never does.
                ViewTableRecord v = doc.Editor.GetCurrentView();
                a = new Point3d(v.CenterPoint.X - v.Width / 2, v.CenterPoint.Y - v.Height / 2, 0);
                b = new Point3d(v.CenterPoint.X + v.Width / 2, v.CenterPoint.Y + v.Height / 2, 0);
            }
            if (file == null) { Console.Out.WriteLine("Plotting to " + settings.PlotConfigurationName + " (no file written)."); return; }

            CultureInfo inv = CultureInfo.InvariantCulture;
            double[] size = PlotSettingsValidator.MediaSize(media);
            var lines = new List<string>
            {
                "PLOT " + doc.Name,
                "DEVICE " + settings.PlotConfigurationName,
                "MEDIA " + media + (size == null ? "" : string.Format(inv, " {0} x {1} mm", size[0], size[1])),
                "UNITS " + units, "ORIENTATION " + orientation + (upside ? " upside-down" : ""),
                "AREA " + area + string.Format(inv, " {0},{1} {2},{3}", a.X, a.Y, b.X, b.Y),
                "SCALE " + scale, "OFFSET " + offset, "STYLESHEET " + style, "LINEWEIGHTS " + (lineweights ? "Y" : "N"),
            };
            bool hasArea = a.X <= b.X && a.Y <= b.Y;
            // Entities always come from model space, whatever layout name was given, whereas
            // AutoCAD plots the chosen layout.
            foreach (Entity e in db.ModelSpaceEntities.ToList())
            {
                Extents3d x = e.ExtentsOrEmpty();
                if (!hasArea || x.IsEmpty || !e.CrossesWindow(a, b)) continue;
                lines.Add(string.Format(inv, "ENTITY {0} {1} {2} {3},{4} {5},{6}", e.DxfName, e.Handle, e.Layer, x.MinPoint.X, x.MinPoint.Y, x.MaxPoint.X, x.MaxPoint.Y));
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            File.WriteAllLines(file, lines.ToArray());
            Console.Out.WriteLine("Plot written to " + file);
        }
    }
}
