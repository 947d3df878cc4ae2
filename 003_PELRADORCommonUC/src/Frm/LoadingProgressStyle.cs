/*
 * Lists two styles for a loading progress indicator: a line or a circle.
 */
using System.Windows.Forms;

namespace PELRADOR.Common.UC.Frm
{
    public enum LoadingProgressStyle {
		Line,
		Circle
	}
}
