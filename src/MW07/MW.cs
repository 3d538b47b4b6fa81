/*
 * Builds a wallpaper image covering all monitors and applies it as the desktop wallpaper.
 * MakeWallpaperImage parses each screen's position and colour settings and measures the virtual
 * desktop from Screen.AllScreens, scaled by dpi_ratio. It then either draws a thumbnail fitted
 * into a given size, or draws a double-size canvas holding four tiled copies and crops a
 * desktop-sized image out of it. SetWallpaperImage saves the result as a BMP beside the executable
 * and applies it. In old mode it also writes registry_min_X/Y, which MakeWallpaperImage sets, so
 * that call must come first. SizeChangeWithout1dotBug redraws the resized image's edges from
 * mirrored tiles.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using System.Collections.Generic;

namespace MW07
{
	/// <summary>
	/// MW の概要の説明です。
	/// </summary>
	public class MW
	{
/// <summary>
/// 無視するスクリーンのリスト。
/// </summary>
public static List<int> ignore_monitors = new List<int>();

/// <summary>
/// レジストリに記入されている原点の最小のX値です。
/// </summary>
public static int registry_min_X;
/// <summary>
/// レジストリに記入されている原点の最小のY値です。
/// </summary>
public static int registry_min_Y;

/// <summary>
/// 旧MW壁紙設定方法の濃い緑色背景問題対策のため、Trueの場合は原点をレジストリに記入するようにします。
/// </summary>
public static bool mw_bool_option_old_mw_mode;

/// <summary>
/// 位置パラメータごとの横位置(0:左, 1:中央, 2:右)です。
/// </summary>
private static readonly int[] align_horizontal = { 0, 1, 0, 2, 1, 1, 0, 1, 2, 0, 1, 2, 0, 1, 2 };
/// <summary>
/// 位置パラメータごとの縦位置(0:上, 1:中央, 2:下)です。
/// </summary>
private static readonly int[] align_vertical = { 0, 1, 1, 1, 0, 2, 0, 0, 0, 1, 1, 1, 2, 2, 2 };

/// <summary>
/// 壁紙として与えられた画像を設定します。
/// </summary>
/// <param name="wallpaper_image"></param>
public static void SetWallpaperImage(Image wallpaper_image)
{
	// The same file next to the executable is overwritten on every call and then handed to
	// WallpaperChanger by path.
	string bitmap_save_path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\MultiWallpaper.bmp";
	try
	{
		// The registry values come from the last MakeWallpaperImage call and are stored as strings
		// under the current user's Desktop key.
		if (mw_bool_option_old_mw_mode)
		{
			//背景色が出現する可能性のある、最小の原点のX座標(原点（矢印の先）のX座標の最小値)を記入
			RegistryKey regkey_X = Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop");
			regkey_X.SetValue("Wallpaperoriginx", registry_min_X.ToString());
			regkey_X.Close();
			//背景色が出現する可能性のある、最小の原点のY座標(原点（矢印の先）のY座標の最小値)を記入
			RegistryKey regkey_Y = Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop");
			regkey_Y.SetValue("Wallpaperoriginy", registry_min_Y.ToString());
			regkey_Y.Close();
		}
		// A null image only shows the save path; execution then continues to the Save call below.
		if (wallpaper_image == null)
		{
			MessageBox.Show(bitmap_save_path);
		}
		// The finally block runs SetWallpaper even when Save throws, so the wallpaper is applied
		// from whatever file is at the path. The exception then still reaches the outer catch.
		try
		{
			wallpaper_image.Save(bitmap_save_path, System.Drawing.Imaging.ImageFormat.Bmp);
		}
		finally
		{
			WallpaperChanger.SetWallpaper(bitmap_save_path, WallpaperLocation.Fill);
		}
	}
	catch
	{
		// Any exception from the registry writes, the save or SetWallpaper ends here; the caller
		// receives no return value or exception.
		MessageBox.Show("壁紙の設定中にエラーが発生しました。");
	}
}

/// <summary>
/// 一点ずれバグが発生しない、拡大縮小処理をする。
/// </summary>
/// <param name="source_image"></param>
/// <param name="size_change_to_W"></param>
/// <param name="size_change_to_H"></param>
/// <param name="interpolation_mode"></param>
/// <returns></returns>
public static Bitmap SizeChangeWithout1dotBug(Image source_image, int size_change_to_W, int size_change_to_H, System.Drawing.Drawing2D.InterpolationMode interpolation_mode)
{
	//変更しない場合は何もしない
	if (source_image.Width == size_change_to_W && source_image.Height == size_change_to_H)
	{
		// The same instance is returned, not a copy, so callers must compare the result with the
		// input before disposing it.
		return (Bitmap)source_image;
	}

	// The catch covers allocation failures for large bitmaps and returns the unresized source.
	try
	{
		//背景画像を新しいサイズにする
		Bitmap size_changed_image = new Bitmap(size_change_to_W, size_change_to_H);
		// The whole image is drawn first. The four edge strips drawn below then overwrite its
		// border, so edge pixels are not blended with the transparent area outside the source.
		Graphics size_changed_g = Graphics.FromImage(size_changed_image);
		size_changed_g.InterpolationMode = interpolation_mode;
		size_changed_g.DrawImage(source_image, 0, 0, size_change_to_W, size_change_to_H);

		#region 枠を描きくわえる_1
		// Strip thickness is 3 source pixels, scaled by the size ratio and truncated. For example,
		// a 1000-high source resized to 2000 gives 6, and resized to 500 gives 1. Resized to 300
		// gives 0.9, which truncates to 0 and is raised to 1.
		int frame_image_size = 3;
		//上下の枠用に、横長の枠を生成(幅は源画像の幅のまま、高さは3ドット)
		Bitmap frame_image = new Bitmap(source_image.Width, frame_image_size);

		//枠を拡大縮小
		Graphics frame_g = Graphics.FromImage(frame_image);
		// The strips are copied 1:1 from the source here; only the helper call interpolates them.
		frame_g.InterpolationMode = interpolation_mode;

		//枠に源画像の上部の3ドットを描く
		frame_g.DrawImage(
			source_image
			, new Rectangle(0, 0, source_image.Width, frame_image_size)
			, new Rectangle(0, 0, source_image.Width, frame_image_size)
			, GraphicsUnit.Pixel);

		//枠をゆがめつつ新画像の上部に描く
		Bitmap resized_frame = SizeChangeWithout1dotBugForFrame(frame_image
				, size_change_to_W
				, (int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size)
				, interpolation_mode);
		// The source and destination rectangles match, so the already-resized top strip is copied
		// unscaled. Its height uses the same 0-to-1 rule as the helper, so the sizes agree.
		size_changed_g.DrawImage(
			resized_frame
			, new Rectangle(0, 0, size_change_to_W, ((int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size) == 0) ? 1 : (int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size))
			, new Rectangle(0, 0, size_change_to_W, ((int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size) == 0) ? 1 : (int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size))
			, GraphicsUnit.Pixel);
		// Each resized strip is disposed as soon as it has been drawn; frame_image is reused for
		// the next strip.
		resized_frame.Dispose();

		//枠に源画像の下部の3ドットを描く
		frame_g.DrawImage(
			source_image
			, new Rectangle(0, 0, source_image.Width, frame_image_size)
			, new Rectangle(0, source_image.Height - frame_image_size, source_image.Width, frame_image_size)
			, GraphicsUnit.Pixel);

		//画像の下部側に描く
		resized_frame = SizeChangeWithout1dotBugForFrame(frame_image
			, size_change_to_W
			, (int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size)
			, interpolation_mode);
		// The bottom strip is placed at the target height minus the scaled thickness, so it ends
		// exactly at the last row.
		size_changed_g.DrawImage(
			resized_frame
			, new Rectangle(0, size_change_to_H - ((int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size) == 0 ? 1 : (int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size)), size_change_to_W, ((int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size) == 0) ? 1 : (int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size))
			, new Rectangle(0, 0, size_change_to_W, ((int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size) == 0) ? 1 : (int)(((float)size_change_to_H / (float)source_image.Height) * frame_image_size))
			, GraphicsUnit.Pixel);
		resized_frame.Dispose();
		#endregion

		#region 枠を描きくわえる_2
		//左右の枠用に、縦長の枠を生成(幅は3ドット、高さは源画像の高さのまま)
		frame_image.Dispose();
		// The horizontal strip and its Graphics are released before a vertical 3-pixel-wide strip
		// the height of the source is created.
		frame_g.Dispose();
		frame_image = new Bitmap(frame_image_size, source_image.Height);

		//枠を拡大縮小
		frame_g = Graphics.FromImage(frame_image);

		//枠に源画像の左端の3ドットを描く
		frame_g.DrawImage(
			source_image
			, new Rectangle(0, 0, frame_image_size, source_image.Height)
			, new Rectangle(0, 0, frame_image_size, source_image.Height)
			, GraphicsUnit.Pixel);

		//枠を拡大縮小しつつ新画像の左端に描く
		resized_frame = SizeChangeWithout1dotBugForFrame(frame_image
				, (int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size)
				, size_change_to_H
				, interpolation_mode);
		// The left strip's width is the width ratio times 3, truncated and raised to at least 1.
		size_changed_g.DrawImage(
			resized_frame
			, new Rectangle(0, 0, (int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size) == 0 ? 1 : (int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size), size_change_to_H)
			, new Rectangle(0, 0, (int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size) == 0 ? 1 : (int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size), size_change_to_H)
			, GraphicsUnit.Pixel);
		resized_frame.Dispose();

		//枠に源画像の右端の3ドットを描く
		frame_g.DrawImage(
			source_image
			, new Rectangle(0, 0, frame_image_size, source_image.Height)
			, new Rectangle(source_image.Width - frame_image_size, 0, frame_image_size, source_image.Height)
			, GraphicsUnit.Pixel);

		//画像の右端に拡大縮小しつつ描く
		resized_frame = SizeChangeWithout1dotBugForFrame(frame_image
			, (int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size)
			, size_change_to_H
			, interpolation_mode);
		// The right strip starts at the target width minus the same scaled width.
		size_changed_g.DrawImage(
			resized_frame
			, new Rectangle(size_change_to_W - ((int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size) == 0 ? 1 : (int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size)), 0, ((int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size) == 0) ? 1 : (int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size), size_change_to_H)
			, new Rectangle(0, 0, (int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size) == 0 ? 1 : (int)(((float)size_change_to_W / (float)source_image.Width) * frame_image_size), size_change_to_H)
			, GraphicsUnit.Pixel);
		resized_frame.Dispose();
		#endregion

		frame_image.Dispose();
		frame_g.Dispose();
		// Only the returned bitmap survives; the caller owns it.
		size_changed_g.Dispose();

		return (size_changed_image);
	}
	catch
	{
		// The user is told the edge process was skipped, and the unresized source is returned in
		// its place.
		MessageBox.Show("メモリー不足のため、「縁が背景色と混ざるのを防ぐ」処理は実行されませんでした。");
		return (Bitmap)source_image;
	}
}

/// <summary>
/// 枠のサイズを変更をします。
/// 枠画像を反転しながら敷き詰めた大きな画像を作って、一点ずれバグが発生しないように枠画像のリサイズをします。
/// </summary>
/// <param name="source_image">枠画像。</param>
/// <param name="size_change_to_W">リサイズ後の幅。</param>
/// <param name="size_change_to_H">リサイズ後の高さ。</param>
/// <param name="interpolation_mode"></param>
/// <returns></returns>
private static Bitmap SizeChangeWithout1dotBugForFrame(Image source_image, int size_change_to_W, int size_change_to_H, System.Drawing.Drawing2D.InterpolationMode interpolation_mode)
{
	// A zero size is raised to 1 because a Bitmap cannot have a zero dimension; this matches the
	// 0-to-1 rule in the caller's rectangles.
	if (size_change_to_H == 0)
	{
		size_change_to_H = 1;
	}
	if (size_change_to_W == 0)
	{
		size_change_to_W = 1;
	}

	//背景画像を新しいサイズにする
	Bitmap size_changed_image = new Bitmap(size_change_to_W, size_change_to_H);
	Graphics size_changed_g = Graphics.FromImage(size_changed_image);
	size_changed_g.InterpolationMode = interpolation_mode;

	#region 枠画像を反転しながら敷き詰めた画像を作る
	//4倍の大きさの画像に枠画像を敷き詰め、
	Bitmap temp_image = new Bitmap(source_image.Width * 4, source_image.Height * 4);
	Graphics temp_g = Graphics.FromImage(temp_image);

	TextureBrush t_brush = new TextureBrush(source_image, System.Drawing.Drawing2D.WrapMode.TileFlipXY);
	temp_g.FillRectangle(t_brush, new Rectangle(0, 0, source_image.Width * 4, source_image.Height * 4));

	//中央部分が新しいサイズに収まるように描く
	size_changed_g.DrawImage(temp_image, size_change_to_W * -2, size_change_to_H * -2, size_change_to_W * 4, size_change_to_H * 4);
	#endregion

	size_changed_g.Dispose();
	temp_image.Dispose();
	temp_g.Dispose();
	// The returned bitmap is owned by the caller; the temporary canvas, brush and Graphics are
	// released here.
	t_brush.Dispose();

	return size_changed_image;
}

/// <summary>
/// スクリーン番号を無視するスクリーンに含まれるか判定をします。
/// </summary>
/// <param name="screen_number"></param>
/// <returns></returns>
public static bool CheckIgnoreScreenNumber(int screen_number)
{
	// This is a linear search that returns true on the first match. An empty list means no screen
	// is ignored, and duplicate entries do no harm.
	if (ignore_monitors.Count > 0)
	{
		for (int i = 0; i < ignore_monitors.Count; i++)
		{
			//無視するスクリーンに含まれるか判定をする
			if (ignore_monitors[i] == screen_number)
			{
				return (true);
			}
		}
	}
	return (false);
}

/// <summary>
/// 画像リストと、キャッシュ画像のサイズと、パスリストと、表示位置パラメータリストと、モードから壁紙画像を作る。
/// </summary>
/// <param name="images">画像リスト。</param>
/// <param name="cache_image_width">表示位置決めの計算に使う、キャッシュ画像の幅のリスト。</param>
/// <param name="cache_image_height">表示位置決めの計算に使う、キャッシュ画像の高さのリスト。</param>
/// <param name="paths">パスリスト。</param>
/// <param name="position_and_color_parameter">モニタごとの表示位置パラメータリスト。</param>
/// <param name="bool_make_thumbnail"></param>
/// <param name="bool_make_line"></param>
/// <param name="bool_make_screen_line"></param>
/// <param name="selected_screen_number">選択中のスクリーンの番号。</param>
/// <param name="wallpaper_image_width">壁紙の幅。</param>
/// <param name="wallpaper_image_height">壁紙の高さ。</param>
/// <param name="wallpaper_image_margin_X">壁紙のX余白。</param>
/// <param name="wallpaper_image_margin_Y">壁紙のY余白。</param>
/// <param name="interpolation_mode">補完モード。</param>
/// <param name="maked_image"></param>
/// <param name="one_dot">縁が背景色と混ざる処理に関係する。</param>
/// <param name="original_image_width">元画像の幅。</param>
/// <param name="original_image_height">元画像の高さ。</param>
/// <param name="yohaku">埋める余分を余白にする。</param>
/// <param name="dpi_ratio"></param>
public static void MakeWallpaperImage(Image[] images, string[] cache_image_width, string[] cache_image_height, string[] paths, string[] position_and_color_parameter, bool bool_make_thumbnail, bool bool_make_line, bool bool_make_screen_line, int selected_screen_number, int wallpaper_image_width, int wallpaper_image_height, int wallpaper_image_margin_X, int wallpaper_image_margin_Y, System.Drawing.Drawing2D.InterpolationMode interpolation_mode, ref Image maked_image, bool one_dot, string[] original_image_width, string[] original_image_height, bool yohaku, double dpi_ratio)
{
	//モニタの数を数える
	int monitor_volume = Screen.AllScreens.Length;

	//パラメータリストを生成
	int[] parameter_list = new int[monitor_volume];
	// All per-screen arrays follow Screen.AllScreens order, and the string arrays must have at
	// least that many entries.
	Color[] background_color_list = new Color[monitor_volume];
	bool bool_main_is_null_color = false;
	// Each entry reads "position,R,G,B" with an optional fifth field. A null entry leaves position
	// 0 (stretch) and the default Color, whose ARGB is all zero.
	for (int i = 0; i < monitor_volume; i++)
	{
		//表示位置と背景パラメータからそれぞれ抽出して取り出し
		if (position_and_color_parameter[i] != null)
		{
			string[] position_and_color = position_and_color_parameter[i].Split(',');
			parameter_list[i] = int.Parse(position_and_color[0]);
			//背景色をマージ
			background_color_list[i] = System.Drawing.Color.FromArgb(int.Parse(position_and_color[1]), int.Parse(position_and_color[2]), int.Parse(position_and_color[3]));

			//最初の1つ目がメインモニタ
			if (i == 0 && !bool_main_is_null_color && position_and_color.Length == 5 && int.Parse(position_and_color[4]) == 0)
			{
				// Spanning mode is chosen only when entry 0 has five fields and the fifth is 0.
				bool_main_is_null_color = true;
			}
		}
	}

	//整列座標を決める(setx,sety,setw,seth)
	int[] ls_setx = new int[monitor_volume];
	int[] ls_sety = new int[monitor_volume];
	int[] ls_setw = new int[monitor_volume];
	int[] ls_seth = new int[monitor_volume];
	for (int i = 0; i < monitor_volume; i++)
	{
		// ls_setw and ls_seth hold right and bottom edges, not widths, all scaled by dpi_ratio.
		ls_setx[i] = (int)((Screen.AllScreens[i].Bounds.Location.X) * dpi_ratio);
		ls_sety[i] = (int)((Screen.AllScreens[i].Bounds.Location.Y) * dpi_ratio);
		ls_setw[i] = (int)((Screen.AllScreens[i].Bounds.Width + Screen.AllScreens[i].Bounds.Location.X) * dpi_ratio);
		ls_seth[i] = (int)((Screen.AllScreens[i].Bounds.Height + Screen.AllScreens[i].Bounds.Location.Y) * dpi_ratio);
	}

	//x軸の最小と最大を出す
	int min_setx = ls_setx[0];
	int min_sety = ls_sety[0];
	int max_setx = ls_setw[0];
	int max_sety = ls_seth[0];
	for (int i = 0; i < monitor_volume; i++)
	{
		if (!CheckIgnoreScreenNumber(i))
		{
			//x軸
			if (ls_setx[i] < min_setx)
			{
				min_setx = ls_setx[i];
			}
			//y軸
			if (ls_sety[i] < min_sety)
			{
				min_sety = ls_sety[i];
			}
		}
	}
	//全スクリーンを囲む範囲の幅と高さ
	int all_width = (ls_setw[0] - min_setx);
	int all_height = (ls_seth[0] - min_sety);
	for (int i = 0; i < monitor_volume; i++)
	{
		if (!CheckIgnoreScreenNumber(i))
		{
			//x軸
			if (ls_setw[i] > max_setx)
			{
				max_setx = ls_setw[i];
				all_width = (ls_setw[i] - min_setx);
			}
			//y軸
			if (ls_seth[i] > max_sety)
			{
				max_sety = ls_seth[i];
				all_height = (ls_seth[i] - min_sety);
			}
		}
	}

	int offset_width = 0;
	int offset_height = 0;

	float ratio_x = 1;
	float ratio_y = 1;
	float ratio = 1;
	int frame_margin = 0;
	if (bool_make_thumbnail == true)
	{
		// The ratio is desktop size over thumbnail size, and the larger one is used so the whole
		// desktop fits. For example, 3200×1080 into 320×180 gives ratio_x 10 and ratio_y 6. Ratio
		// 10 yields offset_height (180 - 108) / 2 = 36.
		ratio_x = (float)all_width / (float)wallpaper_image_width;
		ratio_y = (float)all_height / (float)wallpaper_image_height;

		//縮小率の大きい方に合わせて、余った方を中央に寄せる
		if (ratio_x > ratio_y)
		{
			ratio = ratio_x;
			offset_height = (int)((wallpaper_image_height - all_height / ratio) / 2);
		}
		else
		{
			ratio = ratio_y;
			offset_width = (int)((wallpaper_image_width - all_width / ratio) / 2);
		}
		frame_margin = 1;
	}
	else
	{
		//壁紙は縦横2倍の大きさで作る
		wallpaper_image_width = all_width * 2;
		wallpaper_image_height = all_height * 2;
	}

	// The minimum is stored before spanning mode zeroes min_setx and min_sety, so
	// SetWallpaperImage gets the real desktop origin.
	registry_min_X = min_setx;
	registry_min_Y = min_sety;

	//画像を描く座標(image_x,image_y,image_w,image_h)
	int[] image_x = new int[monitor_volume];
	int[] image_y = new int[monitor_volume];
	int[] image_w = new int[monitor_volume];
	int[] image_h = new int[monitor_volume];
	//スクリーンの座標(save_x,save_y,save_w,save_h)
	int[] save_x = new int[monitor_volume];
	int[] save_y = new int[monitor_volume];
	int[] save_w = new int[monitor_volume];
	int[] save_h = new int[monitor_volume];

	//背景の長方形モニター画像を作る
	Pen frame_pen = new Pen(System.Drawing.Color.Black);
	SolidBrush background_brush = new SolidBrush(System.Drawing.Color.Black);
	frame_pen.Width = 2;
	// The canvas starts white; any area no screen covers stays white.
	Bitmap maked_wallpaper_image = new Bitmap(wallpaper_image_width, wallpaper_image_height);
	Graphics maked_wallpaper_g = Graphics.FromImage(maked_wallpaper_image);
	maked_wallpaper_g.FillRectangle(
		System.Drawing.Brushes.White
		, 0
		, 0
		, wallpaper_image_width
		, wallpaper_image_height);

	maked_wallpaper_g.InterpolationMode = interpolation_mode;

	int screen_count = 1;

	int[] ls_setxb = new int[monitor_volume];
	int[] ls_setyb = new int[monitor_volume];
	int[] ls_setwb = new int[monitor_volume];
	int[] ls_sethb = new int[monitor_volume];

	// The true minimum is kept for the final crop offset, because spanning mode overwrites
	// min_setx and min_sety.
	int origin_min_X = min_setx;
	int origin_min_Y = min_sety;

	// Spanning mode runs a single iteration with index 0. The whole desktop is treated as one
	// screen at 0,0 and uses screen 0's image and settings.
	if (bool_main_is_null_color)
	{
		//全スクリーンを1つのスクリーンとして扱う
		min_setx = 0;
		min_sety = 0;
		ls_setxb[0] = 0;
		ls_setyb[0] = 0;
		ls_setwb[0] = all_width;
		ls_sethb[0] = all_height;
	}
	else
	{
		screen_count = monitor_volume;
		for (int i = 0; i < monitor_volume; i++)
		{
			ls_setxb[i] = (int)(Screen.AllScreens[i].Bounds.Location.X * dpi_ratio);
			ls_setyb[i] = (int)(Screen.AllScreens[i].Bounds.Location.Y * dpi_ratio);
			ls_setwb[i] = (int)(Screen.AllScreens[i].Bounds.Width * dpi_ratio);
			ls_sethb[i] = (int)(Screen.AllScreens[i].Bounds.Height * dpi_ratio);
		}
	}

	for (int i = 0; i < screen_count; i++)
	{
		if (CheckIgnoreScreenNumber(i))
		{
			continue;
		}

		// Missing cache sizes default to the screen size. The caller's arrays are modified in
		// place.
		if (cache_image_width[i] == null || cache_image_height[i] == null)
		{
			cache_image_width[i] = ls_setwb[i].ToString();
			cache_image_height[i] = ls_sethb[i].ToString();
		}

		//壁紙上のスクリーンの位置と大きさ
		save_x[i] = (int)((ls_setxb[i] + Math.Abs(min_setx)) / ratio + offset_width);
		save_y[i] = (int)((ls_setyb[i] + Math.Abs(min_sety)) / ratio + offset_height);
		save_w[i] = (int)(ls_setwb[i] / ratio);
		save_h[i] = (int)(ls_sethb[i] / ratio);

		//キャッシュ画像に対する、読み込んだ画像の大きさの比
		float image_scale = 1f;
		// In thumbnail mode, a non-empty path whose file is missing gets a placeholder drawn in
		// the inverse of the background colour. The placeholder replaces the caller's images
		// entry.
		if (!File.Exists(paths[i]) && bool_make_thumbnail != false && paths[i] != "")
		{
			//画像が見つからない場合は、背景色の反転色で代わりの画像を作る
			Color no_image_color = Color.FromArgb(255 - background_color_list[i].R, 255 - background_color_list[i].G, 255 - background_color_list[i].B);
			images[i] = MakeNoFileImage(save_w[i], save_h[i], no_image_color);
		}
		else if (images[i] != null)
		{
			// image_scale relates the loaded image to its cache size, taking the smaller axis; a
			// 480×270 image cached as 1920×1080 gives 0.25. Only the thumbnail crop uses it, to
			// turn cache-pixel crop values into image pixels.
			image_scale = Math.Min((float)images[i].Width / (float)int.Parse(cache_image_width[i]), (float)images[i].Height / (float)int.Parse(cache_image_height[i]));
		}

		if (images[i] == null)
		{
			//画像がない場合は背景色だけで塗る
			background_brush.Color = background_color_list[i];
			if (bool_make_thumbnail)
			{
				maked_wallpaper_g.FillRectangle(background_brush, save_x[i], save_y[i], save_w[i], save_h[i]);
			}
			else
			{
				// In full mode, every fill and draw is repeated at four offsets so the wrap-around
				// crop finds content.
				FillRectangleTiled(maked_wallpaper_g, background_brush, save_x[i], save_y[i], save_w[i], save_h[i], all_width, all_height);
			}
		}
		else
		{
			//背景色で塗る
			background_brush.Color = background_color_list[i];
			if (bool_make_thumbnail)
			{
				// The thumbnail fill is inset by frame_margin so it does not cover the outline
				// drawn later.
				maked_wallpaper_g.FillRectangle(background_brush, save_x[i] + frame_margin, save_y[i] + frame_margin, save_w[i] - frame_margin, save_h[i] - frame_margin);
			}
			else
			{
				FillRectangleTiled(maked_wallpaper_g, background_brush, save_x[i], save_y[i], save_w[i], save_h[i], all_width, all_height);
			}

			int position = parameter_list[i];
			int cache_width = int.Parse(cache_image_width[i]);
			int cache_height = int.Parse(cache_image_height[i]);
			// The ratios are cache size over screen size, and dividing by the larger one fits the
			// image inside the screen. For example, 3840×1600 on 1920×1080 gives 2 and 1.48, so
			// the image is drawn at 1920×800.
			float img_w = (float)cache_width / (float)ls_setwb[i];
			float img_h = (float)cache_height / (float)ls_sethb[i];
			float img_ratio = Math.Max(img_w, img_h);
			float surplus_w = 0f;
			float surplus_h = 0f;
			float crop_ratio = 0f;

			if (position == 0)
			{
				//スクリーンいっぱいに表示する
				image_x[i] = save_x[i];
				image_y[i] = save_y[i];
				image_w[i] = save_w[i];
				image_h[i] = save_h[i];
			}
			else if (1 <= position && position <= 14)
			{
				// Positions 6–14 switch to a centred crop (15) only when yohaku is set and both
				// original dimensions exceed the screen.
				if (6 <= position
					&& int.Parse(original_image_width[i]) > Screen.AllScreens[i].Bounds.Width * dpi_ratio
					&& int.Parse(original_image_height[i]) > Screen.AllScreens[i].Bounds.Height * dpi_ratio
					&& yohaku == true)
				{
					//スクリーンより大きい画像は、中央で切り取って埋める
					position = 15;
				}
				else
				{
					// Positions 1–5 always scale to fit. Positions 6–14 scale only when the cache
					// image is larger than the screen; otherwise they draw at actual size.
					if (position <= 5 || cache_width > ls_setwb[i] || cache_height > ls_sethb[i])
					{
						//スクリーンに収まるように縮小する
						image_w[i] = (int)(cache_width / (ratio * img_ratio));
						image_h[i] = (int)(cache_height / (ratio * img_ratio));
					}
					else
					{
						//等倍で表示する
						image_w[i] = (int)(cache_width / ratio);
						image_h[i] = (int)(cache_height / ratio);
					}
					// The tables map the position to an alignment; position 8, for example, gives
					// horizontal 2 and vertical 0, which is right and top. AlignOffset turns the
					// leftover space into the shift.
					image_x[i] = save_x[i] + AlignOffset(align_horizontal[position], save_w[i] - image_w[i]);
					image_y[i] = save_y[i] + AlignOffset(align_vertical[position], save_h[i] - image_h[i]);
				}
			}

			if (15 <= position || position <= 19)
			{
				//スクリーンを埋めるために切り取る量を決める
				if (img_w > img_h)
				{
					surplus_w = ls_setwb[i] - (cache_width / img_h);
					crop_ratio = img_h;
				}
				else
				{
					surplus_h = ls_sethb[i] - (cache_height / img_w);
					crop_ratio = img_w;
				}
			}

			// Positions 0–14 use the image rectangle computed above; crop positions use the screen
			// rectangle instead.
			if (position <= 14)
			{
				if (bool_make_thumbnail)
				{
					// The thumbnail image is inset by frame_margin on each side.
					maked_wallpaper_g.DrawImage(images[i], image_x[i] + frame_margin, image_y[i] + frame_margin, image_w[i] - frame_margin * 2, image_h[i] - frame_margin * 2);
				}
				else if (one_dot)
				{
					// The image is resized to its final size first, so the four tiled draws copy
					// pixels without further interpolation at the edges.
					Bitmap resized_image = SizeChangeWithout1dotBug(images[i], image_w[i], image_h[i], interpolation_mode);
					DrawImageTiled(maked_wallpaper_g, resized_image, image_x[i], image_y[i], image_w[i], image_h[i], all_width, all_height);
					//大きさが同じときは元の画像そのものが返ってくるので、それは残す
					if (resized_image != images[i]) resized_image.Dispose();
				}
				else
				{
					DrawImageTiled(maked_wallpaper_g, images[i], image_x[i], image_y[i], image_w[i], image_h[i], all_width, all_height);
				}
			}
			else if (15 <= position && position <= 19)
			{
				//切り取る位置の割合(0:左・上, 0.5:中央, 1:右・下)
				float crop_x = 0.5f;
				float crop_y = 0.5f;
				// Position 15 crops the centre; 16 and 17 anchor left and right, and 18 and 19
				// anchor top and bottom.
				if (position == 16)
				{
					crop_x = 0f;
				}
				else if (position == 17)
				{
					crop_x = 1f;
				}
				else if (position == 18)
				{
					crop_y = 0f;
				}
				else if (position == 19)
				{
					crop_y = 1f;
				}

				if (bool_make_thumbnail)
				{
					// The crop rectangle is multiplied by image_scale because the thumbnail's
					// loaded image may be smaller than its cache size.
					maked_wallpaper_g.DrawImage(
						images[i]
						, new Rectangle(save_x[i] + frame_margin, save_y[i] + frame_margin, save_w[i] - frame_margin * 2, save_h[i] - frame_margin * 2)
						, new Rectangle(
							(int)(-surplus_w * (crop_ratio * crop_x) * image_scale)
							, (int)(-surplus_h * (crop_ratio * crop_y) * image_scale)
							, (int)(images[i].Width + surplus_w * crop_ratio * image_scale)
							, (int)(images[i].Height + surplus_h * crop_ratio * image_scale))
						, GraphicsUnit.Pixel);
				}
				else if (one_dot)
				{
					//切り取った画像を作ってから、縁が背景色と混ざらないように拡大縮小する
					Rectangle crop_area = new Rectangle(
						(int)(-surplus_w * crop_ratio * crop_x)
						, (int)(-surplus_h * crop_ratio * crop_y)
						, (int)(images[i].Width + surplus_w * crop_ratio)
						, (int)(images[i].Height + surplus_h * crop_ratio));
					// The crop area is stretched into a bitmap the size of the source. It is then
					// resized by 1/crop_ratio and drawn whole into the screen rectangle.
					Image cropped_image = new Bitmap(images[i].Width, images[i].Height);
					Graphics cropped_g = Graphics.FromImage(cropped_image);
					cropped_g.DrawImage(images[i], new Rectangle(0, 0, cropped_image.Width, cropped_image.Height), crop_area, GraphicsUnit.Pixel);
					Bitmap resized_image = SizeChangeWithout1dotBug(cropped_image, (int)(cropped_image.Width / crop_ratio), (int)(cropped_image.Height / crop_ratio), interpolation_mode);
					DrawImageTiled(
						maked_wallpaper_g
						, resized_image
						, new Rectangle(save_x[i], save_y[i], save_w[i], save_h[i])
						, new Rectangle(0, 0, resized_image.Width, resized_image.Height)
						, all_width
						, all_height);
					resized_image.Dispose();
					cropped_g.Dispose();
					cropped_image.Dispose();
				}
				else
				{
					// Without edge handling, the crop is in cache-pixel units and is taken
					// straight from the loaded image.
					Rectangle crop_area = new Rectangle(
						(int)(-surplus_w * crop_ratio * crop_x)
						, (int)(-surplus_h * crop_ratio * crop_y)
						, (int)(cache_width + surplus_w * crop_ratio)
						, (int)(cache_height + surplus_h * crop_ratio));
					DrawImageTiled(
						maked_wallpaper_g
						, images[i]
						, new Rectangle(save_x[i], save_y[i], save_w[i], save_h[i])
						, crop_area
						, all_width
						, all_height);
				}
			}
		}

		//サムネイルの場合は枠を描く
		if (bool_make_thumbnail)
		{
			if (bool_make_screen_line)
			{
				// The screen outline is drawn with a 2-pixel pen centred on the rectangle edge.
				frame_pen.Color = System.Drawing.Color.Black;
				maked_wallpaper_g.DrawRectangle(frame_pen, save_x[i], save_y[i], save_w[i], save_h[i]);
			}
			if (bool_make_line)
			{
				frame_pen.Color = System.Drawing.Color.Green;
				// The green outline of the selected screen is redrawn on each iteration, so later
				// screens cannot cover it.
				maked_wallpaper_g.DrawRectangle(frame_pen, save_x[selected_screen_number], save_y[selected_screen_number], save_w[selected_screen_number], save_h[selected_screen_number]);
			}
		}
	}

	maked_wallpaper_g.Dispose();
	frame_pen.Dispose();
	background_brush.Dispose();

	if (bool_make_thumbnail)
	{
		// The caller takes ownership of the thumbnail canvas.
		maked_image = maked_wallpaper_image;
	}
	else
	{
		//2倍の大きさの画像から、壁紙の大きさだけ切り取る
		Rectangle grab_outarea;
		if (mw_bool_option_old_mw_mode)
		{
			grab_outarea = new Rectangle(0, 0, all_width, all_height);
		}
		else
		{
			// The crop starts at the primary screen's offset from the desktop minimum. With min
			// -1280 and the primary at 0, it spans 1280..4480 across two tiled copies. The
			// primary's area lands at 0,0, and screens left of it wrap to the right.
			grab_outarea = new Rectangle(
				(int)(Screen.PrimaryScreen.Bounds.Location.X * dpi_ratio) - origin_min_X
				, (int)(Screen.PrimaryScreen.Bounds.Location.Y * dpi_ratio) - origin_min_Y
				, all_width
				, all_height);
		}

		maked_image = new Bitmap(all_width, all_height);
		Graphics maked_image_g = Graphics.FromImage(maked_image);
		maked_image_g.DrawImage(maked_wallpaper_image, 0, 0, grab_outarea, GraphicsUnit.Pixel);
		maked_image_g.Dispose();
		// The canvas is released after copying; the previous value of maked_image is not disposed
		// here.
		maked_wallpaper_image.Dispose();
	}
}

/// <summary>
/// 位置の種類と余りの大きさから、ずらす量を求めます。
/// </summary>
/// <param name="align">0:左・上, 1:中央, 2:右・下。</param>
/// <param name="space">余りの大きさ。</param>
/// <returns></returns>
private static int AlignOffset(int align, int space)
{
	// 1 returns half the space, 2 returns all of it, and any other value returns 0.
	if (align == 1)
	{
		return (space / 2);
	}
	if (align == 2)
	{
		return (space);
	}
	return (0);
}

/// <summary>
/// 縦横に2つずつ、計4か所に同じ矩形を塗ります。
/// </summary>
private static void FillRectangleTiled(Graphics g, Brush brush, int x, int y, int width, int height, int shift_x, int shift_y)
{
	// copy % 2 and copy / 2 place the four copies at (0,0), (shift_x,0), (0,shift_y) and
	// (shift_x,shift_y).
	for (int copy = 0; copy < 4; copy++)
	{
		g.FillRectangle(brush, x + (copy % 2) * shift_x, y + (copy / 2) * shift_y, width, height);
	}
}

/// <summary>
/// 縦横に2つずつ、計4か所に同じ画像を描きます。
/// </summary>
private static void DrawImageTiled(Graphics g, Image image, int x, int y, int width, int height, int shift_x, int shift_y)
{
	for (int copy = 0; copy < 4; copy++)
	{
		g.DrawImage(image, x + (copy % 2) * shift_x, y + (copy / 2) * shift_y, width, height);
	}
}

/// <summary>
/// 縦横に2つずつ、計4か所に画像の指定範囲を描きます。
/// </summary>
private static void DrawImageTiled(Graphics g, Image image, Rectangle dest_rect, Rectangle src_rect, int shift_x, int shift_y)
{
	for (int copy = 0; copy < 4; copy++)
	{
		g.DrawImage(
			image
			, new Rectangle(dest_rect.X + (copy % 2) * shift_x, dest_rect.Y + (copy / 2) * shift_y, dest_rect.Width, dest_rect.Height)
			, src_rect
			, GraphicsUnit.Pixel);
	}
}

/// <summary>
/// MakeNoFileImage 画像が存在しない場合の画像を作る。
/// </summary>
/// <param name="image_width"></param>
/// <param name="image_height"></param>
/// <param name="no_image_color"></param>
/// <returns></returns>
public static Image MakeNoFileImage(int image_width, int image_height, Color no_image_color)
{
	//背景画像
	Image no_file_image = new Bitmap(image_width, image_height);
	// The bitmap starts transparent; only a 2-pixel border and two diagonals are drawn, and the
	// caller owns the result.
	Graphics no_file_g = Graphics.FromImage(no_file_image);

	//矩形
	Pen no_file_pen = new Pen(no_image_color);
	no_file_pen.Width = 2f;
	no_file_g.DrawRectangle(no_file_pen, 0, 0, image_width - 1, image_height - 1);

	//米印
	no_file_pen.Width = 1f;
	no_file_g.DrawLine(no_file_pen, 0, 0, image_width - 1, image_height - 1);
	no_file_g.DrawLine(no_file_pen, 0, image_height - 1, image_width - 1, 0);
	no_file_pen.Dispose();
	no_file_g.Dispose();
	return (no_file_image);
}
	}
}
