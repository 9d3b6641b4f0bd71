/*
 * Carries one module's outcome to its listener: a status code, a message, popup text, a UI event
 * code and a collection progress rate.
 */
namespace ZalvoTec.Model
{
    /// <summary>
    /// 模块处理结果：code "0000" 时 mesg 作为提示消息显示，tips 为弹窗内容，type 为界面事件码，rate 为采集进度。
    /// </summary>
    public class WorkResult
    {
        public string code = string.Empty;
        public string mesg = string.Empty;
        public string tips = string.Empty;
        public string type = string.Empty;
        public double rate;

        public WorkResult()
        {
        }

        public WorkResult(WorkResult other)
        {
            // A null other throws here. rate is copied separately because Copy leaves it
            // unchanged.
            Copy(other.code, other.mesg, other.tips, other.type);
            rate = other.rate;
        }

        public void Copy(string code, string mesg, string tips, string type)
        {
            this.code = code;
            this.mesg = mesg;
            this.tips = tips;
            this.type = type;
        }
    }
}
