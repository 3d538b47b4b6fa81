/*
 * Exercises the list of saved combinations: adding, selecting, changing, deleting and reordering
 * items, their thumbnails, and the double-click apply. Combinations live in the settings array at
 * index 1, whose first row Names skips, and lvwList shows them. Some actions rebuild the list on
 * the thread in thInputList, so tests wait with WaitList before reading items or thumbnails.
 * AddCombination queues the file choice, loads the image into the selected monitor and fills name
 * and tags before pressing add.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MW07;
using Xunit;
using static MultiWallpaper.Tests.Gui;

namespace MultiWallpaper.Tests
{
    public class ListTests
    {
        //モニタ0の画像と、名前とタグを入れて追加する
        internal static void AddCombination(Form1 form, string name, string tags)
        {
            ChooseFile(MakeImage(name + ".png"));
            Click(form, "btnSelectFile");
            Get<TextBox>(form, "tbxListName").Text = name;
            Get<TextBox>(form, "tbxListTag").Text = tags;
            Click(form, "btnListAdd");
        }

        //リストを作り直すスレッドが終わるまで待つ
        internal static ListView WaitList(Form1 form, int count)
        {
            ListView list = Get<ListView>(form, "lvwList");
            // The count alone could already match before the rebuild is done, so the wait also
            // needs the rebuild thread to have ended.
            Pump(() => list.Items.Count == count && !Get<Thread>(form, "thInputList").IsAlive);
            return list;
        }

        internal static string[] Names(Form1 form)
        {
            // Row 0 of settings[1] is skipped; each later row starts with its combination's name.
            return Get<string[][][]>(form, "settings")[1].Skip(1).Select(row => row[0]).ToArray();
        }

        //クリックと同じく、フォーカスを移して選ぶ
        static void Select(ListView list, int index)
        {
            // Focus first, then selection, the order a click produces.
            list.Items[index].Focused = true;
            list.Items[index].Selected = true;
        }

        [Fact]
        public void AddSelectChangeAndDeleteCombinations()
        {
            Fresh();
            using (Form1 form = Start())
            {
                AddCombination(form, "A", "");
                AddCombination(form, "B", "");
                ListView list = Get<ListView>(form, "lvwList");
                Assert.Equal(new[] { "A", "B" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
                Assert.Equal(new[] { "A", "B" }, Names(form));

                Select(list, 0);
                // Selecting an item loads its image into monitor 0 and its name into the name box.
                Assert.Equal(MakeImage("A.png"), Get<string[]>(form, "main_path")[0]);
                Assert.Equal("A", Get<TextBox>(form, "tbxListName").Text);

                Get<TextBox>(form, "tbxListName").Text = "A2";
                Get<PictureBox>(form, "pbxBackColor").BackColor = System.Drawing.Color.Blue;
                Get<ComboBox>(form, "cbxPosition").SelectedIndex = 3;
                ChooseFile(MakeImage("C.png"));
                Click(form, "btnSelectFile");
                Click(form, "btnListChange");
                list = WaitList(form, 2);
                Assert.Equal(new[] { "A2", "B" }, Names(form));
                // Elements 1 and 2 of the changed row hold the new path and layout: position 3,
                // blue 0,0,255 and flag 1.
                Assert.Equal(new[] { MakeImage("C.png"), "3,0,0,255,1" }, Get<string[][][]>(form, "settings")[1][1].Skip(1).Take(2));
                // The changed item is still selected after the rebuild.
                Assert.True(list.Items[0].Selected);

                Click(form, "btnListDelete");
                Assert.Equal(new[] { "B" }, Names(form));
                Assert.Single(list.Items);
                // After A is deleted, B is the item shown and monitor 0 returns to the default
                // layout.
                Assert.Equal(MakeImage("B.png"), Get<string[]>(form, "main_path")[0]);
                Assert.Equal("0,255,255,255,1", Get<string[]>(form, "main_position_and_color_and_one_image")[0]);
            }
        }

        [Fact]
        public void ThumbnailFromTheCacheMatchesTheFirstOne()
        {
            Fresh();
            using (Form1 form = Start())
            {
                //余白を埋める設定で、画面より大きい赤い画像を等倍で置く（切り取って埋める）
                Get<Settings>(form, "settings_class").yohaku = true;
                string big = Path.Combine(image_dir, "big.png");
                using (Bitmap bitmap = new Bitmap(2000, 1000))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Red);
                    bitmap.Save(big);
                }
                ChooseFile(big);
                Click(form, "btnSelectFile");
                Get<ComboBox>(form, "cbxPosition").SelectedIndex = 10;
                Click(form, "btnListAdd");
                // The thumbnail made when adding is kept to compare with the one rebuilt from the
                // cache.
                Bitmap first = (Bitmap)Get<ImageList>(form, "imlThumbnail").Images[0];

                //タグ欄を変えると、リストはキャッシュから作り直される
                Get<TextBox>(form, "tbxTag").Text = " ";
                WaitList(form, 1);
                Bitmap again = (Bitmap)Get<ImageList>(form, "imlThumbnail").Images[0];
                for (int y = 0; y < first.Height; y++)
                {
                    // Only the column at a quarter of the width is compared, pixel by pixel down
                    // its height.
                    AssertColor(first.GetPixel(first.Width / 4, y), again.GetPixel(first.Width / 4, y));
                }
            }
        }

        [Fact]
        public void EachItemKeepsItsOwnThumbnailAfterTheOptionsOk()
        {
            Fresh();
            using (Form1 form = Start())
            {
                //モニタ1の画像の色だけが違う二つの組合せ
                Color[] colors = { Color.Yellow, Color.Lime };
                // Each combination uses a one-colour 200x100 image named after its colour.
                foreach (Color color in colors)
                {
                    string path = Path.Combine(image_dir, color.Name + ".png");
                    using (Bitmap bitmap = new Bitmap(200, 100))
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(color);
                        bitmap.Save(path);
                    }
                    ChooseFile(path);
                    Click(form, "btnSelectFile");
                    Get<TextBox>(form, "tbxListName").Text = color.Name;
                    Click(form, "btnListAdd");
                }
                // OK on the options dialog rebuilds the list, which WaitList then waits for.
                OnDialog(option => Get<Button>(option, "btnOK").PerformClick());
                Click(form, "btnOption");
                ListView list = WaitList(form, 2);
                ImageList thumbnails = Get<ImageList>(form, "imlThumbnail");
                for (int i = 0; i < 2; i++)
                {
                    // Thumbnails are looked up by each item's ImageIndex, so an index pointing at
                    // the other item's image fails the colour check.
                    Bitmap thumbnail = (Bitmap)thumbnails.Images[list.Items[i].ImageIndex];
                    AssertColor(colors[i], thumbnail.GetPixel(thumbnail.Width / 4, thumbnail.Height / 2));
                }

                //作り直した後に消しても、残る項目は自分のサムネイルのまま
                Select(list, 0);
                Click(form, "btnListDelete");
                // After the yellow item is deleted, the remaining item must still point at the
                // lime thumbnail.
                Bitmap left = (Bitmap)thumbnails.Images[list.Items[0].ImageIndex];
                AssertColor(colors[1], left.GetPixel(left.Width / 4, left.Height / 2));
            }
        }

        [Fact]
        public void DoubleClickAppliesAndClosesWhenTheOptionSaysSo()
        {
            Fresh();
            Form1 form = Start();
            AddCombination(form, "A", "");
            // No using here: the second double-click is expected to close and dispose the form.
            Get<Settings>(form, "settings_class").doubleclick_close = false;
            Call(form, "lvwList_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0));
            // Fresh deleted the bitmap, so its presence shows the first double-click applied.
            Assert.True(System.IO.File.Exists(Beside("MultiWallpaper.bmp")));
            Assert.False(form.IsDisposed);

            Get<Settings>(form, "settings_class").doubleclick_close = true;
            Call(form, "lvwList_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0));
            // Pump fails with timed out if the form never closes.
            Pump(() => form.IsDisposed);
        }

        [Fact]
        public void DraggingAnItemMovesItBeforeTheTarget()
        {
            Fresh();
            using (Form1 form = Start())
            {
                AddCombination(form, "A", "");
                AddCombination(form, "B", "");
                AddCombination(form, "C", "");
                ListView list = Get<ListView>(form, "lvwList");

                Select(list, 0);
                // Two moves with the left button held, to different points, come before the drop.
                Call(form, "lvwList_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, 10, 10, 0));
                Call(form, "lvwList_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, 20, 20, 0));
                // The target is selected before MouseUp, and A lands before it: A, B, C becomes B,
                // A, C.
                Select(list, 2);
                Call(form, "lvwList_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 0, 20, 20, 0));
                list = WaitList(form, 3);
                Assert.Equal(new[] { "B", "A", "C" }, Names(form));
                Assert.Equal(new[] { "B", "A", "C" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));

                //上へのドラッグ: C を B の前へ
                Call(form, "lvwList_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, 30, 30, 0));
                Select(list, 0);
                Call(form, "lvwList_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 0, 30, 30, 0));
                WaitList(form, 3);
                Assert.Equal(new[] { "C", "B", "A" }, Names(form));
            }
        }
    }
}
