/*
 * Builds and incrementally updates a two-branch result tree on a TreeViewControl from the data in
 * a TreeViewContainer. InitTreeView clears the control and rebuilds it in full: a fail root and a
 * pass root, one child node per category and one grandchild per entry. Each root is named by its
 * container's Title format string, so later lookups find it with Nodes.Find. AddFalseContent and
 * AddTrueContent record an item in the container and then, when asked, patch the existing tree on
 * the UI thread and recompute captions from the container's counts. AddTreeViewHandler stores the
 * arguments of one such add so it can be run later through a delegate.
 */
using ZenveLin.NetDetect.Core;
using System;
using System.Linq;
using System.Windows.Forms;
using TreeViewExtend;

namespace zenvelin
{
    /// <summary>
    /// 树型控件帮助者
    /// </summary>
    public class TreeViewHelper
    {
        /// <summary>
        /// 树形
        /// </summary>
        TreeViewControl m_treeView;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="treeView"></param>
        public TreeViewHelper(TreeViewControl treeView, TreeViewControl.TreeViewOnlyTitleClickCallBack callback)
        {
            m_treeView = treeView;
            // Subscribes the callback on every construction, so a second helper on the same
            // control adds a second subscription.
            m_treeView.ClickCallBack += callback;
        }

        /// <summary>
        /// 初始化树形
        /// </summary>
        /// <returns></returns>
        public void InitTreeView(TreeViewContainer container)
        {
            // A null container leaves the existing nodes untouched, because the clear below is
            // skipped. Otherwise the nodes are cleared first, and the whole rebuild then runs
            // between BeginUpdate and EndUpdate with repainting suspended.
            if (container == null)
            {
                return;
            }

            //移除所有节点
            m_treeView.Nodes.Clear();
            //开始屏幕跟新
            m_treeView.BeginUpdate();
            //更新树形控制
            UpdateTreeViewContent(container);
            //结束屏幕跟新
            m_treeView.EndUpdate();
        }

        /// <summary>
        /// 更新失败标题
        /// </summary>
        private void UpdateFalseTitle(TreeViewContainer container)
        {
            // Root nodes are keyed by the raw Title format string, not their displayed text, so
            // this lookup still matches after the caption changes. Only top-level nodes are
            // searched.
            TreeNode[] findNode = m_treeView.Nodes.Find(container.GetFalseView().Title, false);
            if (findNode.Length > 0)
            {
                // The fail caption is formatted with the combined count of both views. With 2 fail
                // and 5 pass entries, its {0} becomes 7.
                findNode[0].Text = container.GetFalseView().RealTitle(container.Count());
            }
        }

        /// <summary>
        /// 更新成功标题
        /// </summary>
        private void UpdateTrueTitle(TreeViewContainer container)
        {
            TreeNode[] findNode = m_treeView.Nodes.Find(container.GetTrueView().Title, false);
            if (findNode.Length > 0)
            {
                // The pass caption uses only the pass view's own entry total.
                findNode[0].Text = container.GetTrueView().RealTitle();
            }
        }

        /// <summary>
        /// 添加不合格的内容
        /// </summary>
        /// <param name="container"></param>
        /// <param name="titleName"></param>
        /// <param name="idInfo"></param>
        /// <param name="title"></param>
        public void AddFalseContent(TreeViewContainer container, string titleName, string idInfo, string title, bool isAddTreeView)
        {
            // The container is updated first, whatever isAddTreeView is, so a later InitTreeView
            // shows the item even if the tree is not patched now.
            container.AddFalseView(titleName, idInfo, title);
            if (isAddTreeView)
            {
                // Invoke runs the patch synchronously on the control's UI thread. This lets the
                // method be called from a worker thread, and it returns after the tree is updated.
                m_treeView.Invoke(new EventHandler((sender, e) =>
                {
                    TreeNode[] findNode = m_treeView.Nodes.Find(container.GetFalseView().Title, false);
                    // Without the fail root, for example before InitTreeView, the tree is left as
                    // is. This return comes before BeginUpdate, so no update is left open.
                    if (findNode.Length <= 0)
                    {
                        return;
                    }

                    m_treeView.BeginUpdate();

                    TreeNode[] nodeDetail = findNode[0].Nodes.Find(titleName, false);
                    // Computed after the container was updated, so the category count already
                    // includes the new entry.
                    string strTitle = container.GetFalseView().RealSubTitle2(titleName);
                    //没有找到
                    if (nodeDetail.Length <= 0)
                    {
                        // A new category node gets the onlyTitle tag, its first entry as a child
                        // named by idInfo, and titleName as its Name so the next add for this
                        // category finds it.
                        TreeNode node = new TreeNode(strTitle)
                        {
                            Tag = TreeViewNodeType.onlyTitle
                        };
                        node.Nodes.Add(new TreeNode(title) { Name = idInfo, Tag = TreeViewNodeType.onlyContentTitle });
                        node.Name = titleName;
                        // Chooses where the category goes among the fail root's children; -1 means
                        // append.
                        int index = GetNodeIndex(findNode[0], titleName);
                        if (index >= 0)
                        {
                            findNode[0].Nodes.Insert(index, node);
                        }
                        else
                        {
                            findNode[0].Nodes.Add(node);
                        }
                        node.Expand();
                    }
                    else
                    {
                        nodeDetail[0].Nodes.Add(new TreeNode(title) { Name = idInfo, Tag= TreeViewNodeType.onlyContentTitle });
                        // For an existing category, the entry is appended and the caption is
                        // refreshed with the new count.
                        nodeDetail[0].Text = strTitle;
                    }
                    // The fail root caption changes too, since its count includes every entry.
                    UpdateFalseTitle(container);
                    m_treeView.EndUpdate();
                }));
            }
        }

