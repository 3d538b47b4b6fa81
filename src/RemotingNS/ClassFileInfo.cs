/*
 * Carries wallpaper settings between processes: as a MarshalByRefObject, a caller holding a proxy
 * invokes DataTrance, which runs in the hosting process and raises OnTrance there for its
 * subscribers.
 */
using System;

namespace RemotingNS
{
    /// <summary>
    /// MultiWallpaper と Simple MultiWallpaper Changer の間で壁紙の設定を受け渡す、IPC通信用のクラスです。
    /// </summary>
    public class ClassFileInfo : MarshalByRefObject
    {
        /// <summary>
        /// Handlers receive only the argument, with no sender.
        /// </summary>
        public delegate void CallEventHandler(ClassFileInfoEventArg e);

        /// <summary>
        /// データが渡されたときに発生します。
        /// </summary>
        public event CallEventHandler OnTrance;

        /// <summary>
        /// 渡されたデータを運びます。
        /// </summary>
        [Serializable]
        public class ClassFileInfoEventArg : EventArgs
        {
            public string[][][] wallpaper_datas;

            public ClassFileInfoEventArg(string[][][] wallpaper_datas)
            {
                this.wallpaper_datas = wallpaper_datas;
            }
        }

        /// <summary>
        /// 壁紙の設定を渡して、相手側のOnTranceを発生させます。
        /// </summary>
        public void DataTrance(string[][][] wallpaper_datas)
        {
            // With no subscriber the data is silently dropped.
            if (OnTrance != null)
            {
                OnTrance(new ClassFileInfoEventArg(wallpaper_datas));
            }
        }
    }
}
