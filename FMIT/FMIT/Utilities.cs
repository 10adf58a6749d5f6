/*
 * Static helpers around the image library. They load every page of an image file into a collection
 * while keeping a copy of the file in the panel directory. They also check an encoder's pixel
 * formats, scale an image into a display rectangle, and overlay one image onto another at an
 * offset. The helpers share no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DTI.ImageMan;
using System.Windows.Forms;
using DTI.ImageMan.Commands;
using System.Drawing;


namespace FMIT
{
    using DTI.ImageMan.Codecs;
    using F_MIT.Views;
    using System.Diagnostics;
    using System.IO;

    public class Utilities
    {

        public Utilities()
        {
        }

        /// <summary>
        /// Returns null when no registered decoder recognizes the file. Otherwise it returns a
        /// collection of the pages that loaded, each with its GIF, JPEG, PNG or TIFF decoder
        /// attributes stored in Tag. Pages load only when a progress handler is passed, so a null
        /// progress gives an empty collection.
        /// </summary>
        internal static ImageCollection LoadPagesWithAttributes(string filename, ProcessEventHandler progress)
        {
            SeekableReadOnlyStream stream = null;
            ImDecoder decoder = null;
            ImageCollection ic = null;


            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);

            string newFilePath = Form1.GetPanelDirectory() + "\\" + Path.GetFileName(filename);//This is for any extention.., Tif, Pdf, Jpeg, ...
            
            // The copy keeps the file's name and is made only when no file of that name exists in
            // the panel directory yet, so an existing copy stays as it is.
            if (!File.Exists(newFilePath))
            {
                File.Copy(filename, newFilePath, true);
            }
            stream = new SeekableReadOnlyStream(fs);
            decoder = RegisteredDecoders.GetDecoder(stream);
            if (null != decoder)
            {
                ic = new ImageCollection();

                try
                {
                    decoder.Stream = stream;

                    int pages = decoder.Pages;

                    for (int j = 0; j < pages; j++)
                    {
                        ImImage image = null;

                        // The page must be selected before Load so the decoder reads that page; j
                        // runs from 0 to Pages - 1.
                        decoder.Page = j;

                        if (null != progress && null != decoder)
                        {
                            image = decoder.Load(progress);
                        }

                        if (null != image)
                        {
                            if (decoder is GifDecoder)
                                image.Tag = (decoder as GifDecoder).Attributes;
                            else if (decoder is JpgDecoder)
                                image.Tag = (decoder as JpgDecoder).Attributes;
                            else if (decoder is PngDecoder)
                                image.Tag = (decoder as PngDecoder).Attributes;
                            else if (decoder is TifDecoder)
                                image.Tag = (decoder as TifDecoder).Attributes;

                            ic.Add(image);
                        }
                    }
                }
                finally
                {
                    // Close the decoder and the stream.
                    decoder.Dispose();
                    stream.Close();
                }
            }
            else
            {
                stream.Close();
            }

            return ic;
        }
        /// <summary>
        /// Returns true when the encoder accepts the pixel format. Otherwise it shows a message
        /// naming every supported format and returns false.
        /// </summary>
        internal static bool CheckCompatablePixelFormat(ImEncoder imEncoder, PixelFormat pixelFormat)
        {
            if (!imEncoder.IsCompatiblePixelFormat(pixelFormat))
            {
                StringBuilder sb = new StringBuilder();

                foreach (PixelFormat pf in imEncoder.SupportedPixelFormats)
                {
                    sb.Append(Enum.GetName(pf.GetType(), pf));
                    sb.Append(", ");
                }

                // Removes the trailing ", " after the last name, so "A, B, " becomes "A, B".
                sb.Remove(sb.Length - 2, 2);

                MessageBox.Show(string.Format("The {0} does not support the PixelFormat {1}.\r\n Supported formats are: {2}."
                                , imEncoder, Enum.GetName(pixelFormat.GetType(), pixelFormat), sb));

                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses centered, aspect-keeping scaling without best fit, and only scales when the image
        /// is larger than the area.
        /// </summary>
        internal static ImImage ScaleImage(Rectangle displayArea, ImImage displayImage)
        {
            return ScaleImageWithBestFit(displayArea, displayImage, false);
        }

        /// <summary>
        /// Centered scalling keeps the aspect ratio
        /// </summary>
        /// <param name="displayArea"></param>
        /// <param name="displayImage"></param>
        /// <returns></returns>
        internal static ImImage ScaleImageWithBestFit(Rectangle displayArea, ImImage displayImage, bool bestFit)
        {
            if (null != displayImage)
            {
                // is the display area smaller than the image
                if (displayArea.Width < displayImage.Width
                    || displayArea.Height < displayImage.Height)
                {
                    ScaleCommand scale = new ScaleCommand();
                    scale.Width = displayArea.Width;
                    scale.Height = displayArea.Height;
                    scale.ScaleOption = ScaleOptions.Centered;
                    scale.BestFit = bestFit;

                    return scale.Process(displayImage);
                }
                else
                {
                    // An image that already fits in both dimensions is cloned rather than scaled
                    // up. For example, a 400x300 image in a 500x500 area stays 400x300.
                    return displayImage.Clone();
                }
            }
            // A null image is returned as null.
            return displayImage;
        }

        /// <summary>
        /// Unlike ScaleImageWithBestFit, this always runs the scale command, so images smaller than
        /// the area are scaled to it as well. A null image returns null.
        /// </summary>
        internal static ImImage ScaleImage(Rectangle displayArea, ImImage displayImage, bool bestFit)
        {
            if (null != displayImage)
            {

                ScaleCommand scale = new ScaleCommand();
                scale.Width = displayArea.Width;
                scale.Height = displayArea.Height;
                scale.ScaleOption = ScaleOptions.Centered;
                scale.BestFit = bestFit;
                
                return scale.Process(displayImage);
            }

            return null;
        }

        /// <summary>
        /// Places image1 over image2 at its top-left corner using Replace, so overlay pixels take
        /// the place of base pixels. Callers pass the base image second.
        /// </summary>
        internal static ImImage MergeCommand(ImImage image1, ImImage image2)
        {
            MergeCommand merge = new MergeCommand();

            merge.MergeOperation = MergeOperations.Replace;
            merge.OverlayImage = image1;
            merge.xOffset = 0;
            merge.yOffset = 0;
            return merge.Process(image2);
        }

        /// <summary>
        /// Same overlay, but offset.Width and offset.Height set the x and y position of image1's
        /// top-left corner on image2.
        /// </summary>
        internal static ImImage MergeCommand(ImImage image1, ImImage image2, Size offset)
        {
            MergeCommand merge = new MergeCommand();

            merge.MergeOperation = MergeOperations.Replace;
            merge.OverlayImage = image1;
            merge.xOffset = offset.Width;
            merge.yOffset = offset.Height;
            return merge.Process(image2);
        }
    }
}
