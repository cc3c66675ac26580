using ZenveLin.NetDetect.Core;

namespace zenvelin
{
    public static class InitSetting
    {
        /// <summary>
        /// The working folders beside the program: collected logs and the analysis results.
        /// </summary>
        public static void CreateFolder()
        {
            FileHelper.CreateFolder(Setting.strWorkPlaceFolder);
            FileHelper.CreateFolder(Setting.strTmpFolder);
        }
    }
}
