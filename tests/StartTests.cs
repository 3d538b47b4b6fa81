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
                Assert.Equal(preview.Size, preview.Image.Size);
                Assert.Equal(2, Screen.AllScreens.Length);
            }
        }
    }
}
