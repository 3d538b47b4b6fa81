/*
 * Drives the apply path end to end: each test loads one generated image onto monitor 0 with a
 * green background, presses a Form1 button, and then checks one of three results. These are the
 * bitmap written beside the exe, the values under Control Panel\Desktop, or the settings read back
 * by a fresh Form1. StartWithImage calls Fresh, which clears the files and pending dialog handlers
 * left by earlier tests, and it queues the file choice before btnSelectFile opens the dialog.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using MW07;
using Xunit;
using static MultiWallpaper.Tests.Gui;

namespace MultiWallpaper.Tests
{
    public class ApplyTests
    {
        //モニタ0(1024x768)に200x100の画像(左4分の1が青、残りが赤)を置き、背景色を緑にする
        static Form1 StartWithImage(int position)
        {
            Fresh();
            Form1 form = Start();
            // ChooseFile only queues the handler; the dialog it answers opens during the click on
            // the next line.
            ChooseFile(MakeImage("apply.png"));
            Click(form, "btnSelectFile");
            Get<PictureBox>(form, "pbxBackColor").BackColor = Color.FromArgb(0, 128, 0);
            Get<ComboBox>(form, "cbxPosition").SelectedIndex = position;
            return form;
        }

        static Bitmap Apply(Form1 form)
        {
            // Applying writes the wallpaper bitmap and reports the SPI_SETDESKWALLPAPER call with
            // its path on standard error, which CaptureStderr collects.
            string reported = CaptureStderr(() => Click(form, "btnApplication"));
            Assert.Contains("SPI_SETDESKWALLPAPER " + Beside("MultiWallpaper.bmp"), reported);
            using (Bitmap saved = new Bitmap(Beside("MultiWallpaper.bmp")))
            {
                // Copying the pixels into a new Bitmap and disposing the one opened from the file
                // releases the file, so a later apply can overwrite it.
                return new Bitmap(saved);
            }
        }

        /// <summary>
        /// On the 1024x768 monitor, the blue quarter stretched to full width covers x 0 to 255, so
        /// x=100 is blue and x=600 red; centred at natural size the image spans x 412 to 611 with
        /// blue up to 461, so x=420 is blue and x=100 is green background.
        /// </summary>
        [Theory]
        [InlineData(0, 100, 384, "Blue", 600, 384, "Red")]     //画面いっぱい: 青は幅の4分の1
        [InlineData(1, 600, 50, "Green", 600, 384, "Red")]     //縮小して中央: 上下に背景色
        [InlineData(10, 100, 384, "Green", 420, 384, "Blue")]  //等倍で中央: 周りに背景色
        [InlineData(15, 200, 384, "Red", 600, 10, "Red")]      //切り取って埋める: 青は左端だけ
        public void ApplyPlacesTheImageByItsPosition(int position, int x1, int y1, string color1, int x2, int y2, string color2)
        {
            using (Form1 form = StartWithImage(position))
            {
                Bitmap wallpaper = Apply(form);
                // The bitmap spans both monitors (hiding monitor 1 shrinks it to 1024 in
                // LayoutTests), and (1400,300) lies on monitor 1, which has no image and keeps the
                // white default.
                Assert.Equal(new Size(1824, 768), wallpaper.Size);
                AssertColor(Color.FromName(color1), wallpaper.GetPixel(x1, y1));
                AssertColor(Color.FromName(color2), wallpaper.GetPixel(x2, y2));
                AssertColor(Color.White, wallpaper.GetPixel(1400, 300));

                RegistryKey desktop = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop");
                // Whatever position was chosen, the expected style is 10 with tiling off.
                Assert.Equal("10", desktop.GetValue("WallpaperStyle"));
                Assert.Equal("0", desktop.GetValue("TileWallpaper"));
            }
        }
    
        [Fact]
        public void RegistryOptionWritesTheOrigin()
        {
            using (Form1 form = StartWithImage(0))
            {
                // Queued before btnOption opens the options dialog; the checkbox ends checked
                // after passing through one uncheck.
                OnDialog(option =>
                {
                    //外すとレジストリの原点が消される
                    Get<CheckBox>(option, "cbxOldMWMode").Checked = true;
                    Get<CheckBox>(option, "cbxOldMWMode").Checked = false;
                    Get<CheckBox>(option, "cbxOldMWMode").Checked = true;
                    Get<Button>(option, "btnOK").PerformClick();
                });
                Click(form, "btnOption");
                // Pressing OK alone writes no origin; the values only appear after an apply, as 0
                // and 0 here.
                Assert.Null(Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop").GetValue("Wallpaperoriginx"));
                Apply(form);
                RegistryKey desktop = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop");
                Assert.Equal("0", desktop.GetValue("Wallpaperoriginx"));
                Assert.Equal("0", desktop.GetValue("Wallpaperoriginy"));
            }
        }

        [Fact]
        public void OkSavesAndExitsCancelExitsWithoutSaving()
        {
            string image = MakeImage("apply.png");
            // Each pass calls StartWithImage and so Fresh, so the two passes share no saved
            // settings.
            foreach (string button in new[] { "btnCancel", "btnOK" })
            {
                // No using here: both buttons close and dispose the form, which Pump waits for.
                Form1 form = StartWithImage(0);
                Click(form, button);
                Pump(() => form.IsDisposed);
                Settings saved;
                // A second Form1 loads what the first saved; index 1 of wallpaper_datas stays null
                // when nothing was saved.
                using (Form1 again = Start())
                {
                    saved = Get<Settings>(again, "settings_class");
                }
                if (button == "btnOK")
                {
                    Assert.Equal(image, saved.wallpaper_datas[1][0][1]);
                }
                else
                {
                    Assert.Null(saved.wallpaper_datas[1]);
                }
            }
        }
    
        [Fact]
        public void OkWithAMissingChangerPathSaysSoAndExits()
        {
            Form1 form = StartWithImage(0);
            Get<Settings>(form, "settings_class").smwc_settings = true;
            // Points at a file name in the temp image folder that none of these tests create.
            Get<Settings>(form, "settings_class").smwc_path = Path.Combine(image_dir, "SMWC.exe");
            //OK で1回、閉じるときにもう1回
            var on_ok = CatchMessages();
            var on_closing = CatchMessages();
            Click(form, "btnOK");
            Pump(() => form.IsDisposed);
            Assert.Equal(new[] { "Simple MultiWallpaper Changerのパスが正しく指定されていません。" }, on_ok);
            Assert.Equal(on_ok, on_closing);
        }
    }
}
