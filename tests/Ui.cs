/*
 * Starts one mainForm on a background STA thread with a message loop of its own and blocks until
 * it is first shown. The other members marshal onto that thread with Form.Invoke; Get and Click
 * reach private fields and handlers by name through reflection, and WaitFor polls a condition
 * there every 100 ms. Test parallelism is off because every test shares this form and the settings
 * file.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TBOX_OBD_Tool;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>One mainForm for all tests, on a UI thread of its own as Program runs it.</summary>
    static class Ui
    {
        /// <summary>
        /// Built by the type initializer on first use of Ui, so the first test pays for startup.
        /// </summary>
        public static readonly mainForm Form = Start();

        static mainForm Start()
        {
            mainForm form = null;
            ManualResetEventSlim shown = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                form = new mainForm();
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test host alive after the tests end.
            thread.IsBackground = true;
            thread.Start();
            // Waiting for Shown ensures the form has a handle, which Invoke needs.
            shown.Wait();
            return form;
        }

        public static T Do<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        public static void Do(Action a)
        {
            Form.Invoke(a);
        }

        public static T Get<T>(string field)
        {
            // A wrong field name makes GetField return null and GetValue throw.
            return Do(() => (T)typeof(mainForm).GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form));
        }

        public static string Text(string control)
        {
            return Do(() => Get<Control>(control).Text);
        }

        public static void SetText(string control, string text)
        {
            Do(() => Get<Control>(control).Text = text);
        }

        /// <summary>Runs a click handler of mainForm on the UI thread, as a click does.</summary>
        public static void Click(string handler)
        {
            // Exceptions thrown by the handler reach the caller wrapped in
            // TargetInvocationException.
            Do(() => typeof(mainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { Form, EventArgs.Empty }));
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 20)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
            {
                if (Do(condition))
                {
                    return true;
                }
            }
            // Callers assert on false; the default wait is 20 seconds.
            return false;
        }
    }
}
