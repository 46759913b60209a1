/*
 * Loads a two-level XML language file into a static lookup and returns display text by section and
 * key. LoadLanguage must run before GetLanguage, because the shared dictionary is only created
 * there.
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
            // Each load replaces the whole table, so texts from an earlier file are dropped.
            UILanguage = new Dictionary<string, Dictionary<string, string>>();

            XmlDocument xDoc = new XmlDocument();
            // With the resolver set to null, the loader does not fetch external DTDs or entities
            // that the file references.
            xDoc.XmlResolver = null;
            xDoc.Load(sFile);
            XmlElement xRoot = xDoc.DocumentElement;

            foreach (XmlNode elementNode in xRoot.ChildNodes)
            {
                Dictionary<string, string> nodeTexts = new Dictionary<string, string>();
                UILanguage.Add(elementNode.Name, nodeTexts);

                foreach (XmlNode node in elementNode.ChildNodes)
                {
                    // Each root child becomes a section keyed by its tag name. A repeated section
                    // or node name makes Add throw, and so does a node with no value attribute.
                    nodeTexts.Add(node.Name, node.Attributes["value"].Value);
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
                Dictionary<string, string> nodeTexts = UILanguage[sElementKey];

                if (nodeTexts.ContainsKey(sNodeKey))
                {
                    return nodeTexts[sNodeKey];
                }
            }

            // A missing section or key gives the literal text "NULL". For example,
            // GetLanguage("Main", "Nope") returns "NULL" when Main has no Nope node.
            return "NULL";
        }
    }
}
