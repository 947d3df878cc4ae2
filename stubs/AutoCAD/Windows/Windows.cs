// Stand-in for AutoCAD's Autodesk.AutoCAD.Windows: a palette set and the colour dialog as small WinForms forms, and
// a document window that keeps its state. Written from the suite's call sites.
using System.Drawing;
using System.Windows.Forms;
using Color = Autodesk.AutoCAD.Colors.Color;
using ColorMethod = Autodesk.AutoCAD.Colors.ColorMethod;

namespace Autodesk.AutoCAD.Windows
{
    /// <summary>A tool window holding one tab per added control; Visible shows or hides it (modeless).</summary>
    public class PaletteSet : Form
    {
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        public PaletteSet(string name)
        {
            Text = name;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Controls.Add(tabs);
        }
        public void Add(string name, Control control)
        {
            var page = new TabPage(name);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            tabs.TabPages.Add(page);
        }
    }

    /// <summary>Picks an AutoCAD colour index (1..255, 256 ByLayer, 0 ByBlock); Color is the choice after OK.</summary>
    public class ColorDialog : Form
    {
        readonly NumericUpDown index = new NumericUpDown { Minimum = 0, Maximum = 256, Value = 7, Left = 90, Top = 12, Width = 80 };
        public ColorDialog()
        {
            Text = "Select Color";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(260, 80);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 90, Top = 45 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 175, Top = 45, Width = 75 };
            ok.Width = 75;
            Controls.AddRange(new Control[] { new Label { Text = "Color index:", Left = 10, Top = 15, Width = 80 }, index, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
        public Color Color { get { return Color.FromColorIndex(ColorMethod.ByAci, (short)index.Value); } }
    }

    /// <summary>A document's window: only keeps its state.</summary>
    public class Window
    {
        public enum State { Normal, Minimized, Maximized }
        public State WindowState { get; set; }
    }
}
