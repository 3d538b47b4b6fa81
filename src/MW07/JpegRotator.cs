/*
 * Loads a JPEG from a path and turns it upright by reading its EXIF orientation value and applying
 * the matching rotate/flip from a lookup table.
 */
using System;
using System.Drawing;

namespace MW07
{
    /// <summary>
    /// JPEGファイルをEXIFの向き(Orientation)に合わせて正立させて読み込みます。
    /// </summary>
    public class JpegRotator
    {
        //EXIFのOrientationタグ
        private const int exif_orientation_id = 0x0112;

        //Orientationの値(1～8)ごとの回転と反転
        private static readonly RotateFlipType[] rotate_flip_types =
        {
            RotateFlipType.RotateNoneFlipNone,
            RotateFlipType.RotateNoneFlipNone,
            RotateFlipType.RotateNoneFlipX,
            RotateFlipType.Rotate180FlipNone,
            RotateFlipType.RotateNoneFlipY,
            RotateFlipType.Rotate90FlipX,
            RotateFlipType.Rotate90FlipNone,
            RotateFlipType.Rotate270FlipX,
            RotateFlipType.Rotate270FlipNone
        };

        string file_path;

        public JpegRotator(string file_path)
        {
            this.file_path = file_path;
        }

        /// <summary>
        /// 向きを直した画像を返します。Orientationがない場合はそのまま返します。
        /// </summary>
        public Image RotatorImage()
        {
            Image image = Image.FromFile(file_path);
            // The tag is looked up in PropertyIdList first, so an image without it is returned
            // exactly as loaded.
            if (Array.IndexOf(image.PropertyIdList, exif_orientation_id) >= 0)
            {
                int orientation = BitConverter.ToUInt16(image.GetPropertyItem(exif_orientation_id).Value, 0);
                if (1 <= orientation && orientation <= 8)
                {
                    // Slot 0 of the table is padding, so the orientation indexes it directly; for
                    // example orientation 6 picks Rotate90FlipNone, and values outside 1 to 8
                    // leave the image unrotated.
                    image.RotateFlip(rotate_flip_types[orientation]);
                }
            }
            return image;
        }
    }
}
