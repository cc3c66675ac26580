/*
 * Signature for callbacks that add a name, info text and title to a TreeViewContainer, with two
 * flags.
 */
using TreeViewExtend;
using ZenveLin.NetDetect.Core;
using System.Windows.Forms;
namespace zenvelin
{
   public delegate void AddTreeViewContentHandler(TreeViewContainer container,string strName, string strInfo,
            string strTitle, bool isFalseTitle, bool isAddTreeView);
}
