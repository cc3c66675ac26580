/*
 * Provides a borderless base window that hides to the system tray instead of closing and runs
 * periodic background work. InitFormBaseLoad builds the tray menu, strips the border, adds
 * image-based close and minimize buttons, makes the surface draggable, clips the corners and
 * starts a background loop. That loop wakes every 60 seconds to run an assessment, a twice-monthly
 * update, a log upload, an Excel refresh and a one-time version notice. Closing is cancelled and
 * turned into hiding unless message 17 has set isExitAppFlag; the tray menu's exit item ends the
 * process through Environment.Exit.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace zenvelin
{
    public partial class MainFormBase : Form
    {
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        private DateTime verInstrucTime = DateTime.Now.AddSeconds(Setting.VersionInstructionTimeDelaySeconds);
        /// <summary>
        /// 函数名称：ReleaseCapture()
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// 函数名称：SendMessage()
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);


        /// <summary>
        /// 加载窗体
        /// </summary>
        public virtual void InitFormBaseLoad()
        {
            // InitializeComponent must run first because it creates notifyIcon1 and the tray menu.
            // The button and region steps read the form size, so the size must be final before
            // they run: the border is removed first. The timer starts last.
            this.InitializeComponent();
            this.InitFolder();
            this.InitFormUI();
            this.InitCloseButton();
            this.InitMinimizeButton();
            this.InitFormBaseMouseDown();
            this.InitFormRegion();
            this.InitThreadTimer();
        }

        /// <summary>
        /// 启动线程
        /// </summary>
        public virtual void InitThreadTimer()
        {
            // ThreadTimerClockTick never returns, so it is handed to ThreadHelper.Run rather than
            // called here, where it would block form startup.
            ThreadHelper.Run(ThreadTimerClockTick);

        }



        public virtual void InitFolder()
        {
            InitSetting.CreateFolder();
        }
        private void ThreadTimerClockTick()
        {
            // Exceptions from a tick are swallowed so the loop survives, and the sleep sits
            // outside the try, so a failing tick still waits a full minute before the next one.
            while (true)
            {
                try
                {
                    ThreadTimerClockTickCoreOperation();
                }
                catch { }

                ThreadHelper.Sleep(60000);
            }
        }
        private void ThreadTimerClockTickCoreOperation()
        {
            try
            {
                // Wrapped separately so a failure here does not skip the steps below; an exception
                // from a later step skips the rest of that tick and is caught by the loop.
                TimeAssess.Start();
            }
            catch { }


            //每月1号和15号自动更新
            DayOfMonthAutoUpdate();


            //上传运行日志
            TimeUploadLog.Instance().Excute();

            //自动更新Excel数据
            ExcelHelper.AutoUpdateExcelData();

            // One-shot gate: with a 30-second delay, the first tick after that moment finds the
            // due time passed, moves it ten years ahead and runs the check, so later ticks in this
            // process skip it; ticks are a minute apart, so it can fire up to a minute late.
            if (verInstrucTime < DateTime.Now)
            {
                verInstrucTime = verInstrucTime.AddYears(10);
                versionHelper.CheckUpdateVersionInstruction();
            }

        }

        private void DayOfMonthAutoUpdate()
        {
            var dateTime = DateTime.Now;

            // Only the 1st and 15th pass; on those days this runs on every tick, and
            // FileHelper.IsAutoUpdate decides whether an update thread is started.
            if (dateTime.Day != 1 && dateTime.Day != 15)
            {
                return;
            }

            bool isAuto = FileHelper.IsAutoUpdate();
            if (isAuto)
            {
                ThreadHelper.Run(ThreadDayOfMonthAutoUpdate);
            }
        }

        private void ThreadDayOfMonthAutoUpdate()
        {
            UpdateFiles.UpdateFile(false, true, "");
        }


        /// <summary>
        /// 添加关闭按钮
        /// </summary>
        public virtual void InitCloseButton()
        {
            PictureBox m_closeBtn = new PictureBox();
            m_closeBtn.BackColor = System.Drawing.Color.Transparent;
            m_closeBtn.Size = zenvelin.Properties.Resources.close.Size;
            // Right-aligns the button 8 pixels in from the right edge: a 30-pixel-wide image on
            // the 284-pixel designer width lands at Left 246.
            m_closeBtn.Left = this.Size.Width - zenvelin.Properties.Resources.close.Size.Width - 8;
            m_closeBtn.Top = -2;
            m_closeBtn.AutoSize = true;//自动大小
            m_closeBtn.Image = zenvelin.Properties.Resources.close;
            m_closeBtn.Name = "PictureBox1";

            m_closeBtn.Click += (object obj, EventArgs arg) =>
            {
                this.Close();
            };

            m_closeBtn.MouseLeave += (object obj, EventArgs arg) =>
            {
                m_closeBtn.Image = zenvelin.Properties.Resources.close;
            };

            // The hover image appears only while the left button is up, so a held press keeps the
            // pressed image from MouseDown.
            m_closeBtn.MouseMove += (object obj, MouseEventArgs arg) =>
            {
                if (arg.Button != System.Windows.Forms.MouseButtons.Left)
                {
                    m_closeBtn.Image = zenvelin.Properties.Resources.close_move;
                }
            };
            m_closeBtn.MouseDown += (object obj, MouseEventArgs arg) =>
            {
                if (arg.Button == MouseButtons.Left)
                {
                    m_closeBtn.Image = zenvelin.Properties.Resources.close_down;
                }
            };
            m_closeBtn.MouseUp += (object obj, MouseEventArgs arg) =>
            {
            };
            this.Controls.Add(m_closeBtn);
        }

        private bool isExitAppFlag = false;
        /// <summary>
        /// Close calls from the button or elsewhere end up here and become NormalToMinimized; once
        /// WndProc has seen message 17 the flag is true and the close goes ahead.
        /// </summary>
        private void MainFormBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            //系统关机或注销时直接关闭，否则最小化到托盘
            if (!isExitAppFlag)
            {
                e.Cancel = true;//取消关闭窗体
                this.NormalToMinimized();

            }
        }



        private void tsm_exit_Click(object sender, EventArgs e)
        {
            this.ExitApplication();
        }

        private void tsm_showmain_Click(object sender, EventArgs e)
        {
            this.MinimizedToNormal();
        }

        /// <summary>
        /// The tray icon is hidden while the window shows, so only one way back is visible at a
        /// time.
        /// </summary>
        private void MinimizedToNormal()
        {
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            this.notifyIcon1.Visible = false;
            this.Activate();
        }
        /// <summary>
        /// Hidden windows leave the taskbar, so the tray icon's left click or its menu item becomes
        /// the only way to restore.
        /// </summary>
        private void NormalToMinimized()
        {
            this.WindowState = FormWindowState.Minimized;
            this.Visible = false;
            this.notifyIcon1.Visible = true;
        }

        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.MinimizedToNormal();
            }

        }
        /// <summary>
        /// Temp cleanup is best-effort and cannot stop the exit; Environment.Exit then ends the
        /// process, including the endless tick thread.
        /// </summary>
        private void ExitApplication()
        {

            try
            {
                FileHelper.DeleteFolderFile("temp");
            }
            catch (Exception e) { }

            notifyIcon1.Dispose();
            CmdHelper.KillToolProcess();
            //组件者退场
            this.Dispose(true);
            //退出整个程序，返回值0表示正常退出
            Environment.Exit(0);
        }

        protected override void WndProc(ref Message m)
        {
            // Message 17 sets the flag before the base handler runs, so a FormClosing raised
            // afterwards closes instead of hiding; every message still reaches base.WndProc.
            if (m.Msg == 17)
            {
                isExitAppFlag = true;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 添加最小化按钮
        /// </summary>
        public virtual void InitMinimizeButton()
        {
            PictureBox m_minBtn = new PictureBox();
            m_minBtn.BackColor = System.Drawing.Color.Transparent;
            m_minBtn.Size = zenvelin.Properties.Resources.min.Size;
            // Sits left of the close button by subtracting the close and sys_button_max1 image
            // widths plus 8; with 30-pixel images on a 284-pixel form that gives 216.
            m_minBtn.Left = this.Size.Width - zenvelin.Properties.Resources.close.Size.Width - zenvelin.Properties.Resources.sys_button_max1.Size.Width - 8;
            m_minBtn.Top = -2;
            m_minBtn.AutoSize = true;
            m_minBtn.Image = zenvelin.Properties.Resources.min;
            m_minBtn.Name = "PictureBox0";

            m_minBtn.Click += (object obj, EventArgs arg) =>
            {
                // Only minimizes to the taskbar; unlike FormClosing it neither hides the form nor
                // shows the tray icon.
                this.WindowState = FormWindowState.Minimized;
            };
            m_minBtn.MouseLeave += (object obj, EventArgs arg) =>
            {
                m_minBtn.Image = zenvelin.Properties.Resources.min;
            };

            m_minBtn.MouseMove += (object obj, MouseEventArgs arg) =>
            {
                if (arg.Button != System.Windows.Forms.MouseButtons.Left)
                {
                    m_minBtn.Image = zenvelin.Properties.Resources.min_move;
                }
            };

            m_minBtn.MouseDown += (object obj, MouseEventArgs arg) =>
            {
                m_minBtn.Image = zenvelin.Properties.Resources.min_down;
            };
            m_minBtn.MouseUp += (object obj, MouseEventArgs arg) =>
            {
            };
            this.Controls.Add(m_minBtn);
        }
        /// <summary>
        /// 设置窗体切角区域
        /// </summary>
        public virtual void InitFormRegion()
        {

            // Cuts each corner diagonally by 3 pixels: the eight points trace an octagon, e.g.
            // (3,0) to (281,0) then (284,3) on a 284-wide form. Width and Height are read once, so
            // a later resize keeps this region.
            int offset = 3;
            int width = Width;
            int height = Height;
            Point point1 = new Point(offset, 0);
            Point point2 = new Point(width - offset, 0);
            Point point3 = new Point(width, offset);
            Point point4 = new Point(width, height - offset);
            Point point5 = new Point(width - offset, height);
            Point point6 = new Point(offset, height);
            Point point7 = new Point(0, height - offset);
            Point point8 = new Point(0, offset);

            GraphicsPath graphicsPath = new GraphicsPath();

            Point[] pArray = { point1, point2, point3, point4, point5, point6, point7, point8 };
            graphicsPath.AddPolygon(pArray);
            this.Region = new Region(graphicsPath);
            graphicsPath.Dispose();
        }
        public virtual void sendmessage()
        {
            //释放鼠标捕获并发送移动消息，实现无边框窗体拖动
            ReleaseCapture();
            // SC_MOVE + HTCAPTION is 0xF012, which starts a title-bar style move; ReleaseCapture
            // first frees the mouse so the system can drag the borderless window.
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }
        /// <summary>
        /// 窗体拖动后置事件
        /// </summary>
        public virtual void InitFormBaseMouseDown()
        {
            this.MouseDown += (object obj, MouseEventArgs arg) =>
            {
                sendmessage();
            };
        }
        /// <summary>
        /// 初始化组件UI作用
        /// </summary>
        public virtual void InitFormUI()
        {
            //=================设置窗体属性============================
            FormBorderStyle = FormBorderStyle.None;//去除边框
            StartPosition = FormStartPosition.CenterParent;
            DoubleBuffered = true;//双缓冲
            BackgroundImageLayout = ImageLayout.Tile;
        }
        public virtual void InitBackGroundImage(string imgPath)
        {
            // Image.FromFile throws if the file is missing or not an image, and keeps the file
            // locked while the image is in use.
            this.BackgroundImage = System.Drawing.Image.FromFile(imgPath);
        }
    }
}
