/*
 * Checks how Form1 reads and writes settings.bin beside the executable. Versions 2 to 4 are
 * migrated to 5. A foreign, future or unreadable file is refused with a message and the form
 * closes. A Shift_JIS settings.txt is imported once and then deleted. Image paths are stored
 * relative when the option is on and resolved against exe_dir on load, and the thumbnail cache
 * file is written and refreshed. WriteSettings and Datas build the input files directly, so each
 * test controls exactly what Start reads.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using MW07;
using Xunit;
using static MultiWallpaper.Tests.Gui;

namespace MultiWallpaper.Tests
{
    public class PersistenceTests
    {
        static void WriteSettings(Settings settings)
        {
            using (FileStream file = new FileStream(Beside("settings.bin"), FileMode.Create))
            {
                // Serializing the program's own Settings type lets a test set any field, including
                // a wrong name or version.
                new BinaryFormatter().Serialize(file, settings);
            }
        }

        //1画面のときの設定と、2画面用の組み合わせ（今の設定と、保存した1つ）
        static string[][][] Datas(string image)
        {
            // Only slots 0 and 1 are filled; the other eight stay null.
            string[][][] datas = new string[10][][];
            // In each entry the first field is the name, the second the image path and the third
            // the string later read back as main_position_and_color_and_one_image.
            datas[0] = new[] { new[] { "", image, "0,255,255,255,1", "" } };
            datas[1] = new[]
            {
                new[] { "", image, "10,0,0,0,1", "", "0,255,255,255,1", "" },
                new[] { "saved", image, "0,255,255,255,1", "", "0,255,255,255,1", "tag" }
            };
            return datas;
        }

        [Theory]
        [InlineData(4)]
        [InlineData(3)]
        [InlineData(2)]
        public void OlderSettingsAreMigrated(int version)
        {
            Fresh();
            string image = MakeImage("old.png");
            Settings old = new Settings();
            old.settings_file_ver = version;
            // These two fields are cleared so the migration's effect is visible. ignore_monitors
            // ends empty for every version, while doubleclick_close becomes true only for version
            // 2 and stays false for 3 and 4.
            old.ignore_monitors = null;
            old.doubleclick_close = false;
            old.wallpaper_datas = Datas(image);
            WriteSettings(old);
            using (Form1 form = Start())
            {
                Settings settings = Get<Settings>(form, "settings_class");
                Assert.Equal(5, settings.settings_file_ver);
                Assert.Empty(settings.ignore_monitors);
                Assert.Equal(version == 2, settings.doubleclick_close);
                Assert.Equal(image, Get<string[]>(form, "main_path")[0]);
                // The unnamed first entry of slot 1 becomes the current wallpaper, and the second
                // entry shows up as list item "saved".
                Assert.Equal("10,0,0,0,1", Get<string[]>(form, "main_position_and_color_and_one_image")[0]);
                Assert.Equal("saved", ListTests.WaitList(form, 1).Items[0].Text);
            }
        }

        [Fact]
        public void ForeignUnknownOrBrokenSettingsAreRefused()
        {
            Settings foreign = new Settings();
            foreign.settings_file_name = "Other";
            Settings future = new Settings();
            future.settings_file_ver = 6;
            // Each key is the start of the expected message, and each action writes one kind of
            // bad settings.bin.
            var cases = new Dictionary<string, System.Action>
            {
                { "この設定ファイル（settings.bin）はMultiWallpaper用の設定ファイルではありません。", () => WriteSettings(foreign) },
                { "設定ファイル（settings.bin）が読み込めないバージョンのファイルです。", () => WriteSettings(future) },
                { "設定ファイル（settings.bin）の読み込みに失敗しました。", () => File.WriteAllText(Beside("settings.bin"), "broken") }
            };
            foreach (var refused in cases)
            {
                Fresh();
                refused.Value();
                // Messages are caught before Start so the one raised while loading is recorded.
                // Pump then waits until the form disposes itself, and exactly one message must
                // have appeared.
                List<string> messages = CatchMessages();
                Form1 form = Start();
                Pump(() => form.IsDisposed);
                Assert.StartsWith(refused.Key, Assert.Single(messages));
            }
        }

        [Fact]
        public void OldSettingsTextIsImportedOnce()
        {
            Fresh();
            string image = MakeImage("text.png");
            // Worked layout: the window section's five numbers map to top 10, left 20, height 500,
            // width 700 and panel_view_width 300, with "False" skipped. "Name:" with nothing after
            // it is the current combination, and "Name:old" becomes a saved entry named "old".
            string[] text =
            {
                "MultiWallpaper設定ファイル Ver1.3",
                "--オプション--", "名前欄表示:False", "シンプルモード:False", "リスト画像サイズ幅:100", "",
                "--ウィンドウ設定--", "10", "20", "500", "700", "False", "300",
                "--組み合わせ保存1--",
                "Name:", image, "10,0,0,0,1", "", "0,255,255,255,1", "",
                "Name:old", image, "3,0,0,255,1", "", "0,255,255,255,1", "tag"
            };
            File.WriteAllLines(Beside("settings.txt"), text, Encoding.GetEncoding("Shift_JIS"));
            using (Form1 form = Start())
            {
                // A successful import deletes settings.txt.
                Assert.False(File.Exists(Beside("settings.txt")));
                Settings settings = Get<Settings>(form, "settings_class");
                Assert.False(settings.name_visible);
                Assert.Equal(100, settings.thumbnail_size_W);
                Assert.Equal(new[] { 10, 20, 500, 700, 300 }, new[] { settings.window_top, settings.window_left, settings.window_height, settings.window_width, settings.panel_view_width });
                Assert.Equal(new[] { "old", image, "3,0,0,255,1", "", "0,255,255,255,1", "tag" }, settings.wallpaper_datas[1][1]);
                Assert.Equal(image, Get<string[]>(form, "main_path")[0]);
                Assert.Equal("10,0,0,0,1", Get<string[]>(form, "main_position_and_color_and_one_image")[0]);
            }

            //settings.bin ができた後は読まない
            File.WriteAllLines(Beside("settings.txt"), text.Take(1), Encoding.GetEncoding("Shift_JIS"));
            using (Form1 form = Start())
            {
                // The rewritten one-line file stays in place and the saved name is still "old", so
                // the second start loaded settings.bin and ignored the text file.
                Assert.True(File.Exists(Beside("settings.txt")));
                Assert.Equal("old", Get<Settings>(form, "settings_class").wallpaper_datas[1][1][0]);
            }
        }

        [Fact]
        public void RelativePathsAreSavedWhenTheOptionIsOn()
        {
            Fresh();
            //exe のフォルダの隣のフォルダにある画像
            Directory.CreateDirectory(Path.Combine(exe_dir, "..", "img"));
            string image = MakeImage(Path.Combine(Path.GetDirectoryName(exe_dir), "img", "relative+1.png"));
            string relative;
            using (Form1 form = Start())
            {
                // The option is switched on directly in the settings object instead of through the
                // dialog.
                Get<Settings>(form, "settings_class").save_relative_path = true;
                ChooseFile(image);
                Click(form, "btnSelectFile");
                Click(form, "btnApplication");
                // The stored path is read before the form is disposed.
                relative = Get<Settings>(form, "settings_class").wallpaper_datas[1][0][1];
                //使っている設定は完全なパスのまま
                Assert.Equal(image, Get<string[][][]>(form, "settings")[1][0][1]);
            }
            //exe のフォルダから見た Windows 形式の相対パス（+ はそのまま）
            Assert.Equal(@"..\img\relative+1.png", relative);

            //読み込むときは exe のフォルダを基準に完全なパスへ戻す
            using (Form1 form = Start())
            {
                // exe_dir joined with ..\img\relative+1.png and normalised must give back the full
                // path of the image made beside exe_dir.
                Assert.Equal(Path.GetFullPath(Path.Combine(exe_dir, relative)), Get<string[]>(form, "main_path")[0]);
            }
        }

        [Fact]
        public void ThumbnailCacheIsWrittenAndKeptUpToDate()
        {
            Fresh();
            string image = MakeImage("cached.png");
            using (Form1 form = Start())
            {
                ListTests.AddCombination(form, "cached", "");
                Click(form, "btnApplication");
                // The cache file beside the executable is UTF-8 and holds the full image path.
                Assert.Contains(image, File.ReadAllText(Beside("cache"), Encoding.UTF8));

                //更新日時が変わった画像は読み直し、無くなった画像の項目は空にする
                object[][] cache = Get<object[][]>(form, "thumbnail_cache");
                // thumbnail_cache is a set of parallel rows indexed alike; row 1 holds the paths.
                // Clearing row 2 makes the stored time differ from the file, so CheckCache must
                // reload that entry and write File.GetLastWriteTime(image).ToString() back.
                int i = System.Array.IndexOf(cache[1], image);
                cache[2][i] = "";
                Call(form, "CheckCache");
                Assert.Equal(File.GetLastWriteTime(image).ToString(), cache[2][i]);
                Assert.Equal("200", cache[3][i]);
                File.Delete(image);
                Call(form, "CheckCache");
                // Once the file is gone, the entry's path becomes empty and row 0 becomes null.
                Assert.Equal("", cache[1][i]);
                Assert.Null(cache[0][i]);
            }
        }
    }
}
