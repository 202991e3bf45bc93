/*
 * xUnit tests that drive FormEditNotes through its modal loop with timed Driver steps. When the
 * dialog is cancelled it is expected to ask through FormMessageBox whether to save: Cancel keeps
 * the dialog open, Yes closes it with OK and the edited notes, and No closes it with Cancel. A
 * read-only dialog is expected to close without asking. Another test checks that bounds saved on
 * close come back on the next open, and that a grow rate scales both size and font.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Library;
using Xunit;

namespace Tests {

public class FormEditNotesTests {
    /// <summary>
    /// The dialog is expected to write this file beside the program; the tests delete it so that no
    /// earlier run feeds in saved bounds.
    /// </summary>
    static readonly string InitPath = new AssemblyInfo().RPath + "LibFormEditNotes.Init";

    [Fact]
    public void EscapeAsksToSave_CancelKeepsTheDialog_YesReturnsTheNotes() {
        using (FormEditNotes f = new FormEditNotes(1)) {
            f.TheNotes = "first line";
            string caption = null, question = null;
            // One step each 150 ms tick: press Cancel, record the box's caption and question,
            // answer Cancel, check the dialog is still shown, then edit and cancel again, and
            // answer Yes.
            using (Driver d = new Driver(
                () => Driver.Cancel(f),
                () => { caption = Driver.Open<FormMessageBox>().Text; question = Driver.Find(Driver.Open<FormMessageBox>(), "LabelText").Text; },
                Driver.Answer("PushCancel"),
                () => { Assert.True(f.Visible); f.TheNotes = "edited"; Driver.Cancel(f); },
                Driver.Answer("PushYes"))) {
                Assert.Equal(DialogResult.OK, f.ShowDialog());
                // Zero means each box was answered by a step and not by Driver's fallback No.
                Assert.Equal(0, d.Unanswered);
            }
            Assert.Equal("Confirm", caption);
            Assert.Equal("Save changes?", question);
            Assert.Equal("edited", f.TheNotes);
        }
    }

    [Fact]
    public void NoClosesWithCancel_ViewClosesWithoutAsking() {
        using (FormEditNotes f = new FormEditNotes(1))
        using (Driver d = new Driver(() => Driver.Cancel(f), Driver.Answer("PushNo"))) {
            Assert.Equal(DialogResult.Cancel, f.ShowDialog());
            Assert.Equal(0, d.Unanswered);
        }
        using (FormEditNotes f = new FormEditNotes(1))
        using (Driver d = new Driver(() => Driver.Cancel(f))) {
            f.ReadOnly = true;
            Assert.False(((Button)f.AcceptButton).Enabled);
            Assert.Equal(DialogResult.Cancel, f.ShowDialog());
            Assert.Equal(0, d.Unanswered);
        }
    }

    /// <summary>Opens the dialog, lets step look at it, and closes it with OK.</summary>
    static void Open(float grow_rate, System.Action<FormEditNotes> step) {
        using (FormEditNotes f = new FormEditNotes(grow_rate))
        using (new Driver(() => step(f), () => ((Button)f.AcceptButton).PerformClick())) {
            f.ShowDialog();
        }
    }

    [Fact]
    public void BoundsComeBackOnTheNextOpen_GrowRateScalesTheDialog() {
        File.Delete(InitPath);
        Size designed = Size.Empty, grown = Size.Empty;
        float font = 0, grown_font = 0;
        Open(1, f => { designed = f.Size; font = f.Font.Size; f.Bounds = new Rectangle(40, 50, 500, 400); });
        Assert.True(File.Exists(InitPath));
        Rectangle again = Rectangle.Empty;
        Open(1, f => again = f.Bounds);
        Assert.Equal(new Rectangle(40, 50, 500, 400), again);

        File.Delete(InitPath);
        // A fresh file keeps the saved 500 by 400 bounds from hiding the scaling; a designed size
        // of 400 by 300 would grow to 600 by 450, truncated as Sizer does.
        Open(1.5f, f => { grown = f.Size; grown_font = f.Font.Size; });
        Assert.Equal(new Size((int)(designed.Width * 1.5f), (int)(designed.Height * 1.5f)), grown);
        // Compared to three decimal places, because the font size is float arithmetic.
        Assert.Equal(font * 1.5f, grown_font, 3);
        File.Delete(InitPath);
    }
}

}
