/*
 * Checks the per-monitor layout string in main_position_and_color_and_one_image. The string holds
 * the position index, red, green, blue and a one-image flag, joined by commas, with
 * 0,255,255,255,1 for a monitor left alone. Each test selects a monitor by clicking its preview
 * centre, edits a control or menu item, and reads back the string, the selection or the saved
 * wallpaper size.
 */
using System.Drawing;
using System.Windows.Forms;
using MW07;
using Xunit;
using static MultiWallpaper.Tests.Gui;

namespace MultiWallpaper.Tests
{
    public class LayoutTests
    {
        static string[] Layout(Form1 form)
        {
            return Get<string[]>(form, "main_position_and_color_and_one_image");
        }

        [Fact]
        public void PositionColourAndOneImageGoIntoTheSelectedMonitor()
        {
            Fresh();
            using (Form1 form = Start())
            {
                ClickMonitor(form, 1);
                Get<ComboBox>(form, "cbxPosition").SelectedIndex = 10;
                // Position 10 on monitor 1 is written first, and the white default and flag 1 are
                // kept.
                Assert.Equal("10,255,255,255,1", Layout(form)[1]);

                OnDialog(dialog_form =>
                {
                    ColorDialog dialog = Get<ColorDialog>(dialog_form, "owner");
                    dialog.Color = Color.FromArgb(0, 0, 255);
                    Get<Button>(dialog, "okButton").PerformClick();
                });
                // The colour dialog is answered with pure blue, so monitor 1 becomes 10,0,0,255,1
                // while monitor 0 is untouched.
                Call(form, "pbxBackColor_Click", null, System.EventArgs.Empty);
                Assert.Equal("10,0,0,255,1", Layout(form)[1]);
                Assert.Equal("0,255,255,255,1", Layout(form)[0]);

                //別のモニタを選ぶと、そのモニタの設定が表示される
                ClickMonitor(form, 0);
                Assert.Equal(0, Get<ComboBox>(form, "cbxPosition").SelectedIndex);
                Assert.Equal(Color.FromArgb(255, 255, 255), Get<PictureBox>(form, "pbxBackColor").BackColor);

                Get<CheckBox>(form, "cbxOneImage").Checked = true;
                // Checking one image sets the flag to 0; unchecking returns it to 1.
                Assert.Equal("0,255,255,255,0", Layout(form)[0]);
                Get<CheckBox>(form, "cbxOneImage").Checked = false;
                Assert.Equal("0,255,255,255,1", Layout(form)[0]);
            }
        }

        [Fact]
        public void ClearRemovesTheImageAndItsLayout()
        {
            Fresh();
            using (Form1 form = Start())
            {
                ClickMonitor(form, 1);
                ChooseFile(MakeImage("clear.png"));
                Click(form, "btnSelectFile");
                Get<ComboBox>(form, "cbxPosition").SelectedIndex = 3;
                Get<ToolStripMenuItem>(form, "消去ToolStripMenuItem").PerformClick();
                Assert.Equal("", Get<string[]>(form, "main_path")[1]);
                Assert.Null(Get<Image[]>(form, "main_images")[1]);
                // Clearing also resets the position 3 back to the default string.
                Assert.Equal("0,255,255,255,1", Layout(form)[1]);
            }
        }

        [Fact]
        public void HiddenMonitorIsLeftOutUntilShownAgain()
        {
            Fresh();
            using (Form1 form = Start())
            {
                ClickMonitor(form, 1);
                Get<ToolStripMenuItem>(form, "このモニタを非表示ToolStripMenuItem").PerformClick();
                // The hidden list is static on MW, not held by the form.
                Assert.Equal(new[] { 1 }, MW.ignore_monitors);
                Click(form, "btnApplication");
                using (Bitmap wallpaper = new Bitmap(Beside("MultiWallpaper.bmp")))
                {
                    // Without monitor 1 the bitmap covers only monitor 0's 1024x768; once it is
                    // shown again the bitmap is 1824 wide.
                    Assert.Equal(new Size(1024, 768), wallpaper.Size);
                }

                //隠したモニタはクリックしても選ばれない
                ClickMonitor(form, 0);
                ClickMonitor(form, 1);
                // Monitor 0 stays selected because the click on hidden monitor 1 is ignored.
                Assert.Equal(0, Get<int>(form, "selected_screen_number"));

                Get<ToolStripMenuItem>(form, "非表示にしたモニターを表示ToolStripMenuItem").PerformClick();
                Assert.Empty(MW.ignore_monitors);
                Click(form, "btnApplication");
                using (Bitmap wallpaper = new Bitmap(Beside("MultiWallpaper.bmp")))
                {
                    Assert.Equal(new Size(1824, 768), wallpaper.Size);
                }
            }
        }
    }
}
