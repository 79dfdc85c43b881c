using System.Drawing;
using System.Windows.Forms;

namespace fenvoVan
{
    internal static class DPI
    {
        /// <summary>
        /// Scales a size given at 96 dpi to the dpi of the control, vertical or horizontal.
        /// </summary>
        public static int DPISize(Control control, int size, bool vertical)
        {
            using (Graphics graphics = control.CreateGraphics())
            {
                return (int)(size * (vertical ? graphics.DpiY : graphics.DpiX) / 96F);
            }
        }
    }
}
