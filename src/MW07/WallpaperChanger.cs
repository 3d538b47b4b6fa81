/*
 * Sets the desktop wallpaper by writing the display style to the current user's registry and then
 * asking Windows to apply the image file.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace MW07
{
    /// <summary>
    /// 壁紙の表示方法です。値はレジストリのWallpaperStyleに書く値です。
    /// </summary>
    public enum WallpaperLocation
    {
        Fill = 10
    }

    /// <summary>
    /// デスクトップの壁紙を設定します。
    /// </summary>
    public class WallpaperChanger
    {
        private const int SPI_SETDESKWALLPAPER = 0x0014;
        private const int SPIF_UPDATEINIFILE = 0x01;
        private const int SPIF_SENDWININICHANGE = 0x02;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SystemParametersInfo(int uAction, int uParam, string lpvParam, int fuWinIni);

        public static void SetWallpaper(string path, WallpaperLocation location)
        {
            //表示方法をレジストリに記入
            RegistryKey regkey = Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop");
            regkey.SetValue("WallpaperStyle", ((int)location).ToString());
            // Tiling is switched off so only WallpaperStyle decides the layout.
            regkey.SetValue("TileWallpaper", "0");
            regkey.Close();

            // Runs after the registry writes so the style is in place when the image is applied;
            // the flags persist the change and notify other windows.
            SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, path, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
        }
    }
}
