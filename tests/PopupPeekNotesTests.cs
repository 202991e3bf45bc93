/*
 * Tests for PopupPeekNotes and NotesMap. The first test runs Peek over a shown owner, inspects the
 * popup while it is open, and presses Enter. It expects OK, an owner that is disabled during the
 * peek and enabled again afterwards, full opacity, a size equal to the notes layout plus margins,
 * and a disposed popup. The second test checks how NotesMap wraps the notes and what it counts.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Library;
using Xunit;

namespace Tests {

public class PopupPeekNotesTests {
    const string Notes = "Buy milk and bread\r\nCall the office about the meeting on Monday";

    [Fact]
    public void PeekShowsTheNotesOverTheOwner_EnterGivesOK() {
        using (Form owner = new Form()) {
            owner.StartPosition = FormStartPosition.Manual;
            owner.Bounds = new Rectangle(100, 100, 480, 320);
            owner.Show();
            Rectangle area = owner.RectangleToScreen(new Rectangle(20, 20, 200, 24));
            FormPeekNotes pop = null;
            bool owner_enabled = true;
            double opacity = 0;
            Size size = Size.Empty;
            DialogResult dr;
            // Two empty steps let two ticks pass before the popup is inspected.
            using (new Driver(() => { }, () => { }, () => {
                pop = Driver.Open<FormPeekNotes>();
                owner_enabled = owner.Enabled;
                opacity = pop.Opacity;
                size = pop.Size;
                // OnKeyDown is protected, so reflection is used to feed it Enter as if the key had
                // been pressed.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(pop, new object[] { new KeyEventArgs(Keys.Enter) });
            })) {
                dr = new PopupPeekNotes().Peek(owner, null, 1, Notes, area);
            }
            Assert.Equal(DialogResult.OK, dr);
            Assert.False(owner_enabled);
            Assert.Equal(1.0, opacity);
            NotesMap map = new NotesMap();
            map.FontSize = 12;
            map.TheWidth = 320;
            map.TheNotes = Notes;
            // 16 px on each side of the widest line and 12 px above and below the text; an
            // ActualWidth of 300 and a height of 40 give 332 by 64.
            Assert.Equal(new Size(16 + map.ActualWidth + 16, 12 + map.TheHeight + 12), size);
            Assert.True(owner.Enabled);
            Assert.True(pop.IsDisposed);
        }
    }

    [Fact]
    public void NotesMapWrapsAtTheWidthAndCountsOnlyWords() {
        // A map with no notes gives one line's height.
        int line = new NotesMap().TheHeight;
        NotesMap map = new NotesMap();
        map.TheWidth = 100;
        // Four \r\n lines: six words, an empty line, spaces only, and "last". Only the lines with
        // words count as paragraphs, 2 in all, and they hold 7 words.
        map.TheNotes = "one two  three four five six\r\n\r\n   \r\nlast";
        Assert.True(line > 0);
        Assert.Equal(4, map.Count);
        Assert.Equal(2, map.NumParagraph);
        Assert.Equal(7, map.NumWord);
        int widest = 0;
        for (int i = 0; i < map[0].Count; i++) {
            NotesWord w = map[0][i];
            // A text word may run past the 100 px width only when it starts a line.
            Assert.True(!w.is_text || w.area.Left == 0 || w.area.Right <= 100);
            widest = System.Math.Max(widest, w.area.Right);
        }
        int lines = map[0].area.Height / line;
        Assert.True(lines > 1);
        // The first entry's wrapped lines plus one line for each of the other three: 3 wrapped
        // lines make 6.
        Assert.Equal((lines + 3) * line, map.TheHeight);
        Assert.Equal(widest, map.ActualWidth);
        NotesWord last = map[3][0];
        // The index and length of a word locate it within TheNotes.
        Assert.Equal("last", map.TheNotes.Substring(last.index, last.length));
    }
}

}
