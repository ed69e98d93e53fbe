using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeldeVel.Tests
{
    /// <summary>
    /// Drives the program's own form on the test's thread: pumps its messages, clicks its controls
    /// and answers every message box it shows, keeping the texts.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        public const string Key = "HKEY_CURRENT_USER\\Software\\SeldeVel";
        public readonly SeldeVel Form;
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        readonly System.Windows.Forms.Timer watcher = new System.Windows.Forms.Timer { Interval = 30 };

        public Ui(bool registered, string device = "")
        {
            Registry.SetValue(Key, "AuthCheck", registered ? 1 : 0);
            CodeLib.DefaultDirectory = device;
            CodeLib.CURRENT_CATEGORY = CodeLib.PREV_CAGEGORY = string.Empty;
            CodeLib.ARTICLE_PAGENUMBER = 1;
            CodeLib.IsImageView = true;
            CodeLib.IsOfflineMode = CodeLib.isCurrentPageImageView = false;
            foreach (FieldInfo f in typeof(CodeLib).GetFields().Where(f => f.FieldType == typeof(DataSet)))
                f.SetValue(null, null);
            // The screen's pointer rests on the clock, where no move of it reaches the list or view.
            Cursor.Position = new System.Drawing.Point(300, 20);
            watcher.Tick += delegate { AnswerMessageBoxes(); };
            watcher.Start();
            Form = new SeldeVel();
            Form.Show();
            Pump(300);
            StopLoadingScreens();
        }

        /// <summary>
        /// Stops the loading screens left running (each draws on a thread of its own for up to
        /// 30 s when its Stop() came before it), so that none draws beside the test's steps.
        /// </summary>
        public void StopLoadingScreens()
        {
            Until(() =>
            {
                Form[] loading = OpenForms().OfType<Loading>().ToArray();
                foreach (Loading l in loading) l.Stop();
                return loading.Length == 0;
            }, 5000);
        }

        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Until(Func<bool> done, int ms = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out; messages: " + string.Join(" / ", Messages));
                Pump(20);
            }
            Pump(100);
        }

        public T Find<T>(string name) where T : Control
        {
            return Form.Controls.Find(name, true).OfType<T>().LastOrDefault();
        }

        public Control Control(string name)
        {
            Control c = Find<Control>(name);
            Assert.True(c != null, "no control " + name);
            return c;
        }

        /// <summary>Taps the control's picture (the image buttons) or the control itself.</summary>
        public void Tap(string name, int pump = 50)
        {
            Control c = Control(name);
            Tap(c.Controls.Find("pictureBox1", false).FirstOrDefault() ?? c, pump);
        }

        public void Tap(Control c, int pump = 50)
        {
            Raise(c, "OnClick", EventArgs.Empty, pump);
        }

        public void Raise(Control c, string method, EventArgs e, int pump = 50)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
            Pump(pump);
        }

        /// <summary>Taps a category button and waits for its list.</summary>
        public ArticleList OpenList(string button)
        {
            Tap(button);
            Until(() => Find<ArticleList>("articleList") != null && Find<ArticleList>("articleList").Visible);
            return Find<ArticleList>("articleList");
        }

        /// <summary>Taps the list's picture at (x, y) as a finger does: down, then up in place.</summary>
        public void TapList(int x, int y)
        {
            PictureBox p = (PictureBox)Control("articleList").Controls[0];
            Raise(p, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Raise(p, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        public string LastMessage { get { return Messages.LastOrDefault(); } }

        static List<Form> OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToList();
            }
            catch (InvalidOperationException)
            {
                return new List<Form>(); // a loading screen opened meanwhile; look again later
            }
        }

        void AnswerMessageBoxes()
        {
            foreach (Form box in OpenForms())
            {
                // Loading screens draw on threads of their own, which Mono's drawing does not always
                // survive beside the test's drawing: each is stopped as soon as it shows.
                if (box is Loading) ((Loading)box).Stop();
                if (box.GetType().Name != "MessageBoxForm" || !box.Visible) continue;
                Type t = box.GetType();
                Messages.Add((string)t.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                MessageBoxButtons buttons = (MessageBoxButtons)t.GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                box.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
            }
        }

        public void Dispose()
        {
            StopLoadingScreens();
            watcher.Stop();
            CodeLib.IsClosed = true;
            if (!Form.IsDisposed) Form.Close();
            Form.Dispose();
            CodeLib.IsClosed = false;
            Pump(100);
        }
    }

    /// <summary>
    /// The article web-service stand-in (stubs/ArticleService), started once for the tests on the
    /// port that the program's config names; its records.log is what the program sent.
    /// </summary>
    public sealed class Service : IDisposable
    {
        readonly Process process;
        public readonly string Records;

        public Service()
        {
            // The program's own config names the service's address.
            string dir = Directory.GetDirectories(Path.Combine(Ui.Root, "stubs", "ArticleService", "bin"))
                .Select(d => Path.Combine(d, "net48")).First(d => File.Exists(Path.Combine(d, "ArticleService.exe")));
            Records = Path.Combine(dir, "records.log");
            File.Delete(Records);
            process = Process.Start(new ProcessStartInfo("mono", "ArticleService.exe")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
            });
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", new Uri(new articleService.SeldeVelArticleService().Url).Port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("the article service stand-in did not start");
        }

        public string RecordsText { get { return File.Exists(Records) ? File.ReadAllText(Records) : ""; } }

        public void Dispose()
        {
            process.Kill();
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<Service>
    {
    }
}
