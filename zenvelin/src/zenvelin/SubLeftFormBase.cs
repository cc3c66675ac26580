/*
 * A base form for borderless child windows sized to the main form's left splitter panel.
 * InitFormBaseLoad applies the window settings first and then clips the window to an octagon with
 * 3-pixel corner cuts. The clipping uses Width and Height as they are when it is called, so the
 * size must be set before it runs.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace zenvelin
{
    public class SubLeftFormBase : Form
    {

        public virtual void InitFormBaseLoad()
        {
            //初始化界面
            InitFormUI();

            //设置窗体区域形状
            InitFormRegion();
        }
        /// <summary>
        /// 设置子窗体区域形状
        /// </summary>
        public virtual void InitFormRegion()
        {
            //左右边框宽度是3像素
            int borderLeft = 3;
            //底部的边框也是3像素
            int borderBottom = 3;
            // Width and Height already hold the panel size set by InitFormUI. A later resize keeps
            // the old region. For a 200x100 form, the points are (3,0), (197,0), (200,3),
            // (200,97), (197,100), (3,100), (0,97) and (0,3), which cuts each corner diagonally.
            int nW = Width; //窗体的宽度
            int nH = Height; //窗体的高度

            Point pt01 = new Point(borderLeft, 0);  //左上角往右边3个像素的位置
            Point pt02 = new Point(nW - borderLeft, 0);
            Point pt03 = new Point(nW, borderLeft); //右上角往下边3个像素的位置
            Point pt04 = new Point(nW, nH - borderBottom);
            Point pt05 = new Point(nW - borderLeft, nH);
            Point pt06 = new Point(borderLeft, nH);
            Point pt07 = new Point(0, nH - borderBottom);
            Point pt08 = new Point(0, borderLeft);
            //图形路径
            GraphicsPath gp = new GraphicsPath();
            //添加多边形到图像边框
            Point[] pts = { pt01, pt02, pt03, pt04, pt05, pt06, pt07, pt08 };
            gp.AddPolygon(pts);

            //设置窗体区域
            Region = new Region(gp);
            gp.Dispose();
        }
        /// <summary>
        /// 初始化界面
        /// </summary>
        public virtual void InitFormUI()
        {
            FormBorderStyle = FormBorderStyle.None;  //去掉窗体边框
            StartPosition = FormStartPosition.CenterParent;//在父窗体的中心显示自己
            DoubleBuffered = true;//双缓冲
            BackgroundImageLayout = ImageLayout.Tile;//设置窗体背景图像的布局 平铺图像使其大小不变。
            // Program.MainForm and its LeftMainSplitterPanel must already exist, or this line
            // throws.
            Size = Program.MainForm.LeftMainSplitterPanel.ClientSize;  //窗体大小设置为程序主界面左侧面板的大小
            Refresh();  //刷新
        }
        /// <summary>
        /// 窗体背景图片
        /// </summary>
        public virtual void InitBackGroundImage(string imgPath)
        {
            BackgroundImage = Image.FromFile(imgPath);
        }
    }
}
