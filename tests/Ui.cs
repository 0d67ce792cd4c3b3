using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BririZo;
using Xunit;

// The windows share the language, the pack info and config.ini, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Unpacker.Tests
{
    /// <summary>
    /// Starts FormMain as Program.Main does and reaches its controls.
    /// </summary>
    static class Ui
    {
        public static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        public const string Link = "odpack://1/305419896/se%20cret";

        /// <summary>
        /// Saves lang as the chosen language unless it is null, then creates and shows the window,
        /// so that Load runs.
        /// </summary>
        public static FormMain Open(string lang, params string[] args)
        {
            if (lang != null)
            {
                File.WriteAllText(Path.Combine(Base, "config.ini"), "[config]\nlang=" + lang + "\n");
            }
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            FormMain form = new FormMain(args);
            form.Show();
            return form;
        }

        public static T Get<T>(FormMain form, string name)
        {
            return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static string Messages(FormMain form)
        {
            return Get<TextBox>(form, "tb_Messages").Text;
        }

        /// <summary>
        /// Pumps the window's messages until text is shown or ten seconds have passed.
        /// </summary>
        public static void WaitFor(FormMain form, string text)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            while (!Messages(form).Contains(text) && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
