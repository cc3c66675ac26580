using System.Drawing;
using System.Globalization;
using System.Resources;

namespace zenvelin.Properties
{
    /// <summary>
    /// The images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("zenvelin.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap close
        {
            get { return (Bitmap)ResourceManager.GetObject("close", resourceCulture); }
        }

        internal static Bitmap close_move
        {
            get { return (Bitmap)ResourceManager.GetObject("close_move", resourceCulture); }
        }

        internal static Bitmap close_down
        {
            get { return (Bitmap)ResourceManager.GetObject("close_down", resourceCulture); }
        }

        internal static Bitmap min
        {
            get { return (Bitmap)ResourceManager.GetObject("min", resourceCulture); }
        }

        internal static Bitmap min_move
        {
            get { return (Bitmap)ResourceManager.GetObject("min_move", resourceCulture); }
        }

        internal static Bitmap min_down
        {
            get { return (Bitmap)ResourceManager.GetObject("min_down", resourceCulture); }
        }

        internal static Bitmap sys_button_max1
        {
            get { return (Bitmap)ResourceManager.GetObject("sys_button_max1", resourceCulture); }
        }

        internal static Bitmap bbcheckin
        {
            get { return (Bitmap)ResourceManager.GetObject("bbcheckin", resourceCulture); }
        }

        internal static Bitmap bbcheckout
        {
            get { return (Bitmap)ResourceManager.GetObject("bbcheckout", resourceCulture); }
        }

        internal static Bitmap btn_联网评估
        {
            get { return (Bitmap)ResourceManager.GetObject("btn_联网评估", resourceCulture); }
        }

        internal static Bitmap tree_question
        {
            get { return (Bitmap)ResourceManager.GetObject("tree_question", resourceCulture); }
        }

        internal static Bitmap tree_question_check
        {
            get { return (Bitmap)ResourceManager.GetObject("tree_question_check", resourceCulture); }
        }

        internal static Bitmap tree_title
        {
            get { return (Bitmap)ResourceManager.GetObject("tree_title", resourceCulture); }
        }

        internal static Bitmap tree_up
        {
            get { return (Bitmap)ResourceManager.GetObject("tree_up", resourceCulture); }
        }

        internal static Bitmap tree_down
        {
            get { return (Bitmap)ResourceManager.GetObject("tree_down", resourceCulture); }
        }

        internal static Bitmap tree_node
        {
            get { return (Bitmap)ResourceManager.GetObject("tree_node", resourceCulture); }
        }

        internal static Bitmap tree_right
        {
            get { return (Bitmap)ResourceManager.GetObject("tree_right", resourceCulture); }
        }
    }
}
