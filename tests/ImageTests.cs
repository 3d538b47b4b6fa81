/*
 * Checks how an image reaches a monitor and its preview: through the file dialog, through a
 * simulated drag and drop on the preview, and through JpegRotator, which turns a JPEG by its EXIF
 * orientation. MakeJpeg builds a four-colour JPEG with or without an orientation block, and
 * AssertCorners reads its corners back so a turn can be told from a flip. Form tests begin with
 * Fresh and Start and read results from Form1's private fields and the preview bitmap.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using MW07;
using Xunit;
using static MultiWallpaper.Tests.Gui;

namespace MultiWallpaper.Tests
{
    public class ImageTests
    {
        static Color PreviewAt(Form1 form, int monitor)
        {
            // Sampled at the monitor's centre; the 200x100 image is red there because blue only
            // fills its left quarter.
            return ((Bitmap)Get<PictureBox>(form, "pbxMain").Image).GetPixel(MonitorCenter(form, monitor).X, MonitorCenter(form, monitor).Y);
        }

        [Fact]
        public void ChoosingAFileShowsItOnTheSelectedMonitor()
        {
            Fresh();
            using (Form1 form = Start())
            {
                string image = MakeImage("choose.png");
                // Monitor 1 is selected first, so the chosen file goes to index 1 of main_path.
                ClickMonitor(form, 1);
                Image shown = Get<PictureBox>(form, "pbxMain").Image;
                ChooseFile(image);
                Click(form, "btnSelectFile");
                //描き直したら前のプレビューは破棄されている
                Assert.Throws<System.ArgumentException>(() => shown.Width);
                Assert.Equal(image, Get<string[]>(form, "main_path")[1]);
                Assert.Equal(image, Get<TextBox>(form, "tbxPath").Text);
                AssertColor(Color.Red, PreviewAt(form, 1));
                // Monitor 0 has no image and keeps the white default.
                AssertColor(Color.White, PreviewAt(form, 0));
            }
        }

        [Fact]
        public void AFileThatIsNoImageIsRefused()
        {
            Fresh();
            using (Form1 form = Start())
            {
                string text = Path.Combine(image_dir, "text.png");
                File.WriteAllText(text, "no image");
                ChooseFile(text);
                var messages = CatchMessages();
                Click(form, "btnSelectFile");
                // The file ends in .png but holds text, so loading fails and nothing is stored at
                // index 0.
                Assert.Equal(new[] { "対応していないファイル形式です。" }, messages);
                Assert.Equal("", Get<string[]>(form, "main_path")[0]);
                Assert.Null(Get<Image[]>(form, "main_images")[0]);

                messages = CatchMessages();
                Drop(form, new Point(5, 5), text);
                // The drop path shows its own text, without the full stop of the dialog path, and
                // leaves the title unchanged.
                Assert.Equal(new[] { "対応していないファイル形式です" }, messages);
                Assert.Equal("MultiWallpaper", form.Text);
                Assert.Null(Get<Image[]>(form, "main_images")[0]);
            }
        }

        //プレビュー上の point までドラッグして落とす
        static void Drop(Form1 form, Point point, string file)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { file });
            Point screen = Get<PictureBox>(form, "pbxMain").PointToScreen(point);
            // Drag events carry screen coordinates, so the preview point is converted first;
            // allowed effects are All and the effect starts as None.
            DragEventArgs e = new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.None);
            Call(form, "pbxMain_DragEnter", null, e);
            // DragEnter must accept the file drop by setting All before DragOver and DragDrop are
            // sent.
            Assert.Equal(DragDropEffects.All, e.Effect);
            Call(form, "pbxMain_DragOver", null, e);
            // The same args object goes through enter, over and drop, as in one drag.
            Call(form, "pbxMain_DragDrop", null, e);
        }

        [Fact]
        public void DroppingOnAMonitorSetsItOutsideAllSpreadsItOverAll()
        {
            Fresh();
            using (Form1 form = Start())
            {
                string image = MakeImage("drop.png");
                // A drop on monitor 1's centre sets only that monitor; index 0 stays empty.
                Drop(form, MonitorCenter(form, 1), image);
                Assert.Equal(image, Get<string[]>(form, "main_path")[1]);
                Assert.Equal("", Get<string[]>(form, "main_path")[0]);
                AssertColor(Color.Red, PreviewAt(form, 1));

                // (5,5) lies outside the monitors, so the image goes to index 0 and is spread over
                // all screens.
                Drop(form, new Point(5, 5), image);
                Assert.Equal("MultiWallpaper　全ての画面に広げる", form.Text);
                Assert.Equal(image, Get<string[]>(form, "main_path")[0]);
                // The last layout field becomes 0 together with cbxOneImage turning checked.
                Assert.EndsWith(",0", Get<string[]>(form, "main_position_and_color_and_one_image")[0]);
                Assert.True(Get<CheckBox>(form, "cbxOneImage").Checked);
            }
        }

        //64x32 の画像（左上赤、右上青、左下緑、右下黄）を JPEG にして、orientation があれば II の EXIF を付ける
        static string MakeJpeg(string name, int orientation)
        {
            MemoryStream jpeg = new MemoryStream();
            using (Bitmap bitmap = new Bitmap(64, 32))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 32, 16);
                g.FillRectangle(Brushes.Blue, 32, 0, 32, 16);
                g.FillRectangle(Brushes.Lime, 0, 16, 32, 16);
                g.FillRectangle(Brushes.Yellow, 32, 16, 32, 16);
                bitmap.Save(jpeg, ImageFormat.Jpeg);
            }
            byte[] bytes = jpeg.ToArray();
            string path = Path.Combine(image_dir, name);
            using (FileStream file = new FileStream(path, FileMode.Create))
            {
                // The first two bytes are written before the extra block and the rest after it, so
                // the block follows them directly.
                file.Write(bytes, 0, 2);
                if (orientation > 0)
                {
                    byte[] app1 =
                    {
                        0xFF, 0xE1, 0, 34, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0,
                        (byte)'I', (byte)'I', 0x2A, 0, 8, 0, 0, 0,
                        1, 0, 0x12, 0x01, 3, 0, 1, 0, 0, 0, (byte)orientation, 0, 0, 0,
                        0, 0, 0, 0
                    };
                    file.Write(app1, 0, app1.Length);
                }
                file.Write(bytes, 2, bytes.Length - 2);
            }
            return path;
        }

        static void AssertCorners(Image image, Color top_left, Color top_right, Color bottom_left, Color bottom_right)
        {
            Bitmap bitmap = (Bitmap)image;
            // Samples sit 2 pixels inside each edge, well within each 32x16 quadrant and away from
            // blended borders.
            AssertColor(top_left, bitmap.GetPixel(2, 2));
            AssertColor(top_right, bitmap.GetPixel(bitmap.Width - 3, 2));
            AssertColor(bottom_left, bitmap.GetPixel(2, bitmap.Height - 3));
            AssertColor(bottom_right, bitmap.GetPixel(bitmap.Width - 3, bitmap.Height - 3));
        }

        [Fact]
        public void JpegIsTurnedByItsOrientation()
        {
            // Orientation 6 turns the 64x32 image a quarter turn clockwise: the size becomes
            // 32x64, bottom-left lime moves to the top left and top-left red to the top right.
            Image turned = new JpegRotator(MakeJpeg("orientation6.jpg", 6)).RotatorImage();
            Assert.Equal(new Size(32, 64), turned.Size);
            AssertCorners(turned, Color.Lime, Color.Red, Color.Yellow, Color.Blue);

            // Without the block the image keeps its size and corners.
            Image plain = new JpegRotator(MakeJpeg("plain.jpg", 0)).RotatorImage();
            Assert.Equal(new Size(64, 32), plain.Size);
            AssertCorners(plain, Color.Red, Color.Blue, Color.Lime, Color.Yellow);
        }

        [Fact]
        public void ChosenJpegIsShownUpright()
        {
            Fresh();
            using (Form1 form = Start())
            {
                ChooseFile(MakeJpeg("chosen.jpg", 6));
                Click(form, "btnSelectFile");
                // The form stores the turned image, so choosing a file goes through the same
                // rotation.
                Image shown = Get<Image[]>(form, "main_images")[0];
                Assert.Equal(new Size(32, 64), shown.Size);
                AssertCorners(shown, Color.Lime, Color.Red, Color.Yellow, Color.Blue);
            }
        }
    }
}
