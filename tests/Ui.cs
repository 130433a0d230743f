using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LorusFree.Tests
{
    /// <summary>
    /// Runs the windows on one UI thread with its message loop, as the program does, and reaches
    /// their private members the way the designer's event wiring does.
    /// </summary>
    static class Ui
    {
        private static Control _host;

        static Ui()
        {
            var ready = new ManualResetEventSlim();
            Control host = null;
            var thread = new Thread(() =>
            {
                try
                {
                    host = new Control();
                    _ = host.Handle;
                }
                finally
                {
                    ready.Set();
                }
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            _host = host;
        }

        public static T Run<T>(Func<T> f) => (T)_host.Invoke(f);

        public static void Run(Action a) => _host.Invoke(a);

        /// <summary>Starts a handler that opens a modal window, without waiting for it.</summary>
        public static void Post(Action a) => _host.BeginInvoke(a);

        public static T Get<T>(object o, string name) => (T)Field(o, name).GetValue(o);

        public static void Set(object o, string name, object value) => Run(() => Field(o, name).SetValue(o, value));

        private static FieldInfo Field(object o, string name) =>
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            ?? o.GetType().BaseType.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Calls an event handler of the window, as a click does.</summary>
        public static void Click(object o, string handler) => Run(() => Call(o, handler, o, EventArgs.Empty));

        public static void Call(object o, string handler, params object[] args) =>
            o.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

        public static void WaitUntil(Func<bool> condition, int seconds = 60)
        {
            var watch = Stopwatch.StartNew();
            while (!Run(condition))
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                {
                    throw new TimeoutException();
                }
                Thread.Sleep(100);
            }
        }

        public static T OpenForm<T>() where T : Form
        {
            WaitUntil(() => Application.OpenForms.OfType<T>().Any(), 20);
            return Run(() => Application.OpenForms.OfType<T>().First());
        }

        /// <summary>
        /// Answers the modal window (message box or file dialog) that a posted handler has opened, again
        /// until it has closed: an answer given while the window is still being shown can be lost.
        /// </summary>
        public static void Answer(Action<Form> answer)
        {
            Func<Form> find = () => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && !(x is Form1) && !(x is SMLoptokopf));
            WaitUntil(() => find() != null, 20);
            Form dialog = Run(find);
            WaitUntil(() =>
            {
                if (dialog.Visible)
                {
                    answer(dialog);
                }
                return !dialog.Visible;
            }, 20);
        }

        public static string Folder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SyvoDor_Software");

        public static ApplicationSettingsBase Settings =>
            (ApplicationSettingsBase)typeof(Form1).Assembly.GetType("LorusFree.Properties.Settings").GetProperty("Default").GetValue(null);

        /// <summary>Starts the main window; fresh, with no saved files and default settings.</summary>
        public static Form1 Start(bool fresh = true)
        {
            if (fresh)
            {
                CloseAll();
                if (Directory.Exists(Folder))
                {
                    Directory.Delete(Folder, true);
                }
                Settings.Reset();
            }
            return Run(() =>
            {
                var form = new Form1();
                form.Show();
                return form;
            });
        }

        public static void Close(Form form) => Run(() => form.Close());

        /// <summary>Closes what an earlier test has left open.</summary>
        public static void CloseAll() => Run(() => Application.OpenForms.Cast<Form>().ToList().ForEach(x => x.Close()));

        /// <summary>Opens the M-Bus port (COM1 of the serial line with the meter stand-in) at 9600 baud.</summary>
        public static void OpenPort(Form1 form, int port = 1)
        {
            Run(() =>
            {
                Get<NumericUpDown>(form, "numericUpDownCOM").Value = port;
                Get<ComboBox>(form, "comboBoxBaudrate").SelectedItem = "9600";
            });
            Click(form, "buttonOpenCOM_Click");
        }

        /// <summary>Reads out the meter at the address and waits until the worker has finished.</summary>
        public static void ReadOut(Form1 form, int address)
        {
            Run(() => Get<NumericUpDown>(form, "numericUpDownPrimAdr").Value = address);
            Click(form, "buttonReadout_Click");
            WaitUntil(() => Get<Button>(form, "buttonOpenCOM").Enabled);
        }

        public static string Text(object form, string control) => Run(() => Get<Control>(form, control).Text);
    }
}
