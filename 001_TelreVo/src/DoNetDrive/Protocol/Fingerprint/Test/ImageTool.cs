/*
 * Shrinks an encoded image so that it fits a maximum width, height and JPEG byte size. The
 * byte-array entry point decodes the buffer with ReadImageByBuf and passes the bitmap and its
 * source length to the Image overload. That overload scales the image, optionally centres it on a
 * white canvas, and re-encodes it as JPEG. It lowers the quality until the output fits the byte
 * limit. GetEncoder supplies the JPEG codec, and ReadImageByFile is a file-path wrapper over
 * ReadImageByBuf.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace DoNetDrive.Protocol.Fingerprint.Test
{
    public class ImageTool
    {
        /// <summary>
        /// Padding defaults to true here but to false in the Image overload, so the two entry
        /// points can give different canvas sizes for the same input.
        /// </summary>
        public static byte[] ConvertImage(byte[] bImage, int iMaxWidth, int iMaxHeight, int iMaxSize, bool bPadding = true)
        {
            using (Bitmap img = ReadImageByBuf(bImage))
            {
                // A null result means the image already fits every limit, or no quality fits the
                // byte limit, so the caller's original bytes are returned unchanged.
                byte[] bObj = ConvertImage(img, bImage.Length, iMaxWidth, iMaxHeight, iMaxSize, bPadding);
                if (bObj == null)
                {
                    return bImage;

                }
                return bObj;
            }
        }


        public static byte[] ConvertImage(Image img, int srcLen, int iMaxWidth, int iMaxHeight, int iMaxSize, bool bPadding = false)
        {

            float dZoom = 1.0f;

            int iOldWidth;
            int iOldHeight;

            byte[] picArr;

            ImageCodecInfo jpgEncoder;
            System.Drawing.Imaging.Encoder qualityEncoder;
            EncoderParameters encParm;

            // Scaling happens if any one limit is exceeded. When only srcLen is too large, the
            // ratios can exceed 1 and enlarge the image: 200x100 with limits 400x400 gives ratios
            // 2 and 4, so dZoom is 2 and the result is 400x200.
            if (img.Width > iMaxWidth || img.Height > iMaxHeight || srcLen > iMaxSize)
            {
                float widthRatio = (float)iMaxWidth / (float)img.Width;
                float heightRatio = (float)iMaxHeight / (float)img.Height;
                // The smaller ratio keeps the aspect ratio inside both limits. For example,
                // 800x600 with limits 400x400 gives 0.5 and about 0.667, so dZoom is 0.5 and the
                // image becomes 400x300.
                dZoom = widthRatio > heightRatio ? heightRatio : widthRatio;
            }
            else
            {
                return null;//不转换
            }

            iOldWidth = img.Width;
            iOldHeight = img.Height;

            iOldWidth = (int)(iOldWidth * dZoom);
            iOldHeight = (int)(iOldHeight * dZoom);

            picArr = null;

            // With padding, the canvas stays at the full limits. Otherwise the canvas shrinks to
            // the scaled size, so no white border is added.
            if (iOldWidth != iMaxWidth || iOldHeight != iMaxHeight)
            {

                //補白來調整大小
                if (!bPadding)
                {
                    //連白都不補
                    iMaxWidth = iOldWidth;
                    iMaxHeight = iOldHeight;
                }

            }

            jpgEncoder = ImageTool.GetEncoder(ImageFormat.Jpeg);
            qualityEncoder = System.Drawing.Imaging.Encoder.Quality;
            encParm = new EncoderParameters(1);


            using (Bitmap pic = new Bitmap(iMaxWidth, iMaxHeight, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(pic))
                {
                    g.PageUnit = GraphicsUnit.Pixel;
                    g.CompositingQuality = CompositingQuality.HighQuality;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    g.Clear(Color.White);

                    // Centres the scaled image on the canvas. For 400x300 on a 400x400 canvas, it
                    // is drawn at (0,50), leaving white bands above and below.
                    g.DrawImage(img, new Rectangle((iMaxWidth - iOldWidth) / 2, (iMaxHeight - iOldHeight) / 2, iOldWidth, iOldHeight));
                    g.Dispose();
                }

                // Quality starts at 100 and steps down by 2, so there are at most 51 attempts. The
                // first encoding that fits is kept.
                long lQuality = 100;
                bool sizeFits = false;

                // The loop stops once quality falls below zero, so a limit too small for any
                // quality gives no result (null).
                do
                {
                    EncoderParameter encPar = new EncoderParameter(qualityEncoder, lQuality);
                    encParm.Param[0] = encPar;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        pic.Save(ms, jpgEncoder, encParm);
                        encPar.Dispose();
                        int iImgLength = (int)ms.Length;

                        // Only an output at or under iMaxSize is copied out. A larger one is
                        // discarded, and the next pass tries a lower quality.
                        if (iImgLength <= iMaxSize)
                        {
                            //欲匯入圖片
                            picArr = new byte[iImgLength];
                            ms.Position = 0;
                            ms.Read(picArr, 0, iImgLength);
                            sizeFits = true;
                        }

                        ms.Close();
                        ms.Dispose();

                        lQuality = lQuality - 2;
                    }

                }
                while (!sizeFits && lQuality >= 0);

            }
            return picArr;
        }

        public static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            // Returns the first codec whose FormatID equals the format's GUID, or null when none
            // matches.
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        public static Bitmap ReadImageByFile(string sFile)
        {
            byte[] bBuf = File.ReadAllBytes(sFile);
            return ReadImageByBuf(bBuf);
        }

        public static Bitmap ReadImageByBuf(byte[] sbuf)
        {
            Image objImage;
            MemoryStream pmsSrc = new MemoryStream(sbuf);
            {
                // The stream is left open for the image's lifetime, since GDI+ may need
                // its stream for later work on the image.
                objImage = Image.FromStream(pmsSrc);
            }
            return (Bitmap)objImage;
        }
    }
}
