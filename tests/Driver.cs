using System;
using System.Linq;
using System.Windows.Forms;
using Library;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {

/// <summary>
/// Plays the user's part while a dialog's loop runs: one step a timer tick. A message box still
/// open after the last step is answered No and counted, and a popup is cancelled, so that a test
/// fails instead of hanging.
/// Each step is posted, so that a step that opens a modal box doesn't hold the timer up.
/// </summary>
class Driver : IDisposable {
    readonly Timer timer = new Timer { Interval = 150 };
    readonly Control poster = new Control();
    public int Unanswered;

    public Driver(params Action[] steps) {
        int i = 0;
        poster.CreateControl();
        timer.Tick += delegate {
            if (i < steps.Length) {
                poster.BeginInvoke(steps[i++]);
            } else if (Open<FormMessageBox>() != null) {
                Unanswered++;
                Open<FormMessageBox>().DialogResult = DialogResult.No;
            } else if (Open<FormPeekNotes>() != null) {
                Open<FormPeekNotes>().DialogResult = DialogResult.Cancel;
            }
        };
        timer.Start();
    }

    public static T Open<T>() where T : Form {
        return Application.OpenForms.OfType<T>().FirstOrDefault();
    }

    public static Control Find(Control c, string name) {
        return c.Controls.Find(name, true)[0];
    }

    /// <summary>Presses the dialog's Cancel button.</summary>
    public static void Cancel(Form f) {
        ((Button)f.CancelButton).PerformClick();
    }

    /// <summary>Presses the named button of the open message box.</summary>
    public static Action Answer(string button) {
        return () => ((Button)Find(Open<FormMessageBox>(), button)).PerformClick();
    }

    public void Dispose() {
        timer.Dispose();
        poster.Dispose();
    }
}

}
