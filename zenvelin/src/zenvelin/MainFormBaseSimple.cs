/*
 * A borderless WinForms base form that draws its own close and minimize picture-box buttons, clips
 * its outline to a cut-corner shape, and lets the user drag it by pressing on its surface.
 * Subclasses call InitFormBaseLoad, which runs each setup step in turn; every step is virtual, so
 * a subclass can replace it. Button positions and the region are computed from the form's size at
 * call time, so that size must be set beforehand.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using zenvelin.Properties;

namespace zenvelin
{
    public class MainFormBaseSimple : Form
    {
        #region 拖动无窗体的控件
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// SC_MOVE | HTCAPTION combines to 0xF012, the wParam sent by sendmessage.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        #endregion
        public virtual void InitFormBaseLoad()
        {
            // The border is removed first: the buttons are placed from the final width.
            //初始化FORM的显示
            InitFormUI();
            //添加关闭按钮
            InitCloseButton();
            //添加最小化按钮
            InitMinimizeButton();
            //初始化FORM的MouseDown事件
            InitFormBaseMouseDown();

            // The region is built last, from Width and Height as they are now; a later resize does
            // not rebuild it.
            InitFormRegion();
        }

        //关闭按钮
        public virtual void InitCloseButton()
        {
            PictureBox m_closeBtn = new PictureBox();
            m_closeBtn.BackColor = Color.Transparent;
            m_closeBtn.Size = Resources.close.Size;
            // Right-aligned with an 8-pixel margin: a 400-wide form with a 30-wide image puts Left
            // at 362.
            m_closeBtn.Left = this.Size.Width - Resources.close.Size.Width-8;
            m_closeBtn.Top = -2;
            m_closeBtn.AutoSize = true;
            m_closeBtn.Image = Resources.close;
            m_closeBtn.Name = "PictureBox1";
            m_closeBtn.Click += (obj, arg) =>
            {
                Close();
            };
            m_closeBtn.MouseLeave += (obj, arg) =>
            {
                m_closeBtn.Image = Resources.close;
            };
            // The hover image is shown only while the left button is up, so the pressed image
            // stays during a held click.
            m_closeBtn.MouseMove += (obj, arg) =>
            {
                if (arg.Button != MouseButtons.Left)
                {
                    m_closeBtn.Image = Resources.close_move;
                }
            };
            m_closeBtn.MouseDown += (obj, arg) =>
            {
                if (arg.Button == MouseButtons.Left)
                {
                    m_closeBtn.Image = Resources.close_down;
                }
            };
            m_closeBtn.MouseUp += (obj, arg) =>
            {
            };
            this.Controls.Add(m_closeBtn);
        }

        //最小化按钮
        public virtual void InitMinimizeButton()
        {
            PictureBox m_minBtn = new PictureBox();
            m_minBtn.BackColor = Color.Transparent;
            m_minBtn.Size = Resources.min.Size;
            // Offset by the close image plus the sys_button_max1 image widths, not by the min
            // image width.
            m_minBtn.Left = this.Size.Width - Resources.close.Size.Width - Resources.sys_button_max1.Size.Width - 8;
            m_minBtn.Top = -2;
            m_minBtn.AutoSize = true;
            m_minBtn.Image = Resources.min;
            m_minBtn.Name = "PictureBox0";
            m_minBtn.Click += (obj, arg) =>
            {
                this.WindowState = FormWindowState.Minimized;
            };
            m_minBtn.MouseLeave += (obj, arg) =>
            {
                m_minBtn.Image = Resources.min;
            };
            m_minBtn.MouseMove += (obj, arg) =>
            {
                if (arg.Button != MouseButtons.Left)
                {
                    m_minBtn.Image = Resources.min_move;
                }
            };
            // Unlike the close button, this shows the pressed image for any mouse button.
            m_minBtn.MouseDown += (obj, arg) =>
            {
                m_minBtn.Image = Resources.min_down;
            };
            m_minBtn.MouseUp += (obj, arg) =>
            {
            };
            this.Controls.Add(m_minBtn);
        }

        public virtual void InitFormRegion()
        {
            int r = 3;//矩形对角切去一块的斜边长度
            int w = this.Width;
            int h = this.Height;

            // Eight points trace the rectangle with each corner cut by r pixels on both axes; for
            // w=400, h=300 the top edge runs from (3,0) to (397,0).
            Point[] pPoint = new Point[]{
             new Point(r,0) ,
             new Point(w-r,0),
             new Point(w,r),
             new Point(w,h-r),
             new Point(w-r,h),
             new Point(r,h),
             new Point(0,h-r),
             new Point(0,r),
               };
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(pPoint);
            this.Region = new Region(gp);
            // The path is disposed once the Region has been built from it.
            gp.Dispose();
        }

        public virtual void sendmessage()
        {
            // Mouse capture is released first, then the move command lets Windows drag the window
            // as if its caption had been grabbed.
            MainFormBaseSimple.ReleaseCapture();
            // WM_SYSCOMMAND是标准Windows消息，SC_MOVE | HTCAPTION 意为鼠标移动
            MainFormBaseSimple.SendMessage(this.Handle, MainFormBaseSimple.WM_SYSCOMMAND, MainFormBaseSimple.SC_MOVE | MainFormBaseSimple.HTCAPTION, 0);
        }

        //FORM的MouseDown事件
        public virtual void InitFormBaseMouseDown()
        {
            // Only presses on the form's own surface start a drag; child controls receive their
            // own MouseDown events.
            this.MouseDown += (obj, arg) =>
            {
                sendmessage();
            };
        }
        //初始化FORM的格式
        public virtual void InitFormUI()
        {
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;    //使窗体无边框
            this.StartPosition = FormStartPosition.CenterParent;
            this.DoubleBuffered = true;   //设置双缓冲
          
        }
        //初始化FORM的背景
        public virtual void InitBackGroundImage(string imgPath)
        {
            // Image.FromFile keeps the file open while the image is in use and throws if the path
            // does not exist.
            this.BackgroundImage = Image.FromFile(imgPath);
        }
    }
}
