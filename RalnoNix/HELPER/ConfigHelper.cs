/*
 * Reads and writes string settings kept as Property elements, each with a key attribute, under a
 * Config/Properties root in an XML file. A helper comes only from LoadFile, which resolves the
 * name under the application's startup folder and gives null for a missing file, or from
 * LoadOrCreateFile, which writes the default layout first when the file is absent. Each read or
 * write method loads the file from disk again, and each write saves at once, so FileName is the
 * only state kept between calls. The typed getters parse the string from GetConfigValue: the Parse
 * forms throw on bad text, the TryParse forms return false.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace RalnoNix.HELPER
{
    public class ConfigHelper
    {
        /// <summary>
        /// Full path used by every load and save; it is set only inside this class, by the two
        /// factory methods.
        /// </summary>
        public string FileName
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads return an empty string when the key is absent; writes change an existing
        /// Property node or add one.
        /// </summary>
        public string this[string key]
        {
            get { return GetConfigValue(key); }
            set { AddOrSetConfigValue(key, value); }
        }

        /// <summary>
        /// The XPath is relative to the document node, so it names the root Config element and then
        /// its Properties child.
        /// </summary>
        protected readonly string configBasePath = "Config/Properties";

        /// <summary>
        /// Being protected, the constructor leaves the static factories, or a subclass, as the only
        /// way to get an instance with FileName set.
        /// </summary>
        protected ConfigHelper()
        {
        }

        public static ConfigHelper LoadFile(string filename)
        {
            // A relative name is placed under the executable's folder, e.g. "config.xml" becomes
            // the startup folder followed by "\config.xml", and that full path is what FileName
            // keeps.
            filename = Application.StartupPath + "\\" + filename;
            if (!File.Exists(filename))
            {
                // A missing file gives null rather than an exception, which is why LogHelper.Debug
                // checks the result before reading from it.
                return null;
            }

            return new ConfigHelper
            {
                FileName = filename
            };
        }

        /// <summary>
        /// The file is checked, created and reopened at the name exactly as given.
        /// </summary>
        public static ConfigHelper LoadOrCreateFile(string filename)
        {
            if (!File.Exists(filename))
            {
                var configHelper = new ConfigHelper
                {
                    FileName = filename
                };
                // CreateFile is virtual, so a subclass's own layout is written here; the file is
                // created only on this branch.
                configHelper.CreateFile();

                return configHelper;
            }
            // An existing file is not checked for the expected layout; readers then return an
            // empty string for any key they cannot reach.
            return new ConfigHelper { FileName = filename };
        }

        /// <summary>
        /// The new file has the Config/Properties layout the readers and writers use, with the
        /// EWMKPDomain key.
        /// </summary>
        protected virtual void CreateFile()
        {

            XmlDocument doc = new XmlDocument();

            //生成一个xml声明部分，即<?xml version="1.0" encoding="UTF-8" ?>
            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(xmldecl);

            //设置根节点 Config
            XmlElement Root = doc.CreateElement("Config");
            doc.AppendChild(Root);

            XmlElement el = doc.CreateElement("Properties");
            Root.AppendChild(el);

            XmlElement ewmd = doc.CreateElement("Property");
            ewmd.SetAttribute("key", "EWMKPDomain");
            ewmd.InnerText = "invoice.service.example";
            el.AppendChild(ewmd);

            // Save writes the declaration, the root and the single default Property, creating the
            // file at FileName.
            doc.Save(FileName);
        }

        /// <summary>
        /// Walks Config, then Properties, then the first Property whose key equals the argument
        /// exactly (ordinal, case-sensitive), so an empty string means either an absent key or an
        /// empty value.
        /// </summary>
        public string GetConfigValue(string key)
        {
            try
            {
                var result = "";
                // On an XmlDocument this matches only a root element named Config, not one nested
                // deeper.
                var configNode = GetXmlDocument().SelectSingleNode("Config");
                if (configNode == null)
                {
                    return result;
                }
                var propertiesNode = configNode.SelectSingleNode("Properties");
                if (propertiesNode == null)
                {
                    return result;
                }
                var nodeList = propertiesNode.SelectNodes("Property");
                foreach (XmlNode xn in nodeList)
                {
                    // A Property without a key attribute is skipped.
                    var k = xn.Attributes["key"]?.Value;
                    if (k != null && k.Equals(key))
                    {
                        result = xn.InnerText;
                        // Stopping at the first match means that, with duplicate keys, the
                        // earliest Property in document order wins.
                        break;
                    }
                }
                return result;
            }
            catch (Exception)
            {
                // Any failure, including a missing or malformed file thrown from GetXmlDocument,
                // is reported as an empty string, the same as an absent key.
                return "";
            }
        }

        /// <summary>
        /// The TryParse overloads use the current culture; an absent key reads as "", so they
        /// return false and leave result at its default, e.g. 0 or false.
        /// </summary>
        public bool TryParseConfigValue(string key, out int result)
        {
            return int.TryParse(GetConfigValue(key), out result);
        }

        public bool TryParseConfigValue(string key, out bool result)
        {
            return bool.TryParse(GetConfigValue(key), out result);
        }

        public bool TryParseConfigValue(string key, out DateTime result)
        {
            return DateTime.TryParse(GetConfigValue(key), out result);
        }

        public bool TryParseConfigValue(string key, out float result)
        {
            return float.TryParse(GetConfigValue(key), out result);
        }

        public bool TryParseConfigValue(string key, out double result)
        {
            return double.TryParse(GetConfigValue(key), out result);
        }

        public bool TryParseConfigValue(string key, out decimal result)
        {
            return decimal.TryParse(GetConfigValue(key), out result);
        }

        /// <summary>
        /// The Parse variants throw FormatException when the key is absent, since "" is not a valid
        /// number, bool or date.
        /// </summary>
        public int GetConfigValueInt(string key)
        {
            return int.Parse(GetConfigValue(key));
        }

        public bool GetConfigValueBool(string key)
        {
            return bool.Parse(GetConfigValue(key));
        }

        public float GetConfigValueFloat(string key)
        {
            return float.Parse(GetConfigValue(key));
        }

        public double GetConfigValueDouble(string key)
        {
            return double.Parse(GetConfigValue(key));
        }

        public DateTime GetConfigValueDateTime(string key)
        {
            return DateTime.Parse(GetConfigValue(key));
        }

        public decimal GetConfigValueDecimal(string key)
        {
            return decimal.Parse(GetConfigValue(key));
        }

        public void AddOrSetConfigValue(string key, string value)
        {
            AddOrSetKeyValue(configBasePath, key, value);
        }

        public void AddOrSetConfigValue<T>(string key, T value)
        {
            // ToString follows the current culture, e.g. 2.5 becomes "2,5" under a comma-decimal
            // culture; the Parse readers use the current culture too, so values round-trip only
            // while the culture stays the same.
            var valStr = value.ToString();
            AddOrSetConfigValue(key, valStr);
        }

        /// <summary>
        /// basePath is not used; the lookup always goes through Config/Properties/Property, and
        /// the Properties node and the key's Property node are added when missing.
        /// </summary>
        public void AddOrSetKeyValue(string basePath, string key, string value)
        {
            var doc = GetXmlDocument();

            // The ?? fallbacks add missing Config and Properties nodes in memory, so a write still
            // succeeds on a file that lacks them.
            var configNode = doc.SelectSingleNode("Config") ?? doc.AppendChild(doc.CreateElement("Config"));
            var propertiesNode = configNode.SelectSingleNode("Properties") ?? configNode.AppendChild(doc.CreateElement("Properties"));
            var nodeList = propertiesNode.SelectNodes("Property");
            bool found = false;
            foreach (XmlNode xn in nodeList)
            {
                var k = xn.Attributes["key"]?.Value;
                if (k != null && k.Equals(key))
                {
                    // Only the first Property with this key is updated; later duplicates keep
                    // their old text.
                    xn.InnerText = value;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                XmlElement property = doc.CreateElement("Property");
                property.SetAttribute("key", key);
                property.InnerText = value;
                propertiesNode.AppendChild(property);
            }

            // The whole document is written back, so anything that changed the file between the
            // load above and this save is lost.
            doc.Save(FileName);
        }

        public string GetKeyValue(string xpath)
        {
            var doc = GetXmlDocument();
            var node = doc.SelectSingleNode(xpath);
            if (node == null || node.InnerText == null)
            {
                return "";
            }
            return node.InnerText;
        }

        public void DeleteConfigKey(string key)
        {
            var doc = GetXmlDocument();
            // configBasePath is relative to the document, so this only matches a Config root with
            // a Properties child; the key is matched by the Property/@key layout the readers use.
            var appSettingNode = doc.SelectSingleNode(configBasePath);
            if (appSettingNode == null)
            {
                return;
            }

            var keyNode = doc.SelectSingleNode(configBasePath + "/Property[@key='" + key + "']");
            if (keyNode == null)
            {
                return;
            }

            // Only the first matching node is removed; when nothing matches, the method returns
            // before saving and the file is left untouched.
            appSettingNode.RemoveChild(keyNode);
            doc.Save(FileName);
        }


        /// <summary>
        /// A fresh document is built on every call; Load throws when the file is missing or not
        /// well-formed XML.
        /// </summary>
        private XmlDocument GetXmlDocument()
        {
            var doc = new XmlDocument();
            doc.Load(FileName);
            return doc;
        }
    }
}
