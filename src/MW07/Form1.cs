/*
 * Edits one wallpaper per screen. Each screen index has a path, an Image and a
 * "position,R,G,B,flag" string, and these arrays go to MW.MakeWallpaperImage, whose output is
 * drawn into pbxMain, added as a list thumbnail or passed to MW.SetWallpaperImage. Saved
 * combinations live in settings, one table per screen count. Row 0 of a table is the working set,
 * and the later rows back lvwList, which a background thread fills through Invoke. A seven-array
 * thumbnail cache, kept in a file beside the executable, spares reloading full images. Form1_Load
 * reads settings.bin before the cache, preview and list code run, because all of them read
 * settings_class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Reflection;
using Microsoft.Win32;
using System.Diagnostics;
using System.Runtime.CompilerServices;

//Remoting
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
//シリアル化
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace MW07
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Screen count captured when the form is built. Every per-screen array is sized by it and
        /// settings is indexed by screen_length - 1, so SettingsApplication re-reads it after a
        /// display change and reallocates those arrays when it differs.
        /// </summary>
        int screen_length = Screen.AllScreens.Length;
        /// <summary>
        /// Factor applied to every screen coordinate in both Calc overloads and passed on to MW; at
        /// its initial value of 1, scaled and raw Bounds values coincide.
        /// </summary>
        double dpi_ratio = 1; //DPIにより調整するための比率

        /// <summary>
        /// Per-screen layout string "position,R,G,B,flag" parsed by GetPosition, GetBackColor and
        /// GetOneImage; for example "2,0,0,128,1" means combo index 2, back color (0,0,128) and
        /// flag 1, which GetOneImage reads as false.
        /// </summary>
        string[] main_position_and_color_and_one_image = new string[Screen.AllScreens.Length];
        /// <summary>
        /// main_path[i] holds the file chosen for Screen.AllScreens[i], or "" when the screen has
        /// none.
        /// </summary>
        string[] main_path = new string[Screen.AllScreens.Length];
        /// <summary>
        /// Loaded image per screen, or null; Draw_pbxMain, ApplyWallpaper and AddSettings take
        /// width and height strings only from non-null entries.
        /// </summary>
        Image[] main_images = new Image[Screen.AllScreens.Length];

        /// <summary>
        /// Compared with the name field of the deserialized settings object, where a mismatch stops
        /// loading, and also written to this.Text to restore the window title after a drag.
        /// </summary>
        private const string settings_file_name = "MultiWallpaper";
        /// <summary>
        /// Value used for empty or null screen slots: position 0, back color (255,255,255) and flag
        /// 1, so GetOneImage returns false for it.
        /// </summary>
        private const string default_position_and_color_and_one_image = "0,255,255,255,1";
        /// <summary>
        /// Version that LoadSettingsBinary expects; files at versions 2, 3 or 4 are upgraded in
        /// memory step by step up to this number.
        /// </summary>
        private const int settings_file_ver = 5;
        /// <summary>
        /// 1x1 bitmap shared by the whole form: the starting value of every ref image argument and
        /// the image used in place of files that fail to load in ThreadInputList.
        /// </summary>
        Image zero_bitmap = new Bitmap(1, 1);
        /// <summary>
        /// Interpolation used by every Graphics draw in this form and passed to MW;
        /// SetInterpolationMode replaces it from a stored number 0 to 6.
        /// </summary>
        System.Drawing.Drawing2D.InterpolationMode interpolation_mode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

        /// <summary>
        /// Screen whose slot tbxPath, pbxBackColor, cbxPosition and the per-screen context menu act
        /// on; set by hit-testing the preview rectangles in the mouse and drag handlers.
        /// </summary>
        int selected_screen_number;
        /// <summary>
        /// Per-screen rectangles in pbxMain pixels, written by the private Calc and hit-tested with
        /// strict inequalities by the mouse and drag handlers; they no longer match after pbxMain
        /// is resized until pbxMain_SizeChanged recomputes them.
        /// </summary>
        int[] wallpaper_line_screen_X = new int[Screen.AllScreens.Length];
        int[] wallpaper_line_screen_Y = new int[Screen.AllScreens.Length];
        int[] wallpaper_line_screen_W = new int[Screen.AllScreens.Length];
        int[] wallpaper_line_screen_H = new int[Screen.AllScreens.Length];

        /// <summary>
        /// Saved combinations by screen count: settings[n - 1] holds rows of length 2 + 2n laid out
        /// as name, then path and layout string for each screen, then a space-separated tag field.
        /// For n = 2 a row is {name, path0, layout0, path1, layout1, tags}. Row 0 is the working
        /// set, and each list item's Tag is its row index minus one.
        /// </summary>
        string[][][] settings = new string[10][][];
        /// <summary>
        /// Receives tags through AddTag, ClearTag and CheckInputedTag and is placed next to one of
        /// the two tag boxes by ShowTagsTag and ShowTagsListTag.
        /// </summary>
        tags tags_form = new tags();
        /// <summary>
        /// Distinct tag words gathered by MakeAndSetTagsList from every saved row, or extended by
        /// it in add-only mode.
        /// </summary>
        List<string> tags_list = new List<string>();
        /// <summary>
        /// Which box tags_form belongs to: 0 none, 1 the filter box tbxTag, 2 the combination's tag
        /// box tbxListTag; TagAdd and TagRemove edit the box chosen here.
        /// </summary>
        int tags_position = 0;

        //リストのドラッグ
        int list_drag_from = 0;
        /// <summary>
        /// Item index under the pointer during a list drag; after a rebuild with
        /// bool_list_focus_change set, ThreadInputList reselects the item at this index.
        /// </summary>
        int list_drag_selected_number = 0;
        /// <summary>
        /// Previous pointer position over lvwList; a drag starts only on a move that changes both X
        /// and Y.
        /// </summary>
        int list_last_x = 0;
        int list_last_y = 0;

        /// <summary>
        /// Stays false until Form1_Load has read the settings, so combo assignments made while
        /// loading do not rebuild the layout strings through cbxPosition_SelectedIndexChanged.
        /// </summary>
        bool bool_cbxposition = false;
        /// <summary>
        /// True between DragEnter and DragLeave over pbxMain; DragOver hit-tests only while it is
        /// set.
        /// </summary>
        bool bool_on_drag = false;
        /// <summary>
        /// True while a list item is being dragged; SelectedIndexChanged then only records the
        /// hovered index instead of loading the row.
        /// </summary>
        bool bool_list_drag = false;
        /// <summary>
        /// Set before a programmatic reselect, so the next SelectedIndexChanged clears it and skips
        /// loading the row into the editor.
        /// </summary>
        bool bool_list_focus_change = false;
        /// <summary>
        /// Stop request read by ThreadInputList and AddList between Invoke calls; AbortThread sets
        /// it for the list thread and clears it again right after calling Abort.
        /// </summary>
        bool bool_return_th_input_list = false;
        /// <summary>
        /// Guard for MakeAndSetTagsList: once true, further calls return at once until AddSettings,
        /// ChangeSettings or DeleteSettings sets it back to false.
        /// </summary>
        bool bool_maked_tags = false;

        //LVM_SETICONSPACING用定数
        public const uint LVM_SETICONSPACING = 0x1000 + 53;

        //Simple MultiWallpaper Changer IPC連携
        Settings settings_class = null;
        /// <summary>
        /// Process started by SaveSettingsBinary when it hands wallpaper data to the external
        /// program over IPC.
        /// </summary>
        Process hProcess = null;

        //SetInputデータ関連
        private const int MOUSEEVENTF_MOVE = 0x01;
        /// <summary>
        /// Win32 mouse event flags for the dwFlags field of MOUSEINPUT; lvwList_MouseMove sends
        /// only the left-button-down flag.
        /// </summary>
        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        private const int MOUSEEVENTF_LEFTUP = 0x04;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;
        private const int MOUSEEVENTF_MIDDLEDOWN = 0x20;
        private const int MOUSEEVENTF_MIDDLEUP = 0x40;
        private const int MOUSEEVENTF_WHEEL = 0x0080;
        private const int MOUSEEVENTF_XDOWN = 0x0100;
        private const int MOUSEEVENTF_XUP = 0x0200;
        private const int MOUSEEVENTF_ABSOLUTE = 0x8000;
        private const int mouse_screen_length = 65536;
        /// <summary>
        /// Mouse-only form of the Win32 INPUT record passed to SendInput; type 0 selects mouse
        /// input, and Marshal.SizeOf of one element supplies the cbSize argument.
        /// </summary>
        struct INPUT
        {
            public int type;
            public MOUSEINPUT mi;
        };
        /// <summary>
        /// Mirrors the Win32 MOUSEINPUT fields in order; lvwList_MouseMove leaves everything except
        /// dwFlags at zero, so the event carries no movement.
        /// </summary>
        struct MOUSEINPUT
        {
            public int dx;
            public int dy;
            public int mouseData;
            public int dwFlags;
            public int time;
            public IntPtr dwExtraInfo;
        };

        //リストに追加用スレッド
        System.Threading.Thread thInputList;
        /// <summary>
        /// Group handed to the list-filling thread; InputList replaces the reference before each
        /// start, and the thread reads the rows in place rather than from a copy.
        /// </summary>
        string[][] settings_input;

        /// <summary>
        /// Builds the designer controls only; settings, cache and preview are loaded in Form1_Load,
        /// and the list waits for Form1_Shown.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        //解像度変更を検知
        private void SystemEvents_DisplaySettingChanged(object sender, EventArgs e)
        {
            // Reapplies settings after a display change. SettingsApplication runs first so the
            // per-screen arrays and the group for the new screen count exist before row 0 is read,
            // and it resets the arrays to defaults when the count changed.
            SettingsApplication();
            
            //解像度をセットしなおす
            for (int i = 0; i < screen_length; i++)
            {
                // Reloads the working row; when the file does not exist the image slot keeps
                // whatever it held, which after a count change is the null set by
                // SettingsApplication.
                main_path[i] = settings[screen_length - 1][0][1 + 2 * i];
                if (File.Exists(main_path[i]))
                {
                    if (IsJPG(main_path[i]))
                    {
                        JpegRotator jpegRotator = new JpegRotator(main_path[i]);
                        main_images[i] = jpegRotator.RotatorImage();
                    }
                    else
                    {
                        main_images[i] = Image.FromFile(main_path[i]);
                    }
                }
                main_position_and_color_and_one_image[i] = settings[screen_length - 1][0][2 + 2 * i];
            }

            //必要であれば壁紙を貼りなおす
            for (int i = 0; i < screen_length; i++)
            {
                // One ApplyWallpaper call covers every screen, so the loop stops at the first
                // screen with a path; with all paths empty nothing is applied.
                if (main_path[i] != null && main_path[i] != "")
                {
                    ApplyWallpaper();
                    return;
                }
            }
        }

        //設定の反映
        private void SettingsApplication()
        {
            //LVM_SETICONSPACING
            int wallpaper_width = settings_class.thumbnail_size_W + settings_class.thumbnail_margin_X;
            // Pushes option values into the list: icon spacing is the thumbnail size plus margin
            // in each direction, and the image list takes the thumbnail size.
            int wallpaper_height = settings_class.thumbnail_size_H + settings_class.thumbnail_margin_Y;
            // LVM_SETICONSPACING takes horizontal spacing in the low word and vertical spacing in
            // the high word, each masked to 15 bits; for example 170 by 130 gives 170 + 130 *
            // 65536 = 8519850.
            int pix = wallpaper_width & 0x7FFF;
            pix |= (wallpaper_height & 0x7FFF) * 0x10000;
            SendMessage(lvwList.Handle, LVM_SETICONSPACING, 0, (IntPtr)pix);
            imlThumbnail.ImageSize = new System.Drawing.Size(settings_class.thumbnail_size_W, settings_class.thumbnail_size_H);

            // A changed screen count reallocates every per-screen array and resets each slot to no
            // image, an empty path and the default layout, since the old indices no longer match
            // the screens.
            if (screen_length != Screen.AllScreens.Length)
            {
                screen_length = Screen.AllScreens.Length;
                main_images = new Image[screen_length];
                main_path = new string[screen_length];
                main_position_and_color_and_one_image = new string[screen_length];
                wallpaper_line_screen_X = new int[screen_length];
                wallpaper_line_screen_Y = new int[screen_length];
                wallpaper_line_screen_W = new int[screen_length];
                wallpaper_line_screen_H = new int[screen_length];

                for (int i = 0; i < screen_length; i++)
                {
                    main_images[i] = null;
                    main_path[i] = "";
                    main_position_and_color_and_one_image[i] = default_position_and_color_and_one_image;
                }
                // Recomputes the hit-test rectangles at preview scale for the new set of screens.
                Calc(pbxMain.Width, pbxMain.Height, 0, 0, true);

                //settings
                if (settings[screen_length - 1] == null)
                {
                    // Creates a one-row group for this screen count holding only the working row,
                    // built from the just-reset defaults with empty name and tags.
                    settings[screen_length - 1] = new string[1][];
                    settings[screen_length - 1][0] = new string[2 + 2 * screen_length];

                    settings[screen_length - 1][0][0] = "";
                    for (int i = 0; i < screen_length; i++)
                    {
                        settings[screen_length - 1][0][1 + 2 * i] = main_path[i];
                        settings[screen_length - 1][0][2 + 2 * i] = main_position_and_color_and_one_image[i];
                    }
                    settings[screen_length - 1][0][1 + 2 * screen_length] = "";
                }
                Draw_pbxMain(true);
            }
            else
            {
                Draw_pbxMain(true);
            }
            // Rebuilds the list for the current group, so thumbnail size and name display changes
            // reach every item.
            InputList(settings[screen_length - 1]);
        }

        //メインの設定をstringから取得
        public int GetPosition(string position_and_color_and_one_image)
        {
            // Field 0 of the layout string as the combo index; null falls back to the default
            // string, so GetPosition(null) is 0, and a non-numeric field throws from int.Parse.
            if (position_and_color_and_one_image == null) position_and_color_and_one_image = default_position_and_color_and_one_image;
            string[] value = position_and_color_and_one_image.Split(',');
            return int.Parse(value[0]);
        }

        /// <summary>
        /// Fields 1 to 3 as an opaque RGB color; "3,10,20,30,1" gives (10,20,30) with alpha 255,
        /// and null gives white through the default string.
        /// </summary>
        public Color GetBackColor(string position_and_color_and_one_image)
        {
            if (position_and_color_and_one_image == null) position_and_color_and_one_image = default_position_and_color_and_one_image;
            string[] value = position_and_color_and_one_image.Split(',');
            return Color.FromArgb(int.Parse(value[1]), int.Parse(value[2]), int.Parse(value[3]));
        }

        /// <summary>
        /// True only when field 4 parses to 0, the state written when cbxOneImage is checked; the
        /// default string ends in 1 and so returns false.
        /// </summary>
        private bool GetOneImage(string position_and_color_and_one_image)
        {
            if (position_and_color_and_one_image == null) position_and_color_and_one_image = default_position_and_color_and_one_image;
            string[] value = position_and_color_and_one_image.Split(',');
            if (int.Parse(value[4]) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 画像を貼る位置を計算します
        /// </summary>
        /// <param name="screen_max_X">何も合成するスクリーンがないときは0が返される</param>
        /// <param name="screen_max_Y"></param>
        /// <param name="screen_min_X"></param>
        /// <param name="screen_min_Y"></param>
        public void Calc(ref int screen_max_X, ref int screen_max_Y, ref int screen_min_X, ref int screen_min_Y)
        {
            // Finds the bounding box of all screens: min is the smallest left and top edge, and
            // the max outputs end as width and height of the box rather than right and bottom.
            // Screens at (0,0) 1920x1080 and (-1280,0) 1280x1024 give min (-1280,0) and outputs
            // 3200 by 1080.
            int[] screen_X = new int[screen_length];
            int[] screen_Y = new int[screen_length];
            int[] right_end = new int[screen_length];
            int[] bottom_end = new int[screen_length];

            for (int i = 0; i < screen_length; i++)
            {
                screen_X[i] = (int)(Screen.AllScreens[i].Bounds.Location.X * dpi_ratio);
                screen_Y[i] = (int)(Screen.AllScreens[i].Bounds.Location.Y * dpi_ratio);
                right_end[i] = (int)((Screen.AllScreens[i].Bounds.Width + Screen.AllScreens[i].Bounds.Location.X) * dpi_ratio);
                bottom_end[i] = (int)((Screen.AllScreens[i].Bounds.Height + Screen.AllScreens[i].Bounds.Location.Y) * dpi_ratio);
            }
            screen_min_X = screen_X[0];
            screen_min_Y = screen_Y[0];
            screen_max_X = right_end[0];
            screen_max_Y = bottom_end[0];

            for (int i = 0; i < screen_length; i++)
            {
                if (screen_X[i] < screen_min_X) screen_min_X = screen_X[i];
                if (screen_Y[i] < screen_min_Y) screen_min_Y = screen_Y[i];
            }

            // The extent is recomputed only when a larger right or bottom edge appears, so it ends
            // as the largest edge minus the minimum; seeding it from screen 0 covers the case
            // where screen 0 has the largest edge.
            int temp_screen_max_and_min_X = right_end[0] - screen_min_X;
            int temp_screen_max_and_min_Y = bottom_end[0] - screen_min_Y;
            for (int i = 0; i < screen_length; i++)
            {
                if (right_end[i] > screen_max_X)
                {
                    screen_max_X = right_end[i];
                    temp_screen_max_and_min_X = right_end[i] - screen_min_X;
                }
                if (bottom_end[i] > screen_max_Y)
                {
                    screen_max_Y = bottom_end[i];
                    temp_screen_max_and_min_Y = bottom_end[i] - screen_min_Y;
                }
            }
            screen_max_X = temp_screen_max_and_min_X;
            screen_max_Y = temp_screen_max_and_min_Y;
            // Recomputes the hit-test rectangles at full desktop scale, so after this call they no
            // longer match pbxMain until pbxMain_SizeChanged runs again.
            Calc(screen_max_X, screen_max_Y, 0, 0, false);
        }

        //wallpaper_line_screen_X, wallpaper_line_screen_Y, wallpaper_line_screen_width, wallpaper_line_screen_heightを計算
        private void Calc(int wallpaper_image_width, int wallpaper_image_height
            , int wallpaper_image_margin_X, int wallpaper_image_margin_Y, bool bool_make_thumbnail)
        {
            // Fills the wallpaper_line_screen arrays: the same bounding box as the public
            // overload, then each screen's rectangle shifted so the box's top-left becomes the
            // origin and, for previews, divided by one scale factor and centred inside the given
            // area.
            int[] screen_X = new int[screen_length];
            int[] screen_Y = new int[screen_length];
            int[] right_end = new int[screen_length];
            int[] bottom_end = new int[screen_length];

            for (int i = 0; i < screen_length; i++)
            {
                screen_X[i] = (int)(Screen.AllScreens[i].Bounds.Location.X * dpi_ratio);
                screen_Y[i] = (int)(Screen.AllScreens[i].Bounds.Location.Y * dpi_ratio);
                right_end[i] = (int)((Screen.AllScreens[i].Bounds.Width + Screen.AllScreens[i].Bounds.Location.X) * dpi_ratio);
                bottom_end[i] = (int)((Screen.AllScreens[i].Bounds.Height + Screen.AllScreens[i].Bounds.Location.Y) * dpi_ratio);
            }
            int screen_min_X = screen_X[0];
            int screen_min_Y = screen_Y[0];
            int screen_max_X = right_end[0];
            int screen_max_Y = bottom_end[0];

            for (int i = 0; i < screen_length; i++)
            {
                if (screen_X[i] < screen_min_X) screen_min_X = screen_X[i];
                if (screen_Y[i] < screen_min_Y) screen_min_Y = screen_Y[i];
            }

            int temp_screen_max_and_min_X = right_end[0] - screen_min_X;
            int temp_screen_max_and_min_Y = bottom_end[0] - screen_min_Y;
            for (int i = 0; i < screen_length; i++)
            {
                if (right_end[i] > screen_max_X)
                {
                    screen_max_X = right_end[i];
                    temp_screen_max_and_min_X = right_end[i] - screen_min_X;
                }
                if (bottom_end[i] > screen_max_Y)
                {
                    screen_max_Y = bottom_end[i];
                    temp_screen_max_and_min_Y = bottom_end[i] - screen_min_Y;
                }
            }
            screen_max_X = temp_screen_max_and_min_X;
            screen_max_Y = temp_screen_max_and_min_Y;

            // hi is desktop pixels per preview pixel; move_hori and move_vert centre the scaled
            // desktop along the axis that has room to spare.
            float hi = 1;//どのくらい縮めたか
            int move_hori = 0;
            int move_vert = 0;
            float hi_w = 1;
            float hi_h = 1;
            if (bool_make_thumbnail)
            {
                // Area size less one pixel and the margin is the space to fill, and the larger
                // ratio wins so the whole desktop fits. A 3200x1080 desktop in a 641x361 box gives
                // hi_w = 5 and hi_h = 3, so hi = 5 and move_vert = (361 - 216) / 2, truncated to
                // 72.
                hi_w = (float)screen_max_X / (float)(wallpaper_image_width - 1 - wallpaper_image_margin_X);
                hi_h = (float)screen_max_Y / (float)(wallpaper_image_height - 1 - wallpaper_image_margin_Y);
                if (hi_w > hi_h)
                {
                    hi = hi_w;
                    move_vert = (int)((wallpaper_image_height - screen_max_Y / hi) / 2);
                }
                else
                {
                    hi = hi_h;
                    move_hori = (int)((wallpaper_image_width - screen_max_X / hi) / 2);
                }
            }
            else
            {
                // Full-scale branch: hi stays 1 and nothing is centred, so the rectangles are
                // plain offsets within the desktop.
                wallpaper_image_width = screen_max_X;
                wallpaper_image_height = screen_max_Y;
            }

            for (int i = 0; i < screen_length; i++)
            {
                // Continuing the example, the screen at (0,0) 1920x1080 maps to x = (0 + 1280) / 5
                // = 256, y = 72, width 384 and height 216, and the screen at (-1280,0) maps to x =
                // 0 with width 256.
                wallpaper_line_screen_X[i] = (int)(((Screen.AllScreens[i].Bounds.Location.X + Math.Abs(screen_min_X)) / hi + move_hori) * dpi_ratio);
                wallpaper_line_screen_Y[i] = (int)(((Screen.AllScreens[i].Bounds.Location.Y + Math.Abs(screen_min_Y)) / hi + move_vert) * dpi_ratio);
                wallpaper_line_screen_W[i] = (int)(Screen.AllScreens[i].Bounds.Width / hi * dpi_ratio);
                wallpaper_line_screen_H[i] = (int)(Screen.AllScreens[i].Bounds.Height / hi * dpi_ratio);
            }
        }

        /// <summary>
        /// Full collection, then a wait for finalizers and a second collection, so objects released
        /// by those finalizers, such as images dropped after loading or drawing, are reclaimed in
        /// the same call.
        /// </summary>
        private void Collect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Redraw without a click point; passing false draws nothing.
        /// </summary>
        private void Draw_pbxMain(bool bool_refresh)
        {
            Draw_pbxMain(bool_refresh, 0, 0);
        }

        /// <summary>
        /// With bool_refresh true, builds the preview for pbxMain's current size from the working
        /// arrays; with false it returns without drawing.
        /// </summary>
        private void Draw_pbxMain(bool bool_refresh, int clicked_point_X, int clicked_point_Y)
        {
            if (bool_refresh)
            {
                Image wallpaper_image = zero_bitmap;

                // Size strings exist only for loaded images; empty slots stay null in both the
                // actual and the cache size arrays.
                string[] image_width = new string[screen_length];
                string[] image_height = new string[screen_length];
                string[] cache_image_width = new string[screen_length];
                string[] cache_image_height = new string[screen_length];
                for (int i = 0; i < screen_length; i++)
                {
                    if (main_images[i] != null)
                    {
                        image_width[i] = cache_image_width[i] = main_images[i].Width.ToString();
                        image_height[i] = cache_image_height[i] = main_images[i].Height.ToString();
                    }
                }
                // Passes the selected screen and the pbxMain size with zero margins; the image
                // comes back through the ref parameter, which starts as zero_bitmap.
                MW.MakeWallpaperImage(main_images, image_width, image_height, main_path, main_position_and_color_and_one_image
                    , true, true, true, selected_screen_number
                    , pbxMain.Width, pbxMain.Height, 0, 0
                    , interpolation_mode, ref wallpaper_image
                    , settings_class.one_dot, cache_image_width, cache_image_height, settings_class.yohaku, dpi_ratio);

                // The new bitmap is assigned before the old one is disposed, so pbxMain never
                // holds a disposed image; the built image is then copied onto it and released.
                Image old_image = pbxMain.Image;
                pbxMain.Image = new Bitmap(pbxMain.Width, pbxMain.Height);
                if (old_image != null) old_image.Dispose();
                Graphics g = Graphics.FromImage(pbxMain.Image);
                g.InterpolationMode = interpolation_mode;
                g.DrawImage(wallpaper_image, 0, 0);
                g.Dispose();
                wallpaper_image.Dispose();

                // Repaints the detail group after the preview changes.
                gbxDetail.Refresh();
            }
        }

        //リストを入力する
        private void InputList(string[][] s_i)
        {
            // Clears both lists on the calling thread, then replaces any running filler with a new
            // background thread that reads s_i through settings_input.
            lvwList.Items.Clear();
            imlThumbnail.Images.Clear();

            settings_input = s_i;
            // Only one filler runs at a time, because two would interleave their image and item
            // additions and pair thumbnails with the wrong items.
            AbortThread(thInputList);
            thInputList = new System.Threading.Thread(ThreadInputList);
            // A background thread does not keep the process alive when the application exits.
            thInputList.IsBackground = true;
            thInputList.Start();
        }

        //リストを実際に入力するスレッド
        private void ThreadInputList()
        {
            //止めたスレッドが送った追加を先に済ませてから空にする
            this.Invoke(new MethodInvoker(lvwList.Items.Clear));
            this.Invoke(new MethodInvoker(imlThumbnail.Images.Clear));
            if (settings_input != null)
            {
                // Row 0 is the working set, so listing starts at row 1; the stop flag is checked
                // once per row.
                for (int i = 1; i < settings_input.GetLength(0); i++)
                {
                    //止める指示があったら止まる
                    if (bool_return_th_input_list)
                    {
                        bool_return_th_input_list = false;
                        return;
                    }

                    // Tag filter: every non-empty word in tbxTag must occur as a whole word in the
                    // row's tag field; padding both sides with spaces makes "sea" match "sea blue"
                    // but not "seaside".
                    bool add_bool = true;
                    //タグによる足切り
                    if (tbxTag.Text != "")
                    {
                        add_bool = true;
                        string[] input_tags = tbxTag.Text.Split(' ');
                        for (int j = 0; j < input_tags.Length; j++)
                        {
                            if (input_tags[j] != "")
                            {
                                if (!(" " + settings[screen_length - 1][i][1 + 2 * screen_length] + " ").Contains(" " + input_tags[j] + " "))
                                {
                                    add_bool = false;
                                }
                            }
                        }
                    }

                    // For each screen, SearchCache supplies a thumbnail and the stored sizes; only
                    // when it returns null is the full file loaded here, and a file that cannot be
                    // loaded becomes zero_bitmap.
                    if (add_bool)
                    {
                        //取得する
                        Image[] images = new Image[screen_length];
                        string[] paths = new string[screen_length];
                        string[] position_and_color = new string[screen_length];
                        string[] cache_image_width = new string[screen_length];
                        string[] cache_image_height = new string[screen_length];
                        string[] original_image_width = new string[screen_length];
                        string[] original_image_height = new string[screen_length];
                        for (int j = 0; j < screen_length; j++)
                        {
                            paths[j] = "";
                            if (settings_input[i][1 + 2 * j] != "")
                            {
                                paths[j] = settings_input[i][1 + 2 * j];
                                Image image = SearchCache(settings_input[i][1 + 2 * j], ref cache_image_width[j], ref cache_image_height[j]
                                    , ref original_image_width[j], ref original_image_height[j]);
                                //未キャッシュのファイルであったら
                                if (image == null)
                                {
                                    try
                                    {
                                        if (IsJPG(settings_input[i][1 + 2 * j]))
                                        {
                                            JpegRotator jpegRotator = new JpegRotator(settings_input[i][1 + 2 * j]);
                                            images[j] = jpegRotator.RotatorImage();
                                        }
                                        else
                                        {
                                            images[j] = Image.FromFile(settings_input[i][1 + 2 * j]);
                                        }

                                        cache_image_width[j] = original_image_width[j] = images[j].Width.ToString();
                                        cache_image_height[j] = original_image_height[j] = images[j].Height.ToString();
                                    }
                                    catch
                                    {
                                        images[j] = zero_bitmap;
                                    }
                                }
                                else
                                {
                                    images[j] = image;
                                }
                            }
                            position_and_color[j] = settings_input[i][2 + 2 * j];
                        }

                        // Passes i - 1 as the list index, so each item's Tag is its row number
                        // minus one; ChangeSettings, DeleteSettings and the selection handler add
                        // one back.
                        AddList(images, cache_image_width, cache_image_height, paths, position_and_color
                            , settings_input[i][0], settings_input[i][1 + 2 * screen_length], i - 1, original_image_width, original_image_height);
                    }
                }
            }
            //ドラッグでリストを入替えたとき後は処理を追加しない
            if (bool_list_focus_change && lvwList.Items.Count > list_drag_selected_number)
            {
                // After a change or a drag, reselects the stored index once the list has enough
                // items; the selection event that follows only clears bool_list_focus_change.
                delegateListViewItemSelect inputedDelegate = new delegateListViewItemSelect(ListViewItemsSelect);
                if (bool_return_th_input_list) return;
                this.Invoke(inputedDelegate,list_drag_selected_number);
            }
        }

        //リストに選択を指示
        private delegate void delegateListViewItemSelect(int select_number);
        /// <summary>
        /// Runs on the UI thread through Invoke; selecting raises SelectedIndexChanged, and
        /// EnsureVisible scrolls the item into view.
        /// </summary>
        private void ListViewItemsSelect(int select_number)
        {
            lvwList.Items[select_number].Selected = true;
            lvwList.EnsureVisible(select_number);
        }

        /// <summary>
        /// 設定のリストを作成する
        /// </summary>
        /// <param name="paths"></param>
        /// <param name="setting_name"></param>
        /// <param name="list_item_number">Listの番号</param>
        private void AddList(Image[] images, string[] cache_image_width, string[] cache_image_height, string[] paths, string[] position_and_color
            , string setting_name, string setting_tag, int list_item_number, string[] original_image_width, string[] original_image_height)
        {
            // Builds one thumbnail image at the option thumbnail size and margins, then adds image
            // and item as a pair so that each item's ImageIndex equals its own position.
            Image wallpaper_image = zero_bitmap;
            MW.MakeWallpaperImage(
                images, cache_image_width, cache_image_height,
                paths, position_and_color,
                true, false, false, 0,
                settings_class.thumbnail_size_W, settings_class.thumbnail_size_H, settings_class.thumbnail_margin_X, settings_class.thumbnail_margin_Y,
                interpolation_mode, ref wallpaper_image
                , settings_class.one_dot, original_image_width, original_image_height, settings_class.yohaku, dpi_ratio);

            // From the list thread every control change goes through Invoke, and the stop flag is
            // re-checked before each call so a stop request ends the run between additions.
            if (this.InvokeRequired)
            {
                delegateImageListImagesAdd inputedDelegate = ImageListImagesAdd;
                if (bool_return_th_input_list) return;
                this.Invoke(inputedDelegate, wallpaper_image);

                delegateListViewItemsAdd listViewItemsAdd = ListViewItemsAdd;
                delegateListItemsTag listItemsTag = ListItemsTag;
                if (settings_class.name_at_list)
                {
                    if (bool_return_th_input_list) return;
                    // The second argument is the item count before this add; ListViewItemsAdd
                    // shows how the image index is chosen.
                    this.Invoke(listViewItemsAdd, setting_name, lvwList.Items.Count);
                    if (bool_return_th_input_list) return;
                    this.Invoke(listItemsTag,list_item_number);
                }
                else
                {
                    if (bool_return_th_input_list) return;
                    this.Invoke(listViewItemsAdd, "", lvwList.Items.Count);
                    if (bool_return_th_input_list) return;
                    this.Invoke(listItemsTag, list_item_number);
                }
            }
            else
            {
                // Called on the UI thread, as from AddSettings, so the list is changed directly.
                imlThumbnail.Images.Add(wallpaper_image);

                if (settings_class.name_at_list)
                {
                    lvwList.Items.Add(setting_name, lvwList.Items.Count);
                    lvwList.Items[lvwList.Items.Count - 1].Tag = list_item_number;
                }
                else
                {
                    lvwList.Items.Add("", lvwList.Items.Count);
                    lvwList.Items[lvwList.Items.Count - 1].Tag = list_item_number;
                }
            }


            //今適用している壁紙をキャッシュに追加
            for (int i = 0; i < screen_length; i++)
            {
                // Adds every currently loaded working image to the cache; AddCache returns null
                // without adding for empty or already cached paths, so repeating this per row does
                // not grow the cache.
                if (main_images[i] != null) AddCache(main_images[i], main_path[i]);
            }
        }

        //リスト挿入用デリゲート
        private delegate void delegateListViewItemsAdd(string setting_name, int list_items_count);
        /// <summary>
        /// Uses the item count at the moment it runs as the image index; because ImageListImagesAdd
        /// ran just before, that count is the index of the image just added.
        /// </summary>
        private void ListViewItemsAdd(string setting_name, int list_items_count)
        {
            lvwList.Items.Add(setting_name, lvwList.Items.Count);
        }
        //リストタグ挿入用デリゲート
        private delegate void delegateListItemsTag(int list_item_number);
        /// <summary>
        /// Tags the last item, so it must run right after ListViewItemsAdd for the same row.
        /// </summary>
        private void ListItemsTag(int list_item_number)
        {
            lvwList.Items[lvwList.Items.Count - 1].Tag = list_item_number;
        }
        //リストイメージ挿入用デリゲート
        private delegate void delegateImageListImagesAdd(Image maked_image);
        private void ImageListImagesAdd(Image maked_image)
        {
            imlThumbnail.Images.Add(maked_image);
        }

        //キャッシュの読み込みで許可する型
        private sealed class CacheBinder : SerializationBinder
        {
            /// <summary>
            /// Maps only these six type names to fixed types, ignoring the assembly name; anything
            /// else throws SerializationException, which LoadCache catches by starting an empty
            /// cache.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                switch (typeName)
                {
                    case "System.Object[][]":
                        return typeof(object[][]);
                    case "System.Object[]":
                        return typeof(object[]);
                    case "System.String[]":
                        return typeof(string[]);
                    case "System.Drawing.Image[]":
                        return typeof(Image[]);
                    case "System.Drawing.Image":
                        return typeof(Image);
                    case "System.Drawing.Bitmap":
                        return typeof(Bitmap);
                }
                throw new SerializationException(typeName);
            }
        }

        //設定ファイルの読み込みで許可する型
        private sealed class SettingsBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the named type from its assembly and accepts it only when IsSettingsType
            /// approves; an unresolvable name or any other type throws, which LoadSettingsBinary
            /// reports as a failed load.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type != null && IsSettingsType(type))
                {
                    return type;
                }
                throw new SerializationException(typeName);
            }

            /// <summary>
            /// Strips array ranks and List&lt;&gt; wrappers, then accepts types from the assembly
            /// that defines Settings, primitives, enums and string; List&lt;int&gt; passes through
            /// int, and string[][][] through string.
            /// </summary>
            private static bool IsSettingsType(Type type)
            {
                while (type.IsArray) type = type.GetElementType();
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    return IsSettingsType(type.GetGenericArguments()[0]);
                }
                return type.Assembly == typeof(Settings).Assembly || type.IsPrimitive || type.IsEnum || type == typeof(string);
            }
        }

        //以前のキャッシュを残す
        private void LoadCache()
        {
            // Reads the cache file beside the executable; a read or cast failure starts an empty
            // cache.
            if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\cache"))
            {
                try
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new CacheBinder();
                    using (FileStream fs = new FileStream(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\cache", FileMode.Open))
                    {
                        thumbnail_cache = (object[][])bf.Deserialize(fs);
                    }

                    // An outer length of 3 or 5 is an older layout: the file is deleted, and the
                    // recursive call, finding no file, starts an empty cache.
                    if (thumbnail_cache.GetLength(0) == 3 || thumbnail_cache.GetLength(0) == 5)
                    {
                        File.Delete(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\cache");
                        LoadCache();
                    }
                }
                catch
                {
                    NewCache();
                }
            }
            else
            {
                NewCache();
            }
        }

        /// <summary>
        /// Seven parallel arrays indexed by entry: 0 thumbnail Image, 1 source path, 2 last-write
        /// time as a string, 3 and 4 full image width and height, 5 and 6 thumbnail width and
        /// height.
        /// </summary>
        private void NewCache()
        {
            thumbnail_cache = new object[7][];
            thumbnail_cache[0] = new Image[0];
            thumbnail_cache[1] = new string[0];
            thumbnail_cache[2] = new string[0];
            thumbnail_cache[3] = new string[0];
            thumbnail_cache[4] = new string[0];
            thumbnail_cache[5] = new string[0];
            thumbnail_cache[6] = new string[0];
        }

        /// <summary>
        /// Drops cache entries whose path appears in no saved row, then writes the remaining
        /// entries to the cache file.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)] //キャッシュはリストを作るスレッドからも触るので、同時には動かさない
        private void SaveCache()
        {
            //settingsに使われていない画像を消す
            int delete_count = 0;
            // exist ends true when the path matches no path column in any row of any group; such
            // entries are counted and their image slot nulled, which also changes the in-memory
            // cache.
            for (int i = 0; i < thumbnail_cache[0].GetLength(0); i++)
            {
                bool exist = true;
                for (int j = 0; j < settings.Length; j++)
                {
                    if (settings[j] != null)
                    {
                        for (int k = 0; k < settings[j].GetLength(0); k++)
                        {
                            // Group j has j + 1 screens, so its path columns are 1, 3, and so on
                            // up to 1 + 2j.
                            for (int l = 0; l < j + 1; l++)
                            {
                                if ((string)thumbnail_cache[1][i] == settings[j][k][1 + 2 * l])
                                {
                                    exist = false;
                                }
                            }
                        }
                    }
                }
                if (exist)
                {
                    delete_count++;
                    thumbnail_cache[0][i] = null;
                }
            }

            // Copies non-null entries down by the number skipped so far; with paths [a, b, c] and
            // b pruned, c moves from index 2 to 1 in arrays of length 2.
            int skip_count = 0;
            object[][] temp_thumbnail_cache = new object[7][];
            temp_thumbnail_cache[0] = new Image[thumbnail_cache[0].GetLength(0) - delete_count];
            temp_thumbnail_cache[1] = new string[thumbnail_cache[0].GetLength(0) - delete_count];
            temp_thumbnail_cache[2] = new string[thumbnail_cache[0].GetLength(0) - delete_count];
            temp_thumbnail_cache[3] = new string[thumbnail_cache[0].GetLength(0) - delete_count];
            temp_thumbnail_cache[4] = new string[thumbnail_cache[0].GetLength(0) - delete_count];
            temp_thumbnail_cache[5] = new string[thumbnail_cache[0].GetLength(0) - delete_count];
            temp_thumbnail_cache[6] = new string[thumbnail_cache[0].GetLength(0) - delete_count];

            for (int i = 0; i < thumbnail_cache[0].GetLength(0); i++)
            {
                if (thumbnail_cache[0][i] == null)
                {
                    skip_count++;
                }
                else
                {
                    temp_thumbnail_cache[0][i - skip_count] = thumbnail_cache[0][i];
                    temp_thumbnail_cache[1][i - skip_count] = thumbnail_cache[1][i];
                    temp_thumbnail_cache[2][i - skip_count] = thumbnail_cache[2][i];
                    temp_thumbnail_cache[3][i - skip_count] = thumbnail_cache[3][i];
                    temp_thumbnail_cache[4][i - skip_count] = thumbnail_cache[4][i];
                    temp_thumbnail_cache[5][i - skip_count] = thumbnail_cache[5][i];
                    temp_thumbnail_cache[6][i - skip_count] = thumbnail_cache[6][i];
                }
            }
            // FileMode.Create truncates an existing file; only the compacted copy is written,
            // while thumbnail_cache keeps its length.
            BinaryFormatter bf = new BinaryFormatter();
            FileStream fs = new FileStream(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\cache", FileMode.Create);
            bf.Serialize(fs, temp_thumbnail_cache);
            fs.Close();
        }

        //ファイルの更新日時の変化に応じてキャッシュを更新する
        private void CheckCache()
        {
            // Refreshes entries whose file changed since caching: a different write-time string
            // reloads the file and rebuilds thumbnail and sizes, while a file that no longer
            // exists, or any failure, blanks the entry to null and empty strings.
            for (int i = 0; i < thumbnail_cache[0].GetLength(0); i++)
            {
                if (thumbnail_cache[1][i] != null)
                {
                    Image thumbnail_image;
                    Image image;

                    try
                    {
                        // Times are compared as their ToString text, the same form AddCache
                        // stores.
                        if ((string)thumbnail_cache[2][i] != (File.GetLastWriteTime((string)thumbnail_cache[1][i])).ToString())
                        {
                            //Refleshされるまでリストからの変化をチェックしない
                            if (File.Exists((string)thumbnail_cache[1][i]))
                            {
                                thumbnail_image = zero_bitmap;

                                if (IsJPG((string)thumbnail_cache[1][i]))
                                {
                                    JpegRotator jpegRotator = new JpegRotator((string)thumbnail_cache[1][i]);
                                    image = jpegRotator.RotatorImage();
                                }
                                else
                                {
                                    image = Image.FromFile((string)thumbnail_cache[1][i]);
                                }

                                //settings_class.thumbnail
                                float hi_w = (float)image.Width / (float)settings_class.thumbnail_size_W;
                                float hi_h = (float)image.Height / (float)settings_class.thumbnail_size_H;
                                // Fits the image inside the thumbnail box keeping its aspect
                                // ratio; 1920x1080 into 160x120 gives ratios 12 and 9, so the
                                // bitmap is 160 by 120 * 9 / 12 = 90.
                                if (hi_w > hi_h)
                                {
                                    thumbnail_image = new Bitmap(settings_class.thumbnail_size_W, (int)(settings_class.thumbnail_size_H * (hi_h / hi_w)));
                                }
                                else
                                {
                                    thumbnail_image = new Bitmap((int)(settings_class.thumbnail_size_W * (hi_w / hi_h)), settings_class.thumbnail_size_H);
                                }
                                Graphics g = Graphics.FromImage(thumbnail_image);
                                g.InterpolationMode = interpolation_mode;
                                g.DrawImage(image, 0, 0, thumbnail_image.Width, thumbnail_image.Height);
                                g.Dispose();

                                thumbnail_cache[0][i] = thumbnail_image;
                                thumbnail_cache[2][i] = (File.GetLastWriteTime((string)thumbnail_cache[1][i])).ToString();
                                thumbnail_cache[3][i] = image.Width.ToString();
                                thumbnail_cache[4][i] = image.Height.ToString();
                                thumbnail_cache[5][i] = thumbnail_image.Width.ToString();
                                thumbnail_cache[6][i] = thumbnail_image.Height.ToString();

                                image.Dispose();
                            }
                            else
                            {
                                // A file that no longer exists blanks the entry in place; the
                                // arrays keep their length.
                                thumbnail_cache[0][i] = null;
                                thumbnail_cache[1][i] = "";
                                thumbnail_cache[2][i] = "";
                                thumbnail_cache[3][i] = "";
                                thumbnail_cache[4][i] = "";
                                thumbnail_cache[5][i] = "";
                                thumbnail_cache[6][i] = "";
                            }
                        }
                    }
                    catch
                    {
                        thumbnail_cache[0][i] = null;
                        thumbnail_cache[1][i] = "";
                        thumbnail_cache[2][i] = "";
                        thumbnail_cache[3][i] = "";
                        thumbnail_cache[4][i] = "";
                        thumbnail_cache[5][i] = "";
                        thumbnail_cache[6][i] = "";
                    }
                }
            }
        }

        /// <summary>
        /// Cache in the layout built by NewCache; LoadCache must run before any other cache method,
        /// since all of them index it directly.
        /// </summary>
        object[][] thumbnail_cache;
        /// <summary>
        /// Appends a thumbnail of cache_image for image_path when that path is not cached yet and
        /// returns it; an empty path or an existing entry returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)] //キャッシュはリストを作るスレッドからも触るので、同時には動かさない
        private Image AddCache(Image cache_image, string image_path)
        {
            if (image_path == null || image_path == "")
            {
                return null;
            }
            // exist stays true only when no entry has this exact path.
            bool exist = true;
            for (int i = 0; i < thumbnail_cache[0].GetLength(0); i++)
            {
                if ((string)thumbnail_cache[1][i] == image_path)
                {
                    exist = false;
                }
            }

            if (exist)
            {
                // Each of the seven arrays is copied out, reallocated one longer and copied back,
                // so the new entry lands at the old length.
                Image[] temp_image = new Image[thumbnail_cache[0].GetLength(0)];
                string[] temp_path = new string[thumbnail_cache[1].GetLength(0)];
                string[] temp_write_time = new string[thumbnail_cache[2].GetLength(0)];
                string[] temp_cache_width = new string[thumbnail_cache[3].GetLength(0)];
                string[] temp_cache_height = new string[thumbnail_cache[4].GetLength(0)];
                string[] temp_original_width = new string[thumbnail_cache[5].GetLength(0)];
                string[] temp_original_height = new string[thumbnail_cache[6].GetLength(0)];
                thumbnail_cache[0].CopyTo(temp_image, 0);
                thumbnail_cache[1].CopyTo(temp_path, 0);
                thumbnail_cache[2].CopyTo(temp_write_time, 0);
                thumbnail_cache[3].CopyTo(temp_cache_width, 0);
                thumbnail_cache[4].CopyTo(temp_cache_height, 0);
                thumbnail_cache[5].CopyTo(temp_original_width, 0);
                thumbnail_cache[6].CopyTo(temp_original_height, 0);

                thumbnail_cache[0] = new Image[temp_image.Length + 1];
                thumbnail_cache[1] = new string[temp_path.Length + 1];
                thumbnail_cache[2] = new string[temp_write_time.Length + 1];
                thumbnail_cache[3] = new string[temp_cache_width.Length + 1];
                thumbnail_cache[4] = new string[temp_cache_height.Length + 1];
                thumbnail_cache[5] = new string[temp_original_width.Length + 1];
                thumbnail_cache[6] = new string[temp_original_height.Length + 1];
                temp_image.CopyTo(thumbnail_cache[0], 0);
                temp_path.CopyTo(thumbnail_cache[1], 0);
                temp_write_time.CopyTo(thumbnail_cache[2], 0);
                temp_cache_width.CopyTo(thumbnail_cache[3], 0);
                temp_cache_height.CopyTo(thumbnail_cache[4], 0);
                temp_original_width.CopyTo(thumbnail_cache[5], 0);
                temp_original_height.CopyTo(thumbnail_cache[6], 0);

                Image thumbnail_image = zero_bitmap;
                //settings_class.thumbnail
                float hi_w = (float)cache_image.Width / (float)settings_class.thumbnail_size_W;
                float hi_h = (float)cache_image.Height / (float)settings_class.thumbnail_size_H;
                // Same aspect fit as CheckCache.
                if (hi_w > hi_h)
                {
                    thumbnail_image = new Bitmap(settings_class.thumbnail_size_W, (int)(settings_class.thumbnail_size_H * (hi_h / hi_w)));
                }
                else
                {
                    thumbnail_image = new Bitmap((int)(settings_class.thumbnail_size_W * (hi_w / hi_h)), settings_class.thumbnail_size_H);
                }
                Graphics g = Graphics.FromImage(thumbnail_image);
                g.InterpolationMode = interpolation_mode;
                g.DrawImage(cache_image, 0, 0, thumbnail_image.Width, thumbnail_image.Height);

                thumbnail_cache[0][temp_image.Length] = thumbnail_image;
                thumbnail_cache[1][temp_image.Length] = image_path;
                thumbnail_cache[2][temp_image.Length] = File.GetLastWriteTime(image_path).ToString();
                thumbnail_cache[3][temp_image.Length] = cache_image.Width.ToString();
                thumbnail_cache[4][temp_image.Length] = cache_image.Height.ToString();
                thumbnail_cache[5][temp_image.Length] = thumbnail_image.Width.ToString();
                thumbnail_cache[6][temp_image.Length] = thumbnail_image.Height.ToString();

                g.Dispose();
                // The returned thumbnail is the object stored in the cache, so disposing it would
                // break later SearchCache hits.
                return thumbnail_image;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Looks up a thumbnail by exact path string, creating and caching one when the file
        /// exists; returns null when the file does not exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)] //キャッシュはリストを作るスレッドからも触るので、同時には動かさない
        private Image SearchCache(string image_path, ref string cache_image_width, ref string cache_image_height
            , ref string original_image_width, ref string original_image_height)
        {
            for (int i = 0; i < thumbnail_cache[0].GetLength(0); i++)
            {
                if ((string)thumbnail_cache[1][i] == image_path)
                {
                    // A hit reports fields 3 and 4, the full image size, through both size pairs.
                    cache_image_width = (string)thumbnail_cache[3][i];
                    cache_image_height = (string)thumbnail_cache[4][i];
                    original_image_width = (string)thumbnail_cache[3][i];
                    original_image_height = (string)thumbnail_cache[4][i];
                    return (Image)thumbnail_cache[0][i];
                }
            }

            // A miss loads the full image, through JpegRotator for JPEG files, records its size,
            // caches a thumbnail and disposes the full image.
            if (File.Exists(image_path))
            {
                Image cache_image;
                if (IsJPG(image_path))
                {
                    JpegRotator jpegRotator = new JpegRotator(image_path);
                    cache_image = jpegRotator.RotatorImage();
                }
                else
                {
                    cache_image = Image.FromFile(image_path);
                }
                cache_image_width = original_image_width = cache_image.Width.ToString();
                cache_image_height = original_image_height = cache_image.Height.ToString();
                Image thumbnail_image = AddCache(cache_image, image_path);
                cache_image.Dispose();
                return thumbnail_image;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lets the user pick a file for one screen, starting from the current path; a cancelled
        /// dialog leaves everything unchanged.
        /// </summary>
        private void SelectFile(int selected_screen_number)
        {
            openFileDialog1.Filter = "画像ファイル(*.bmp,jpg,png,gif)|*.bmp;*.jpg;*.png;*.gif|すべてのファイル(*.*)|*.*";
            openFileDialog1.FileName = tbxPath.Text;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    tbxPath.Text = openFileDialog1.FileName;
                    if (IsJPG(openFileDialog1.FileName))
                    {
                        JpegRotator jpegRotator = new JpegRotator(openFileDialog1.FileName);
                        main_images[selected_screen_number] = jpegRotator.RotatorImage();
                    }
                    else
                    {
                        main_images[selected_screen_number] = Image.FromFile(openFileDialog1.FileName);
                    }
                }
                catch
                {
                    // A file that fails to load clears both the path box and the image slot, so
                    // main_path receives an empty string below.
                    MessageBox.Show("対応していないファイル形式です。");
                    tbxPath.Text = "";
                    main_images[selected_screen_number] = null;
                }
                // The path comes from tbxPath, which is empty after a failed load.
                main_path[selected_screen_number] = tbxPath.Text;
                Draw_pbxMain(true);
            }
        }

        /// <summary>
        /// Returns one screen to an empty slot with the default layout and redraws; the saved list
        /// is not touched.
        /// </summary>
        private void DeleteFile(int selected_screen_number)
        {
            main_images[selected_screen_number] = null;
            main_path[selected_screen_number] = "";
            main_position_and_color_and_one_image[selected_screen_number] = default_position_and_color_and_one_image;
            Draw_pbxMain(true);
        }

        /// <summary>
        /// Rebuilds every layout string: the selected screen takes position, color and flag from
        /// the controls, and other screens keep their fields with the flag rewritten as parsed.
        /// </summary>
        private void MakeMainPositionAndColorAndOneImage()
        {
            for (int i = 0; i < screen_length; i++)
            {
                if (i == selected_screen_number)
                {
                    // With cbxOneImage checked, the selected screen gets flag 0 and screen 0 is
                    // also set to flag 0 with its own position and color; for selected screen 1,
                    // index 3 and black this gives "3,0,0,0,0".
                    if (cbxOneImage.Checked)
                    {
                        main_position_and_color_and_one_image[selected_screen_number]
                            = cbxPosition.SelectedIndex.ToString() + "," + pbxBackColor.BackColor.R.ToString() + "," + pbxBackColor.BackColor.G.ToString() + "," + pbxBackColor.BackColor.B.ToString() + ",0";
                        main_position_and_color_and_one_image[0]
                            = GetPosition(main_position_and_color_and_one_image[0]) + "," + GetBackColor(main_position_and_color_and_one_image[0]).R.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[0]).G.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[0]).B.ToString() + ",0";
                    }
                    else
                    {
                        main_position_and_color_and_one_image[selected_screen_number]
                            = cbxPosition.SelectedIndex.ToString() + "," + pbxBackColor.BackColor.R.ToString() + "," + pbxBackColor.BackColor.G.ToString() + "," + pbxBackColor.BackColor.B.ToString() + ",1";
                    }
                }
                else
                {
                    // Other screens are rewritten with the same values, so a flag that parses to 0
                    // stays 0 and any other value becomes 1.
                    if (GetOneImage(main_position_and_color_and_one_image[i]))
                    {
                        main_position_and_color_and_one_image[i]
                            = GetPosition(main_position_and_color_and_one_image[i]) + "," + GetBackColor(main_position_and_color_and_one_image[i]).R.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[i]).G.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[i]).B.ToString() + ",0";
                    }
                    else
                    {
                        main_position_and_color_and_one_image[i]
                            = GetPosition(main_position_and_color_and_one_image[i]) + "," + GetBackColor(main_position_and_color_and_one_image[i]).R.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[i]).G.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[i]).B.ToString() + ",1";
                    }
                }
            }
        }

        /// <summary>
        /// Simple mode hides the list, splitter and list buttons and lets the preview fill the
        /// panel; leaving it docks the preview left and restores the name and tag inputs from the
        /// saved visibility flags.
        /// </summary>
        private void SetSimplemode(bool bool_simplemode)
        {
            if (bool_simplemode)
            {
                lblListName.Visible = false;
                lblListTag.Visible = false;
                tbxListName.Visible = false;
                tbxListTag.Visible = false;
                pnlView.Dock = DockStyle.Fill;
            }
            else
            {
                pnlView.Dock = DockStyle.Left;
                lblListName.Visible = settings_class.name_visible;
                lblListTag.Visible = settings_class.tag_visible;
                tbxListName.Visible = settings_class.name_visible;
                tbxListTag.Visible = settings_class.tag_visible;
            }
            pnlList.Visible = !bool_simplemode;
            splMain.Visible = !bool_simplemode;
            lblList.Visible = !bool_simplemode;
            btnListAdd.Visible = !bool_simplemode;
            btnListChange.Visible = !bool_simplemode;
            btnListDelete.Visible = !bool_simplemode;
        }

        /// <summary>
        /// Maps the current mode to the stored number 0 to 6; any mode not listed reports 6, the
        /// HighQualityBicubic number.
        /// </summary>
        private int GetInterpolationMode()
        {
            switch (interpolation_mode)
            {
                case System.Drawing.Drawing2D.InterpolationMode.Low:
                    return 0;
                case System.Drawing.Drawing2D.InterpolationMode.High:
                    return 1;
                case System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor:
                    return 2;
                case System.Drawing.Drawing2D.InterpolationMode.Bilinear:
                    return 3;
                case System.Drawing.Drawing2D.InterpolationMode.Bicubic:
                    return 4;
                case System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear:
                    return 5;
                case System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic:
                    return 6;
                default:
                    return 6;
            }
        }

        /// <summary>
        /// Inverse of GetInterpolationMode; a number outside 0 to 6 leaves interpolation_mode as it
        /// was.
        /// </summary>
        private void SetInterpolationMode(int interpolation_mode_number)
        {
            switch (interpolation_mode_number)
            {
                case 0:
                    interpolation_mode = System.Drawing.Drawing2D.InterpolationMode.Low;
                    break;
                case 1:
                    interpolation_mode = System.Drawing.Drawing2D.InterpolationMode.High;
                    break;
                case 2:
                    interpolation_mode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    break;
                case 3:
                    interpolation_mode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                    break;
                case 4:
                    interpolation_mode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;
                    break;
                case 5:
                    interpolation_mode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    break;
                case 6:
                    interpolation_mode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    break;
            }
        }

        /// <summary>
        /// Appends the working set as a new saved row named and tagged from tbxListName and
        /// tbxListTag: existing rows go into a rectangular buffer, the group is reallocated one row
        /// longer, the buffer is copied back and the new row is filled.
        /// </summary>
        private void AddSettings()
        {
            string[,] copy_settings;
            //copy
            if (settings[screen_length - 1] == null)
            {
                // With no group for this screen count the buffer has one empty row, and the
                // two-row group built here is replaced by the reallocation below.
                copy_settings = new string[1, 2 + 2 * screen_length];
                settings[screen_length - 1] = new string[1 + 1][];
                settings[screen_length - 1][0] = new string[2 + 2 * screen_length];

                settings[screen_length - 1][0][0] = "";
                for (int i = 0; i < screen_length; i++)
                {
                    settings[screen_length - 1][0][1 + 2 * i] = main_path[i];
                    settings[screen_length - 1][0][2 + 2 * i] = main_position_and_color_and_one_image[i];
                }
                settings[screen_length - 1][0][1 + 2 * screen_length] = "";
            }
            else
            {
                // Rows that are null leave their buffer cells null.
                copy_settings = new string[settings[screen_length - 1].GetLength(0), 2 + 2 * screen_length];
                for (int i = 0; i < settings[screen_length - 1].GetLength(0); i++)
                {
                    for (int j = 0; j < 2 + 2 * screen_length; j++)
                    {
                        if (settings[screen_length - 1][i] != null)
                        {
                            copy_settings[i, j] = settings[screen_length - 1][i][j];
                        }
                    }
                }
            }

            //add
            settings[screen_length - 1] = new string[copy_settings.GetLength(0) + 1][];
            // Every row except the last is rebuilt from the buffer as a fresh array of length 2 +
            // 2n.
            for (int i = 0; i < settings[screen_length - 1].GetLength(0) - 1; i++)
            {
                settings[screen_length - 1][i] = new string[2 + 2 * screen_length];
                for (int j = 0; j < 2 + 2 * screen_length; j++)
                {
                    settings[screen_length - 1][i][j] = copy_settings[i, j];
                }
            }
            // The last row is the new entry.
            settings[screen_length - 1][settings[screen_length - 1].GetLength(0) - 1] = new string[2 + 2 * screen_length];

            settings[screen_length - 1][settings[screen_length - 1].GetLength(0) - 1][0] = tbxListName.Text;
            for (int i = 0; i < screen_length; i++)
            {
                settings[screen_length - 1][settings[screen_length - 1].GetLength(0) - 1][1 + 2 * i] = main_path[i];
                settings[screen_length - 1][settings[screen_length - 1].GetLength(0) - 1][2 + 2 * i] = main_position_and_color_and_one_image[i];
            }
            settings[screen_length - 1][settings[screen_length - 1].GetLength(0) - 1][1 + 2 * screen_length] = tbxListTag.Text;

            //caches
            string[] width = new string[screen_length];
            // Both size pairs take the loaded images' actual sizes; empty slots stay null.
            string[] height = new string[screen_length];
            string[] cache_width = new string[screen_length];
            string[] cache_height = new string[screen_length];
            for (int i = 0; i < screen_length; i++)
            {
                if (main_images[i] != null)
                {
                    width[i] = cache_width[i] = main_images[i].Width.ToString();
                    height[i] = cache_height[i] = main_images[i].Height.ToString();
                }
            }

            // Called on the UI thread, so AddList adds the image and item directly; the index
            // passed is the item count, which becomes the new item's Tag.
            AddList(main_images, width, height
                , main_path, main_position_and_color_and_one_image
                , tbxListName.Text, tbxListTag.Text, lvwList.Items.Count, cache_width, cache_height);

            // Selecting the new item raises SelectedIndexChanged, which loads the same row back
            // into the editor.
            lvwList.Items[lvwList.Items.Count - 1].Selected = true;
            lvwList.EnsureVisible(lvwList.Items.Count - 1);

            //タグの重複を消す
            bool_maked_tags = false;
            // Merges only the new row's tag words into the tag lists, leaving bool_maked_tags true
            // afterwards.
            MakeAndSetTagsList(true, tbxListTag.Text);
        }

        /// <summary>
        /// Overwrites the selected saved row with the working set and both text boxes, then
        /// rebuilds the list; does nothing unless exactly one item is selected.
        /// </summary>
        private void ChangeSettings()
        {
            if (lvwList.SelectedItems.Count == 1)
            {
                // The rebuild reselects this index, and the flag makes that reselection skip
                // loading the row.
                bool_list_focus_change = true;
                list_drag_selected_number = lvwList.SelectedIndices[0];

                // Tag plus one is the row index.
                settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][0] = tbxListName.Text;
                for (int i = 0; i < screen_length; i++)
                {
                    settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * i] = main_path[i];
                    settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][2 + 2 * i] = main_position_and_color_and_one_image[i];
                }
                settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * screen_length] = tbxListTag.Text;

                // Rebuilds so the thumbnail and name reflect the edited row.
                InputList(settings[screen_length - 1]);

                //タグの重複を消す
                bool_maked_tags = false;
            }
        }

        /// <summary>
        /// Removes the selected saved row and its list item without a full rebuild, renumbers the
        /// items after it, and loads whichever item becomes selected into the editor.
        /// </summary>
        private void DeleteSettings()
        {
            if (lvwList.SelectedItems.Count == 1)
            {
                int focused_item_number = lvwList.SelectedIndices[0];
                //copy
                string[,] copy = new string[settings[screen_length - 1].GetLength(0), 2 + 2 * screen_length];
                // Row contents go into a rectangular buffer so the group can be reallocated one
                // row shorter.
                for (int i = 0; i < settings[screen_length - 1].GetLength(0); i++)
                {
                    copy[i, 0] = settings[screen_length - 1][i][0];
                    for (int j = 0; j < screen_length; j++)
                    {
                        copy[i, 1 + 2 * j] = settings[screen_length - 1][i][1 + 2 * j];
                        copy[i, 2 + 2 * j] = settings[screen_length - 1][i][2 + 2 * j];
                    }
                    copy[i, 1 + 2 * screen_length] = settings[screen_length - 1][i][1 + 2 * screen_length];
                }

                //settings
                int plus_settings = 0;
                // Source rows are read at i + plus_settings, which becomes 1 from the deleted row
                // on; deleting Tag 1 (row 2) from rows 0 to 3 keeps rows 0, 1 and the old row 3.
                settings[screen_length - 1] = new string[copy.GetLength(0) - 1][];
                for (int i = 0; i < settings[screen_length - 1].GetLength(0); i++)
                {
                    if (i == int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1)
                    {
                        plus_settings = 1;
                    }
                    settings[screen_length - 1][i] = new string[2 + 2 * screen_length];
                    settings[screen_length - 1][i][0] = copy[i + plus_settings, 0];
                    for (int j = 0; j < screen_length; j++)
                    {
                        settings[screen_length - 1][i][1 + 2 * j] = copy[i + plus_settings, 1 + 2 * j];
                        settings[screen_length - 1][i][2 + 2 * j] = copy[i + plus_settings, 2 + 2 * j];
                    }
                    settings[screen_length - 1][i][1 + 2 * screen_length] = copy[i + plus_settings, 1 + 2 * screen_length];
                }

                // Image and item are removed at the same index so they stay paired; BeginUpdate
                // holds painting until EndUpdate.
                lvwList.BeginUpdate();
                imlThumbnail.Images.RemoveAt(focused_item_number);
                lvwList.Items.RemoveAt(focused_item_number);

                if (lvwList.Items.Count > 0)
                {
                    if (lvwList.Items.Count > focused_item_number)
                    {
                        //listview
                        for (int i = 0; i < lvwList.Items.Count - focused_item_number; i++)
                        {
                            // Later items get Tag reduced by one to keep Tag equal to row minus
                            // one, and their ImageIndex is reset because removing from the image
                            // list shifted later images down; Tag is a string here, and every
                            // reader goes through ToString and int.Parse, so both forms work.
                            lvwList.Items[focused_item_number + i].Tag = (int.Parse(lvwList.Items[focused_item_number + i].Tag.ToString()) - 1).ToString();
                            lvwList.Items[focused_item_number + i].ImageIndex = focused_item_number + i;
                        }

                        // Selects the item that took the removed one's place, or the new last item
                        // when the last one was removed; with an empty list nothing is selected
                        // and the editor keeps its values.
                        lvwList.Items[focused_item_number].Selected = true;
                        lvwList.Items[focused_item_number].Focused = true;
                    }
                    else if (lvwList.Items.Count == focused_item_number)
                    {
                        lvwList.Items[lvwList.Items.Count - 1].Selected = true;
                        lvwList.Items[lvwList.Items.Count - 1].Focused = true;
                    }

                    //next info set

                    for (int i = 0; i < screen_length; i++)
                    {
                        //最初からResetしないと、ちょこちょこ不具合が発生する
                        if (File.Exists(settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * i]))
                        {
                            if (IsJPG(settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * i]))
                            {
                                JpegRotator jpegRotator = new JpegRotator(settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * i]);
                                main_images[i] = jpegRotator.RotatorImage();
                            }
                            else
                            {
                                main_images[i] = Image.FromFile(settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * i]);
                            }
                        }
                        else
                        {
                            main_images[i] = null;
                        }
                        main_path[i] = settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * i];
                        main_position_and_color_and_one_image[i] = settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][2 + 2 * i];
                    }
                    // Syncs the editor controls with the loaded row; the checkbox follows screen
                    // 0's flag, while path, position and color follow the selected screen.
                    tbxPath.Text = main_path[selected_screen_number];
                    cbxPosition.SelectedIndex = GetPosition(main_position_and_color_and_one_image[selected_screen_number]);

                    cbxOneImage.Checked = GetOneImage(main_position_and_color_and_one_image[0]);
                    pbxBackColor.BackColor = GetBackColor(main_position_and_color_and_one_image[selected_screen_number]);

                    tbxListName.Text = settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][0];

                    tbxListTag.Text = settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * screen_length];

                    //screen
                    Draw_pbxMain(true);
                }
                // Painting resumes; the tag list is rebuilt in full the next time it is shown.
                lvwList.EndUpdate();

                //タグの重複を消す
                bool_maked_tags = false;
            }
        }

        /// <summary>
        /// Ensures settings.bin exists, then loads it. Without settings.bin, a settings.txt with
        /// the Ver1.3 header is converted once and deleted, and other headers report a failure.
        /// Returns false whenever loading failed, and Form1_Load then exits.
        /// </summary>
        private bool LoadSettingsFile()
        {
            if (!File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.bin"))
            {
                settings_class = new Settings();

                // settings_class starts as a fresh Settings here so the text parser can store
                // options into it.
                if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.txt"))
                {
                    string[] settings_file = File.ReadAllLines(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.txt", Encoding.GetEncoding("Shift_JIS"));
                    if (settings_file[0] != "MultiWallpaper設定ファイル Ver1.3")
                    {
                        // The Ver1.0 to Ver1.2 headers go to the string overload, which handles
                        // only the Ver1.3 header, so they end in its message and a false result.
                        if (settings_file[0] == "MultiWallpaper設定ファイル Ver1.0" || settings_file[0] == "MultiWallpaper設定ファイル Ver1.1" || settings_file[0] == "MultiWallpaper設定ファイル Ver1.2")
                        {
                            try
                            {
                                if (!LoadSettingsFile(settings_file[0])) return false;
                                settings_file = File.ReadAllLines(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.txt", Encoding.GetEncoding("Shift_JIS"));
                            }
                            catch
                            {
                                MessageBox.Show("設定ファイルの読み込みに失敗しました。\nsettings.txtファイル内容の修正を行うか、ファイルを消去して初期化してください。");
                                return false;
                            }
                        }
                        else
                        {
                            MessageBox.Show("設定ファイルの読み込みに失敗しました。\nsettings.txtファイル内容の修正を行うか、ファイルを消去して初期化してください。");
                            return false;
                        }
                    }
                    // Parses the Ver1.3 text into settings_class and settings.
                    if (!LoadSettingsFile("MultiWallpaper設定ファイル Ver1.3"))
                    {
                        MessageBox.Show("設定ファイルの読み込みに失敗しました。\nsettings.txtファイル内容の修正を行うか、ファイルを消去して初期化してください。");
                        return false;
                    }
                    // Once parsed, the text file is deleted and the data, including the saved
                    // rows, is written to settings.bin.
                    File.Delete(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.txt");
                    SaveSettingsBinary(true, false, false);
                }
                // Writes settings_class without wallpaper data whenever settings.bin was absent,
                // so the file exists before it is read back below.
                SaveSettingsBinary(false, false, false);
            }

            // The settings object is always reloaded from the binary file, even right after it was
            // written.
            return LoadSettingsBinary(settings_file_ver);

        }

        /// <summary>
        /// Deserializes settings_class, checks its name field, upgrades older versions, then copies
        /// window, option and tag state into the form and loads row 0 of the group for the current
        /// screen count into the editor.
        /// </summary>
        private bool LoadSettingsBinary(int settings_file_ver)
        {
            BinaryFormatter bf;
            FileStream fs;
            try
            {
                bf = new BinaryFormatter();
                bf.Binder = new SettingsBinder();
                fs = new FileStream(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\settings.bin", FileMode.Open);
                settings_class = (Settings)bf.Deserialize(fs);
                fs.Close();
            }
            catch
            {
                MessageBox.Show("設定ファイル（settings.bin）の読み込みに失敗しました。\r\n設定ファイルを削除して初期化するか、作者に連絡してください。");
                return false;
            }
            // A file that deserializes with allowed types still fails here unless its name field
            // matches.
            if (settings_class.settings_file_name != settings_file_name)
            {
                MessageBox.Show("この設定ファイル（settings.bin）はMultiWallpaper用の設定ファイルではありません。");
                return false;
            }

            //ファイルバージョンが違うとき
            if (settings_class.settings_file_ver != settings_file_ver)
            {
                // Upgrades fall through with goto: 2 deep-copies wallpaper_datas and sets
                // doubleclick_close, 3 becomes 4, and 4 becomes 5 with an empty ignore_monitors
                // list, so a version 3 file runs case 3 then case 4. Version 0 is accepted
                // unchanged and any other value is refused. The upgrade stays in memory until the
                // next save.
                switch (settings_class.settings_file_ver)
                {
                    case 0:
                        break;
                    case 4:
                        settings_class.settings_file_ver = 5;
                        settings_class.ignore_monitors = new System.Collections.Generic.List<int>();
                        break;
                    case 3:
                        settings_class.settings_file_ver = 4;
                        goto case 4;
                    case 2:
                        string[][][] copy_settings = new string[10][][];
                        for (int i = 0; i < 10; i++)
                        {
                            // The copy stops at the first null group, and within a group at the
                            // first null row.
                            if (settings_class.wallpaper_datas[i] == null) break;
                            copy_settings[i] = new string[settings_class.wallpaper_datas[i].Length][];
                            for (int j = 0; j < settings_class.wallpaper_datas[i].Length; j++)
                            {
                                if (settings_class.wallpaper_datas[i][j] == null)
                                {
                                    copy_settings[i][j] = null;
                                    break;
                                }
                                copy_settings[i][j] = new string[settings_class.wallpaper_datas[i][j].Length];
                                for (int k = 0; k < settings_class.wallpaper_datas[i][j].Length; k++)
                                {
                                    if (settings_class.wallpaper_datas[i][j][k] == null)
                                    {
                                        copy_settings[i][j][k] = null;
                                    }
                                    else
                                    {
                                        copy_settings[i][j][k] = settings_class.wallpaper_datas[i][j][k];
                                    }
                                }
                            }
                        }
                        settings_class.wallpaper_datas = new string[10][][];
                        copy_settings.CopyTo(settings_class.wallpaper_datas, 0);
                        settings_class.doubleclick_close = true;
                        settings_class.settings_file_ver = 3;
                        goto case 3;
                    default:
                        MessageBox.Show("設定ファイル（settings.bin）が読み込めないバージョンのファイルです。\r\n設定ファイルを削除して初期化するか、以前実行したバージョンのMultiWallpaperを使用してください。");
                        return false;
                }
            }

            // Window geometry is applied here, before Form1_Load decides the window state.
            this.Top = settings_class.window_top;
            this.Left = settings_class.window_left;
            this.Height = settings_class.window_height;
            this.Width = settings_class.window_width;
            if (settings_class.window_maximized)
            {
                WindowState = FormWindowState.Maximized;
            }
            pnlView.Width = settings_class.panel_view_width;

            lblListName.Visible = tbxListName.Visible = settings_class.name_visible;
            lblListTag.Visible = tbxListTag.Visible = pnlTag.Visible = settings_class.tag_visible;
            SetSimplemode(settings_class.simple_mode);
            MW.mw_bool_option_old_mw_mode = settings_class.use_registry;
            SetInterpolationMode(settings_class.interpolation_mode_number);

            // Array.Clone copies only the outer array, so settings and
            // settings_class.wallpaper_datas share each group's row arrays, and
            // ChangeSavePathToFull below rewrites paths in both.
            settings = (string[][][])settings_class.wallpaper_datas.Clone();

            //相対パスを絶対パスにする
            if (settings_class.save_relative_path) ChangeSavePathToFull(settings);

            // MW.ignore_monitors takes the same List instance that settings_class holds.
            MW.ignore_monitors = settings_class.ignore_monitors;

            //タグ登録
            if (settings_class.tag_data == null)
            {
                // A file without tag data gets an empty list so SaveSettingsBinary can clear and
                // refill it.
                settings_class.tag_data = new List<string>();
            }
            else
            {
                for (int i = 0; i < settings_class.tag_data.Count; i++)
                {
                    tags_form.AddTag(settings_class.tag_data[i]);
                }
            }

            // With no rows for this screen count, a one-row group with null cells is created and
            // the editor starts empty.
            if (settings[screen_length - 1] == null || settings[screen_length - 1].Length == 0)
            {
                settings[screen_length - 1] = new string[1][];
                settings[screen_length - 1][0] = new string[2 + 2 * screen_length];

                for (int i = 0; i < screen_length; i++)
                {
                    main_path[i] = "";
                    main_position_and_color_and_one_image[i] = default_position_and_color_and_one_image;
                }
            }
            else if (settings[screen_length - 1] != null || settings[screen_length - 1].Length > 0)
            {
                // Otherwise row 0 feeds the editor; files that do not exist leave their image slot
                // null.
                for (int i = 0; i < screen_length; i++)
                {
                    main_path[i] = settings[screen_length - 1][0][1 + i * 2];
                    if (File.Exists(main_path[i]))
                    {
                        if (IsJPG(main_path[i]))
                        {
                            JpegRotator jpegRotator = new JpegRotator(main_path[i]);
                            main_images[i] = jpegRotator.RotatorImage();
                        }
                        else
                        {
                            main_images[i] = Image.FromFile(main_path[i]);
                        }
                    }
                    main_position_and_color_and_one_image[i] = settings[screen_length - 1][0][2 + i * 2];
                    tbxPath.Text = main_path[0];
                    // A null layout for screen 0 is replaced before the controls are set from it,
                    // and the controls are set from screen 0 on every pass.
                    if (main_position_and_color_and_one_image[0] == null) main_position_and_color_and_one_image[0] = default_position_and_color_and_one_image;

                    cbxPosition.SelectedIndex = GetPosition(main_position_and_color_and_one_image[0]);
                    pbxBackColor.BackColor = GetBackColor(main_position_and_color_and_one_image[0]);
                    cbxOneImage.Checked = GetOneImage(main_position_and_color_and_one_image[0]);
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the working arrays into row 0 of the current group; that row must already exist.
        /// </summary>
        private void SaveNowSettings()
        {
            for (int i = 0; i < screen_length; i++)
            {
                settings[screen_length - 1][0][1 + i * 2] = main_path[i];
                settings[screen_length - 1][0][2 + i * 2] = main_position_and_color_and_one_image[i];
            }
        }

        //バイナリの方に保存
        private bool SaveSettingsBinary(bool save_wallpaper_datas, bool save_smwc_settings, bool apply_window_position)
        {
            // With save_wallpaper_datas, row 0 is refreshed from the working arrays first, so the
            // stored copy includes the current editor state; null groups and rows stay null in the
            // copy.
            if (save_wallpaper_datas)
            {
                SaveNowSettings();
                //今の設定は完全なパスのまま残し、保存する写しだけを相対パスにする
                settings_class.wallpaper_datas = Array.ConvertAll(settings, rows => rows == null ? null : Array.ConvertAll(rows, row => row == null ? null : (string[])row.Clone()));
                if (settings_class.save_relative_path)
                {
                    ChangeSavePathToRelative(settings_class.wallpaper_datas);
                }
            }

            // Window geometry is recorded only when requested.
            if (apply_window_position)
            {
                settings_class.window_top = this.Top;
                settings_class.window_left = this.Left;
                settings_class.window_width = this.Width;
                settings_class.window_height = this.Height;
                settings_class.window_maximized = WindowState == FormWindowState.Maximized;
            }
            // The hidden-monitor list and the tags held by tags_form are copied in on every save.
            settings_class.ignore_monitors = MW.ignore_monitors;

            //タグ保存
            settings_class.tag_data.Clear();
            for (int i = 0; i < tags_form.GetAllTags().Length; i++)
            {
                settings_class.tag_data.Add(tags_form.GetAllTags()[i]);
            }

            //ファイル保存
            BinaryFormatter bf = new BinaryFormatter();
            // FileMode.Create replaces the whole file.
            FileStream fs = new FileStream(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\settings.bin", FileMode.Create);
            bf.Serialize(fs, settings_class);
            fs.Close();


            //Simple MultiWallpaper Changer連携（更新通知）
            if (settings_class.smwc_settings)
            {
                // When the handoff is enabled and requested and the external path exists,
                // registers an IPC server channel named smwc2, publishes a ClassFileInfo object at
                // "message", starts the program with /r, and returns false so callers neither exit
                // nor finish closing; m_msg_OnTrance then sends the data and exits. A wrong path
                // shows a message and the method returns true.
                if (save_smwc_settings)
                {
                    if (File.Exists(settings_class.smwc_path))
                    {
                        //Remoting
                        IpcServerChannel ipcChannel = new IpcServerChannel("smwc2");
                        ChannelServices.RegisterChannel(ipcChannel, true);

                        //通信用クラスの作成と登録
                        RemotingNS.ClassFileInfo MyRcObj = new RemotingNS.ClassFileInfo();

                        //イベントハンドラの追加(イベントをトランスファする)
                        MyRcObj.OnTrance += new RemotingNS.ClassFileInfo.CallEventHandler(this.m_msg_OnTrance);

                        //RemotingServicesクラスで公開
                        RemotingServices.Marshal(MyRcObj, "message", typeof(RemotingNS.ClassFileInfo));

                        //Simple MultiWallpaper Changer起動
                        hProcess = System.Diagnostics.Process.Start(settings_class.smwc_path, "/r");

                        // Blocks until the started program is waiting for input.
                        hProcess.WaitForInputIdle();

                        return false;
                    }
                    else
                    {
                        MessageBox.Show("Simple MultiWallpaper Changerのパスが正しく指定されていません。");
                    }
                }
            }

            return true;
        }

        //IPC設定変更通知
        public void m_msg_OnTrance(RemotingNS.ClassFileInfo.ClassFileInfoEventArg e)
        {
            // Runs when the published object raises OnTrance: connects as an IPC client to the
            // message object on the smwc port, sends settings_class.wallpaper_datas, ignores any
            // send failure, and always exits.
            RemotingNS.ClassFileInfo obj = null;
            IpcClientChannel ipcChannel = new IpcClientChannel();
            ChannelServices.RegisterChannel(ipcChannel, true);

            obj = (RemotingNS.ClassFileInfo)Activator.GetObject(typeof(RemotingNS.ClassFileInfo), "ipc://smwc/message");
            try
            {
                obj.DataTrance(settings_class.wallpaper_datas);
            }
            catch
            {
            }
            finally
            {
                //渡し終えたので、閉じるときにもう一度チャンネルを登録して渡さない
                this.FormClosing -= Form1_FormClosing;
                Application.Exit();
            }
        }

        //テキストの方で保存されていた物を引用
        private bool LoadSettingsFile(string ver)
        {
            // Parses the Ver1.3 text format section by section: an options block of "label:value"
            // lines up to a blank line, a window block of six lines, and blocks of saved rows per
            // screen count. Any parse failure shows a message and returns false, and any other
            // header is refused.
            switch (ver)
            {
                case "MultiWallpaper設定ファイル Ver1.3":
                    string[] settings_file = File.ReadAllLines(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\settings.txt", Encoding.GetEncoding("Shift_JIS"));

                    int start_write_number = 0;

                    try
                    {
                        for (int i = 1; i < settings_file.Length; i++)
                        {
                            if (settings_file[i] == "--オプション--")
                            {
                                // Each option line is tried against labels of 6, 8, 9 and 10
                                // characters, the label including its colon, and the rest of the
                                // line is the value; a line must be longer than the label, so a
                                // label with no value is skipped.
                                for (int j = 1; settings_file[i + j] != ""; j++)
                                {
                                    string temp = "";
                                    if (settings_file[i + j].Length > 6)
                                    {
                                        temp = settings_file[i + j].Substring(0, 6);

                                        switch (temp)
                                        {
                                            case "名前欄表示:":
                                                settings_class.name_visible = bool.Parse(settings_file[i + j].Remove(0, 6));
                                                lblListName.Visible = tbxListName.Visible = settings_class.name_visible;
                                                break;

                                            case "タグ欄表示:":
                                                settings_class.tag_visible = bool.Parse(settings_file[i + j].Remove(0, 6));
                                                lblListTag.Visible = tbxListTag.Visible = pnlTag.Visible = settings_class.tag_visible;
                                                break;
                                        }
                                    }
                                    if (settings_file[i + j].Length > 8)
                                    {
                                        temp = settings_file[i + j].Substring(0, 8);

                                        switch (temp)
                                        {
                                            case "シンプルモード:":
                                                settings_class.simple_mode = bool.Parse(settings_file[i + j].Remove(0, 8));
                                                SetSimplemode(settings_class.simple_mode);
                                                break;

                                            case "リスト名前表示:":
                                                settings_class.name_at_list = bool.Parse(settings_file[i + j].Remove(0, 8));
                                                break;

                                            case "レジストリ設定:":
                                                settings_class.use_registry = bool.Parse(settings_file[i + j].Remove(0, 8));
                                                MW.mw_bool_option_old_mw_mode = settings_class.use_registry;
                                                break;
                                        }
                                    }
                                    if (settings_file[i + j].Length > 9)
                                    {
                                        temp = settings_file[i + j].Substring(0, 9);

                                        switch (temp)
                                        {
                                            case "リスト画像余白横:":
                                                settings_class.thumbnail_margin_X = int.Parse(settings_file[i + j].Remove(0, 9));
                                                break;

                                            case "リスト画像余白縦:":
                                                settings_class.thumbnail_margin_Y = int.Parse(settings_file[i + j].Remove(0, 9));
                                                break;

                                            case "画像補完方法番号:":
                                                SetInterpolationMode(int.Parse(settings_file[i + j].Remove(0, 9)));
                                                settings_class.interpolation_mode_number = int.Parse(settings_file[i + j].Remove(0, 9));
                                                break;
                                        }
                                    }
                                    if (settings_file[i + j].Length > 10)
                                    {
                                        temp = settings_file[i + j].Substring(0, 10);

                                        switch (temp)
                                        {
                                            case "リスト画像サイズ幅:":
                                                settings_class.thumbnail_size_W = int.Parse(settings_file[i + j].Remove(0, 10));
                                                break;

                                            case "リスト画像サイズ高:":
                                                settings_class.thumbnail_size_H = int.Parse(settings_file[i + j].Remove(0, 10));
                                                break;
                                        }
                                    }
                                }
                                i++;
                                start_write_number = 9;
                            }
                            else if (settings_file[i] == "--ウィンドウ設定--")
                            {
                                // The six lines after the window header are top, left, height,
                                // width, maximized flag and preview panel width, applied to the
                                // form and stored in settings_class.
                                settings_class.window_top = this.Top = int.Parse(settings_file[i + 1]);
                                settings_class.window_left = this.Left = int.Parse(settings_file[i + 2]);
                                settings_class.window_height = this.Height = int.Parse(settings_file[i + 3]);
                                settings_class.window_width = this.Width = int.Parse(settings_file[i + 4]);
                                if (bool.Parse(settings_file[i + 5]))
                                {
                                    settings_class.window_maximized = true;
                                    WindowState = FormWindowState.Maximized;
                                }
                                settings_class.panel_view_width = pnlView.Width = int.Parse(settings_file[i + 6]);
                                start_write_number += 6;
                            }
                            else
                            {
                                // A combination header numbered k starts the rows for k + 1
                                // screens; each row spans 2 + 2(k + 1) lines: "Name:" plus the
                                // name, a path line and a layout line per screen, then the tag
                                // line, so for k = 1 a row is six lines.
                                for (int k = 0; k < 100; k++)
                                {
                                    if (settings_file[i] == "--組み合わせ保存" + k + "--")
                                    {
                                        int inputed_number = 0;
                                        int character_plus_number = 2 + (k + 1) * 2;

                                        string temp = "";
                                        // Counts consecutive rows whose first line starts with
                                        // "Name:"; the loop also counts the first failing check,
                                        // so the decrement after it leaves the row count. Two rows
                                        // followed by another line end with inputed_number 2.
                                        do
                                        {
                                            if (i + 1 + character_plus_number * inputed_number < settings_file.Length && (settings_file[i + 1 + character_plus_number * inputed_number]).Length >= 5)
                                            {
                                                temp = settings_file[i + 1 + character_plus_number * inputed_number].Substring(0, 5);
                                            }
                                            else
                                            {
                                                temp = "";
                                            }
                                            inputed_number++;
                                        } while (temp == "Name:");
                                        inputed_number--;

                                        settings[k] = new string[inputed_number][];
                                        for (int l = 0; l < inputed_number; l++)
                                        {
                                            // The name is the first line minus its five-character
                                            // prefix; path m and layout m follow, and the tag line
                                            // is last.
                                            settings[k][l] = new string[2 + 2 * (k + 1)];
                                            settings[k][l][0] = settings_file[i + 1 + l * character_plus_number].Remove(0, 5);
                                            for (int m = 0; m < k + 1; m++)
                                            {
                                                settings[k][l][1 + m * 2] = settings_file[i + 2 + 2 * m + l * character_plus_number];
                                                settings[k][l][2 + m * 2] = settings_file[i + 3 + 2 * m + l * character_plus_number];
                                            }
                                            settings[k][l][1 + 2 * (k + 1)] = settings_file[i + 4 + 2 * k + l * character_plus_number];
                                        }

                                        // The group for the current screen count also loads row 0
                                        // into the editor, or resets the editor when the group has
                                        // no rows.
                                        if (k == screen_length - 1)
                                        {
                                            if (inputed_number == 0)
                                            {
                                                settings[screen_length - 1] = new string[1][];
                                                settings[screen_length - 1][0] = new string[2 + 2 * screen_length];

                                                for (int j = 0; j < screen_length; j++)
                                                {
                                                    main_path[j] = "";
                                                    main_position_and_color_and_one_image[j] = default_position_and_color_and_one_image;
                                                }
                                            }
                                            else
                                            {
                                                for (int j = 0; j < screen_length; j++)
                                                {
                                                    main_path[j] = settings[k][0][1 + j * 2];
                                                    if (File.Exists(main_path[j]))
                                                    {
                                                        if (IsJPG(main_path[j]))
                                                        {
                                                            JpegRotator jpegRotator = new JpegRotator(main_path[j]);
                                                            main_images[j] = jpegRotator.RotatorImage();
                                                        }
                                                        else
                                                        {
                                                            main_images[j] = Image.FromFile(main_path[j]);
                                                        }
                                                    }
                                                    main_position_and_color_and_one_image[j] = settings[k][0][2 + j * 2];
                                                    tbxPath.Text = main_path[0];
                                                    cbxPosition.SelectedIndex = GetPosition(main_position_and_color_and_one_image[0]);
                                                    pbxBackColor.BackColor = GetBackColor(main_position_and_color_and_one_image[0]);
                                                    cbxOneImage.Checked = GetOneImage(main_position_and_color_and_one_image[0]);
                                                }
                                            }
                                        }
                                        // Skips the lines just read; the for loop's own increment
                                        // then moves to the line after the last row.
                                        i += inputed_number * character_plus_number;
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show("設定ファイルの読み込みに失敗しました。\nsettings.txtファイル内容の修正を行うか、ファイルを消去して初期化してください。");
                        return false;
                    }
                    break;

                // Only the Ver1.3 header is handled; every other value shows this message and
                // returns false.
                default:
                    MessageBox.Show("申し訳ありませんが、ver0.8より前の設定ファイル（settings.txt）には対応しておりません。\r\nver0.8～0.82を使い設定ファイルを更新するか、settings.txtを削除して初期化してください。");
                    return false;
            }
            return true;
        }
        //Thread係りのメソッド

        //スレッドを止める
        private void AbortThread(Thread thread)
        {
            // Stops a live thread with Thread.Abort; for the list thread the stop flag is raised
            // first so it can return at its next check, then cleared once Abort has been called.
            if (thread != null)
            {
                if (thread.IsAlive)
                {
                    if (thread == thInputList)
                    {
                        bool_return_th_input_list = true;
                    }
                    thread.Abort();
                    bool_return_th_input_list = false;
                }
            }
        }

        //どれがjpgファイルか判定
        private bool IsJPG(string file_path)
        {
            // Case-insensitive extension test: "a.JPEG" and "b.jpg" count as JPEG and "c.jpe" does
            // not; JPEG files are loaded through JpegRotator instead of Image.FromFile.
            return Path.GetExtension(file_path).ToLower() == ".jpg" || Path.GetExtension(file_path).ToLower() == ".jpeg";
        }

        #region パスの変換

        /// <summary>
        /// Rewrites every path column of every row as a path relative to the executable's folder;
        /// names, layouts and tags are left as they are.
        /// </summary>
        private void ChangeSavePathToRelative(string[][][] settings)
        {
            // The trailing backslash makes the folder URI a directory, so MakeRelativeUri resolves
            // against the folder itself rather than its parent.
            Uri uri_current = new System.Uri(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\");

            for (int i = 0; i < settings.Length; i++)
            {
                if (settings[i] != null)
                {
                    for (int j = 0; j < settings[i].Length; j++)
                    {
                        if (settings[i][j] != null)
                        {
                            for (int k = 0; k < i + 1; k++)
                            {
                                Uri uri = new Uri(uri_current, settings[i][j][1 + 2 * k]);
                                settings[i][j][1 + 2 * k] = uri_current.MakeRelativeUri(uri).ToString();
                                // MakeRelativeUri yields forward slashes and percent escapes;
                                // unescaping and swapping separators turns "img/a%20b.jpg" into
                                // "img\a b.jpg".
                                settings[i][j][1 + 2 * k] = Uri.UnescapeDataString(settings[i][j][1 + 2 * k]).Replace('/', '\\');
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes the process current directory the executable's folder so Path.GetFullPath resolves
        /// stored relative paths against it; the current directory stays changed for the rest of
        /// the run.
        /// </summary>
        private void ChangeSavePathToFull(string[][][] settings)
        {
            Environment.CurrentDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            for (int i = 0; i < settings.Length; i++)
            {
                if (settings[i] != null)
                {
                    for (int j = 0; j < settings[i].Length; j++)
                    {
                        if (settings[i][j] != null)
                        {
                            for (int k = 0; k < i + 1; k++)
                            {
                                // Empty paths are skipped because Path.GetFullPath throws on an
                                // empty string; absolute paths resolve to themselves.
                                if (settings[i][j][1 + 2 * k] != "") settings[i][j][1 + 2 * k] = Path.GetFullPath(settings[i][j][1 + 2 * k]);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region イベント関係

        #region Form1

        /// <summary>
        /// Prepares the form: sets defaults, subscribes to display changes, honours the tray
        /// argument, then loads settings and cache and sizes the preview; a failed settings load
        /// exits without saving.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            cbxPosition.SelectedIndex = 0;
            // Display changes call SystemEvents_DisplaySettingChanged, which reapplies the
            // settings for the new screen layout.
            SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingChanged);

            pbxMain.AllowDrop = true;
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            //Form
            string[] cmd = System.Environment.GetCommandLineArgs();
            // With -t or /t the window stays minimized and the tray icon is shown; with no
            // argument the window is shown further below; any other argument keeps the minimized,
            // off-taskbar state set in InitializeComponent.
            if (cmd.Length > 1)
            {
                if (cmd[1] == "-t" || cmd[1] == "/t")
                {
                    this.WindowState = FormWindowState.Minimized;
                    notifyIcon.Visible = true;
                }
            }

            //初期化
            for (int i = 0; i < screen_length; i++)
            {
                // All slots start empty, so screens without stored data stay empty.
                main_images[i] = null;
                main_path[i] = "";
                main_position_and_color_and_one_image[i] = default_position_and_color_and_one_image;
            }

            if (LoadSettingsFile())
            {
                // The cache is loaded, then checked against file write times before any thumbnail
                // uses it.
                LoadCache();
                CheckCache();

                //サムネイルを作り直す
                Calc(settings_class.thumbnail_size_W, settings_class.thumbnail_size_H, settings_class.thumbnail_margin_X, settings_class.thumbnail_margin_Y, true);

                //Draw_pbxMainで{cbxPosition.SelectIndex = GetPosition(main_position_and_color_and_one_image[0]);}が実行されないようにする
                bool_cbxposition = true; 
                // Only a start without arguments shows the window, restoring the saved maximized
                // state.
                if (cmd.Length == 1)
                {
                    this.ShowInTaskbar = true;
                    if (settings_class.window_maximized)
                    {
                        this.WindowState = FormWindowState.Maximized;
                    }
                    else
                    {
                        this.WindowState = FormWindowState.Normal;
                    }
                }
                //Monoでは最小化から戻してもサイズが変わらないため、ここで一度計算して描く
                pbxMain_SizeChanged(pbxMain, EventArgs.Empty);

                //LVM_SETICONSPACING
                int wallpaper_width = settings_class.thumbnail_size_W + settings_class.thumbnail_margin_X;
                // Same icon spacing packing as SettingsApplication, applied once at startup.
                int wallpaper_height = settings_class.thumbnail_size_H + settings_class.thumbnail_margin_Y;
                int pix = wallpaper_width & 0x7FFF;
                pix |= (wallpaper_height & 0x7FFF) * 0x10000;
                SendMessage(lvwList.Handle, LVM_SETICONSPACING, 0, (IntPtr)pix);
                imlThumbnail.ImageSize = new System.Drawing.Size(settings_class.thumbnail_size_W, settings_class.thumbnail_size_H);
            }
            else
            {
                // Unhooking FormClosing keeps the exit from writing over the settings file that
                // failed to load.
                this.FormClosing -= Form1_FormClosing;
                Application.Exit();
            }

        }

        /// <summary>
        /// Finishes startup once the form is visible: shows the preview, hands this form to
        /// tags_form, fills the list when saved rows exist beyond row 0, and collects garbage left
        /// from loading.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            pbxMain.Visible = true;

            tags_form.form1 = this;

            //リストセットはFormが完全に表示されてからする
            if (settings[screen_length - 1] != null && settings[screen_length - 1].GetLength(0) > 1)
            {
                // More than one row means at least one saved combination besides the working set.
                InputList(settings[screen_length - 1]);
            }
            Collect();
        }

        /// <summary>
        /// Saves options, window position and tags but not the working rows; a false result, which
        /// comes only from starting the IPC handoff, cancels the close until the handoff exits.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!(SaveSettingsBinary(false, true, true)))
            {
                e.Cancel = true;
            }
        }

        #endregion

        /// <summary>
        /// Writes the working set into row 0, then builds the full-size image with zero target size
        /// and margins and passes it to MW.SetWallpaperImage before disposing it.
        /// </summary>
        private void ApplyWallpaper()
        {
            SaveNowSettings();

            Image wallpaper_image = zero_bitmap;

            //cash
            string[] image_width = new string[screen_length];
            string[] image_height = new string[screen_length];
            string[] cache_image_width = new string[screen_length];
            string[] cache_image_height = new string[screen_length];
            for (int i = 0; i < screen_length; i++)
            {
                if (main_images[i] != null)
                {
                    image_width[i] = cache_image_width[i] = main_images[i].Width.ToString();
                    image_height[i] = cache_image_height[i] = main_images[i].Height.ToString();
                }
            }

            MW.MakeWallpaperImage(main_images, image_width, image_height, main_path, main_position_and_color_and_one_image
                , false, false, false, 0
                , 0, 0, 0, 0
                , interpolation_mode, ref wallpaper_image
                , settings_class.one_dot, cache_image_width, cache_image_height, settings_class.yohaku, dpi_ratio);

            MW.SetWallpaperImage(wallpaper_image);
            wallpaper_image.Dispose();

            Collect();
        }

        /// <summary>
        /// Applies, prunes and writes the cache, and saves everything; exits only when no IPC
        /// handoff was started. Application.Exit raises FormClosing, which saves once more without
        /// the wallpaper rows.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            ApplyWallpaper();
            SaveCache();
            if (SaveSettingsBinary(true, true, true))
            {
                AbortThread(thInputList);
                Application.Exit();
            }
        }

        /// <summary>
        /// Exits without applying; FormClosing still runs, writing settings_class without
        /// refreshing its rows from the working set and, with the handoff enabled, starting it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            AbortThread(thInputList);
            Application.Exit();
        }

        /// <summary>
        /// Same as OK without the handoff and without exiting.
        /// </summary>
        private void btnApplication_Click(object sender, EventArgs e)
        {
            ApplyWallpaper();
            SaveCache();
            SaveSettingsBinary(true, false, true);
        }

        /// <summary>
        /// Sends the options to the dialog as one "/"-joined string in opt.Tag and reads them back
        /// from the same field in the same order: 0 simple mode, 1 name in list, 2 name visible, 3
        /// tag visible, 4 interpolation number, 5 and 6 thumbnail width and height, 7 and 8
        /// margins, 9 registry, 10 one_dot, 11 relative paths, 12 handoff enabled, 13 handoff path,
        /// 14 double-click closes, 15 yohaku.
        /// </summary>
        private void btnOption_Click(object sender, EventArgs e)
        {
            this.Tag = "";
            option opt = new option();
            opt.Tag = settings_class.simple_mode.ToString() + "/" + settings_class.name_at_list.ToString() + "/" + settings_class.name_visible.ToString() + "/"
                + settings_class.tag_visible.ToString() + "/" + GetInterpolationMode().ToString() + "/" + settings_class.thumbnail_size_W.ToString() + "/"
                + settings_class.thumbnail_size_H.ToString() + "/" + settings_class.thumbnail_margin_X.ToString() + "/" + settings_class.thumbnail_margin_Y.ToString() + "/"
                + settings_class.use_registry.ToString() + "/" + settings_class.one_dot + "/" + settings_class.save_relative_path + "/" + settings_class.smwc_settings + "/"
                + settings_class.smwc_path + "/" + settings_class.doubleclick_close + "/" + settings_class.yohaku.ToString();
            opt.ShowDialog(this);
            // An empty Tag after the dialog leaves every option as it was.
            if ((string)opt.Tag != "")
            {
                string[] values = opt.Tag.ToString().Split('/');
                settings_class.simple_mode = bool.Parse(values[0]);
                settings_class.name_at_list = bool.Parse(values[1]);

                settings_class.name_visible = bool.Parse(values[2]);
                lblListName.Visible = settings_class.name_visible;
                tbxListName.Visible = settings_class.name_visible;

                settings_class.tag_visible = bool.Parse(values[3]);
                lblListTag.Visible = settings_class.tag_visible;
                tbxListTag.Visible = settings_class.tag_visible;
                pnlTag.Visible = settings_class.tag_visible;
                // Hiding the tag panel also clears the filter, and clearing a non-empty filter
                // rebuilds the list through tbxTag_TextChanged.
                if (!pnlTag.Visible)
                {
                    tbxTag.Text = "";
                }

                SetInterpolationMode(int.Parse(values[4]));
                settings_class.interpolation_mode_number = int.Parse(values[4]);

                settings_class.thumbnail_size_W = int.Parse(values[5]);
                settings_class.thumbnail_size_H = int.Parse(values[6]);
                settings_class.thumbnail_margin_X = int.Parse(values[7]);
                settings_class.thumbnail_margin_Y = int.Parse(values[8]);

                settings_class.use_registry = bool.Parse(values[9]);
                settings_class.one_dot = bool.Parse(values[10]);
                MW.mw_bool_option_old_mw_mode = settings_class.use_registry;

                settings_class.save_relative_path = bool.Parse(values[11]);
                settings_class.smwc_settings = bool.Parse(values[12]);
                settings_class.smwc_path = values[13];

                settings_class.doubleclick_close = bool.Parse(values[14]);

                settings_class.yohaku = bool.Parse(values[15]);

                SetSimplemode(settings_class.simple_mode);
            }
            opt.Dispose();

            // Reapplies spacing and thumbnail size, redraws and rebuilds the list even when the
            // dialog was cancelled.
            SettingsApplication();

            Draw_pbxMain(true);

            InputList(settings[screen_length - 1]);
        }

        private void btnListAdd_Click(object sender, EventArgs e)
        {
            AddSettings();
        }

        private void btnListChange_Click(object sender, EventArgs e)
        {
            ChangeSettings();
        }

        private void btnListDelete_Click(object sender, EventArgs e)
        {
            DeleteSettings();
        }

        /// <summary>
        /// Calls Draw_pbxMain with false, which draws nothing.
        /// </summary>
        private void pbxMain_Paint(object sender, PaintEventArgs e)
        {
            Draw_pbxMain(false);
        }

        /// <summary>
        /// In per-screen mode a press selects the screen under the pointer, skipping screens for
        /// which MW.CheckIgnoreScreenNumber returns true, loads its slot into the controls and
        /// redraws; pressing outside every screen keeps the previous selection and shows the
        /// background menu.
        /// </summary>
        private void pbxMain_MouseDown(object sender, MouseEventArgs e)
        {
            if (!cbxOneImage.Checked)
            {
                pbxMain.ContextMenuStrip = contextMenuViewBackground;
                for (int i = 0; i < screen_length; i++)
                {
                    if (!MW.CheckIgnoreScreenNumber(i) && wallpaper_line_screen_X[i] < e.X && e.X < wallpaper_line_screen_X[i] + wallpaper_line_screen_W[i] && wallpaper_line_screen_Y[i] < e.Y && e.Y < wallpaper_line_screen_Y[i] + wallpaper_line_screen_H[i])
                    {
                        selected_screen_number = i;
                        pbxMain.ContextMenuStrip = contextMenuView;
                    }
                }
                tbxPath.Text = main_path[selected_screen_number];

                // Changing cbxOneImage or cbxPosition here raises their handlers, which rebuild
                // the layout strings from the controls.
                cbxOneImage.Checked = GetOneImage(main_position_and_color_and_one_image[selected_screen_number]);
                pbxBackColor.BackColor = GetBackColor(main_position_and_color_and_one_image[selected_screen_number]);
                cbxPosition.SelectedIndex = GetPosition(main_position_and_color_and_one_image[selected_screen_number]);
                Draw_pbxMain(true, e.X, e.Y);
            }
        }

        /// <summary>
        /// In per-screen mode, selects the screen under the pointer without the hidden-screen
        /// check, syncs the controls and opens the file dialog only when a screen was hit; in
        /// one-image mode it always picks the file for screen 0.
        /// </summary>
        private void pbxMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!cbxOneImage.Checked)
            {
                bool bool_no_monitor = true;
                pbxMain.ContextMenuStrip = null;
                for (int i = 0; i < screen_length; i++)
                {
                    if (wallpaper_line_screen_X[i] < e.X && e.X < wallpaper_line_screen_X[i] + wallpaper_line_screen_W[i] && wallpaper_line_screen_Y[i] < e.Y && e.Y < wallpaper_line_screen_Y[i] + wallpaper_line_screen_H[i])
                    {
                        selected_screen_number = i;
                        pbxMain.ContextMenuStrip = contextMenuView;
                        bool_no_monitor = false;
                    }
                }
                tbxPath.Text = main_path[selected_screen_number];
                cbxPosition.SelectedIndex = GetPosition(main_position_and_color_and_one_image[selected_screen_number]);

                cbxOneImage.Checked = GetOneImage(main_position_and_color_and_one_image[selected_screen_number]);
                pbxBackColor.BackColor = GetBackColor(main_position_and_color_and_one_image[selected_screen_number]);
                // false means no repaint here; SelectFile redraws after a choice.
                Draw_pbxMain(false, e.X, e.Y);
                if (!bool_no_monitor) SelectFile(selected_screen_number);
            }
            else
            {
                SelectFile(0);
            }
        }

        /// <summary>
        /// The first dropped file must open with Image.FromFile, otherwise a message is shown and
        /// the preview redrawn. The window title set by DragOver decides the target: the spread
        /// title puts the file on screen 0 with flag 0, any other title puts it on the selected
        /// screen and sets screen 0's flag to 1.
        /// </summary>
        private void pbxMain_DragDrop(object sender, DragEventArgs e)
        {
            string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);

            bool can_file_open = true;
            try
            {
                Image.FromFile(fileNames[0]).Dispose();
            }
            catch
            {
                MessageBox.Show("対応していないファイル形式です");
                this.Text = settings_file_name;
                Draw_pbxMain(true);
                can_file_open = false;
            }

            if (can_file_open)
            {
                if (this.Text == "MultiWallpaper　全ての画面に広げる")
                {
                    tbxPath.Text = fileNames[0];
                    if (IsJPG(fileNames[0]))
                    {
                        JpegRotator jpegRotator = new JpegRotator(fileNames[0]);
                        main_images[0] = jpegRotator.RotatorImage();
                    }
                    else
                    {
                        main_images[0] = Image.FromFile(fileNames[0]);
                    }
                    main_path[0] = tbxPath.Text;
                    main_position_and_color_and_one_image[0] = GetPosition(main_position_and_color_and_one_image[0]) + "," + GetBackColor(main_position_and_color_and_one_image[0]).R.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[0]).G.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[0]).B.ToString() + ",0";
                    // When the box changes, cbxOneImage_CheckedChanged rebuilds the layout strings
                    // and redraws.
                    cbxOneImage.Checked = true;
                }
                else
                {
                    tbxPath.Text = fileNames[0];
                    if (IsJPG(fileNames[0]))
                    {
                        JpegRotator jpegRotator = new JpegRotator(fileNames[0]);
                        main_images[selected_screen_number] = jpegRotator.RotatorImage();
                    }
                    else
                    {
                        main_images[selected_screen_number] = Image.FromFile(fileNames[0]);
                    }
                    main_path[selected_screen_number] = tbxPath.Text;
                    main_position_and_color_and_one_image[0] = GetPosition(main_position_and_color_and_one_image[0]) + "," + GetBackColor(main_position_and_color_and_one_image[0]).R.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[0]).G.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[0]).B.ToString() + ",1";
                    cbxOneImage.Checked = false;
                }
                Draw_pbxMain(true);
            }
        }

        /// <summary>
        /// Marks a drag in progress and accepts only file drops.
        /// </summary>
        private void pbxMain_DragEnter(object sender, DragEventArgs e)
        {
            bool_on_drag = true;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Ends the drag and restores the normal title.
        /// </summary>
        private void pbxMain_DragLeave(object sender, EventArgs e)
        {
            bool_on_drag = false;
            this.Text = settings_file_name;
        }

        /// <summary>
        /// While a drag is over the preview, hit-tests the pointer; a position outside every screen
        /// sets the spread title that DragDrop reads, and every move redraws.
        /// </summary>
        private void pbxMain_DragOver(object sender, DragEventArgs e)
        {
            if (bool_on_drag)
            {
                // DragEventArgs reports screen coordinates, so the point is converted to pbxMain's
                // client space to match the rectangles.
                Point point = pbxMain.PointToClient(new Point(e.X, e.Y));
                bool bool_oneimage = true;
                for (int i = 0; i < screen_length; i++)
                {
                    if (wallpaper_line_screen_X[i] < point.X && point.X < wallpaper_line_screen_X[i] + wallpaper_line_screen_W[i] && wallpaper_line_screen_Y[i] < point.Y && point.Y < wallpaper_line_screen_Y[i] + wallpaper_line_screen_H[i])
                    {
                        selected_screen_number = i;
                        bool_oneimage = false;
                    }
                }
                if (bool_oneimage)
                {
                    this.Text = "MultiWallpaper　全ての画面に広げる";
                }
                else
                {
                    this.Text = settings_file_name;
                }
                Draw_pbxMain(true);
            }
        }

        /// <summary>
        /// Recomputes the rectangles at the new preview size and redraws, except while minimized;
        /// Form1_Load and notifyIcon_Click also call it directly.
        /// </summary>
        private void pbxMain_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Minimized)
            {
                Calc(pbxMain.Width, pbxMain.Height, 0, 0, true);
                Draw_pbxMain(true);
            }
        }

        /// <summary>
        /// Ignored until bool_cbxposition is set at the end of loading.
        /// </summary>
        private void cbxPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bool_cbxposition)
            {
                MakeMainPositionAndColorAndOneImage();
                Draw_pbxMain(true);
            }
        }

        /// <summary>
        /// A new color dialog starts at the current color; the layout strings are rebuilt and
        /// redrawn even when it is cancelled.
        /// </summary>
        private void pbxBackColor_Click(object sender, EventArgs e)
        {
            ColorDialog color = new ColorDialog();
            color.Color = pbxBackColor.BackColor;
            if (color.ShowDialog() == DialogResult.OK)
            {
                pbxBackColor.BackColor = color.Color;
            }
            MakeMainPositionAndColorAndOneImage();
            Draw_pbxMain(true);
        }

        /// <summary>
        /// Unchecking first rewrites screen 0 with flag 1 and the selected screen's color, then all
        /// strings are rebuilt from the controls.
        /// </summary>
        private void cbxOneImage_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbxOneImage.Checked)
            {
                main_position_and_color_and_one_image[0]
                            = GetPosition(main_position_and_color_and_one_image[0]) + "," + GetBackColor(main_position_and_color_and_one_image[selected_screen_number]).R.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[selected_screen_number]).G.ToString() + "," + GetBackColor(main_position_and_color_and_one_image[selected_screen_number]).B.ToString() + ",1";
            }
            MakeMainPositionAndColorAndOneImage();
            Draw_pbxMain(true);
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            SelectFile(selected_screen_number);
        }

        private void 参照ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectFile(selected_screen_number);
        }

        private void 消去ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteFile(selected_screen_number);
        }

        /// <summary>
        /// During a drag only the hovered index is recorded; after a programmatic reselect the flag
        /// is cleared and nothing loads; otherwise a single selection loads row Tag + 1 into the
        /// working arrays, controls and name and tag boxes, and redraws.
        /// </summary>
        private void lvwList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bool_list_drag)
            {
                if (lvwList.SelectedItems.Count == 1)
                {
                    list_drag_selected_number = lvwList.SelectedIndices[0];
                }
            }
            else
            {
                if (bool_list_focus_change)
                {
                    bool_list_focus_change = false;
                }
                else if (lvwList.SelectedItems.Count == 1)
                {
                    for (int i = 0; i < screen_length; i++)
                    {
                        //最初からResetしないと、ちょこちょこ不具合が発生する
                        if (File.Exists(settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * i]))
                        {
                            if (IsJPG(settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * i]))
                            {
                                JpegRotator jpegRotator = new JpegRotator(settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * i]);
                                main_images[i] = jpegRotator.RotatorImage();
                            }
                            else
                            {
                                main_images[i] = Image.FromFile(settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * i]);
                            }
                        }
                        else
                        {
                            main_images[i] = null;
                        }
                        main_path[i] = settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * i];
                        main_position_and_color_and_one_image[i] = settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][2 + 2 * i];
                    }
                    tbxPath.Text = main_path[selected_screen_number];
                    // The checkbox shows screen 0's flag, while color and position show the
                    // selected screen.
                    cbxOneImage.Checked = GetOneImage(main_position_and_color_and_one_image[0]);
                    pbxBackColor.BackColor = GetBackColor(main_position_and_color_and_one_image[selected_screen_number]);
                    cbxPosition.SelectedIndex = GetPosition(main_position_and_color_and_one_image[selected_screen_number]);
                    tbxListName.Text = settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][0];
                    tbxListTag.Text = settings[screen_length - 1][int.Parse(lvwList.SelectedItems[0].Tag.ToString()) + 1][1 + 2 * screen_length];

                    Draw_pbxMain(true);
                }
            }
        }

        /// <summary>
        /// Every edit to the filter text restarts the list fill.
        /// </summary>
        private void tbxTag_TextChanged(object sender, EventArgs e)
        {
            InputList(settings[screen_length - 1]);
        }

        /// <summary>
        /// Hides the window; clicking the tray icon brings it back.
        /// </summary>
        private void pbxToTray_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            notifyIcon.Visible = true;
        }

        /// <summary>
        /// Restores from the tray, leaving the minimized state and recomputing the preview
        /// rectangles before activating the window.
        /// </summary>
        private void notifyIcon_Click(object sender, EventArgs e)
        {
            this.Visible = true;
            notifyIcon.Visible = false;

            if (this.WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            //Monoでは最小化から戻してもサイズが変わらないため、ここで一度計算して描く
            pbxMain_SizeChanged(pbxMain, EventArgs.Empty);
            Activate();
        }

        private void tbxListName_Enter(object sender, EventArgs e)
        {
            tbxListName.SelectAll();
        }

        private void tbxListTag_Enter(object sender, EventArgs e)
        {
            tbxListTag.SelectAll();
        }

        private void tbxTag_Enter(object sender, EventArgs e)
        {
            tbxTag.SelectAll();
        }

        //表示
        private void ShowTagsListTag()
        {
            // Opens tags_form above tbxListTag with the box's current words checked and records
            // position 2.
            MakeAndSetTagsList(false, "");

            tags_form.SetWindowsHeightAuto();

            // PointToClient of the box's own origin treats it as a screen point, so local is minus
            // the box's screen position; a box at screen (300,500) gives local (-300,-500), so Top
            // lands 3 pixels plus the form height above the box and Left 25 pixels left of it.
            Point global = tbxListTag.ClientRectangle.Location;
            Point local = tbxListTag.PointToClient(global);

            //表示しているタグにチェックを入れる
            tags_form.CheckInputedTag(tbxListTag.Text.Split(' '));

            tags_form.Top = -local.Y - tags_form.Height - 3;
            tags_form.Left = -local.X - 25;
            tags_form.Visible = true;
            tags_position = 2;
            btnTagsListTag.Text = "×";
        }

        /// <summary>
        /// Opens tags_form below tbxTag with the filter's current words checked and records
        /// position 1.
        /// </summary>
        private void ShowTagsTag()
        {
            MakeAndSetTagsList(false, "");

            tags_form.SetWindowsHeightAuto();

            Point global = tbxTag.ClientRectangle.Location;
            Point local = tbxTag.PointToClient(global);

            tags_form.CheckInputedTag(tbxTag.Text.Split(' '));

            // Left is the box's screen x plus the widths of box and button minus the width of
            // tags_form and one pixel, lining its right edge up with the right of btnTagsTag.
            tags_form.Top = -local.Y + tbxTag.Height - 1;
            tags_form.Left = -local.X + tbxTag.Width + btnTagsTag.Width - tags_form.Width - 1;
            tags_form.Visible = true;
            tags_position = 1;
            btnTagsTag.Text = "×";
        }

        /// <summary>
        /// Double-click acts as OK or only applies, depending on doubleclick_close.
        /// </summary>
        private void lvwList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (settings_class.doubleclick_close)
            {
                btnOK_Click(sender, e);
            }
            else
            {
                ApplyWallpaper();
            }
        }

        /// <summary>
        /// Rebuilds the tag lists at most once until an edit resets bool_maked_tags. The add-only
        /// form appends new words from adding_tag; the full form gathers every word used in saved
        /// rows, keeps saved tags still in use in their order, appends new ones, drops those no row
        /// uses and reloads tags_form.
        /// </summary>
        private void MakeAndSetTagsList(bool bool_add_only, string adding_tag)
        {
            if (bool_maked_tags) return;
            bool_maked_tags = true;

            //現在登録されているタグ
            settings_class.tag_data.Clear();
            // tag_data first takes what tags_form currently holds.
            for (int i = 0; i < tags_form.GetAllTags().Length; i++)
            {
                settings_class.tag_data.Add(tags_form.GetAllTags()[i]);
            }

            if (bool_add_only)
            {
                string[] adding_tags = adding_tag.Split(' ');
                for (int i = 0; i < adding_tags.Length; i++)
                {
                    bool tag_on = false;
                    for (int j = 0; j < tags_list.Count; j++)
                    {
                        if (adding_tags[i] == tags_list[j])
                        {
                            tag_on = true;
                            break;
                        }
                    }
                    if (!tag_on)
                    {
                        tags_list.Add(adding_tags[i]);
                        tags_form.AddTag(adding_tags[i]);
                    }
                }
                return;
            }

            //設定されているタグ
            tags_list.Clear();
            // Groups are read until the first null one; the tag column of group i is 1 + 2(i + 1),
            // and row 0 is skipped.
            for (int i = 0; i < 10; i++)
            {
                if (settings[i] == null) break;
                for (int j = 1; j < settings[i].GetLength(0); j++)
                {
                    if (settings[i][j][1 + 2 * (i + 1)] != null && settings[i][j][1 + 2 * (i + 1)] != "")
                    {
                        string[] inputed_tags = settings[i][j][1 + 2 * (i + 1)].Split(' ');
                        for (int k = 0; k < inputed_tags.Length; k++)
                        {
                            bool tag_on = false;
                            for (int l = 0; l < tags_list.Count; l++)
                            {
                                if (inputed_tags[k] == tags_list[l])
                                {
                                    tag_on = true;
                                    break;
                                }
                            }
                            if (!tag_on)
                            {
                                tags_list.Add(inputed_tags[k]);
                            }
                        }
                    }
                }
            }

            tags_form.ClearTag();
            //保存しているタグリストを確認して、今は登録されていないタグを削除する
            List<bool> exists_tag = new List<bool>();
            // exists_tag marks which saved tags are still used; tag_data [a, b] with used tags [b,
            // c] becomes [a, b, c] with marks [false, true, true], and then [b, c].
            for (int i = 0; i < settings_class.tag_data.Count; i++)
            {
                exists_tag.Add(false);
            }

            for (int i = 0; i < tags_list.Count; i++)
            {
                bool tag_on = false;
                //今登録されたタグをチェック
                for (int j = 0; j < settings_class.tag_data.Count; j++)
                {
                    if (tags_list[i] == settings_class.tag_data[j])
                    {
                        exists_tag[j] = true;
                        tag_on = true;
                        break;
                    } 
                }

                //無かったら追加する
                if (!tag_on)
                {
                    settings_class.tag_data.Add(tags_list[i]);
                    exists_tag.Add(true);
                }
            }
            //消去
            for (int i = exists_tag.Count - 1; i >= 0; i--)
            {
                // Removing from the end keeps the lower indices valid.
                if (!exists_tag[i])
                {
                    settings_class.tag_data.RemoveAt(i);
                }
            }
            //更新されたものを表示する
            for (int i = 0; i < settings_class.tag_data.Count; i++)
            {
                tags_form.AddTag(settings_class.tag_data[i]);
            }
        }

        /// <summary>
        /// Leaving either tag box hides tags_form without changing tags_position or the button
        /// glyphs.
        /// </summary>
        private void tbxTag_Leave(object sender, EventArgs e)
        {
            tags_form.Visible = false;
        }

        private void tbxListTag_Leave(object sender, EventArgs e)
        {
            tags_form.Visible = false;
        }

        /// <summary>
        /// Toggles tags_form for the filter box by tags_position: closed opens it, at the filter
        /// box the glyph decides between reopening and hiding, and at the list-tag box it moves to
        /// the filter box and resets that button's glyph.
        /// </summary>
        private void btnTagsTag_Click(object sender, EventArgs e)
        {
            switch (tags_position)
            {
                case 0:
                    ShowTagsTag();
                    btnTagsTag.Text = "×";
                    break;
                case 1:
                    if (btnTagsTag.Text == "∨")
                    {
                        ShowTagsTag();
                    }
                    else
                    {
                        tags_form.Visible = false;
                        btnTagsTag.Text = "∨";
                    }
                    break;
                case 2:
                    ShowTagsTag();
                    btnTagsTag.Text = "×";
                    btnTagsListTag.Text = "∧";
                    break;
            }
        }

        /// <summary>
        /// Mirror of btnTagsTag_Click for tbxListTag, with ∧ as its closed glyph.
        /// </summary>
        private void btnTagsListTag_Click(object sender, EventArgs e)
        {
            switch (tags_position)
            {
                case 0:
                    ShowTagsListTag();
                    btnTagsListTag.Text = "×";
                    break;
                case 1:
                    ShowTagsListTag();
                    btnTagsTag.Text = "∨";
                    btnTagsListTag.Text = "×";
                    break;
                case 2:
                    if (btnTagsListTag.Text == "∧")
                    {
                        ShowTagsListTag();
                    }
                    else
                    {
                        tags_form.Visible = false;
                        btnTagsListTag.Text = "∧";
                    }
                    break;
            }
        }

        /// <summary>
        /// Appends a tag to the box tied to tags_position, adding a space only when the box is not
        /// empty; with position 0 nothing changes.
        /// </summary>
        public void TagAdd(string tag)
        {
            switch (tags_position)
            {
                case 1:
                    if (tbxTag.Text != "") tbxTag.Text += " " + tag;
                    else tbxTag.Text += tag;
                    break;
                case 2:
                    if (tbxListTag.Text != "") tbxListTag.Text += " " + tag;
                    else tbxListTag.Text += tag;
                    break;
            }
        }

        /// <summary>
        /// Removes whole-word occurrences by padding with spaces: " sea blue sky " minus "blue"
        /// trims to "sea sky"; matches cannot overlap, so one copy remains from "blue blue".
        /// </summary>
        public void TagRemove(string tag)
        {
            switch (tags_position)
            {
                case 1:
                    string text = " " + tbxTag.Text + " ";
                    text = text.Replace(" " + tag + " ", " ");
                    tbxTag.Text = text.Trim();
                    break;
                case 2:
                    string list_tag_text = " " + tbxListTag.Text + " ";
                    list_tag_text = list_tag_text.Replace(" " + tag + " ", " ");
                    tbxListTag.Text = list_tag_text.Trim();
                    break;
            }
        }

        /// <summary>
        /// Resets to no owner and the closed glyphs.
        /// </summary>
        public void TagClosed()
        {
            tags_position = 0;
            btnTagsTag.Text = "∨";
            btnTagsListTag.Text = "∧";
        }

        /// <summary>
        /// Leaving the list cancels a drag.
        /// </summary>
        private void lvwList_MouseLeave(object sender, EventArgs e)
        {
            bool_list_drag = false;
        }

        /// <summary>
        /// Ends a list drag by moving the dragged row to the drop position inside the current
        /// group, then rebuilding the list and reselecting through bool_list_focus_change.
        /// </summary>
        private void lvwList_MouseUp(object sender, MouseEventArgs e)
        {
            if (bool_list_drag)
            {
                // With nothing selected the drag stays active unless a button other than the left
                // one was released.
                if (lvwList.SelectedIndices.Count == 0)
                {
                    if (e.Button != System.Windows.Forms.MouseButtons.Left)
                    {
                        bool_list_drag = false;
                    }
                    return;
                }

                bool_list_drag = false;
                if (list_drag_from != list_drag_selected_number)
                {
                    string[] temp_settings = new string[settings[screen_length - 1][list_drag_from + 1].Length];
                    settings[screen_length - 1][list_drag_from + 1].CopyTo(temp_settings, 0);

                    // Moving up shifts rows down by one: from item 3 to item 1, rows 4←3, 3←2,
                    // 2←1, then the saved row goes to row 2, so it becomes item 1.
                    if (list_drag_selected_number < list_drag_from)
                    {
                        for (int i = list_drag_from; i >= list_drag_selected_number; i--)
                        {
                            settings[screen_length - 1][i].CopyTo(settings[screen_length - 1][i + 1], 0);
                        }
                        temp_settings.CopyTo(settings[screen_length - 1][list_drag_selected_number + 1], 0);
                    }
                    else if (list_drag_from < list_drag_selected_number)
                    {
                        // Moving down shifts rows up and puts the saved row at row
                        // list_drag_selected_number: from item 1 to item 3, row 2←3 and the saved
                        // row goes to row 3, so it becomes item 2.
                        for (int i = list_drag_from; i <= list_drag_selected_number - 2; i++)
                        {
                            settings[screen_length - 1][i + 2].CopyTo(settings[screen_length - 1][i + 1], 0);
                        }
                        temp_settings.CopyTo(settings[screen_length - 1][list_drag_selected_number], 0);
                    }

                    bool_list_focus_change = true;
                    InputList(settings[screen_length - 1]);
                }
            }
        }

        /// <summary>
        /// Drag handling runs only with an empty filter, where list positions follow row order.
        /// </summary>
        private void lvwList_MouseMove(object sender, MouseEventArgs e)
        {
            //タグ検索ではない（=リストが入れ替わっている）
            if (tbxTag.Text == "")
            {
                if (bool_list_drag)
                {
                    // Each move during a drag injects a left-button-down with no movement through
                    // SendInput, at the current pointer position; any selection change it causes
                    // is recorded by SelectedIndexChanged, and a move without the left button ends
                    // the drag.
                    INPUT[] input = new INPUT[1];
                    input[0].mi.dwFlags = MOUSEEVENTF_LEFTDOWN;
                    SendInput(1, input, System.Runtime.InteropServices.Marshal.SizeOf(input[0]));

                    if (e.Button != System.Windows.Forms.MouseButtons.Left)
                    {
                        bool_list_drag = false;
                    }
                }
                else if (e.Button == System.Windows.Forms.MouseButtons.Left && lvwList.SelectedIndices.Count == 1 && list_last_x != e.X && list_last_y != e.Y)
                {
                    // A drag starts on a left-button move with one item selected when both
                    // coordinates changed since the last move.
                    bool_list_drag = true;
                    list_drag_from = list_drag_selected_number = lvwList.SelectedIndices[0];
                }
                // Stores the position for the next move's comparison.
                list_last_x = e.X;
                list_last_y = e.Y;
            }
        }

        /// <summary>
        /// Win32 SendInput, taking the record count, the records and the size of one record.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern uint SendInput(uint nInputs, INPUT[] pInputs, int cbSize);

        /// <summary>
        /// Adds the selected screen to MW.ignore_monitors, the list SaveSettingsBinary stores, then
        /// redraws the preview and rebuilds the thumbnails.
        /// </summary>
        private void このモニタを非表示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MW.ignore_monitors.Add(selected_screen_number);
            Draw_pbxMain(true);
            InputList(settings[screen_length - 1]);
        }

        /// <summary>
        /// Clears the hidden-screen list, then redraws the preview and thumbnails.
        /// </summary>
        private void 非表示にしたモニターを表示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MW.ignore_monitors.Clear();
            Draw_pbxMain(true);
            InputList(settings[screen_length - 1]);
        }
        #endregion



        #region ほか関係
        /// <summary>
        /// Win32 SendMessage, used here to send LVM_SETICONSPACING to lvwList with wParam 0 and the
        /// packed spacing in lParam.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, EntryPoint = "SendMessage")]
        public static extern int SendMessage(
            IntPtr hWnd, // ハンドル
            uint wMsg, // メッセージ
            int wParam, // 第1メッセージパラメータ
            IntPtr lParam // 第2メッセージパラメータ
        );
        #endregion
    }
}
