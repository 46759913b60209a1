/*
 * Shrinks an image given as bytes until it fits a width, a height and a byte-size limit, and
 * re-encodes it as JPEG. The byte overload decodes the buffer with ReadImageByBuf. It then passes
 * the decoded image and the original byte length to the Image overload. That overload scales the
 * image to fit, draws it onto a white canvas, and lowers JPEG quality in steps until the encoded
 * size is within the limit.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DoNetDrive.Protocol.Fingerprint.Test
{
    public class ImageTool
    {
        public static byte[] ConvertImage(byte[] bImage, int iMaxWidth, int iMaxHeight, int iMaxSize, Boolean bPadding = true)
        {
            byte[] bResult;
            using (Image sourceImg = ReadImageByBuf(bImage))
            {
                // Null comes back both when the image is already within every limit and when no
                // quality step fits the size; in either case the caller gets the untouched input
                // bytes.
                bResult = ConvertImage(sourceImg, bImage.Length, iMaxWidth, iMaxHeight, iMaxSize, bPadding);
                if (bResult == null)
                {
                    return bImage;
                }
            }
            return bResult;
        }
        public static byte[] ConvertImage(System.Drawing.Image img, int srcLen,
                                    int iMaxWidth, int iMaxHeight,
                                    int iMaxSize, Boolean bPadding = false)
        {
            float fScale = 1.0f;

            // Any one limit being exceeded triggers conversion, including the byte length alone
            // with dimensions already small enough.
            if ((img.Width > iMaxWidth) || (img.Height > iMaxHeight) || (srcLen > iMaxSize))
            {
                float fScaleW = (float)iMaxWidth / (float)img.Width;
                float fScaleH = (float)iMaxHeight / (float)img.Height;

                // The smaller ratio wins so both sides fit: an 800x400 image into 240x240 gives
                // 0.3 and 0.6, so 0.3 and a 240x120 result. When only the byte size is exceeded
                // the ratio can be above 1, so a 100x100 image with 240x240 limits is drawn at
                // 240x240.
                fScale = fScaleW > fScaleH ? fScaleH : fScaleW;
            }
            else
            {
                return null;
            }

            int sourceWidth = img.Width;
            int sourceHeight = img.Height;
            sourceWidth = (int)(sourceWidth * fScale);
            sourceHeight = (int)(sourceHeight * fScale);

            byte[] bResult = null;

            if ((sourceWidth != iMaxWidth) || (sourceHeight != iMaxHeight))
            {
                // Without padding the canvas shrinks to the scaled size; with padding it keeps the
                // full limit dimensions and the image is centred with white borders.
                if (!bPadding)
                {
                    iMaxWidth = sourceWidth;
                    iMaxHeight = sourceHeight;
                }
            }

            //to jpg
            ImageCodecInfo myImageCodecInfo;
            System.Drawing.Imaging.Encoder myEncoder;
            EncoderParameters myEncoderParameters;

            myImageCodecInfo = GetEncoder(ImageFormat.Jpeg);
            myEncoder = System.Drawing.Imaging.Encoder.Quality;
            myEncoderParameters = new EncoderParameters(1);

            // The 32-bit ARGB canvas is cleared to white below, so padding and transparent source
            // pixels end up white in the JPEG.
            using (Bitmap outImg = new Bitmap(iMaxWidth, iMaxHeight, PixelFormat.Format32bppArgb))
            {
                using (Graphics graphics = Graphics.FromImage(outImg))
                {
                    graphics.PageUnit = GraphicsUnit.Pixel;
                    graphics.CompositingQuality =
                       System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graphics.SmoothingMode =
                       System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.InterpolationMode =
                       System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                    //背景色填白
                    graphics.Clear(Color.White);
                    // Centring offset: a 240x120 image on a 240x240 canvas is placed at (0, 60).
                    graphics.DrawImage(img, new Rectangle((iMaxWidth - sourceWidth) / 2,
                        (iMaxHeight - sourceHeight) / 2,
                        sourceWidth, sourceHeight));
                    graphics.Dispose();
                }

                // Quality runs 100, 98, down to 0, which is at most 51 encodes; if none fits,
                // bResult stays null.
                long iQua = 100;
                Boolean bOk = false;
                do
                {
                    EncoderParameter myEncoderParameterTmp = new EncoderParameter(myEncoder, iQua);
                    myEncoderParameters.Param[0] = myEncoderParameterTmp;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        outImg.Save(ms, myImageCodecInfo, myEncoderParameters);
                        myEncoderParameterTmp.Dispose();
                        int iLen = (Int32)ms.Length;
                        // The loop stops at the first encode that fits, so the result has the
                        // highest tried quality within iMaxSize.
                        if (iLen <= iMaxSize)
                        {
                            bResult = new byte[iLen];
                            ms.Position = 0;
                            ms.Read(bResult, 0, iLen);
                            bOk = true;
                        }

                        ms.Close();
                        ms.Dispose();
                        iQua = iQua - 2;
                    }
                } while ((bOk == false) && (iQua >= 0));
            }

            return bResult;
        }
        public static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            // The codec is matched by format GUID among the decoders, and the match is then used
            // for saving; the result is null if no format matches.
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        public static Bitmap ReadImageByFile(String sFile)
        {
            byte[] bs = File.ReadAllBytes(sFile);
            // The whole file is read into memory before decoding.
            return ReadImageByBuf(bs);
        }

        public static Bitmap ReadImageByBuf(byte[] sbuf)
        {
            Bitmap orig;
            System.IO.MemoryStream buf = new System.IO.MemoryStream(sbuf);
            {
                // The stream is left open for the image's lifetime, since GDI+ may need
                // its stream for later work on the image.
                orig = (Bitmap)Image.FromStream(buf);
            }

            return orig;
        }
    }
}
