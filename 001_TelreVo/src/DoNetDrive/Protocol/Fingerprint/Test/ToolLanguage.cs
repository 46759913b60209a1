/*
 * Loads UI captions from an XML file into a static two-level dictionary keyed by section element
 * name and then caption element name. LoadLanguage must run before GetLanguage, because the
 * dictionary is only created there. GetWeekStr maps a day index to a fixed Chinese weekday name.
 */
using System.Xml;
using System.Collections.Generic;

namespace DoNetDrive.Protocol.Fingerprint.Test
{
    public class ToolLanguage
    {
        private static Dictionary<string, Dictionary<string, string>> UILanguage;

        /// <summary>
        /// Each call replaces the whole dictionary. Dictionary.Add throws on a repeated section or
        /// caption name.
        /// </summary>
        public static void LoadLanguage(string sFile)
        {
            UILanguage = new Dictionary<string, Dictionary<string, string>>();

            XmlDocument document = new XmlDocument();

            document.Load(sFile);

            foreach (XmlNode section in document.DocumentElement.ChildNodes)
            {
                Dictionary<string, string> captions = new Dictionary<string, string>();

                UILanguage.Add(section.Name, captions);

                foreach (XmlNode caption in section.ChildNodes)
                {
                    // Each caption element must carry a "value" attribute; the indexer returns
                    // null when it is missing, so .Value throws.
                    captions.Add(caption.Name, caption.Attributes["value"].Value);
                }
            }
        }

        public static string GetLanguage(string sElementKey, string sNodeKey)
        {
            if (UILanguage.ContainsKey(sElementKey))
            {
                Dictionary<string, string> captions = UILanguage[sElementKey];
                if (captions.ContainsKey(sNodeKey))
                {
                    return captions[sNodeKey];
                }
            }
            // A missing section or caption yields the literal text "NULL" rather than a null
            // reference.
            return "NULL";
        }

        /// <summary>
        /// Index 0 is Monday through 6 for Sunday; any other value returns an empty string.
        /// </summary>
        public static string GetWeekStr(int index)
        {
            string strWeek = string.Empty;

            if (index == 0)
                return "星期一";
            if (index == 1)
                return "星期二";
            if (index == 2)
                return "星期三";
            if (index == 3)
                return "星期四";
            if (index == 4)
                return "星期五";
            if (index == 5)
                return "星期六";
            if (index == 6)
                return "星期日";
            return strWeek;
        }
    }
}
