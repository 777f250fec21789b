using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Settings = TelteTia.Properties.Settings;

namespace TelteTia.Tests
{
    /// <summary>
    /// Plays a person at the screen: on a WinForms timer, each step waits for its window (a form,
    /// a message box, a dialog) and then acts on it, posting the act so that a modal window it
    /// opens does not block the timer. Texts of the message boxes seen are kept in Boxes.
    /// </summary>
    internal sealed class Ui : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();
        public readonly List<string> Boxes = new List<string>();

        public Ui()
        {
            timer.Tick += (s, e) => Tick();
            timer.Start();
            Application.ThreadException += OnThreadException;
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e) { Failure = e.Exception.ToString(); }

        public Ui Then(Func<bool> step) { lock (steps) steps.Enqueue(step); return this; }

        /// <summary>Waits for a form of that class, then acts on it on its own thread.</summary>
        public Ui On(string formClass, Action<Form> act)
        {
            return Then(() =>
            {
                Form form = Find(formClass);
                if (form == null || !form.Visible || !form.IsHandleCreated) return false;
                if (formClass != "MessageBoxForm" && Find("MessageBoxForm") != null) return false;
                form.BeginInvoke(act, form);
                return true;
            });
        }

        /// <summary>Waits for a message box, keeps its text, and answers it.</summary>
        public Ui Box(DialogResult answer, string expectedText = null)
        {
            return On("MessageBoxForm", box =>
            {
                string text = BoxText(box);
                Boxes.Add(text);
                if (expectedText != null && !text.Contains(expectedText)) Failure = "unexpected box: " + text;
                box.DialogResult = answer;
            });
        }

        public Ui Box(string expectedText) { return Box(DialogResult.OK, expectedText); }

        public string Failure { get; private set; }
        public bool Done { get { lock (steps) return steps.Count == 0; } }

        private DateTime stepStarted = DateTime.Now;

        private void Tick()
        {
            lock (steps)
            {
                try
                {
                    if (Failure != null) { Unwind(); return; }
                    if (steps.Count > 0 && steps.Peek()()) { steps.Dequeue(); stepStarted = DateTime.Now; }
                    else if (steps.Count > 0 && DateTime.Now - stepStarted > TimeSpan.FromSeconds(20))
                        Failure = "step " + (Boxes.Count) + " boxes in waited too long; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + (f.GetType().Name == "MessageBoxForm" ? BoxText(f) : f.Text)));
                    else if (steps.Count == 0 && Find("MessageBoxForm") != null)
                        Failure = "a box nobody expected: " + BoxText(Find("MessageBoxForm"));
                }
                catch (Exception e) { Failure = e.ToString(); }
            }
        }

        /// <summary>After a failure, closes the modal windows one by one so the test can end.</summary>
        private static void Unwind()
        {
            Form top = Application.OpenForms.Cast<Form>().Reverse().FirstOrDefault(f => f.Modal || f.GetType().Name == "MessageBoxForm");
            if (top != null) top.BeginInvoke(new Action(() => { top.DialogResult = DialogResult.Cancel; top.Close(); }));
        }

        private static string BoxText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        /// <summary>Pumps messages until every step has run, and for a moment after.</summary>
        public void Finish(int timeoutMs = 30000)
        {
            Pump(() => Done || Failure != null, timeoutMs);
            Pump(() => false, 300);
            Assert(Failure == null, Failure);
            Assert(Done, "steps left undone");
        }

        public static void Pump(Func<bool> until, int timeoutMs)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            Application.ThreadException -= OnThreadException;
            Assert(Failure == null, Failure);
        }

        private static void Assert(bool ok, string message) { if (!ok) throw new Xunit.Sdk.XunitException(message); }

        public static Form Find(string formClass)
        {
            return Application.OpenForms.Cast<Form>().Reverse().FirstOrDefault(f => f.GetType().Name == formClass);
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
        }

        public static void Click(Form form, string button) { Get<Button>(form, button).PerformClick(); }

        /// <summary>Settings as on a new machine.</summary>
        public static void ResetAddIn()
        {
            // Mono can leave the user settings file empty when threads save at once (the add-in
            // saves from its workers): begin from no file then, as on a new machine.
            try { Settings.Default.Reload(); Settings.Default.isLogin = false; }
            catch (ConfigurationErrorsException e) { File.Delete(e.Filename); Settings.Default.Reload(); }
            foreach (SettingsProperty p in Settings.Default.Properties)
                Settings.Default[p.Name] = TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString((string)p.DefaultValue);
            Settings.Default.Save();
        }

        /// <summary>No add-in loaded yet, as in a new host process.</summary>
        public static void UnloadAddIn()
        {
            foreach (string field in new[] { "_TelteTia", "_factory", "_ThisRibbonCollection", "_ThisFormRegionCollection" })
                typeof(Globals).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }
}
