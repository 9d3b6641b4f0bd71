using ZalvoTec.Model;

namespace ZalvoTec.BusinessModule
{
    /// <summary>
    /// 数据平台接口（销项/进项采集见下一步）。
    /// </summary>
    internal class DataPlatParm
    {
        public int RegTaxno(SpInfo spInfo, ref string msg)
        {
            return 0;
        }

        public int Register_zcpt(WorkParam mparam, ref string zcm, ref string result)
        {
            return 0;
        }

        public int SalesCollect(WorkParam mparam, WorkerDelegateSalesBack progress, ref string result, ref string msg)
        {
            return 0;
        }

        public int Token(SpInfo spInfo, string tokenType, ref string result)
        {
            return 0;
        }

        public void Heart(SpInfo spInfo, string heartType)
        {
        }

        public void ErrorUpload(string where, string message, SpInfo spInfo)
        {
        }
    }
}
