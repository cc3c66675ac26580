/*
 * Holds the categorised pass and fail entries for a result tree, plus the format strings that turn
 * their counts into node captions. TreeViewTrueContainer maps each category name to a list of
 * TitleContainer entries and formats its title and subtitles from those counts. TreeViewContainer
 * owns two of them, one for failing and one for passing items, along with score and progress-bar
 * state. Callers add entries through TreeViewContainer and read the live views back through
 * GetFalseView and GetTrueView to build or refresh the tree. TreeViewFalseContainer is a flat
 * id-to-title map with its own two-placeholder caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace zenvelin
{
    /// <summary>
    /// 树形控件用户不通过容器
    /// </summary>
    public class TreeViewFalseContainer
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// 真实标题
        /// </summary>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        public string RealTitle(int totalCount)
        {
            // Title is a composite format string: {0} gets the caller's total and {1} the number
            // of distinct ids held. So "{0} checked, {1} failed" with totalCount 10 and three ids
            // gives "10 checked, 3 failed".
            return string.Format(Title, totalCount, Count());
        }

        /// <summary>
        /// 获取用户不通过总数
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            // Counts keys, so adding an id that is already present does not raise the count.
            return DicTitles.Count;
        }

        #region Attribute
        /// <summary>
        /// 字典标题
        /// </summary>
        public Dictionary<string, string> DicTitles { get; private set; }
        #endregion

        #region Method
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="title"></param>
        public TreeViewFalseContainer(string title)
        {
            Title = title;
            // Starts empty, so Count() is 0 until Add is called.
            DicTitles = new Dictionary<string, string>();
        }

        /// <summary>
        /// 添加内容
        /// </summary>
        /// <param name="title"></param>
        public void Add(string idInfo, string title)
        {
            string titleOld;
            // An existing id keeps its slot and only its title is replaced. A null idInfo makes
            // the dictionary throw ArgumentNullException.
            if (DicTitles.TryGetValue(idInfo, out titleOld))
            {
                //重新赋值
                DicTitles[idInfo] = title;
                return;
            }
            DicTitles.Add(idInfo, title);
        }
        #endregion
    }

    /// <summary>
    /// Value type holding one entry of a category list. idInfo stays null when the entry is added
    /// through the two-argument Add of TreeViewTrueContainer.
    /// </summary>
    public struct TitleContainer
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 唯一标识
        /// </summary>
        public string idInfo { get; set; }
    }

    /// <summary>
    /// 临时容器
    /// </summary>
    public class TreeViewTrueContainer
    {
        #region Attribute

        /// <summary>
        /// Foot标题
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// 真实标题
        /// </summary>
        /// <returns></returns>
        public string RealTitle()
        {
            // {0} gets the total across all categories, for example 3 when one category holds two
            // entries and another holds one.
            return string.Format(Title, Count());
        }

        /// <summary>
        /// 搜索接口的子标题
        /// </summary>
        public string SubTitle { get; private set; }

        /// <summary>
        /// 真实子标题
        /// </summary>
        /// <param name="titleName"></param>
        /// <returns></returns>
        public string RealSubTitle(string titleName)
        {
            // {0} is the entry count of the named category, or 0 when that category has never been
            // added.
            return string.Format(SubTitle, Count(titleName));
        }

        /// <summary>
        /// 真实标题
        /// </summary>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        public string RealTitle(int totalCount)
        {
            // Uses only the supplied total and ignores this container's own counts. TreeViewHelper
            // passes the combined count of both views here for the fail root caption.
            return string.Format(Title, totalCount);
        }

        /// <summary>
        /// 显示文字，一个功能特意
        /// </summary>
        /// <param name="titleName"></param>
        /// <returns></returns>
        public string RealSubTitle2(string titleName)
        {
            // Like RealSubTitle, but also supplies the category name as {1}. A SubTitle of "{1}
            // ({0})" with two entries under category "A" gives "A (2)".
            return string.Format(SubTitle, Count(titleName), titleName);
        }

        /// <summary>
        /// 字典
        /// </summary>
        public Dictionary<string, List<TitleContainer>> DicTitles { get; private set; }

        #endregion

        #region Method
        /// <summary>
        /// 返回当前子列表的数量
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            // Walks every category list on each call and sums their sizes, so the cost grows with
            // the number of categories.
            int num = 0;
            foreach (List<TitleContainer> list in DicTitles.Values)
            {
                num += list.Count;
            }
            return num;
        }

        /// <summary>
        /// 返回当前子列表的数量
        /// </summary>
        /// <param name="titleName"></param>
        public int Count(string titleName)
        {
            List<TitleContainer> list;
            // A missing category yields 0 rather than an exception. A null titleName still throws
            // from the dictionary lookup.
            if (DicTitles.TryGetValue(titleName, out list))
            {
                return list.Count;
            }
            return 0;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="title"></param>
        public TreeViewTrueContainer(string title, string subTitle)
        {
            Title = title;
            SubTitle = subTitle;
            DicTitles = new Dictionary<string, List<TitleContainer>>();
        }

        /// <summary>
        /// 添加指定的分类数据
        /// </summary>
        /// <param name="titleName"></param>
        /// <param name="titleContent"></param>
        public void Add(string titleName, string titleContent)
        {
            List<TitleContainer> list;
            // Creates the category's list the first time the name is seen, before the duplicate
            // check runs.
            if (!DicTitles.TryGetValue(titleName, out list))
            {
                list = new List<TitleContainer>();
                DicTitles.Add(titleName, list);
            }

            // Entries are de-duplicated by their text within one category, using a linear scan. A
            // repeated text is ignored and leaves counts unchanged; the same text may still appear
            // under different categories.
            foreach (TitleContainer info in list)
            {
                if (info.title == titleContent)
                {
                    return;
                }
            }
            // idInfo is left at its default, null.
            list.Add(new TitleContainer() { title = titleContent });
        }

        /// <summary>
        /// 添加内容
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="idInfo"></param>
        /// <param name="title"></param>
        public void Add(string strName, string idInfo, string title)
        {
            List<TitleContainer> list;
            if (!DicTitles.TryGetValue(strName, out list))
            {
                list = new List<TitleContainer>();
                DicTitles.Add(strName, list);
            }

            // Duplicates are judged by title alone. A second call with the same title but a
            // different idInfo is dropped, and the first id is kept.
            foreach (TitleContainer info in list)
            {
                if (info.title == title)
                {
                    return;
                }
            }
            list.Add(new TitleContainer() { title = title, idInfo = idInfo });
        }
        #endregion
    }
    /// <summary>
    /// 帮助提示容器
    /// </summary>
    public class TreeViewContainer
    {
        #region Attribute

        /// <summary>
        /// 是否已经记录评估
        /// </summary>
        public bool IsEndAssess { get; set; }

        /// <summary>
        /// 分数
        /// </summary>
        public int Score { get; set; }

        /// <summary>
        /// 当前进度条值
        /// </summary>
        public int CurrentProgressBarValue { get; private set; }

        /// <summary>
        /// 进度条最大值
        /// </summary>
        public int ProgressBarMaxValue { get; private set; }

        /// <summary>
        /// 用户不通过的容器
        /// </summary>
        TreeViewTrueContainer m_falseView;

        /// <summary>
        /// 用户通过的容器
        /// </summary>
        TreeViewTrueContainer m_trueView;
        #endregion

        #region Method

        /// <summary>
        /// 构造函数
        /// </summary>
        public TreeViewContainer(string falseTitle, string trueTitle, string trueSubTitle, string falseSubTitle)
        {
            // Both views use the category-list container type. In the argument order, falseTitle
            // comes before trueTitle, but trueSubTitle comes before falseSubTitle.
            m_falseView = new TreeViewTrueContainer(falseTitle, falseSubTitle);
            m_trueView = new TreeViewTrueContainer(trueTitle, trueSubTitle);
            IsEndAssess = false;
            Score = 0;
            CurrentProgressBarValue = 0;
            // Progress starts at 0 of 100 until SetProgressBarValue supplies another maximum.
            ProgressBarMaxValue = 100;
        }

        /// <summary>
        /// 设置进度条值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxValue"></param>
        public void SetProgressBarValue(int value, int maxValue = 0)
        {
            // Any negative value means complete: the current value is set to the maximum as it
            // stands before this call. With a maximum of 100, SetProgressBarValue(-1, 200) leaves
            // 100 of 200.
            if (value <= -1)
            {
                CurrentProgressBarValue = ProgressBarMaxValue;
            }
            else
            {
                // Values above the maximum are stored unchanged; no clamping is done.
                CurrentProgressBarValue = value;
            }
            // A maxValue of 0 or less keeps the previous maximum.
            if (maxValue > 0)
            {
                ProgressBarMaxValue = maxValue;
            }
        }

        /// <summary>
        /// 返回分类数量
        /// </summary>
        public int Count()
        {
            // Total entries across every category of both views. TreeViewHelper uses this figure
            // for the fail view's RealTitle.
            return m_falseView.Count() + m_trueView.Count();
        }

        /// <summary>
        /// 添加不通过树形内容
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="idInfo"></param>
        /// <param name="title"></param>
        public void AddFalseView(string strName, string idInfo, string title)
        {
            m_falseView.Add(strName, idInfo, title);
        }

        /// <summary>
        /// 添加通过树形内容
        /// </summary>
        /// <param name="titleName"></param>
        /// <param name="titleContent"></param>
        public void AddTrueView(string titleName, string titleContent)
        {
            // The pass view stores entries without ids.
            m_trueView.Add(titleName, titleContent);
        }

        /// <summary>
        /// 返回用户不通过层
        /// </summary>
        /// <returns></returns>
        public TreeViewTrueContainer GetFalseView()
        {
            // Returns the live instance, so additions made through it show up in this container's
            // counts.
            return m_falseView;
        }

        /// <summary>
        /// 返回用户通过层
        /// </summary>
        /// <returns></returns>
        public TreeViewTrueContainer GetTrueView()
        {
            return m_trueView;
        }
        #endregion
    }
}
