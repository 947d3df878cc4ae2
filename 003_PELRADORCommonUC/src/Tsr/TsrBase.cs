/*
 * A ToolStrip with its grip hidden and item tooltips turned off. It paints its background as a
 * vertical gradient from the system control colour down to gray.
 */
namespace PELRADOR.Common.UC.Tsr
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class TsrBase : ToolStrip
    {
        public TsrBase()
        {
            base.GripStyle = ToolStripGripStyle.Hidden;
            base.ShowItemToolTips = false;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base background is painted first and then fully covered by the gradient over the
            // whole client rectangle. The brush is created and disposed on every paint.
            base.OnPaintBackground(e);
            Graphics graphics = e.Graphics;
            using (LinearGradientBrush brush = new LinearGradientBrush(base.ClientRectangle, SystemColors.Control, Color.Gray, LinearGradientMode.Vertical))
            {
                graphics.FillRectangle(brush, base.ClientRectangle);
            }
        }
    }
}
