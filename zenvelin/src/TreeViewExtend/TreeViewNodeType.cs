/*
 * Enumerates node kinds for the extended tree view, from untyped nodes to titled parent nodes.
 */
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace TreeViewExtend
{
    public enum TreeViewNodeType
    {
        nullType,
        onlyTitle,
        onlyContentTitle,
        contentTitle,
        parentTrueTitle,
        parentFalseTitle
    }
}
