namespace ZalvoTec.Model
{
    /// <summary>
    /// 模块间传递的请求：税盘上下文、处理结果和各模块的监听。
    /// </summary>
    public class WorkParam
    {
        public SpInfo mSpInfo;
        public WorkResult mResult = new WorkResult();

        public WorkerDelegate mSpztListener;
        public WorkerDelegate mFgkpListener;
        public WorkerDelegate mSalesListener;
        public WorkerDelegate mTokenListener;
        public WorkerDelegate mLogListener;
        public WorkerDelegate mUpdategListener;

        public WorkParam()
        {
        }

        /// <summary>
        /// The copy gets its own mResult, so a listener's update on one copy never changes
        /// another's; the SpInfo context and the listeners are shared.
        /// </summary>
        public WorkParam(WorkParam other)
        {
            mSpInfo = other.mSpInfo;
            mResult = new WorkResult(other.mResult);
            mSpztListener = other.mSpztListener;
            mFgkpListener = other.mFgkpListener;
            mSalesListener = other.mSalesListener;
            mTokenListener = other.mTokenListener;
            mLogListener = other.mLogListener;
            mUpdategListener = other.mUpdategListener;
        }
    }
}
