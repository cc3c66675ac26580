/*
 * Owner-drawn TreeView that paints a three-level tree of group titles, item rows and content rows
 * with icons, and turns left clicks into expand/collapse or a callback. OnDrawNode sends every row
 * to DrawNodeItem, which runs six draw routines in a fixed order. Each routine picks rows by level
 * and by the Tag of the node or its parent. Those that draw level-1 and level-2 rows give an
 * untagged row a TreeViewNodeType Tag. ClickTreeViewNode reads those Tags later, so click handling
 * depends on the rows having been painted first. WndProc drops background erasing and several
 * mouse messages, and routes left-button-down to ClickTreeViewNode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TreeViewExtend
{
    /// <summary>
    /// TreeView特例控件
    /// </summary>
    public class TreeViewControl : TreeView
    {
        /// <summary>
        /// 防止事件订阅者内存泄漏
        /// 订阅者不能直接用TreeView,否则Winform判断存在依赖,不释放订阅者
        /// </summary>
        /// <param name="infoId"></param>
        public delegate void TreeViewOnlyTitleClickCallBack(string infoId);

        /// <summary>
        /// Raised by OnlyTitleClickHandler with the clicked node's Name; it stays null while nobody
        /// subscribes, and the handler checks for that before raising.
        /// </summary>
        public event TreeViewOnlyTitleClickCallBack ClickCallBack;
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose(bool).
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 背景图离边界左边的距离
        /// </summary>
        private int startIndex = 10;
        /// <summary>
        /// Backing field for GroupTitleColor, the text color every draw routine uses; defaults to
        /// black.
        /// </summary>
        private Color _GroupTitleColor = System.Drawing.Color.FromArgb(0, 0, 0);
        /// <summary>
        /// Backing field for OverForeColor.
        /// </summary>
        private Color _OverForeColor = System.Drawing.Color.LightBlue;

        #region 私有

        /// <summary>
        /// 构造函数并初始化变量值
        /// </summary>
        public TreeViewControl()
        {
            // Runs first so that components exists before anything else is set up.
            InitializeComponent();

            this.FullRowSelect = true;
            this.ShowLines = false;
            // With OwnerDrawAll, every row is painted by OnDrawNode instead of by the native
            // control.
            this.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            // This goes through the hiding ItemHeight property below, which accepts only values of
            // 30 or more that differ from the current height.
            this.ItemHeight = 30;
            // Double buffering works with the WM_ERASEBKGND drop in WndProc to reduce flicker.
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();

        }
        /// <summary>
        /// 构造函数并初始化变量值
        /// </summary>
        /// <param name="container"></param>
        public TreeViewControl(System.ComponentModel.IContainer container)
            : this()
        {
            // Registering with the container lets the container dispose this control along with
            // its other components.
            container.Add(this);
        }


        /// <summary>
        /// 获取整型低位
        /// </summary>
        /// <param name="value">整型</param>
        /// <returns>返回整型</returns>
        public static int LOWORD(int value)
        {
            // For mouse messages LParam packs x in the low 16 bits; for example, 0x00C80032 gives
            // 0x32 = 50.
            return value & 0xFFFF;
        }

        /// <summary>
        /// 获取整型高位
        /// </summary>
        /// <param name="value">整型</param>
        /// <returns>返回整型</returns>
        public static int HIWORD(int value)
        {
            // Arithmetic shift to the y half; 0x00C80032 gives 0xC8 = 200.
            return value >> 16;
        }

        #endregion

        #region 公有属性
        [DescriptionAttribute("分组栏标题色"),
        CategoryAttribute("XOProperty")]
        public Color GroupTitleColor
        {
            get
            {
                return _GroupTitleColor;
            }
            set
            {
                // Assigning the color it already has does nothing and causes no repaint.
                if (_GroupTitleColor != value)
                {
                    _GroupTitleColor = value;
                    // Repaints so the rows are drawn again in the new title color.
                    this.Invalidate();
                }
            }
        }



        [DescriptionAttribute("鼠标悬停色"),
       CategoryAttribute("XOProperty")]
        public Color OverForeColor
        {
            get
            {
                return _OverForeColor;
            }
            set
            {
                // Like GroupTitleColor, an unchanged value causes no repaint.
                if (_OverForeColor != value)
                {
                    _OverForeColor = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Hides TreeView.ItemHeight. Setting 20 or the current height is ignored, while 36 is
        /// applied and repaints. Code holding a plain TreeView reference reaches the base setter
        /// without this check.
        /// </summary>
        public new int ItemHeight
        {
            get
            {
                return base.ItemHeight;
            }
            set
            {
                if (base.ItemHeight != value && 30 <= value)
                {
                    base.ItemHeight = value;
                    this.Invalidate();
                }
            }
        }
        #endregion
        #region 重写

        /// <summary>
        /// Any exception from drawing is swallowed, and base.OnDrawNode is never called, so
        /// DrawNode event handlers are not raised.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            try
            {
                this.DrawNodeItem(e);
            }
            catch (Exception ex)
            {
            }
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                switch (m.Msg)
                {
                    // Returning without calling base skips erasing the background; the owner-drawn
                    // rows cover it.
                    case 0x14: //WM_ERASEBKGND
                        {
                            return;
                        }
                    // Left button down: ClickTreeViewNode passes the message to the base only when
                    // no node is under the cursor. Native selection and expansion on a node click
                    // are therefore bypassed.
                    case 0x201:
                        {
                            ClickTreeViewNode(m);
                            break;
                        }
                    // These three messages never reach the native control. A double-click does not
                    // toggle a node, and hover tracking does not happen.
                    case 0x200: //WM_MOUSEMOVE
                    case 0x203: //WM_LBUTTONDBLCLK
                    case 0x2A3: //WM_MOUSELEAVE
                        {
                            break;
                        }
                    default:
                        {
                            // Every other message gets the normal TreeView handling.
                            base.WndProc(ref m);
                            break;
                        }
                }
            }
            catch (Exception exp)
            {
            }
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// Finds the node under the click point from LParam, then acts on its level and Tag. Clicks
        /// on level-0 rows, and on rows whose type has no handler, are consumed without effect.
        /// </summary>
        private void ClickTreeViewNode(Message m)
        {
            int l = m.LParam.ToInt32();
            // With LParam 0x00C80032, the hit test runs at (50, 200).
            Point pt = new Point(LOWORD(l), HIWORD(l));
            TreeNode tn = this.GetNodeAt(pt);
            if (tn == null)
            {
                // A click on empty space keeps default behaviour.
                base.WndProc(ref m);
                return;
            }
            // Level-0 titles ignore clicks; the draw routines keep them expanded.
            if (tn.Level < 1)
            {
                return;
            }

            // The Tag is expected to be a TreeViewNodeType set when the row was created or
            // painted.
            switch ((TreeViewNodeType)tn.Tag)
            {
                case TreeViewNodeType.onlyContentTitle:
                    // Only a level-2 content row raises ClickCallBack.
                    if (tn.Level == 2)
                    {
                        this.OnlyTitleClickHandler(tn);
                        return;
                    }
                    break;
                case TreeViewNodeType.contentTitle:
                    // Only a level-1 item row toggles its children.
                    if (tn.Level == 1)
                    {
                        this.ContentTitleClickHandler(tn, m);
                    }
                    break;

                default:
                    break;
            }


        }

        private void ContentTitleClickHandler(TreeNode tn, Message m)
        {
            // Flips the expansion state, which repaints the row and swaps its arrow image in
            // DrawTrueChildTitle.
            if (tn.IsExpanded)
            {
                tn.Collapse();
            }
            else
            {
                tn.Expand();
            }
            m.Result = new IntPtr(0);
        }
        private void OnlyTitleClickHandler(TreeNode tn)
        {
            // Subscribers receive tn.Name, not the displayed text.
            if (ClickCallBack != null)
            {
                ClickCallBack(tn.Name);
            }
        }


        /// <summary>
        /// Each routine returns early unless the row matches, so several run as no-ops. Order
        /// matters for tagging. An untagged level-1 row under an untagged parent is tagged
        /// onlyTitle by DrawFalseChildTitle first, and DrawTrueChildTitle, which tags only when Tag
        /// is null, leaves it.
        /// </summary>
        private void DrawNodeItem(DrawTreeNodeEventArgs e)
        {
            //虚父节点
            this.DrawFalseTitle(e);

            //虚假子节点父节点
            this.DrawFalseChildTitle(e);

            //虚假子节点父节点的内容
            this.DrawFalseChildTitleContent(e);


            //真实父节点 
            this.DrawTrueTitle(e);

            //真实子节点父节点 
            this.DrawTrueChildTitle(e);

            //真实子节点父节点的内容
            this.DrawTrueChildTitleContent(e);
        }
        /// <summary>
        /// 绘制真实父节点行
        /// </summary>
        /// <param name="e"></param>
        private void DrawTrueTitle(DrawTreeNodeEventArgs e)
        {

            // Draws level-0 rows whose Tag is null or parentTrueTitle.
            if (e.Node.Level != 0 || (e.Node.Tag != null && (TreeViewNodeType)e.Node.Tag != TreeViewNodeType.parentTrueTitle))
            {
                return;
            }
            Graphics gp = e.Graphics;
            Size ts = TextRenderer.MeasureText(e.Node.Text, this.Font);
            // The box is twice the text height and starts at the row top; with 15-pixel text it is
            // 30 pixels, the minimum ItemHeight, so VerticalCenter centers the title in the row.
            Rectangle r = new Rectangle(this.startIndex, e.Bounds.Y, ts.Width, ts.Height * 2);
            TextRenderer.DrawText(gp, e.Node.Text, this.Font, r, this.GroupTitleColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
            if (!e.Node.IsExpanded)
            {
                // Expanding during paint keeps every group title open, since clicks on level 0 are
                // ignored.
                e.Node.Expand();
            }
        }
        /// <summary>
        /// 绘制虚父节点
        /// </summary>
        /// <param name="e"></param>
        private void DrawFalseTitle(DrawTreeNodeEventArgs e)
        {

            // Draws level-0 rows whose Tag is null or parentFalseTitle; an untagged title is drawn
            // by this and DrawTrueTitle alike.
            if (e.Node.Level != 0 || (e.Node.Tag != null && (TreeViewNodeType)e.Node.Tag != TreeViewNodeType.parentFalseTitle))
            {
                return;
            }
            Graphics gp = e.Graphics;
            Size ts = TextRenderer.MeasureText(e.Node.Text, this.Font);
            Rectangle r = new Rectangle(this.startIndex, e.Bounds.Y, ts.Width, ts.Height * 2);
            TextRenderer.DrawText(gp, e.Node.Text, this.Font, r, this.GroupTitleColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
            if (!e.Node.IsExpanded)
            {
                // Only when the row is first shown, so a paint does not take the user's selection.
                this.SelectedNode = e.Node;//使添加后自动定位到添加的位置 
                // Once expanded, later paints skip this branch.
                e.Node.Expand();
            }
        }
        /// <summary>
        /// 绘制虚假子节点
        /// </summary>
        /// <param name="e"></param>
        private void DrawFalseChildTitle(DrawTreeNodeEventArgs e)
        {
            // The parent's tag decides, whether or not the row has a Tag yet. An untagged level-1
            // row under an untagged or false title is drawn here and tagged onlyTitle.
            if (e.Node.Level != 1 || (e.Node.Parent.Tag != null && (TreeViewNodeType)e.Node.Parent.Tag != TreeViewNodeType.parentFalseTitle))
            {
                return;
            }
            // Assigning the Tag here makes the row a valid target for ClickTreeViewNode and marks
            // its children for DrawFalseChildTitleContent.
            if (e.Node.Tag == null)
            {
                e.Node.Tag = TreeViewNodeType.onlyTitle;
            }
            Graphics gp = e.Graphics;

            Rectangle r;
            Bitmap img = zenvelin.Properties.Resources.tree_question;
            // The icon sits at startIndex, and the text starts at the icon's right edge and shares
            // its height.
            r = new Rectangle(this.startIndex, e.Bounds.Y, img.Width, img.Height);
            gp.DrawImage(img, r);

            Size ts = TextRenderer.MeasureText(e.Node.Text, this.Font);
            r = new Rectangle(r.Right, r.Y, ts.Width, r.Height);
            TextRenderer.DrawText(gp, e.Node.Text, this.Font, r, this.GroupTitleColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);



        }
        /// <summary>
        /// 绘制虚假子节点的内容
        /// </summary>
        /// <param name="e"></param>
        private void DrawFalseChildTitleContent(DrawTreeNodeEventArgs e)
        {
            // Draws level-2 rows whose parent is untagged or tagged onlyTitle; the Tag given here
            // is the one ClickTreeViewNode routes to ClickCallBack.
            if (e.Node.Level != 2 || (e.Node.Parent.Tag != null && (TreeViewNodeType)e.Node.Parent.Tag != TreeViewNodeType.onlyTitle))
            {
                return;
            }
            if (e.Node.Tag == null)
            {
                e.Node.Tag = TreeViewNodeType.onlyContentTitle;
            }
            Graphics gp = e.Graphics;

            String txt = e.Node.Text;

            // All trailing '?' characters are removed for display, so "abc??" shows as "abc".
            String text = txt.TrimEnd("?".ToCharArray());
            Size ts = TextRenderer.MeasureText(text, this.Font);
            Rectangle r = new Rectangle(this.startIndex, e.Bounds.Y, ts.Width, ts.Height);
            TextRenderer.DrawText(gp, text, this.Font, r, this.GroupTitleColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);

            //添加判断子节点
            if (!txt.EndsWith("?"))
            {
                // A trailing '?' in the text suppresses the check image. "abc?" shows plain, while
                // "abc" gets the image at the row's right edge.
                Bitmap img = zenvelin.Properties.Resources.tree_question_check;
                r = new Rectangle(e.Bounds.Right - img.Width, r.Y, img.Width, img.Height);
                gp.DrawImage(img, r);
            }
        }
        /// <summary>
        /// 绘制真实子节点
        /// </summary>
        /// <param name="e"></param>
        private void DrawTrueChildTitle(DrawTreeNodeEventArgs e)
        {

            // Draws level-1 rows whose parent is untagged or tagged parentTrueTitle.
            if (e.Node.Level != 1 || (e.Node.Parent.Tag != null && (TreeViewNodeType)e.Node.Parent.Tag != TreeViewNodeType.parentTrueTitle))
            {
                return;
            }
            if (e.Node.Tag == null)
            {
                e.Node.Tag = TreeViewNodeType.contentTitle;
            }
            Graphics gp = e.Graphics;

            Rectangle r;
            Bitmap img = zenvelin.Properties.Resources.tree_title;
            r = new Rectangle(this.startIndex, e.Bounds.Y, img.Width, img.Height);
            gp.DrawImage(img, r);
            //|ufh1|ufh10

            String[] str = e.Node.Text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // The text is split on '|' with empty pieces dropped: "Name|12" yields "Name" after
            // the icon and "12" right-aligned. Pieces beyond the second are not drawn.
            if (str.Length > 0)
            {
                Size ts = TextRenderer.MeasureText(str[0], this.Font);
                r = new Rectangle(r.Right, r.Y, ts.Width, ts.Height);
                TextRenderer.DrawText(gp, str[0], this.Font, r, this.GroupTitleColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
            }



            img = zenvelin.Properties.Resources.tree_up;
            // The arrow image shows the expansion state, and it changes when
            // ContentTitleClickHandler toggles the row.
            if (e.Node.IsExpanded)
            {
                img = zenvelin.Properties.Resources.tree_down;
            }
            // The arrow is right-aligned to the row bounds.
            r = new Rectangle(e.Bounds.Right - img.Width, r.Y, img.Width, img.Height);
            gp.DrawImage(img, r);

            if (str.Length > 1)
            {
                Size ts = TextRenderer.MeasureText(str[1], this.Font);
                // The second piece ends where the arrow begins.
                r = new Rectangle(r.X - ts.Width, r.Y, ts.Width, ts.Height);
                TextRenderer.DrawText(gp, str[1], this.Font, r, this.GroupTitleColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
            }


        }
        /// <summary>
        /// 绘制真实子节点的内容
        /// </summary>
        /// <param name="e"></param>
        private void DrawTrueChildTitleContent(DrawTreeNodeEventArgs e)
        {
            // Draws level-2 rows whose parent is untagged or tagged contentTitle. Unlike the other
            // child routines, it assigns no Tag.
            if (e.Node.Level != 2 || (e.Node.Parent.Tag != null && (TreeViewNodeType)e.Node.Parent.Tag != TreeViewNodeType.contentTitle))
            {
                return;
            }
            Graphics gp = e.Graphics;

            Rectangle r;
            Bitmap img = zenvelin.Properties.Resources.tree_node;
            r = new Rectangle(this.startIndex, e.Bounds.Y, img.Width, img.Height);
            gp.DrawImage(img, r);

            Size ts = TextRenderer.MeasureText(e.Node.Text, this.Font);
            r = new Rectangle(r.Right, r.Y, ts.Width, r.Height);
            TextRenderer.DrawText(gp, e.Node.Text, this.Font, r, this.GroupTitleColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);

            img = zenvelin.Properties.Resources.tree_right;
            // The trailing image is right-aligned like the arrow in DrawTrueChildTitle.
            r = new Rectangle(e.Bounds.Right - img.Width, r.Y, img.Width, img.Height);
            gp.DrawImage(img, r);

        }
        #endregion


        #region dispose  
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region  设计器生成的代码

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }



        #endregion
        #endregion



    }

}
