/*
 * Builds a Region covering every pixel that is not pure green, such as for a shaped window.
 * getRegion locks the bitmap as 24-bit RGB and walks each row with a raw pointer. Each horizontal
 * run of non-green pixels becomes a one-pixel-high rectangle in a GraphicsPath, which is turned
 * into the Region before the bitmap is unlocked.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace QuikProtect
{
    class BmpToRegion
    {
        public unsafe static Region getRegion(System.Drawing.Bitmap bitmap)
        {
            // Alpha is 0 here and in every pixel built below, so only RGB decides a match.
            Color maskClr = Color.FromArgb(0, 0, 255, 0);
            GraphicsPath gp = new GraphicsPath();
            // -1 means no run is open; otherwise it holds the column where the run began.
            int xStart = -1;
            Color pixel = Color.Empty;
            BitmapData bitmapData = bitmap.LockBits(
               new Rectangle(0, 0, bitmap.Width, bitmap.Height),
               ImageLockMode.ReadOnly,
               PixelFormat.Format24bppRgb
            );
            IntPtr scan0 = bitmapData.Scan0;
            // Padding bytes per row: width 10 and Stride 32 leave 2 bytes skipped after 30 bytes
            // of pixels.
            int stride = bitmapData.Stride - bitmap.Width * 3;
            int height = bitmap.Height;
            int width = bitmap.Width;
            byte* srcPtr = (byte*)(void*)scan0;
            for (int y = 0; y <= height - 1; y++)
            {
                for (int x = 0; x <= width - 1; x++)
                {
                    int alpha = *srcPtr;
                    int red = *(srcPtr + 1);
                    int green = *(srcPtr + 2);

                    // Get color
                    pixel = Color.FromArgb(0, green, red, alpha);

                    // Is this the last pixel with same color?
                    if (pixel == maskClr && xStart != -1)
                    {
                        // The run ends before x: start 3 and green at 7 give a rectangle over
                        // columns 3 to 6.
                        gp.AddRectangle(new Rectangle(xStart, y, x - xStart, 1));
                        // Invalidate xStart
                        xStart = -1;
                    }
                    // Save x for next pixel with same color as previous one
                    if (pixel != maskClr && xStart == -1)
                    {
                        xStart = x;
                    }

                    srcPtr += 3;
                }
                // Last pixel with the same color
                if (xStart != -1)
                {
                    // Closes a run reaching the row's end, so runs never span rows.
                    gp.AddRectangle(new Rectangle(xStart, y, width - xStart, 1));
                    // Invalidate xStart
                    xStart = -1;
                }
                srcPtr += stride;
            }
            // Here's the result
            // Dispose resources
            System.Drawing.Region region = new System.Drawing.Region(gp);

            gp.Dispose();
            bitmap.UnlockBits(bitmapData);
            return region;
        }
    }
}
