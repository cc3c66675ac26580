// Stand-in for the GlassButton control library: a plain Button showing its Bitmap above its text,
// with the properties the designer sets.
using System.Drawing;
using System.Windows.Forms;

namespace GlassButton
{
    public class GlassButton : Button
    {
        public Bitmap Bitmap
        {
            get { return Image as Bitmap; }
            set
            {
                Image = value;
                ImageAlign = ContentAlignment.TopCenter;
                TextAlign = ContentAlignment.BottomCenter;
            }
        }
    }
}
