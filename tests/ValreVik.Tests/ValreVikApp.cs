using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ValreVik.Tests
{
    /// <summary>
    /// ValreVik started as Program.Main starts it, on its own UI thread, and the means to drive its
    /// controls and answer the dialogs it opens.
    /// </summary>
    public sealed class ValreVikApp : IDisposable
    {
        /// <summary>
        /// The UI thread of the window started last; Mono runs one message loop at a time, so no
        /// window starts while it is still alive.
        /// </summary>
        private static Thread _last;
        private readonly Thread _thread;

        public ValreVikApp()
        {
            Assert.False(_last != null && _last.IsAlive, "the window of an earlier test still runs");
            var main = typeof(ValreVik).Assembly.GetType("ValreVik.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            _thread = new Thread(() => main.Invoke(null, null));
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
            _last = _thread;
            // Mono reports the handle a moment before the form takes invocations: until then
            // InvokeRequired is false on every thread and Invoke runs on the caller's thread.
            Assert.True(SpinWait.SpinUntil(() => (Form = OpenForms().OfType<ValreVik>().FirstOrDefault()) != null && Form.IsHandleCreated && Form.InvokeRequired, 20000), "the window did not open");
        }

        public ValreVik Form { get; private set; }

        public bool Ended => _thread.Join(10000);

        private static Form[] OpenForms()
        {
            try { return Application.OpenForms.Cast<Form>().ToArray(); } catch (InvalidOperationException) { return new Form[0]; }
        }

        public T Get<T>(string name)
        {
            return (T)typeof(ValreVik).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public T UI<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        public void UI(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>
        /// Clicks a menu item or button without waiting, so that a dialog it opens can be answered.
        /// </summary>
        public void Click(string name)
        {
            var control = Get<object>(name);
            Form.BeginInvoke(new Action(() =>
            {
                if (control is ToolStripItem item) item.PerformClick(); else ((Button)control).PerformClick();
            }));
        }

        /// <summary>
        /// Waits for the dialog with this title, types the text into its box, if given, and presses
        /// the button.
        /// </summary>
        public void Answer(string title, string text = null, string button = "OK")
        {
            Form dialog = null;
            Assert.True(SpinWait.SpinUntil(() => (dialog = UI(() => OpenForms().FirstOrDefault(f => f != Form && f.Visible && f.Text == title))) != null, 10000), "no dialog " + title);
            UI(() =>
            {
                var controls = dialog.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).ToList();
                if (text != null) controls.OfType<TextBox>().First().Text = text;
                var press = controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
                if (press != null) press.PerformClick(); else dialog.DialogResult = button == "Yes" ? DialogResult.Yes : DialogResult.OK;
            });
            // Mono runs an Invoke inside the dialog's GetMessage, so the dialog's loop sees that it
            // is answered only at the next real message: a repaint gives one. A call made before
            // that would run inside the dialog's loop, which takes the window's quit message.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                UI(() => Form.Invalidate());
                return !dialog.IsHandleCreated;
            }, 10000), "the dialog " + title + " did not end");
        }

        public string Log(string ident)
        {
            return UI(() => ident == "app" ? Get<TextBox>("sdkOutput").Text
                : Get<TabControl>("Devices").TabPages.Cast<TabPage>().Where(p => p.Text == ident).SelectMany(p => p.Controls.OfType<TextBox>()).Select(t => t.Text).FirstOrDefault() ?? "");
        }

        public void WaitFor(string ident, string text)
        {
            Assert.True(SpinWait.SpinUntil(() => Log(ident).Contains(text), 10000), "'" + text + "' is not in the log of " + ident + ":\n" + Log(ident));
        }

        public void Dispose()
        {
            if (_thread.IsAlive)
            {
                try { UI(() => Form.Close()); } catch (InvalidOperationException) { }
                Assert.True(Ended, "the window did not end");
            }
        }
    }
}
