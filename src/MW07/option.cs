/*
 * Shows and edits the program's settings, which arrive and leave as one slash-separated string in
 * the form's Tag. option_Load splits that string into sixteen fields and fills the controls;
 * btnOK_Click rebuilds the string in the same field order, and btnCancel_Click empties Tag
 * instead. The interpolation combo box drives a live preview: its selected index is mapped to a
 * GDI+ InterpolationMode and the bundled source image is redrawn scaled up and down. Unchecking
 * the registry option removes two desktop values from the current user's registry at once, without
 * waiting for OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MW07
{
    public partial class option : Form
    {
        public option()
        {
            InitializeComponent();
        }

        //画像補完方法番号のあたいをSystem.Drawing.Drawing2D.InterpolationModeに変換して返す
        System.Drawing.Drawing2D.InterpolationMode SetInterpolationMode(int interpolation_mode_number)
        {
            // Index order matches the combo box items, so index 4 (Bicubic) gives
            // InterpolationMode.Bicubic; -1, the value when nothing is selected, and any other
            // out-of-range index fall to HighQualityBicubic.
            switch (interpolation_mode_number)
            {
                case 0:
                    return System.Drawing.Drawing2D.InterpolationMode.Low;
                case 1:
                    return System.Drawing.Drawing2D.InterpolationMode.High;
                case 2:
                    return System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                case 3:
                    return System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                case 4:
                    return System.Drawing.Drawing2D.InterpolationMode.Bicubic;
                case 5:
                    return System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                case 6:
                    return System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                default:
                    return System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            }
        }

        //補完アルゴリズムを変更したときにプレビューピクチャボックスにプレビューを表示する
        void PreviewInterpolationMode()
        {
            //補完アルゴリズムの色々を表示するよ
            Bitmap bmp = new Bitmap(pbxPreviewNormal.Image);

            //48px*48px -> 130px*130px
            Graphics g1 = pbxPreviewBig.CreateGraphics();
            // Drawing goes through CreateGraphics, so nothing is kept: the preview disappears on
            // the next repaint of these boxes unless this method runs again.
            g1.InterpolationMode = SetInterpolationMode(cbxInterpolationMode.SelectedIndex);
            g1.DrawImage(bmp, new Rectangle(0, 0, 130, 130), 0, 0, 48, 48, GraphicsUnit.Pixel);
            g1.Dispose();

            //48px*48px -> 30px*30px
            Graphics g2 = pbxPreviewSmall.CreateGraphics();
            g2.InterpolationMode = SetInterpolationMode(cbxInterpolationMode.SelectedIndex);
            g2.DrawImage(bmp, new Rectangle(0, 0, 30, 30), 0, 0, 48, 48, GraphicsUnit.Pixel);
            g2.Dispose();
            // The Bitmap copy is disposed only after both draws have used it.
            bmp.Dispose();
        }

        //オプションが開かれたときにオプションを読み出して反映する
        private void option_Load(object sender, EventArgs e)
        {
            // Tag must already hold at least sixteen slash-separated fields in the order
            // btnOK_Click writes them; a missing field throws IndexOutOfRangeException and a
            // malformed one makes Parse throw.
            string[] options = this.Tag.ToString().Split('/');
            cbxSimpleMode.Checked = bool.Parse(options[0]);
            cbxNameOfList.Checked = bool.Parse(options[1]);
            cbxName.Checked = bool.Parse(options[2]);
            cbxTag.Checked = bool.Parse(options[3]);
            cbxInterpolationMode.SelectedIndex = Int32.Parse(options[4]);
            // NumericUpDown.Value throws ArgumentOutOfRangeException if a stored number falls
            // outside the designer range of 1 to 256.
            nudThumbnailSizeW.Value = Int32.Parse(options[5]);
            nudThumbnailSizeH.Value = Int32.Parse(options[6]);
            nudThumbnailMarginX.Value = Int32.Parse(options[7]);
            nudThumbnailMarginY.Value = Int32.Parse(options[8]);
            cbxOldMWMode.Checked = bool.Parse(options[9]);
            cbxOneDot.Checked = bool.Parse(options[10]);
            cbxRelativePath.Checked = bool.Parse(options[11]);
            cbxSMWCsettings.Checked = bool.Parse(options[12]);
            tbxSMWCpath.Text = options[13];
            cbxDoubleClickClose.Checked = bool.Parse(options[14]);
            cbxYohaku.Checked = bool.Parse(options[15]);

            // Needed because assigning Checked raises CheckedChanged only when the value changes;
            // the box starts unchecked, so a stored False would otherwise leave the path controls
            // in their designer state, enabled.
            tbxSMWCpath.Enabled = btnSMWCpath.Enabled = bool.Parse(options[12]);
        }

        //OKボタンが押されたとき
        private void btnOK_Click(object sender, EventArgs e)
        {
            //設定を記憶
            this.Tag = cbxSimpleMode.Checked.ToString() + "/" +
                       cbxNameOfList.Checked.ToString() + "/" +
                       cbxName.Checked.ToString() + "/" +
                       cbxTag.Checked.ToString() + "/" +
                       cbxInterpolationMode.SelectedIndex.ToString() + "/" +
                       nudThumbnailSizeW.Value.ToString() + "/" +
                       nudThumbnailSizeH.Value.ToString() + "/" +
                       nudThumbnailMarginX.Value.ToString() + "/" +
                       nudThumbnailMarginY.Value.ToString() + "/" +
                       cbxOldMWMode.Checked.ToString() + "/" +
                       cbxOneDot.Checked.ToString() + "/" +
                       cbxRelativePath.Checked + "/" +
                       cbxSMWCsettings.Checked + "/" +
                       tbxSMWCpath.Text + "/" +
                       cbxDoubleClickClose.Checked + "/" +
                       cbxYohaku.Checked;
            Close();
        }

        //キャンセルボタンが押されたとき
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves Tag empty, so it no longer holds a settings string that option_Load could
            // parse.
            this.Tag = "";
            Close();
        }

        //Gボタンを押された時
        private void pbxG_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.maker.example/");
        }

        //補完アルゴリズムを変更したとき
        private void cbxInterpolationMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            PreviewInterpolationMode();
        }

        private void pbxPreviewNormal_Paint(object sender, PaintEventArgs e)
        {
            // The preview boxes are redrawn whenever the source image box paints, which also draws
            // the first preview when the form is shown.
            PreviewInterpolationMode();
        }

        //旧MW壁紙モードのチェックがいれられた時
        private void cbxOldMWMode_CheckedChanged(object sender, EventArgs e)
        {
            // Only unchecking acts; checking writes nothing. When option_Load applies a stored
            // True the handler fires but skips this branch, so loading never deletes values.
            if (!cbxOldMWMode.Checked)
            {
                //Wallpaperoriginx, Wallpaperoriginyをレジストリから削除（壁紙滲んじゃってダメっぽい）
                Microsoft.Win32.RegistryKey rk1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Control Panel\\Desktop");
                // Passing false makes DeleteValue ignore a missing value instead of throwing.
                rk1.DeleteValue("Wallpaperoriginx", false);
                rk1.Close();

                Microsoft.Win32.RegistryKey rk2 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Control Panel\\Desktop");
                rk2.DeleteValue("Wallpaperoriginy", false);
                rk2.Close();
            }
        }

        //SMWCの設定を書き出すチェックボックスが弄られたとき
        private void cbxSMWCsettings_CheckedChanged(object sender, EventArgs e)
        {
            tbxSMWCpath.Enabled = btnSMWCpath.Enabled = cbxSMWCsettings.Checked;
        }

        //SimpleMultiWallpaperChangerの場所の参照ボタンが押されたとき
        private void btnSMWCpath_Click(object sender, EventArgs e)
        {
            // The dialog's filter admits only files named SMWC.exe; on Cancel the previous path is
            // kept.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                tbxSMWCpath.Text = openFileDialog.FileName;
            }
        }
    }
}
