/*
 * Starts an automatic network assessment for every entry XmlHelper returns. A null or empty list
 * does nothing.
 */
using ZenveLin.NetDetect.Core;
namespace zenvelin
{
   public class TimeAssess
    {
       public static void Start()
       {
           var lst = XmlHelper.GetAllNetAssessLst();
           if (lst != null && lst.Count > 0)
           {
               foreach (var item in lst)
               {
                   ExcuteHandler.Excute(new AutoNetAssess_logic(item));
               }
           }
       }
    }
}
