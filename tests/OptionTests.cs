/*
 * Drives Form1's options dialog through the Gui helpers. It checks that OK copies every edited
 * control into the Settings object and onto the main window, and that Cancel leaves both
 * untouched. ChangeOptions registers the dialog handler with OnDialog before btnOption is clicked,
 * so the handler is set up before the dialog is opened. Both tests pass ChangeAll as that handler,
 * so they make the same edits and differ only in the button that closes the dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using MW07;
using Xunit;
using static MultiWallpaper.Tests.Gui;

namespace MultiWallpaper.Tests
{
    public class OptionTests
    {
        //オプションを開いて change で変え、button で閉じる
        static Form1 ChangeOptions(string button, System.Action<Form> change)
        {
            Fresh();
            Form1 form = Start();
            OnDialog(option =>
            {
                // The edits run first and the named button is clicked last, so OK or Cancel sees
                // the changed controls.
                change(option);
                Get<Button>(option, button).PerformClick();
            });
            Click(form, "btnOption");
            return form;
        }

        static void ChangeAll(Form option)
        {
            //開いたときは今の設定が入っている
            Assert.Equal(128m, Get<NumericUpDown>(option, "nudThumbnailSizeW").Value);
            // These starting values (width 128, index 6) are the ones CancelChangesNothing expects
            // to survive.
            Assert.Equal(6, Get<ComboBox>(option, "cbxInterpolationMode").SelectedIndex);
            Assert.True(Get<CheckBox>(option, "cbxName").Checked);

            // Each box is flipped rather than set, so every expected boolean after OK is the
            // inverse of its start. For example, cbxName starts checked, so name_visible must end
            // false, and doubleclick_close starts true (as the cancel test shows), so it must end
            // false.
            foreach (string box in new[] { "cbxSimpleMode", "cbxNameOfList", "cbxName", "cbxTag", "cbxOneDot", "cbxRelativePath", "cbxSMWCsettings", "cbxDoubleClickClose", "cbxYohaku" })
            {
                Get<CheckBox>(option, box).Checked = !Get<CheckBox>(option, box).Checked;
            }
            // Index 2 must come back both as interpolation_mode_number 2 and as NearestNeighbor on
            // the form.
            Get<ComboBox>(option, "cbxInterpolationMode").SelectedIndex = 2;
            Get<NumericUpDown>(option, "nudThumbnailSizeW").Value = 64;
            Get<NumericUpDown>(option, "nudThumbnailSizeH").Value = 48;
            Get<NumericUpDown>(option, "nudThumbnailMarginX").Value = 4;
            Get<NumericUpDown>(option, "nudThumbnailMarginY").Value = 6;
            Get<TextBox>(option, "tbxSMWCpath").Text = @"C:\SMWC\SMWC.exe";
        }

        [Fact]
        public void OkPutsEveryOptionIntoTheSettings()
        {
            using (Form1 form = ChangeOptions("btnOK", ChangeAll))
            {
                Settings settings = Get<Settings>(form, "settings_class");
                Assert.True(settings.simple_mode);
                Assert.False(settings.name_at_list);
                Assert.False(settings.name_visible);
                Assert.False(settings.tag_visible);
                Assert.Equal(2, settings.interpolation_mode_number);
                // The values are compared as one array in W, H, margin X, margin Y order, matching
                // what ChangeAll sets.
                Assert.Equal(new[] { 64, 48, 4, 6 }, new[] { settings.thumbnail_size_W, settings.thumbnail_size_H, settings.thumbnail_margin_X, settings.thumbnail_margin_Y });
                Assert.False(settings.one_dot);
                Assert.True(settings.save_relative_path);
                Assert.True(settings.smwc_settings);
                Assert.Equal(@"C:\SMWC\SMWC.exe", settings.smwc_path);
                Assert.False(settings.doubleclick_close);
                Assert.True(settings.yohaku);

                //そして画面に効く
                Assert.Equal(System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor, Get<System.Drawing.Drawing2D.InterpolationMode>(form, "interpolation_mode"));
                Assert.Equal(new Size(64, 48), Get<ImageList>(form, "imlThumbnail").ImageSize);
                // The expected layout after the flips is: list panel hidden, view panel docked to
                // fill, tag panel hidden.
                Assert.False(Get<Panel>(form, "pnlList").Visible);
                Assert.Equal(DockStyle.Fill, Get<Panel>(form, "pnlView").Dock);
                Assert.False(Get<Panel>(form, "pnlTag").Visible);
            }
        }

        [Fact]
        public void CancelChangesNothing()
        {
            // Cancel is checked on a sample: one check box, the combo, a number box,
            // doubleclick_close and the list panel.
            using (Form1 form = ChangeOptions("btnCancel", ChangeAll))
            {
                Settings settings = Get<Settings>(form, "settings_class");
                Assert.False(settings.simple_mode);
                Assert.Equal(6, settings.interpolation_mode_number);
                Assert.Equal(128, settings.thumbnail_size_W);
                Assert.True(settings.doubleclick_close);
                Assert.True(Get<Panel>(form, "pnlList").Visible);
            }
        }
    }
}
