/*
 * Lists the display states a glass button can be in.
 */
using System.Windows.Forms;

namespace GlassButton
{
    public enum State
    {
        Normal,//正常
        Focused,//获得焦点
        LostFocused,//失去焦点
        MouseEnter,//鼠标掠过
    }
}
