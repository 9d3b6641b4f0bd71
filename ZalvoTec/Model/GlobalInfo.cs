/*
 * Holds the process-wide singleton, whose constructor reads the provider code and the matching
 * supplier entry once. GysInfo carries the defaults used when no entry matches or reading fails.
 */
using System;
using System.IO;
using System.Xml;
using ZalvoTec.Helper;

namespace ZalvoTec.Model
{
    /// <summary>
    /// 供应商配置：gysInfo.xml 中与 config/gys 的代码相符的 Gys 节点。
    /// </summary>
    public class GysInfo
    {
        public string mProName = "方格开票";
        public string containXX = "0";
        public string containJX = "0";
        public string InputType = "0";
        /// <summary>
        /// InputInit is not among the values the constructor reads, so it stays "0" even when an
        /// entry matches.
        /// </summary>
        public string InputInit = "0";
        public int SalesTime = 60;
        public int InputTime = 60;
        public int HeartTime = 10;
        public int WmputTime = 10;
    }

    /// <summary>
    /// 进程内的全局状态，首次取实例时读取供应商配置。
    /// </summary>
    public class GlobalInfo
    {
        /// <summary>
        /// Created by the static initializer, so the config files are read at most once per process
        /// and GetInstance always returns this same object.
        /// </summary>
        private static readonly GlobalInfo mInstance = new GlobalInfo();

        public static bool PYKState = false;

        public GysInfo mGysInfo = new GysInfo();
        public string providerCode = string.Empty;
        public bool IsExistKp = false;
        public bool KpfwStarted = false;
        public bool CanMove = true;
        public string jdIsActiva = "0";
        public string HandCollect = "0";
        public int formCount = 0;

        public static GlobalInfo GetInstance()
        {
            return mInstance;
        }

        /// <summary>
        /// Same lookup as MainExecute's GetProductName: the Gys whose GCode matches config/gys,
        /// ignoring case, the last match winning. Without a match the defaults stay.
        /// </summary>
        private GlobalInfo()
        {
            try
            {
                // The whole file text is the code, compared as read apart from case.
                providerCode = File.ReadAllText(Constants.CONFIG_FLODER + Constants.GYS_FILE);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Constants.CONFIG_FLODER + Constants.GYS_CONFIG_FILE);
                // SelectSingleNode gives null when GysList is missing, which throws here and ends
                // in the catch just like a missing file.
                foreach (XmlNode xn in xmlDoc.SelectSingleNode("GysList").SelectNodes("Gys"))
                {
                    if (xn.SelectSingleNode("GCode").InnerText.ToLower() == providerCode.ToLower())
                    {
                        // The object initializer completes before assignment, so a missing child
                        // node or a failing int.Parse leaves mGysInfo at its earlier value: the
                        // defaults or a previous match.
                        mGysInfo = new GysInfo
                        {
                            mProName = xn.SelectSingleNode("GPro").InnerText,
                            containXX = xn.SelectSingleNode("containXX").InnerText,
                            containJX = xn.SelectSingleNode("containJX").InnerText,
                            InputType = xn.SelectSingleNode("InputType").InnerText,
                            SalesTime = int.Parse(xn.SelectSingleNode("SalesTime").InnerText),
                            InputTime = int.Parse(xn.SelectSingleNode("InputTime").InnerText),
                            HeartTime = int.Parse(xn.SelectSingleNode("HeartTime").InnerText),
                            WmputTime = int.Parse(xn.SelectSingleNode("WmputTime").InnerText)
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; providerCode may already be set even when reading the
                // XML failed.
                LogHelper.Logger(ex);
            }
        }
    }
}
