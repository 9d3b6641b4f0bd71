/*
 * Plain data for one tax device and its taxpayer, with a copy constructor and a display name
 * derived from the device type.
 */
namespace ZalvoTec.Model
{
    /// <summary>
    /// 税盘及纳税人上下文：当前（或最近一次）插入的税控设备，字段与 SPINFO 表的列一一对应。
    /// </summary>
    public class SpInfo
    {
        public string mTaxno;
        public string mTaxname;
        public string mFjh;
        public string mSph;
        public string mSplx;
        public string mrjbb;
        public string mrjlj;
        public string msppwd;
        public string mzspwd;
        public string mptpwd;
        public string mArea;
        public string mSwjgdm;
        public string mSksbCode;
        public string mKpfsCode;
        public string mCxfsCode;
        public string mZcm;
        public bool mOnLine;

        public SpInfo()
        {
        }

        /// <summary>
        /// Copies the values, so changes to the copy never reach other's holder.
        /// </summary>
        public SpInfo(SpInfo other)
        {
            // GetFields() returns the public fields, so a public field added later is copied too.
            // mSplxName is a property and is recomputed from mSplx rather than copied. other must
            // not be null, since reading an instance field from null throws.
            foreach (var field in typeof(SpInfo).GetFields())
            {
                field.SetValue(this, field.GetValue(other));
            }
        }

        /// <summary>
        /// 税控设备类型名称（税控设备类型标签显示）
        /// </summary>
        public string mSplxName
        {
            get
            {
                // Any type outside the three SKDEV constants, null included, yields an empty
                // string.
                switch (mSplx)
                {
                    case SKDEV.DV_JSP: return "金税盘";
                    case SKDEV.DV_SKP: return "税控盘";
                    case SKDEV.DV_UKEY: return "税务UKEY";
                    default: return string.Empty;
                }
            }
        }
    }
}
