using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace TelreVo.Tests
{
    public class LanguageTests
    {
        // The languages loginnew.aspx offers, by the names its code puts in Session["language"].
        private static readonly string[] Languages = { "Arabic", "Persian", "Turkish", "Thai", "Chiness", "vietnamese", "Spanish", "Danish", "Swedish", "Norwegian", "French" };

        // The admin pages read their labels from App_Data/<language>.xml, so each offered
        // language has a file holding every label of English.xml, each with text.
        [Fact]
        public void EveryLanguageFileHoldsEveryLabel()
        {
            string folder = Path.Combine(Part005Tests.SiteFolder(), "App_Data");
            List<string> paths = XDocument.Load(Path.Combine(folder, "English.xml")).Root.Elements()
                .SelectMany(table => table.Elements().Select(label => table.Name.LocalName + "/" + label.Name.LocalName)).ToList();
            List<string> wrong = new List<string>();
            foreach (string language in Languages)
            {
                string file = Path.Combine(folder, language + ".xml");
                if (!File.Exists(file))
                {
                    wrong.Add(language + ": no file");
                    continue;
                }
                XElement root = XDocument.Load(file).Root;
                foreach (string path in paths)
                    if (string.IsNullOrWhiteSpace((string)root.Elements(path.Split('/')[0]).Elements(path.Split('/')[1]).FirstOrDefault()))
                        wrong.Add(language + ": " + path);
            }
            Assert.True(wrong.Count == 0, string.Join("\n", wrong));
        }
    }
}
