using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenveLin.Tests
{
    /// <summary>
    /// Every test class runs in this one collection, whose end disposes the main window of the
    /// run. Disposing it takes it off the forms it owns (dialogs and message boxes shown over
    /// it): a form finalized while it still has an owner makes Mono lay out that owner after its
    /// images were finalized, and the run ends in a crash.
    /// </summary>
    [CollectionDefinition(Name)]
    public class ProgramRun : ICollectionFixture<ProgramRun>, IDisposable
    {
        public const string Name = "Program";

        public void Dispose()
        {
            if (zenvelin.Program.MainForm != null) TestHelper.OnUi(() => { zenvelin.Program.MainForm.Dispose(); return true; });
        }
    }

    /// <summary>
    /// Runs forms on a UI thread of their own, and the local servers the tests talk to.
    /// </summary>
    static class TestHelper
    {
        public static string AppPath => AppDomain.CurrentDomain.BaseDirectory;

        static Control m_ui;

        /// <summary>
        /// One UI thread for the whole run: Mono's forms do not run a second message loop thread.
        /// </summary>
        public static Control Ui
        {
            get
            {
                if (m_ui != null) return m_ui;
                var ready = new ManualResetEvent(false);
                var thread = new Thread(() =>
                {
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                    Application.ThreadException += (s, e) => Console.WriteLine(e.Exception);
                    m_ui = new Control();
                    m_ui.CreateControl();
                    ready.Set();
                    Application.Run();
                }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
                return m_ui;
            }
        }

        /// <summary>
        /// The main window, shown once for the run (called on the UI thread); today's update is
        /// marked done so that its minute loop starts no update.
        /// </summary>
        public static zenvelin.MainForm MainWindow()
        {
            if (zenvelin.Program.MainForm == null)
            {
                ZenveLin.NetDetect.Core.StorageHelper.WriteLine("autoUpdateInfo.txt", false, DateTime.Now.ToString());
                zenvelin.Program.CreateMainForm().Show();
            }
            return zenvelin.Program.MainForm;
        }

        public static T OnUi<T>(Func<T> func)
        {
            return (T)Ui.Invoke(func);
        }

        /// <summary>
        /// Shows the form on the UI thread and waits until isDone holds for it (checked on the UI
        /// thread), then disposes it.
        /// </summary>
        public static T RunForm<T>(Func<T> create, Func<T, bool> isDone, int seconds = 60) where T : Form
        {
            T form = OnUi(() => { var f = create(); f.Show(); return f; });
            return WaitFor(form, isDone, seconds, true);
        }

        public static T WaitFor<T>(T form, Func<T, bool> isDone, int seconds = 60, bool isDispose = false) where T : Control
        {
            bool done = false;
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done && DateTime.Now < end)
            {
                Thread.Sleep(200);
                done = OnUi(() => isDone(form));
            }
            if (isDispose) OnUi(() => { form.Dispose(); return true; });
            Assert.True(done, typeof(T).Name + " did not reach the awaited state");
            return form;
        }

        public static bool WaitUntil(Func<bool> condition, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end) Thread.Sleep(200);
            return condition();
        }

        /// <summary>
        /// Answers the message box with this caption, shown by any thread, and gives its text.
        /// </summary>
        public static string AnswerMessageBox(string caption, DialogResult result, int seconds = 60)
        {
            Form box = null;
            Assert.True(WaitUntil(() => (box = OnUi(() => Application.OpenForms.Cast<Form>().ToArray())
                .FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Text == caption)) != null, seconds), "no message box " + caption);
            string text = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
            box.Invoke(new Action(() => box.DialogResult = result));
            WaitUntil(() => OnUi(() => !Application.OpenForms.Cast<Form>().Contains(box)), 10);
            return text;
        }

        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).First();

        /// <summary>
        /// Clicks without waiting, since the click may open a message box.
        /// </summary>
        public static void Click(Control form, string name) => Ui.BeginInvoke(new Action(() => Find<Button>(form, name).PerformClick()));

        /// <summary>
        /// The screen in the main window's left panel.
        /// </summary>
        public static Form Screen() => zenvelin.Program.MainForm.LeftMainSplitterPanel.Controls.OfType<Form>().Single();

        /// <summary>
        /// python3 -m http.server on 127.0.0.1:8080, serving folder.
        /// </summary>
        public static Process StartHttpServer(string folder)
        {
            var process = Process.Start(new ProcessStartInfo("python3", "-m http.server 8080 --bind 127.0.0.1 --directory \"" + folder + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            WaitForPort(8080);
            return process;
        }

        /// <summary>
        /// The device stand-in (stubs/device) serving Telnet on 127.0.0.1:23.
        /// </summary>
        public static Process StartDevice(params string[] options)
        {
            // The device of the test before may still be ending.
            WaitUntil(() => !IsPortOpen(23), 10);
            var process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(DevicePath, "device.py") + "\" --telnet 23 " + string.Join(" ", options))
            {
                UseShellExecute = false
            });
            WaitForPort(23);
            return process;
        }

        /// <summary>
        /// stubs/device of the checkout.
        /// </summary>
        public static string DevicePath
        {
            get
            {
                string root = AppPath;
                while (!File.Exists(Path.Combine(root, "stubs", "device", "device.py"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
                return Path.Combine(root, "stubs", "device");
            }
        }

        static void WaitForPort(int port)
        {
            WaitUntil(() => IsPortOpen(port), 5);
        }

        static bool IsPortOpen(int port)
        {
            try
            {
                using (new System.Net.Sockets.TcpClient("127.0.0.1", port)) { return true; }
            }
            catch { return false; }
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "zenvelin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
