using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Hotkeys.Tests
{
    /// <summary>
    /// Runs every test on one UI thread, as the program runs on one, starting each from no
    /// hotkeys, no data file and the default settings; answers the program's message boxes and
    /// types keys into the X display with xdotool.
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            // Minimizing needs a window manager; on a desktop that has one, openbox just ends.
            Process.Start("openbox");
            Thread.Sleep(500);
            Thread thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Run(Action test)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    Reset();
                    test();
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    CloseAll();
                    done.Set();
                }
            });
            done.Wait();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        static void Reset()
        {
            File.Delete(Program.DataFile);
            foreach (HotKey hotKey in GlobalVar.ListHotKeys.HotKeys)
            {
                GlobalVar.ListHotKeys.Remove(hotKey);
            }
            GlobalVar.allowClose = false;
            // A tray icon still shown when the test host ends keeps Mono's finalizer waiting.
            GlobalVar.ShowInSysTray = false;
            GlobalVar.notifyOnErrors = false;
            GlobalVar.formMainHideOnMin = false;
            GlobalVar.formMainClosingStyle = HotKeysForm.ClosingStyle.Ask;
            if (GlobalVar.console == null || GlobalVar.console.IsDisposed)
            {
                GlobalVar.console = new Console();
            }
        }

        static void CloseAll()
        {
            if (HotKeyManager.Started)
            {
                HotKeyManager.Stop();
            }
            HotKeyManager.Continue();
            GlobalVar.allowClose = true;
            foreach (Form form in OpenForms())
            {
                if (form != GlobalVar.console)
                {
                    form.Close();
                }
            }
            GlobalVar.allowClose = false;
            // Takes up the end of the loop that an Exit outside Program.Main asked for.
            Pump(50);
        }

        public static List<Form> OpenForms()
        {
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                forms.Add(form);
            }
            return forms;
        }

        /// <summary>
        /// The main window as the tray's Open shows it.
        /// </summary>
        public static HotKeysForm MainWindow()
        {
            Program.ShowForm(GlobalVar.HotKeysForm);
            Pump(100);
            return GlobalVar.HotKeysForm;
        }

        /// <summary>
        /// Runs the action, answering every message box it shows with the button named, and
        /// returns the boxes' texts.
        /// </summary>
        public static List<string> Answering(string button, Action action)
        {
            List<string> texts = new List<string>();
            List<Form> answered = new List<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in OpenForms())
                {
                    if (form.GetType().Name == "MessageBoxForm" && form.Visible && !answered.Contains(form))
                    {
                        answered.Add(form);
                        texts.Add((string)Get(form, "msgbox_text"));
                        foreach (Control control in form.Controls)
                        {
                            if (control.Text.Replace("&", "") == button)
                            {
                                ((Button)control).PerformClick();
                            }
                        }
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>
        /// Handles the window's messages until the condition holds, for ten seconds at most.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000)
            {
                Pump(20);
            }
            return condition();
        }

        public static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            while (watch.ElapsedMilliseconds < milliseconds);
        }

        /// <summary>
        /// Presses and releases keys in the X display, as "xdotool key ctrl+alt+h" does.
        /// </summary>
        public static void Press(string keys)
        {
            Process.Start("xdotool", "key " + keys).WaitForExit();
            Pump(300);
        }

        public static object Get(object obj, string field)
        {
            Type type = obj.GetType();
            FieldInfo info = null;
            while (info == null)
            {
                info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                type = type.BaseType;
            }
            return info.GetValue(obj);
        }

        public static T Get<T>(object obj, string field)
        {
            return (T)Get(obj, field);
        }

        public static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
            Pump(50);
        }

        public static object Call(Type type, object obj, string method, params object[] args)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            return type.GetMethod(method, flags).Invoke(obj, args);
        }

        /// <summary>
        /// A new hotkey that opens the file given.
        /// </summary>
        public static HotKey HotKey(string name, string file, params Keys[] keys)
        {
            HotKey hotKey = new HotKey();
            hotKey.Name = name;
            hotKey.FilePathApp = file;
            hotKey.KeyStrokes = Array.ConvertAll(keys, key => new KeyStroke(key));
            return hotKey;
        }
    }
}
