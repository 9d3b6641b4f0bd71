namespace RalnoNix.MODEL
{
    /// <summary>
    /// 传入参数
    /// </summary>
    public class ParamInfo
    {
        /// <summary>
        /// 参数
        /// </summary>
        public object args;

        /// <summary>
        /// 类型（0、查询发票信息，1、查询扫码信息，2、版本信息，3、发票下载文件，4、税控更新
        /// </summary>
        public int type;

        /// <summary>
        /// 税控类型
        /// </summary>
        public string scType;

        /// <summary>
        /// 结果
        /// </summary>
        public string result;

        /// <summary>
        /// Invoked with the outcome once the request described by type and args has been handled;
        /// null when no callback is wanted.
        /// </summary>
        public MethodCallbackDelegate callback;

        /// <summary>
        /// 回调委托
        /// </summary>
        /// <param name="obj"></param>
        public delegate void MethodCallbackDelegate(object obj);

    }
}
