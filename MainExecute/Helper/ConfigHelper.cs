/*
 * Looks up a display name for the installed build. It reads a code from the config folder's gys
 * file and compares it case-insensitively with each Gys entry's GCode in gysInfo.xml. It then
 * takes the GPro text of the entry that matches.
 */
using System;
using System.IO;
using System.Xml;

namespace MainExecute.Helper
{
    class ConfigHelper
    {
        public static string GYS_FILE = "gys";
        public static string GYS_CONFIG_FILE = "gysInfo.xml";
        public static string GYS_CONFIG_FILE_BAK = "backup";
        public static string CONFIG_FLODER = @"config/";

        public static string GetProductName()
        {
            string result = string.Empty;
            string gysname = string.Empty;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(CONFIG_FLODER + GYS_CONFIG_FILE);
                XmlNodeList nodelist = xmlDoc.SelectSingleNode("GysList").SelectNodes("Gys");
                result = File.ReadAllText(CONFIG_FLODER + GYS_FILE);
                foreach (XmlNode xn in nodelist)
                {
                    if (xn.SelectSingleNode("GCode").InnerText.ToLower() == result.ToLower())
                    {
                        gysname = xn.SelectSingleNode("GPro").InnerText;
                    }
                }
            }
            catch (Exception)
            {
            }
            // A missing file, a failing lookup or no match leaves gysname empty, so the fixed
            // default name is returned. With several matching entries, the last one wins.
            gysname = string.IsNullOrEmpty(gysname) ? "方格开票" : gysname;
            return gysname;
        }
    }
}
