using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Galvelin.Tests.CommonUI
{
    /// <summary>
    /// Mono's WinForms does not bear two UI threads at once, so tests that open forms share this
    /// collection and run one after another.
    /// </summary>
    [CollectionDefinition(DialogDriver.Collection)]
    public class WinFormsCollection
    {
    }

    /// <summary>
    /// Runs a modal call on its own UI thread and, once a visible form named formTypeName is open,
    /// hands it to the test, which fills it and presses a button to close it.
    /// </summary>
    internal static class DialogDriver
    {
        public const string Collection = "WinForms";

        public static TResult Run<TResult>(Func<TResult> showDialog, string formTypeName, Action<Form> driveForm)
        {
            var result = default(TResult);
            Exception failure = null;

            var thread = new Thread(() =>
            {
                using (var timer = new System.Windows.Forms.Timer {Interval = 100})
                {
                    timer.Tick += (sender, e) =>
                    {
                        var form = Application.OpenForms.Cast<Form>()
                                              .FirstOrDefault(x => x.GetType().Name == formTypeName && x.Visible);
                        if (form == null)
                            return;

                        timer.Stop();
                        try
                        {
                            driveForm(form);
                        }
                        catch (Exception exception)
                        {
                            failure = exception;
                            form.Close();
                        }
                    };
                    timer.Start();

                    try
                    {
                        result = showDialog();
                    }
                    catch (Exception exception)
                    {
                        failure = exception;
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), $"{formTypeName} was not closed");
            if (failure != null)
                throw new Exception($"{formTypeName} failed", failure);

            return result;
        }

        public static T Find<T>(this Form form, string name) where T : Control
        {
            return (T) form.Controls.Find(name, true).Single();
        }
    }
}