        /// <summary>
        /// 返回节点对应的顺序
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="titleName"></param>
        /// <returns></returns>
        private int GetNodeIndex(TreeNode parentNode, string titleName)
        {
            // Returns the child position to insert a new category before, or -1 to append it at
            // the end.
            if (parentNode == null)
            {
                return -1;
            }
            switch (titleName)
            {
                // This category goes in front of the current first child, i.e. to the top. With no
                // children, -1 leads to a plain append.
                case "有问题":
                    {
                        if (parentNode.FirstNode != null)
                        {
                            return parentNode.FirstNode.Index;
                        }
                        break;
                    }
                // This category goes before the first of the first two children whose Name
                // contains "待确认". With children [有问题, 待确认] it returns 1, so the new node lands
                // between them; if neither child matches, it is appended.
                case "有风险":
                    {
                        if (parentNode.FirstNode == null)
                        {
                            return -1;
                        }
                        if (parentNode.FirstNode.Name.IndexOf("待确认") >= 0)
                        {
                            return parentNode.FirstNode.Index;
                        }
                        else if (parentNode.FirstNode.NextNode == null)
                        {
                            return -1;
                        }

                        if (parentNode.FirstNode.NextNode.Name.IndexOf("待确认") >= 0)
                        {
                            return parentNode.FirstNode.NextNode.Index;
                        }
                        return -1;
                    }
            }
            // Any other category name is appended.
            return -1;
        }

        /// <summary>
        /// 添加通过内容
        /// </summary>
        /// <param name="container"></param>
        /// <param name="titleName"></param>
        /// <param name="title"></param>
        public void AddTrueContent(TreeViewContainer container, string titleName, string title, bool isAddTreeView)
        {
            // As on the fail side, the container is updated even when the tree is not.
            container.AddTrueView(titleName, title);
            if (isAddTreeView)
            {
                m_treeView.Invoke(new EventHandler((sender, e) =>
                {
                    TreeNode[] findNode = m_treeView.Nodes.Find(container.GetTrueView().Title, false);
                    if (findNode.Length <= 0)
                    {
                        return;
                    }

                    m_treeView.BeginUpdate();

                    TreeNode[] nodeDetail = findNode[0].Nodes.Find(titleName, false);
                    // Pass category captions are the category name, a pipe, then the formatted
                    // subtitle. With titleName "A", a SubTitle of "{0} items" and two entries,
                    // this gives "A|2 items".
                    string strTitle = string.Format("{0}|{1}", titleName, container.GetTrueView().RealSubTitle(titleName));
                    //没有找到
                    if (nodeDetail.Length <= 0)
                    {
                        TreeNode node = new TreeNode(strTitle)
                        {
                            Tag = TreeViewNodeType.contentTitle
                        };
                        // Pass entries carry no Name or tag, and pass categories are appended in
                        // arrival order without reordering.
                        node.Nodes.Add(new TreeNode(title));
                        node.Name = titleName;
                        findNode[0].Nodes.Add(node);
                        node.Expand();
                    }
                    else
                    {
                        nodeDetail[0].Nodes.Add(new TreeNode(title));
                        nodeDetail[0].Text = strTitle;
                    }
                    UpdateTrueTitle(container);
                    // Both root captions are refreshed, because the fail caption shows the
                    // combined total, which has just grown.
                    UpdateFalseTitle(container);
                    m_treeView.EndUpdate();
                }));
            }
        }

        /// <summary>
        /// 添加不通过树形标题
        /// </summary>
        /// <param name="container">容器</param>
        /// <param name="totalCount">总数</param>
        private void AddFalseTitle(TreeViewTrueContainer container, int totalCount)
        {
            // Text is the formatted caption, while Name keeps the unformatted Title that every
            // later Find uses as its key.
            TreeNode node = new TreeNode(container.RealTitle(totalCount));
            node.Tag = TreeViewNodeType.parentFalseTitle;
            node.Name = container.Title;
            m_treeView.Nodes.Add(node);
        }

