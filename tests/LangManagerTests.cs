/*
 * Round trip through LangManager: FormEditNotes(XmlElement) fills an element with the form's
 * texts, and the test changes some of them, removes one, then pulls the element onto a new dialog.
 * A message box opened by cancelling shows whether the nested table and message-box texts arrived.
 */
using System.Windows.Forms;
using System.Xml;
using Library;
using Xunit;

namespace Tests {

public class LangManagerTests {
    /// <summary>
    /// The path is XPath relative to e; the cast throws when nothing matches.
    /// </summary>
    static void SetText(XmlElement e, string path, string text) {
        ((XmlElement)e.SelectSingleNode(path)).SetAttribute("Text", text);
    }

    [Fact]
    public void PushedTextsChangedAndPulledReachTheButtonsTableAndMessageBox() {
        XmlDocument doc = new XmlDocument();
        XmlElement e = (XmlElement)doc.AppendChild(doc.CreateElement("FormEditNotes"));
        new FormEditNotes(e).Dispose();
        SetText(e, "PanelPush/PushOK", "Keep");
        // PullControl skips children that e does not name, so this button keeps its designed text
        // "Cancel".
        e["PanelPush"].RemoveChild(e["PanelPush"]["PushCancel"]);
        // These go through Merge into the string table and into the nested FormMessageBox element.
        SetText(e, "TableMess/AskSave", "Keep these notes?");
        SetText(e, "LangDocument/FormMessageBox/PushYes", "Sure");

        using (FormEditNotes f = new FormEditNotes(1)) {
            LangManager.PullControl(e, f);
            string caption = null, question = null, yes = null;
            using (new Driver(() => Driver.Cancel(f), () => {
                Form mb = Driver.Open<FormMessageBox>();
                caption = mb.Text;
                question = Driver.Find(mb, "LabelText").Text;
                yes = Driver.Find(mb, "PushYes").Text;
            }, Driver.Answer("PushNo"))) {
                f.ShowDialog();
            }
            // Texts left unedited keep their designed values.
            Assert.Equal("Notes", f.Text);
            Assert.Equal("Keep", Driver.Find(f, "PushOK").Text);
            Assert.Equal("Cancel", Driver.Find(f, "PushCancel").Text);
            Assert.Equal("Confirm", caption);
            Assert.Equal("Keep these notes?", question);
            Assert.Equal("Sure", yes);
        }
    }
}

}
