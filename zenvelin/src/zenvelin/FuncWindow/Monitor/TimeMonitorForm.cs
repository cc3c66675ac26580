/*
 * Shows folder names from TimeMonitorHelper twelve at a time on a fixed grid of GlassButtons, with
 * previous and next buttons to move between pages. On load it reads the page-label templates, puts
 * the buttons into an array that shares one click handler, loads the names, works out the page
 * count and fills the first page. Each page change updates the current page, the labels and the
 * arrow states, then fills the buttons again. Clicking a visible button opens a TimeMonitorSubForm
 * for that button's text, and the settings button opens a TimeMonitorMainForm.
 */
using ZenveLin.NetDetect.Core;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace zenvelin.FuncWindow.Monitor
{
    public partial class TimeMonitorForm : Form
    {
        public TimeMonitorForm()
        {
            InitializeComponent();
        }
        List<string> m_LstFileNames = new List<string>();

        #region "基础数据"

        TimeMonitorHelper m_helper = new TimeMonitorHelper();

        #region "分页控件属性"

        /// <summary>
        /// The setter turns zero or negative values into 1, so the page number never drops below
        /// the first page.
        /// </summary>
        private int m_CurrentPage
        {
            get 
            {
                return _currentPage; 
            }

            set 
            {
                _currentPage = value <= 0 ? 1 : value;             
            }
        }
        int _currentPage = 1;
        /// <summary>
        /// Also kept at 1 or more, so an empty name list still shows one page.
        /// </summary>
        private int m_TotalPage
        {
            get 
            {
                return _totalPage; 
            }

            set 
            {
                _totalPage = value <= 0 ? 1 : value;
            }
        }
        int _totalPage = 1;

        #endregion

        #endregion


        #region TimeMonitorForm_Load
        /// <summary>
        /// The order matters: InitTips must read the label templates before SetPageTips replaces
        /// them with formatted text, and InitButtonArray must run before InitPageButton and
        /// InitDevButton, which both divide by m_buttons.Length.
        /// </summary>
        private void TimeMonitorForm_Load(object sender, EventArgs e)
        {
            InitTips();
            InitButtonArray();
            InitFileNames();
            InitPageButton();
            InitDevButton();
        }
        #endregion

        #region 按照数组进行初始化按钮

        GlassButton.GlassButton[] m_buttons;
        private void InitButtonArray()
        {
            m_buttons = new GlassButton.GlassButton[] { glassButton1, glassButton2, glassButton3,
                                                        glassButton4, glassButton5, glassButton6,
                                                        glassButton7, glassButton8, glassButton9,
                                                        glassButton10, glassButton11, glassButton12
                                                      };

            foreach (var b in m_buttons)
            {
                b.Click += new EventHandler(btn_Click);
            }
        }

        /// <summary>
        /// Hidden buttons are ignored. The text passed on is the folder name that InitDevButton
        /// last put on this button.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            GlassButton.GlassButton btn = (GlassButton.GlassButton)sender;

            if (btn == null || !btn.Visible)
            {
                return;
            }

            Program.AddLeftMainControl(new TimeMonitorSubForm(btn.Text));
        }

        private void InitFileNames()
        { 
            m_LstFileNames = m_helper.GetFolderNames();
        }
        #endregion

        #region 分页按钮初始化

        /// <summary>
        /// Format template with a {0} slot, read from the label once so it can be reused after the
        /// label text is replaced.
        /// </summary>
        string m_currentTips;
        /// <summary>
        /// 总页数提示
        /// </summary>
        string m_totalTips;
        /// <summary>
        /// 初始化分页提示
        /// </summary>
        private void InitTips()
        {
            m_currentTips = lb_current.Text;
            m_totalTips = lb_total.Text;
        }

        private void InitPageButton()
        {
            // Ceiling division, for example 25 names over 12 buttons gives ceil(2.08) = 3 pages.
            // Zero names gives 0, which the setter raises to 1.
            m_TotalPage = (int)Math.Ceiling(m_LstFileNames.Count * 1.0 / m_buttons.Length);

            SetPageInfo();
        }
        #endregion

        #region 网络设备按钮初始化
        /// <summary>
        /// 初始化设备按钮
        /// </summary>
        private void InitDevButton()
        {
            // Example: on page 3 with 25 names, startIndex is 24 and remainNo is 1, so only the
            // first button is shown, with name 24, and the other eleven are hidden. When nothing
            // remains, every button is hidden.
            int startIndex = (m_CurrentPage - 1) * m_buttons.Length;
            int remainNo = m_LstFileNames.Count - startIndex;

            if (remainNo <= 0)
            {
                remainNo = -1;
            }

            for (int j = 0; j < m_buttons.Length; j++)
            {
                if (remainNo <= j)
                {
                    m_buttons[j].Visible = false;
                }
                else
                {
                    m_buttons[j].Visible = true;
                    m_buttons[j].Text = m_LstFileNames[j + startIndex];
                }
            }
        }
        #endregion

        #region 分页数据更新

        private void SetPageInfo()
        {
            SetPageButton();
            SetPageTips();
        }

        private void SetPageTips()
        { 
            //分页提示信息
            lb_current.Text = string.Format(m_currentTips, m_CurrentPage);
            lb_total.Text = string.Format(m_totalTips, m_TotalPage);
        }

        private void SetPageButton()
        {
            btn_pre.Enabled = true;
            btn_next.Enabled = true;

            //当前页为第一页 
            if (m_CurrentPage <= 1)
            {
                btn_pre.Enabled = false;
            }

            // Next is turned off on the last page or when there is only one page, so the current
            // page cannot go past the total.
            if (m_TotalPage <= 1 || m_CurrentPage == m_TotalPage)
            {
                btn_next.Enabled = false;
            }
        }
        #endregion

        #region 按钮事件

        private void btn_config_Click(object sender, EventArgs e)
        {
            Program.AddLeftMainControl(new TimeMonitorMainForm());
        }

        private void btn_pre_Click(object sender, EventArgs e)
        {
            m_CurrentPage -= 1;

            PageChangeCoreOperation();
        }

        private void btn_next_Click(object sender, EventArgs e)
        {
            m_CurrentPage += 1;

            PageChangeCoreOperation();
        }

        /// <summary>
        /// Updates the labels and arrow states for the new page, then loads that page's names into
        /// the buttons.
        /// </summary>
        private void PageChangeCoreOperation()
        {
            SetPageInfo();
            InitDevButton();
        }
        #endregion
    }
}
