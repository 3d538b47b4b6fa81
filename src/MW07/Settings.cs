/*
 * Holds every persisted option of the application as public fields with default values, marked
 * serializable so the whole object can be written to and read back from the settings file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MW07
{
    /// <summary>
    /// settings.bin に保存する設定です。
    /// </summary>
    [Serializable]
    public class Settings
    {
        public string settings_file_name = "MultiWallpaper";
        /// <summary>
        /// Matches the highest VersionAdded used on the fields below, which is 5.
        /// </summary>
        public int settings_file_ver = 5;

        //ウィンドウ
        public int window_top = 50;
        public int window_left = 50;
        public int window_width = 800;
        public int window_height = 600;
        public bool window_maximized = false;
        public int panel_view_width = 420;

        //画面
        public bool name_visible = true;
        public bool tag_visible = true;
        public bool simple_mode = false;
        public bool name_at_list = true;

        //壁紙
        public bool use_registry = false;
        public int interpolation_mode_number = 6;
        public bool one_dot = true;
        public bool yohaku = false;

        //リスト
        public int thumbnail_size_W = 128;
        public int thumbnail_size_H = 96;
        public int thumbnail_margin_X = 16;
        public int thumbnail_margin_Y = 16;

        //その他
        public bool save_relative_path = false;
        public bool smwc_settings = false;
        public string smwc_path = "";
        /// <summary>
        /// OptionalField lets settings files written before this field existed still deserialize.
        /// </summary>
        [OptionalField(VersionAdded = 3)]
        public bool doubleclick_close = true;

        //組み合わせ
        public string[][][] wallpaper_datas = new string[10][][];
        public List<string> tag_data = new List<string>();
        [OptionalField(VersionAdded = 5)]
        public List<int> ignore_monitors = new List<int>();
    }
}
