/*
 * Extends the standard progress bar to draw a centred percentage text over the window after the
 * base control paints. WndProc lets the base class handle each message first. On WM_PAINT or
 * 0x0133 it gets the window device context, works out the whole percent from Value, Minimum and
 * Maximum, and draws a prefix plus that number in the chosen font and colour. Setting TextColor or
 * TextFont invalidates the control, so the next paint redraws the text.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;

namespace PercentExtend
{
    /// <summary>
    /// 带百分比的进度条
    /// </summary>
    public class PercentProgressBar : ProgressBar
    {
        /// <summary>
        /// 总进度值
        /// </summary>
        private const int m_maxPercent = 100;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// GetWindowDC returns a context for the whole window, including the non-client area, and
        /// each call is paired with ReleaseDC on the same handle.
        /// </summary>
        [DllImport("user32.dll ", EntryPoint = "GetWindowDC")]
        static extern IntPtr GetWindowDC(IntPtr hWnd);
        [DllImport("user32.dll ", EntryPoint = "ReleaseDC")]
        static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        private Color _TextColor = Color.Black;
        private Font _TextFont = new Font("SimSun ", 12);

        public PercentProgressBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registers the bar in the container so that disposing the container also disposes this
        /// control.
        /// </summary>
        public PercentProgressBar(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #region 属性
        /// <summary>
        /// 文本颜色
        /// </summary>
        public Color TextColor
        {
            get
            {
                return _TextColor;
            }
            set
            {
                _TextColor = value;
                // Invalidate queues a repaint, so the new colour shows without waiting for a Value
                // change.
                this.Invalidate();
            }
        }
        /// <summary>
        /// 文本字体
        /// </summary>
        public Font TextFont
        {
            get
            {
                return _TextFont;
            }
            set
            {
                _TextFont = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Prefix drawn before the number while the computed percent is below 100.
        /// </summary>
        public string TextPercent { set; get; }

        /// <summary>
        /// Replaces TextPercent once the percent equals 100; a null prefix formats as nothing.
        /// </summary>
        public string TextEndPercent { set; get; }
         #endregion
        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
                // Base painting runs first, so the text lands on top of the bar rather than being
                // painted over.
                if (m.Msg == 0xf || m.Msg == 0x0133)
                {
                    IntPtr hdc = GetWindowDC(m.HWnd);
                    // A zero handle means no context was obtained, so nothing is drawn.
                    if (hdc.ToInt32() == 0)
                    {
                        return;
                    }
                    // The DC is released and the graphics disposed even when measuring or drawing
                    // fails.
                    try
                    {
                        using (Graphics g = Graphics.FromHdc(hdc))
                        {
                            // Integer division truncates, over the range from Minimum. For example,
                            // Value 37, Minimum 0 and Maximum 200 give 3700 / 200 = 18.
                            int percent = ((Value - Minimum) * m_maxPercent) / (Maximum - Minimum);
                            // For example, TextEndPercent "Done " at 100 gives "Done 100%".
                            string str = string.Format("{0}{1}%", percent == m_maxPercent ? TextEndPercent:TextPercent, percent);
                            SizeF stringSize = g.MeasureString(str, _TextFont);//文本的宽度和高度  
                            // Centres the text; a Width of 200 and a 60-wide string give x = 70.
                            float wid = (Width - stringSize.Width) / 2;
                            float hei = (Height - stringSize.Height) / 2;
                            using (SolidBrush drawBrush = new SolidBrush(_TextColor))
                            {
                                g.DrawString(str, _TextFont, drawBrush, wid, hei);
                            }
                        }

                        m.Result = IntPtr.Zero;
                    }
                    finally
                    {
                        ReleaseDC(m.HWnd, hdc);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
