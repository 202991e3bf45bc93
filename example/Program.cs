/*
 * Reads a job word and optional notes, grow rate and language file path from the command line,
 * runs one library dialog, and prints what it returns to standard output. The edit and view jobs
 * show FormEditNotes modally and can first pull texts onto it from the FormEditNotes element of
 * the language file. The peek job opens a plain owner window, and once that window is shown it
 * runs PopupPeekNotes.Peek over a small area of it. The lang job writes out a language document
 * built from both form types.
 */
namespace Example {
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Library;

/// <summary>
/// Does the host program's part for the library's dialogs:
/// Example.exe edit|view|peek|lang [notes] [grow-rate] [language-file]
/// </summary>
static class Program {
    [STAThread]
    static int Main(string[] args) {
        string job=args.Length>0 ? args[0] : "";
        string notes=args.Length>1 ? args[1] : "";
        // The invariant culture makes "1.5" parse the same under any locale; without this argument
        // the rate is 1, so nothing is scaled.
        float grow_rate=args.Length>2 ? float.Parse(args[2],CultureInfo.InvariantCulture) : 1;
        XmlElement lang=null;
        if (args.Length>3) {
            XmlDocument doc=new XmlDocument();
            doc.Load(args[3]);
            lang=doc.DocumentElement;
        }

        switch (job) {
        case "edit":
        case "view":
            using (FormEditNotes f=new FormEditNotes(grow_rate)) {
                // Texts are pulled only when the language file's root has a FormEditNotes child;
                // otherwise the designed texts stay.
                if (lang!=null && lang["FormEditNotes"]!=null) {
                    LangManager.PullControl(lang["FormEditNotes"],f);
                }
                f.TheNotes=notes;
                f.ReadOnly=(job=="view");
                DialogResult dr=f.ShowDialog();
                // Prints the result's name, such as OK or Cancel, and prints the notes after it
                // only on OK.
                Console.WriteLine(dr);
                if (dr==DialogResult.OK) {
                    Console.WriteLine(f.TheNotes);
                }
            }
            return 0;
        case "peek":
            using (Form owner=new Form()) {
                owner.Text="Example";
                owner.StartPosition=FormStartPosition.Manual;
                owner.Bounds=new Rectangle(100,100,480,320);
                // Peek runs from Shown so the owner exists on screen; c_area is the client
                // rectangle at 20,20, 200 by 24 pixels, turned into screen coordinates.
                owner.Shown+=delegate {
                    Rectangle c_area=owner.RectangleToScreen(new Rectangle(20,20,200,24));
                    Console.WriteLine(new PopupPeekNotes().Peek(owner,
                     lang==null ? null : lang["FormPeekNotes"],grow_rate,notes,c_area));
                    // Closing the owner ends Application.Run, so Main goes on to return 0.
                    owner.Close();
                };
                Application.Run(owner);
            }
            return 0;
        case "lang":
            // Add constructs each form type with a new element and disposes it, so the printed
            // document holds one child named after each type.
            CtrlLangDocument all=new CtrlLangDocument();
            all.Add(typeof(FormEditNotes));
            all.Add(typeof(FormPeekNotes));
            all.Document.Save(Console.Out);
            Console.WriteLine();
            return 0;
        }
        // Reached when the job is missing or unknown, and it exits with 2.
        Console.Error.WriteLine("usage: Example.exe edit|view|peek|lang [notes] [grow-rate] [language-file]");
        return 2;
    }
}

}
