/*
 * Loads a UI text table from an XML file into a static two-level dictionary and looks strings up
 * in it. Each child of the root element is a section, and each child of a section supplies a key
 * and its value attribute. For example, <root><Main><Title value="x"/></Main></root> makes
 * GetLanguage("Main","Title") return "x". LoadLanguage must run before GetLanguage, because the
 * table is only created when a file is loaded.
 */
using System.Collections.Generic;
using System.Xml;

namespace DoNetDrive.Protocol.Door.Test.Language
{
    /// <summary>
    /// 工具语言文件
    /// </summary>
    public class ToolLanguage
    {
        /// <summary>
        /// 界面语言
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> UILanguage;

        /// <summary>
        /// 加载语言文件
        /// </summary>
        /// <param name="sFile">语言文件</param>
        public static void LoadLanguage(string sFile)
        {
            // Each load replaces the whole table, so entries from any earlier file are dropped
            // rather than merged.
            UILanguage = new Dictionary<string, Dictionary<string, string>>();

            XmlDocument xDoc = new XmlDocument();
            // With no resolver set, external DTDs and entities referenced by the file are not
            // fetched while the document loads.
            xDoc.XmlResolver = null;
            xDoc.Load(sFile);
            XmlElement xRoot = xDoc.DocumentElement;

            foreach (XmlNode xn in xRoot.ChildNodes)
            {
                Dictionary<string, string> dItem = new Dictionary<string, string>();
                // Section keys are element names, so two sibling sections with the same name make
                // Add throw and stop the load.
                UILanguage.Add(xn.Name, dItem);

                foreach (XmlNode cxn in xn.ChildNodes)
                {
                    // Within a section, a repeated child name also makes Add throw. The stored
                    // text is the child's value attribute, not its inner text.
                    dItem.Add(cxn.Name, cxn.Attributes["value"].Value);
                }
            }
        }

        /// <summary>
        /// 获得语言字符
        /// </summary>
        /// <param name="sElementKey">元素键值</param>
        /// <param name="sNodeKey">节点键值</param>
        /// <returns>语言字符</returns>
        public static string GetLanguage(string sElementKey, string sNodeKey)
        {
            if (UILanguage.ContainsKey(sElementKey))
            {
                Dictionary<string, string> dItem = UILanguage[sElementKey];

                if (dItem.ContainsKey(sNodeKey))
                {
                    return dItem[sNodeKey];
                }
            }

            // An unknown section or key returns the literal text "NULL" instead of throwing or
            // returning null.
            return "NULL";
        }
    }
}
