/*
 * Resizes wallpaper images so that their outer edges are not blurred by non-integer scaling:
 * SizeChangeWithout1dotBug scales the whole image, then redraws thin strips along all four
 * borders. Each strip is scaled by SizeChangeWithout1dotBugForFrame, which surrounds it with
 * mirrored copies of itself before scaling. The public static fields hold screen layout, scale
 * factors and offsets as shared state, and neither method reads them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MultiWallpaper {
    class MultiWallpaperImage
    {

        /// <summary>
        /// screen_length must be set before the type is first touched, because the arrays below
        /// take their length from it only once, during static initialization.
        /// </summary>
        public static int width_make_frame = 0, height_make_frame = 0, screen_length = 1, dpi_ratio = 1;
        public static int[] screen_location_X = new int[screen_length];
        public static int[] screen_location_Y = new int[screen_length];
        public static int[] screen_end_X = new int[screen_length];
        public static int[] screen_end_Y = new int[screen_length];

        public static int screen_min_X;
        public static int screen_min_Y;

        public static double multiple = 1;
        public static int wallpaper_diff_X = 0;
        public static int wallpaper_diff_Y = 0;

        //以下フレーム用設定
        public static int registry_min_X;
        public static int registry_min_Y;

        /// <summary>
        /// These copy the values of multiple and wallpaper_diff_X/Y as they are at static
        /// initialization; later assignments to those fields do not carry over here.
        /// </summary>
        public static double multiple_thumbnail = multiple;
        public static int wallpaper_diff_X_frame = wallpaper_diff_X;
        public static int wallpaper_diff_Y_frame = wallpaper_diff_Y;

        /// <summary>
        /// Double divided by int gives a double, so with the initial values this is 1.0 / 1 = 1.0.
        /// </summary>
        public static double multiple_frame = multiple / dpi_ratio;
        public static int wallpaper_diff_X_thumbnail = wallpaper_diff_X;
        public static int wallpaper_diff_Y_thumbnail = wallpaper_diff_Y;
        private const int width_thumbnail = 200;

        //整数倍じゃないリサイズで発生するバグ回避
        private static Bitmap SizeChangeWithout1dotBug(Image source_image, int size_change_to_W, int size_change_to_H)
        {
            // When no resize is needed, the caller gets back the same object it passed in, not a
            // new bitmap.
            if (source_image.Width == size_change_to_W && source_image.Height == size_change_to_H)
            {
                return (Bitmap)source_image;
            }

            try
            {
                // The returned bitmap belongs to the caller; only the helper bitmaps and Graphics
                // objects are disposed here.
                Bitmap temp = new Bitmap(size_change_to_W, size_change_to_H);
                using (Graphics graphics = Graphics.FromImage(temp))
                {
                    // Number of source pixels along each border that are taken as an edge strip.
                    int frame_size = 3;
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    // The whole image is scaled first, and the four edge strips are then drawn
                    // over its borders, so the order of these draws matters.
                    graphics.DrawImage(source_image, 0, 0, size_change_to_W, size_change_to_H);

                    using (Bitmap tempH = new Bitmap(source_image.Width, frame_size))
                    using (Graphics graphicsH = Graphics.FromImage(tempH))
                    {
                        graphicsH.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        // Copies the top frame_size rows of the source at 1:1 into tempH.
                        graphicsH.DrawImage(source_image, new Rectangle(0, 0, source_image.Width, frame_size), new Rectangle(0, 0, source_image.Width, frame_size), GraphicsUnit.Pixel);//左上から一部横真っ直ぐに切り取り
                        // The strip height scales with the image and is truncated. For example,
                        // 1080 to 540 rows gives 540 / 1080 * 3 = 1.5, which becomes 1. A result
                        // of 0 is drawn as 1 row.
                        using (Bitmap frame = SizeChangeWithout1dotBugForFrame(tempH, size_change_to_W, (int)((float)size_change_to_H / (float)source_image.Height * frame_size)))
                            graphics.DrawImage(frame,
                            new Rectangle(0, 0, size_change_to_W, (int)((float)size_change_to_H / (float)source_image.Height * frame_size) == 0 ? 1 : (int)((float)size_change_to_H / (float)source_image.Height * frame_size)),
                            new Rectangle(0, 0, size_change_to_W, (int)((float)size_change_to_H / (float)source_image.Height * frame_size) == 0 ? 1 : (int)((float)size_change_to_H / (float)source_image.Height * frame_size)),
                            GraphicsUnit.Pixel);

                        // tempH is reused. Its content is replaced by the bottom frame_size rows,
                        // and the scaled strip is placed so that it ends on the last row of the
                        // target.
                        graphicsH.DrawImage(source_image, new Rectangle(0, 0, source_image.Width, frame_size), new Rectangle(0, source_image.Height - frame_size, source_image.Width, frame_size), GraphicsUnit.Pixel);
                        using (Bitmap frame = SizeChangeWithout1dotBugForFrame(tempH, size_change_to_W, (int)((float)size_change_to_H / (float)source_image.Height * frame_size)))
                            graphics.DrawImage(frame,
                            new Rectangle(0, size_change_to_H - ((int)((float)size_change_to_H / (float)source_image.Height * frame_size) == 0 ? 1 : (int)((float)size_change_to_H / (float)source_image.Height * frame_size)), size_change_to_W, (int)((float)size_change_to_H / (float)source_image.Height * frame_size) == 0 ? 1 : (int)((float)size_change_to_H / (float)source_image.Height * frame_size)),
                            new Rectangle(0, 0, size_change_to_W, (int)((float)size_change_to_H / (float)source_image.Height * frame_size) == 0 ? 1 : (int)((float)size_change_to_H / (float)source_image.Height * frame_size)),
                            GraphicsUnit.Pixel);
                    }

                    using (Bitmap tempV = new Bitmap(frame_size, source_image.Height))
                    using (Graphics graphicsV = Graphics.FromImage(tempV))
                    {
                        // Same procedure for columns: the left frame_size columns are copied into
                        // tempV, scaled to the target height, and drawn over the left edge.
                        graphicsV.DrawImage(source_image, new Rectangle(0, 0, frame_size, source_image.Height), new Rectangle(0, 0, frame_size, source_image.Height), GraphicsUnit.Pixel);//左上から一部縦真っ直ぐに切り取り
                        using (Bitmap frame = SizeChangeWithout1dotBugForFrame(tempV, (int)((float)size_change_to_W / (float)source_image.Width * frame_size), size_change_to_H))
                            graphics.DrawImage(frame,
                            new Rectangle(0, 0, (int)((float)size_change_to_W / (float)source_image.Width * frame_size) == 0 ? 1 : (int)((float)size_change_to_W / (float)source_image.Width * frame_size), size_change_to_H),
                            new Rectangle(0, 0, (int)((float)size_change_to_W / (float)source_image.Width * frame_size) == 0 ? 1 : (int)((float)size_change_to_W / (float)source_image.Width * frame_size), size_change_to_H),
                            GraphicsUnit.Pixel);

                        // The right frame_size columns replace tempV's content and are drawn flush
                        // against the target's right edge.
                        graphicsV.DrawImage(source_image, new Rectangle(0, 0, frame_size, source_image.Height), new Rectangle(source_image.Width - frame_size, 0, frame_size, source_image.Height), GraphicsUnit.Pixel);//縦真っ直ぐに切り取り
                        using (Bitmap frame = SizeChangeWithout1dotBugForFrame(tempV, (int)((float)size_change_to_W / (float)source_image.Width * frame_size), size_change_to_H))
                            graphics.DrawImage(frame,
                            new Rectangle(size_change_to_W - ((int)((float)size_change_to_W / (float)source_image.Width * frame_size) == 0 ? 1 : (int)((float)size_change_to_W / (float)source_image.Width * frame_size)), 0, (int)((float)size_change_to_W / (float)source_image.Width * frame_size) == 0 ? 1 : (int)((float)size_change_to_W / (float)source_image.Width * frame_size), size_change_to_H),
                            new Rectangle(0, 0, (int)((float)size_change_to_W / (float)source_image.Width * frame_size) == 0 ? 1 : (int)((float)size_change_to_W / (float)source_image.Width * frame_size), size_change_to_H),
                            GraphicsUnit.Pixel);
                    }
                }

                return temp;
            }
            catch
            {
                // Any exception during drawing makes the method fall back to the unscaled source
                // object.
                return (Bitmap)source_image;
            }
        }
        private static Bitmap SizeChangeWithout1dotBugForFrame(Image source_image, int size_change_to_W, int size_change_to_H)
        {
            // Zero sizes come from the truncated strip size in the caller; they are raised to 1 so
            // the Bitmap constructor gets positive dimensions.
            if (size_change_to_H == 0)
            {
                size_change_to_H = 1;
            }
            if (size_change_to_W == 0)
            {
                size_change_to_W = 1;
            }

            Bitmap temp = new Bitmap(size_change_to_W, size_change_to_H);
            using (Graphics graphics = Graphics.FromImage(temp))
            using (Bitmap tempTiled = new Bitmap(source_image.Width * 4, source_image.Height * 4))
            using (Graphics graphicsTiled = Graphics.FromImage(tempTiled))
            {
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                // TileFlipXY mirrors neighbouring tiles, so each tile's edge pixels face copies of
                // themselves. Bicubic sampling then reads matching pixels at the border instead of
                // empty ones.
                System.Drawing.TextureBrush image_brush = new System.Drawing.TextureBrush(source_image, System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                // Fills a 4x4 grid of tiles, each the size of the source.
                graphicsTiled.FillRectangle(image_brush, new Rectangle(0, 0, source_image.Width * 4, source_image.Height * 4));
                image_brush.Dispose();

                // The grid is drawn at four times the target size, shifted by -2W and -2H. The
                // target therefore shows exactly the third tile in each direction. For example,
                // 1920x3 scaled to 960x1 draws 7680x12 as 3840x4 at (-1920, -2).
                graphics.DrawImage(tempTiled, size_change_to_W * -2, size_change_to_H * -2, size_change_to_W * 4, size_change_to_H * 4);

                // Returning from inside the using block disposes the tiled helpers but not temp,
                // which the caller owns.
                return temp;
            }
        }
    }

}
