/*
 * Prepares operation files for a given device count through FileHelper.
 */
using ZenveLin.NetDetect.Core;
namespace zenvelin
{
   public static class NetAssessOperation
   {
       public static void Init(int devCount)
       {
           FileHelper.InitOperationFiles(devCount);
       }
   }
}
