/*
 * Covers Form1's start and window-state paths. These are a first start that writes settings.bin
 * with name and version 5 and sizes the preview, and hiding to the tray and coming back. They also
 * cover a tray start whose preview is drawn when the window is restored, and re-applying the
 * wallpaper after a display change. Event handlers are invoked by name through Call with a null
 * sender and EventArgs.Empty.
 */
using System.IO;
using System.Windows.Forms;
using MW07;
using Xunit;
using static MultiWallpaper.Tests.Gui;

namespace MultiWallpaper.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartWritesSettingsAndShowsThePreview()
        {
            Fresh();
            using (Form1 form = Start())
            {
                Assert.True(File.Exists(Beside("settings.bin")));
                Settings settings = Get<Settings>(form, "settings_class");
                Assert.Equal("MultiWallpaper", settings.settings_file_name);
                Assert.Equal(5, settings.settings_file_ver);
                Assert.Equal(20, Get<ComboBox>(form, "cbxPosition").Items.Count);
                PictureBox preview = Get<PictureBox>(form, "pbxMain");
                Assert.True(preview.Width > 100 && preview.Height > 100);
                // The preview image must match the picture box size exactly.
                Assert.Equal(preview.Size, preview.Image.Size);
                // The tests expect two monitors; the tray-start test reads index 1 of the monitor
                // frame arrays.
                Assert.Equal(2, Screen.AllScreens.Length);
            }
        }
    
        [Fact]
        public void TrayPictureHidesTheWindowAndTheIconBringsItBack()
        {
            Fresh();
            using (Form1 form = Start())
            {
                NotifyIcon icon = Get<NotifyIcon>(form, "notifyIcon");
                Call(form, "pbxToTray_Click", null, System.EventArgs.Empty);
                Assert.False(form.Visible);
                Assert.True(icon.Visible);
                Call(form, "notifyIcon_Click", null, System.EventArgs.Empty);
                Assert.True(form.Visible);
                Assert.False(icon.Visible);
            }
        }

        [Fact]
        public void TrayStartShowsThePreviewWhenTheIconBringsTheWindowBack()
        {
            Fresh();
            using (Form1 form = Start(tray: true))
            {
                Call(form, "notifyIcon_Click", null, System.EventArgs.Empty);
                Pump(() => true);
                PictureBox preview = Get<PictureBox>(form, "pbxMain");
                Assert.Equal(preview.Size, preview.Image.Size);
                //モニタ 2 の枠はサムネイルの大きさではなく、プレビューの右端まで届く
                Assert.InRange(Get<int[]>(form, "wallpaper_line_screen_X")[1] + Get<int[]>(form, "wallpaper_line_screen_W")[1], preview.Width - 20, preview.Width);
            }
        }

        [Fact]
        public void DisplayChangeAppliesTheWallpaperAgain()
        {
            Fresh();
            using (Form1 form = Start())
            {
                ChooseFile(MakeImage("display.png"));
                Click(form, "btnSelectFile");
                Click(form, "btnApplication");
                // Deleting the bitmap first proves the display-change handler writes it again
                // rather than leaving the one from btnApplication.
                File.Delete(Beside("MultiWallpaper.bmp"));
                Call(form, "SystemEvents_DisplaySettingChanged", null, System.EventArgs.Empty);
                Assert.True(File.Exists(Beside("MultiWallpaper.bmp")));
                Assert.Equal(MakeImage("display.png"), Get<string[]>(form, "main_path")[0]);
            }
        }
    }
}
