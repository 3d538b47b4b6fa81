/*
 * Runs Form1 inside the test thread's own message loop. Start shows the form and pumps until
 * Shown; Pump runs DoEvents until a condition holds and rethrows the first exception raised in a
 * UI event; Get, Set and Call reach private fields and handlers by reflection. Modal dialogs are
 * answered by a 20 ms timer that hands each newly visible modal form to the next action queued by
 * OnDialog, ChooseFile or CatchMessages, so a handler must be queued before the click that opens
 * its dialog. The error list, the handler queue and the files beside the exe are shared static
 * state, so parallel runs are turned off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MW07;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MultiWallpaper.Tests
{
    /// <summary>
    /// Form1 を Main と同じように開き、その部品とハンドラを動かすための道具です。
    /// </summary>
    static class Gui
    {
        /// <summary>
        /// Form1 keeps its files beside its own assembly, so paths are built from that directory.
        /// </summary>
        public static readonly string exe_dir = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
        public static readonly string image_dir = Path.Combine(Path.GetTempPath(), "mw-tests");
        /// <summary>
        /// Filled from ThreadException and from the watchdog; Pump drains it.
        /// </summary>
        static readonly List<Exception> errors = new List<Exception>();
        static readonly Queue<Action<Form>> dialog_handlers = new Queue<Action<Form>>();
        /// <summary>
        /// The modal form already given to a handler, so the same dialog is not handled again on
        /// later ticks.
        /// </summary>
        static Form handled_dialog;

        static Gui()
        {
            // Exceptions thrown in event handlers during DoEvents arrive here instead of ending
            // the run; Pump turns them into a test failure.
            Application.ThreadException += (s, e) => errors.Add(e.Exception);
            Directory.CreateDirectory(image_dir);
        }

        //Form1 が exe の横に置くファイル（コードと同じく \ でつなぐ）
        public static string Beside(string name)
        {
            return exe_dir + "\\" + name;
        }

        //設定もキャッシュも壁紙もない、初めての起動の状態にする
        public static void Fresh()
        {
            foreach (string name in new[] { "settings.bin", "settings.txt", "cache", "MultiWallpaper.bmp" })
            {
                // File.Delete does not throw when the file is absent, so this also works on a
                // first run.
                File.Delete(Beside(name));
            }
            // Drops handlers a previous test queued but never used, which would otherwise answer
            // this test's dialogs.
            dialog_handlers.Clear();
        }

        //tray: -t の起動と同じく最小化のままにする
        public static Form1 Start(bool tray = false)
        {
            Form1 form = new Form1();
            bool shown = false;
            //テストホストの引数では Form1_Load が最小化のままにするので、引数なしの起動と同じく元に戻しておく
            if (!tray) form.WindowState = FormWindowState.Normal;
            form.Shown += (s, e) => shown = true;
            //モーダルのダイアログが開いたら、待っている順に操作する（待っていないものは閉じて失敗にする）
            System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer();
            // The timer also ticks inside the nested loop that ShowDialog runs, so it acts while
            // the test's click is still blocked in the modal call.
            watchdog.Interval = 20;
            watchdog.Tick += (s, e) =>
            {
                // Once the handled dialog is hidden, the next modal form, even of the same type,
                // counts as new.
                if (handled_dialog != null && !handled_dialog.Visible) handled_dialog = null;
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Modal && open.Visible && open != handled_dialog)
                    {
                        handled_dialog = open;
                        if (dialog_handlers.Count == 0)
                        {
                            // For a message box the private text is added, so the failure shows
                            // which message appeared.
                            errors.Add(new Exception("unexpected dialog: " + open.Text + " " + (open.GetType().Name == "MessageBoxForm" ? Get<string>(open, "msgbox_text") : "")));
                            open.Close();
                        }
                        else
                        {
                            try
                            {
                                dialog_handlers.Dequeue()(open);
                            }
                            catch (Exception error)
                            {
                                // Closing the dialog after a failed handler ends its modal loop,
                                // so the click returns and Pump can report the error.
                                errors.Add(error);
                                open.Close();
                            }
                        }
                        // Only one dialog is handled per tick; a dialog opened from it is seen on
                        // a later tick.
                        return;
                    }
                }
            };
            watchdog.Start();
            // The timer lives exactly as long as the form.
            form.Disposed += (s, e) => watchdog.Dispose();
            form.Show();
            Pump(() => shown || form.IsDisposed);
            return form;
        }

        public static void Pump(Func<bool> until)
        {
            // Each call gets 20 seconds before it fails with timed out.
            DateTime end = DateTime.Now.AddSeconds(20);
            // The do-while runs at least one pass, so Pump(() => true) still processes pending
            // events and reports errors once.
            do
            {
                //Mono の ListView は BeginUpdate 中に消した項目のフォーカス位置を直さず、描くときに落ちる（Windows では起きない）
                foreach (Form open in Application.OpenForms)
                {
                    ListView list = open is Form1 ? Get<ListView>(open, "lvwList") : null;
                    // If the private focus index points past the last item, it is reset to -1
                    // before the next draw.
                    if (list != null && Get<int>(list, "focused_item_index") >= list.Items.Count)
                    {
                        Set(list, "focused_item_index", -1);
                    }
                }
                Application.DoEvents();
                if (errors.Count > 0)
                {
                    // Only the first error is kept as the inner exception; the rest are dropped so
                    // the next Pump starts clean.
                    Exception error = errors[0];
                    errors.Clear();
                    throw new Exception("UI event failed", error);
                }
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(5);
            }
            while (!until());
        }

        public static T Get<T>(object o, string name)
        {
            return (T)Field(o, name).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            Field(o, name).SetValue(o, value);
        }

        static FieldInfo Field(object o, string name)
        {
            // Walks from the runtime type up through its base types, because GetField with these
            // flags does not return private fields declared in a base class.
            for (Type type = o.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null) return field;
            }
        }

        //private のイベントハンドラなどを呼ぶ
        public static void Call(object o, string name, params object[] args)
        {
            try
            {
                o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                // The handler's own exception is rethrown, so tests see its type rather than the
                // reflection wrapper.
                throw e.InnerException;
            }
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
            // One pump pass lets events raised by the click run and surfaces their errors.
            Pump(() => true);
        }

        /// <summary>
        /// 次に開くモーダルのダイアログを handle で操作します。
        /// </summary>
        public static void OnDialog(Action<Form> handle)
        {
            dialog_handlers.Enqueue(handle);
        }

        /// <summary>
        /// 次に出るメッセージボックスの文を受け取って閉じます。
        /// </summary>
        public static List<string> CatchMessages()
        {
            List<string> messages = new List<string>();
            OnDialog(box =>
            {
                // The private text is read before closing, so the message is kept even though the
                // box is dismissed without a button.
                messages.Add(Get<string>(box, "msgbox_text"));
                box.Close();
            });
            // The list stays empty until the box appears; tests read it after the click that shows
            // it.
            return messages;
        }

        /// <summary>
        /// 次に開くファイルダイアログで path を選びます。
        /// </summary>
        public static void ChooseFile(string path)
        {
            OnDialog(dialog_form =>
            {
                // The dialog form keeps its FileDialog in a private field named owner, and the
                // name box and open button are reached through it.
                FileDialog dialog = Get<FileDialog>(dialog_form, "owner");
                //Mono のダイアログはサムネイルを作り終える前に閉じると止まるので、少し待つ
                DateTime end = DateTime.Now.AddMilliseconds(300);
                while (DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(5);
                }
                // Typing the full path and pressing open returns that path as if it had been
                // picked.
                Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                Get<Button>(dialog, "openSaveButton").PerformClick();
            });
        }

        //モニタ i の中央をプレビュー上でクリックする
        public static void ClickMonitor(Form1 form, int i)
        {
            // The handler is called directly with a left-button press at the monitor's centre in
            // preview coordinates.
            Call(form, "pbxMain_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, MonitorCenter(form, i).X, MonitorCenter(form, i).Y, 0));
        }

        public static Point MonitorCenter(Form1 form, int i)
        {
            // Example: a monitor drawn at X 10 with width 100 gives a centre X of 10 + 100/2 = 60;
            // integer division rounds down.
            return new Point(Get<int[]>(form, "wallpaper_line_screen_X")[i] + Get<int[]>(form, "wallpaper_line_screen_W")[i] / 2,
                Get<int[]>(form, "wallpaper_line_screen_Y")[i] + Get<int[]>(form, "wallpaper_line_screen_H")[i] / 2);
        }

        /// <summary>
        /// 左の4分の1が青、残りが赤の 200x100 の画像を作ります。
        /// </summary>
        public static string MakeImage(string name)
        {
            string path = Path.Combine(image_dir, name);
            using (Bitmap bitmap = new Bitmap(200, 100))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Red);
                // Blue covers x 0 to 49, a quarter of 200, which ApplyTests checks after
                // placement.
                g.FillRectangle(Brushes.Blue, 0, 0, 50, 100);
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        public static void AssertColor(Color expected, Color actual)
        {
            // Each channel may differ by up to 39, enough for scaling and JPEG blending; alpha is
            // not compared.
            Assert.True(Math.Abs(expected.R - actual.R) < 40 && Math.Abs(expected.G - actual.G) < 40 && Math.Abs(expected.B - actual.B) < 40,
                "expected " + expected + " but was " + actual);
        }

        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);

        /// <summary>
        /// action の間に標準エラーへ書かれたものを返します（user32 の代わりはそこに書く）。
        /// </summary>
        public static string CaptureStderr(Action action)
        {
            string path = Path.Combine(image_dir, "stderr.txt");
            // dup keeps a copy of descriptor 2 so it can be restored after the action.
            int saved = dup(2);
            using (FileStream file = new FileStream(path, FileMode.Create))
            {
                // dup2 points descriptor 2 at the file, so anything written to it lands there.
                dup2(file.SafeFileHandle.DangerousGetHandle().ToInt32(), 2);
                try
                {
                    action();
                }
                finally
                {
                    // Restored in finally, so a failing action does not leave standard error
                    // redirected.
                    dup2(saved, 2);
                }
            }
            // Read after the stream is closed, so everything written is in the file.
            return File.ReadAllText(path);
        }
    }
}
