using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Lorvirix.Globalization;

namespace Lorvirix.Tests
{
    /// <summary>
    /// Runs WinForms test code on one long-lived UI thread and drives the modal dialogs it opens.
    /// </summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static Exception failure;

        static Ui()
        {
            var thread = new Thread(() => { foreach (var action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs the function on the UI thread, closes the forms it left open and rethrows its failure.</summary>
        public static T Run<T>(Func<T> func)
        {
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    failure = null;
                    try { result = func(); }
                    catch (Exception ex) { error = ex; }
                    foreach (var form in Application.OpenForms.Cast<Form>().ToArray())
                        form.Dispose();
                    done.Set();
                });
                if (!done.Wait(TimeSpan.FromSeconds(30)))
                    throw new TimeoutException("The UI thread did not finish.");
            }
            error = error ?? failure;
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        public static void Run(Action action) => Run<object>(() => { action(); return null; });

        /// <summary>
        /// Runs the action on the next form that opens, as soon as the message loop showing it is idle.
        /// A failure is kept for <see cref="Run{T}"/> and the form is disposed so its modal loop ends.
        /// </summary>
        public static void OnNextForm(Action<Form> act)
        {
            var before = Application.OpenForms.Cast<Form>().ToArray();
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                if (form == null)
                    return;
                Application.Idle -= idle;
                form.BeginInvoke(new Action(() =>
                {
                    try { act(form); }
                    catch (Exception ex) { failure = failure ?? ex; form.Dispose(); }
                }));
            };
            Application.Idle += idle;
        }

        /// <summary>The control and all controls inside it.</summary>
        public static IEnumerable<Control> All(Control control) =>
            new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(All));

        /// <summary>
        /// The texts of the visible labels inside the control; for a message box (which Mono paints
        /// itself) the text it keeps for painting.
        /// </summary>
        public static string[] Texts(Control control)
        {
            var boxText = control.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (boxText != null)
                return new[] { (string)boxText.GetValue(control) };
            return All(control).OfType<Label>().Where(l => l.Visible).Select(l => l.Text).ToArray();
        }

        /// <summary>The button with the text, clicked once the current event is done (it may open a modal).</summary>
        public static void Click(Form form, string text) => Click(All(form).OfType<Button>().First(b => b.Text == text));

        public static void Click(Button button) => button.BeginInvoke(new Action(button.PerformClick));
    }

    /// <summary>
    /// A localization provider from a dictionary, registered until disposed.
    /// </summary>
    internal sealed class TestTranslations : ILocalizationProvider, IDisposable
    {
        private readonly Dictionary<string, string> texts;

        public TestTranslations(Dictionary<string, string> texts)
        {
            this.texts = texts;
            LocalizationManager.Providers.Add(this);
        }

        public string Retrieve(string scope, CultureInfo culture, string value) =>
            texts.TryGetValue(value, out var text) ? text : value;

        public void Dispose() => LocalizationManager.Providers.Remove(this);
    }
}
