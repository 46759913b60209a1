// Stands in for the FK device command SDK's FKWebCmdTrans: the command buffers the site sends to
// and reads from FK push devices. A buffer is a run of blocks, each a 4-byte little-endian length
// and that many bytes; a text block is UTF-8 ending in a zero byte.
using System;
using System.Text;

namespace FKWeb
{
    // The site passes the result buffers both with ref and with out; C# takes both forms of a
    // method only when they are declared at two levels of a class, so the ref forms are here.
    public class FKWebCmdTransBase
    {
        public void CreateBSCommBufferFromString(string asCmdParamText, ref byte[] abytCmdParam)
        {
            byte[] text = Encoding.UTF8.GetBytes(asCmdParamText ?? "");
            byte[] block = new byte[text.Length + 1];
            Array.Copy(text, block, text.Length);
            abytCmdParam = new byte[0];
            FKWebTools.AppendBinaryData(ref abytCmdParam, block);
        }

        public string GetStringFromBSCommBuffer(byte[] abytBuffer)
        {
            if (abytBuffer == null || abytBuffer.Length < 4) return "";
            int size = BitConverter.ToInt32(abytBuffer, 0);
            if (size < 0 || size > abytBuffer.Length - 4) return "";
            return Encoding.UTF8.GetString(abytBuffer, 4, size).TrimEnd('\0');
        }

        // The first block as text; the blocks after it, as they are, in abytBinary.
        public void GetStringAndBinaryFromBSCommBuffer(byte[] abytBuffer, ref string asText, ref byte[] abytBinary)
        {
            asText = GetStringFromBSCommBuffer(abytBuffer);
            abytBinary = new byte[0];
            if (abytBuffer == null || abytBuffer.Length < 4) return;
            byte[] rest = abytBuffer;
            int size = FKWebTools.GetBinarySize(rest, ref rest);
            byte[] text = new byte[0];
            FKWebTools.GetBinaryData(rest, size, ref text, ref abytBinary);
        }
    }

    public class FKWebCmdTrans : FKWebCmdTransBase
    {
        public void CreateBSCommBufferFromString(string asCmdParamText, out byte[] abytCmdParam)
        {
            abytCmdParam = null;
            base.CreateBSCommBufferFromString(asCmdParamText, ref abytCmdParam);
        }

        public void GetStringAndBinaryFromBSCommBuffer(byte[] abytBuffer, out string asText, out byte[] abytBinary)
        {
            asText = null;
            abytBinary = null;
            base.GetStringAndBinaryFromBSCommBuffer(abytBuffer, ref asText, ref abytBinary);
        }
    }
}
