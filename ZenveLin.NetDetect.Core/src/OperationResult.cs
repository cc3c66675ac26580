/*
 * Carries one Operation outcome to OperResult as a type code and text.
 */
namespace ZenveLin.NetDetect.Core
{
    public class OperationResult
    {
        /// <summary>
        /// 操作结果类型
        /// </summary>
        public int resultType { get; set; }

        public string resultInfo { get; set; }        
    }
}
