using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Galvelin.Tests.ConnectivityUI
{
    /// <summary>
    /// One step of a FormScript: it acts once Ready holds. Ready is polled on the UI thread, so a
    /// step may wait for a dialog that an earlier step's action has opened and is still inside.
    /// </summary>
    internal class FormStep
    {
        public FormStep(Func<bool> ready, Action act)
        {
            Ready = ready;
            Act = act;
        }

        public Func<bool> Ready { get; }
        public Action Act { get; }
    }

    /// <summary>
    /// Runs a modal call on its own UI thread and plays the steps against the forms it opens, in
    /// order, one at a time; the last step must close what the call shows.
    /// </summary>
    internal static class FormScript
    {
        public static TResult Run<TResult>(Func<TResult> showDialog, params FormStep[] steps)
        {
            var result = default(TResult);
            Exception failure = null;
            var next = 0;

            var thread = new Thread(() =>
            {
                using (var poster = new Control())
                using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    poster.CreateControl();
                    timer.Tick += (sender, e) =>
                    {
                        if (next >= steps.Length || failure != null)
                            return;

                        FormStep step;
                        try
                        {
                            if (!steps[next].Ready())
                                return;
                            step = steps[next++];
                        }
                        catch (Exception exception)
                        {
                            Fail(ref failure, exception);
                            return;
                        }

                        // The action may open a modal dialog, inside which the following steps
                        // run; Mono's timer does not tick while its handler runs, so the action is
                        // posted to run after the handler.
                        poster.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                step.Act();
                            }
                            catch (Exception exception)
                            {
                                Fail(ref failure, exception);
                            }
                        }));
                    };
                    timer.Start();

                    try
                    {
                        result = showDialog();
                    }
                    catch (Exception exception)
                    {
                        failure = failure ?? exception;
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            Assert.True(thread.Join(TimeSpan.FromSeconds(90)),
                $"the script stopped at step {next}; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(x => $"{x.GetType().Name} '{x.Text}'")));
            if (failure != null)
                throw new Exception($"step {next} failed", failure);
            Assert.Equal(steps.Length, next);

            return result;
        }

        private static void Fail(ref Exception failure, Exception exception)
        {
            failure = failure ?? exception;
            foreach (var form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                form.Close();
        }

        /// <summary>The visible open form of that type name, or null.</summary>
        public static Form Shown(string formTypeName)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == formTypeName && x.Visible);
        }

        public static T Find<T>(this Control control, string name) where T : Control
        {
            return (T)control.Controls.Find(name, true).Single();
        }

        public static void Press(this Control control, string buttonName)
        {
            control.Find<Button>(buttonName).PerformClick();
        }

        /// <summary>A LinkLabel offers no click of its own; this raises its LinkClicked as a click does.</summary>
        public static void ClickLink(this Control control, string linkName)
        {
            var link = control.Find<LinkLabel>(linkName);
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                             .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        /// <summary>Presses the accept button of Mono's own dialogs (message box, folder browser).</summary>
        public static void Accept(this Form form)
        {
            ((IButtonControl)form.AcceptButton).PerformClick();
        }
    }
}
