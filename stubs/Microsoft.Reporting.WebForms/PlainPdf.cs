// Part of the ReportViewer stand-in: writes lines of text as a plain PDF (A4, Helvetica, 60 lines a
// page). Characters outside Latin-1 show as "?".
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Reporting.WebForms
{
    internal static class PlainPdf
    {
        private const int LinesPerPage = 60;

        public static byte[] Write(IList<string> lines)
        {
            int pageCount = lines.Count == 0 ? 1 : (lines.Count + LinesPerPage - 1) / LinesPerPage;
            MemoryStream pdf = new MemoryStream();
            List<long> offsets = new List<long>();
            Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
            Append(pdf, latin1, "%PDF-1.4\n");

            StringBuilder kids = new StringBuilder();
            // Objects are numbered in the order AddObject writes them: 1 is the catalog, 2 the
            // page tree and 3 the font, then each page and its content stream. So page p, counting
            // from 0, is object 4+2p and its content is 5+2p; the second page gets 6 and 7.
            for (int i = 0; i < pageCount; i++) kids.Append(4 + 2 * i).Append(" 0 R ");
            AddObject(pdf, latin1, offsets, "<< /Type /Catalog /Pages 2 0 R >>");
            AddObject(pdf, latin1, offsets, "<< /Type /Pages /Kids [" + kids + "] /Count " + pageCount + " >>");
            AddObject(pdf, latin1, offsets, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int page = 0; page < pageCount; page++)
            {
                StringBuilder text = new StringBuilder("BT /F1 9 Tf 11 TL 36 806 Td\n");
                for (int i = page * LinesPerPage; i < lines.Count && i < (page + 1) * LinesPerPage; i++)
                {
                    text.Append('(').Append(Escape(lines[i])).Append(") Tj T*\n");
                }
                text.Append("ET");
                string content = text.ToString();
                AddObject(pdf, latin1, offsets, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * page) + " 0 R >>");
                AddObject(pdf, latin1, offsets, "<< /Length " + latin1.GetByteCount(content) + " >>\nstream\n" + content + "\nendstream");
            }

            long xref = pdf.Position;
            StringBuilder trailer = new StringBuilder("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long offset in offsets) trailer.Append(offset.ToString("D10")).Append(" 00000 n \n");
            trailer.Append("trailer\n<< /Size ").Append(offsets.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            Append(pdf, latin1, trailer.ToString());
            return pdf.ToArray();
        }

        private static void AddObject(MemoryStream pdf, Encoding latin1, List<long> offsets, string body)
        {
            offsets.Add(pdf.Position);
            Append(pdf, latin1, offsets.Count + " 0 obj\n" + body + "\nendobj\n");
        }

        private static void Append(MemoryStream pdf, Encoding latin1, string text)
        {
            byte[] bytes = latin1.GetBytes(text);
            pdf.Write(bytes, 0, bytes.Length);
        }

        private static string Escape(string line)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in line ?? "")
            {
                if (c == '\\' || c == '(' || c == ')') escaped.Append('\\').Append(c);
                else if (c < ' ') escaped.Append(' ');
                else escaped.Append(c > '\u00ff' ? '?' : c);
            }
            return escaped.ToString();
        }
    }
}