        /// <summary>
        /// 添加不通过内容
        /// </summary>
        /// <param name="container"></param>
        private void AddFalseContent(TreeViewTrueContainer container)
        {
            TreeNode[] findNode = m_treeView.Nodes.Find(container.Title, false);
            if (findNode.Length <= 0)
            {
                return;
            }

            // Categories are emitted in dictionary enumeration order, and GetNodeIndex moves the
            // names it knows into place. Entry nodes are named by idInfo.
            foreach (string titleName in container.DicTitles.Keys)
            {
                TreeNode node = new TreeNode(container.RealSubTitle2(titleName));
                foreach (TitleContainer title in container.DicTitles[titleName])
                {
                    node.Nodes.Add(new TreeNode(title.title) { Name = title.idInfo, Tag = TreeViewNodeType.onlyContentTitle });
                }
                node.Tag = TreeViewNodeType.onlyTitle;
                node.Name = titleName;

                //根据情况放到指定的顺序
                int index = GetNodeIndex(findNode[0], titleName);
                if (index >= 0)
                {
                    findNode[0].Nodes.Insert(index, node);
                }
                else
                {
                    findNode[0].Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// 添加通过的树形标题
        /// </summary>
        /// <param name="container">容器</param>
        private void AddTrueTitle(TreeViewTrueContainer container)
        {
            // Uses the same keying scheme as the fail root: Name holds the unformatted Title.
            TreeNode node = new TreeNode(container.RealTitle());
            node.Tag = TreeViewNodeType.parentTrueTitle;
            node.Name = container.Title;
            m_treeView.Nodes.Add(node);
        }

        /// <summary>
        /// 添加通过的树形内容
        /// </summary>
        /// <param name="container">容器</param>
        private void AddTrueContent(TreeViewTrueContainer container)
        {
            TreeNode[] findNode = m_treeView.Nodes.Find(container.Title, false);
            if (findNode.Length <= 0)
            {
                return;
            }

            // Pass categories are appended without reordering and captioned name|subtitle,
            // matching the live path in the public AddTrueContent.
            foreach (string titleName in container.DicTitles.Keys)
            {
                TreeNode node = new TreeNode(string.Format("{0}|{1}", titleName, container.RealSubTitle(titleName)));
                foreach (TitleContainer title in container.DicTitles[titleName])
                {
                    node.Nodes.Add(new TreeNode(title.title));
                }
                node.Tag = TreeViewNodeType.contentTitle;
                node.Name = titleName;

                findNode[0].Nodes.Add(node);
            }
        }

        /// <summary>
        /// 全部展开
        /// </summary>
        private void TreeViewExpandAll()
        {
            //树形控件全部展开
            m_treeView.ExpandAll();
        }

        /// <summary>
        /// 更新树形控制的内容
        /// </summary>
        /// <param name="container">容器</param>
        private void UpdateTreeViewContent(TreeViewContainer container)
        {
            // The order of the calls below matters. Each content method finds its root by Title,
            // so titles are added first. The fail root is added before the pass root, so it sits
            // on top.
            if (container == null)
            {
                return;
            }

            //添加不合格的树形标题
            AddFalseTitle(container.GetFalseView(), container.Count());
            //添加不合格的树形内容
            AddFalseContent(container.GetFalseView());

            //添加合格的树形标题
            AddTrueTitle(container.GetTrueView());
            //添加合格的树形内容
            AddTrueContent(container.GetTrueView());

            //展开
            TreeViewExpandAll();
        }
    }
    /// <summary>
    /// 树形处理
    /// </summary>
    public class AddTreeViewHandler
    {
        /// <summary>
        /// 容器
        /// </summary>
        TreeViewContainer m_container;

        /// <summary>
        /// 文件绝对路径
        /// </summary>
        string m_strInfo;

        /// <summary>
        /// 文件名
        /// </summary>
        string m_strTitle;

        /// <summary>
        /// 代理
        /// </summary>
        AddTreeViewContentHandler m_handler;

        /// <summary>
        /// 是否不通过标题
        /// </summary>
        bool m_isFalseTitle;

        /// <summary>
        /// 是否添加到树形
        /// </summary>
        bool m_isAddTreeView;

        /// <summary>
        /// 名字
        /// </summary>
        string m_strName;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strInfo"></param>
        /// <param name="strTitle"></param>
        /// <param name="handler"></param>
        public AddTreeViewHandler(TreeViewContainer container, string strName, string strInfo, string strTitle, AddTreeViewContentHandler handler,
            bool isFalseTitle, bool isAddTreeView)
        {
            // Only stores the arguments; nothing runs until Excute.
            m_container = container;
            m_strInfo = strInfo;
            m_strTitle = strTitle;
            m_handler = handler;
            m_isFalseTitle = isFalseTitle;
            m_isAddTreeView = isAddTreeView;
            m_strName = strName;
        }

        /// <summary>
        /// 执行操作
        /// </summary>
        public void Excute()
        {
            // Passes the stored values in the delegate's parameter order: container, name, info,
            // title, then the two flags. A null handler throws here.
            m_handler(m_container, m_strName, m_strInfo, m_strTitle, m_isFalseTitle, m_isAddTreeView);
        }
    }
}
