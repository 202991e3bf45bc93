namespace Library {
using System;
using System.Windows.Forms;
using System.Xml;

/// <summary>Shows a FormMessageBox.</summary>
public static class MyMessageBox {
    /// <summary>
    /// Shows the text, caption, icon and buttons scaled by grow_rate, modal over owner, with the
    /// button texts of the FormMessageBox element in lang when it has one, and returns the button
    /// pressed.
    /// </summary>
    public static DialogResult Show(IWin32Window owner, string text, string caption,
     MessageBoxButtons buttons, MessageBoxIcon icon, float grow_rate, XmlElement lang) {
        using (FormMessageBox f=new FormMessageBox()) {
            XmlElement e=lang==null ? null : lang[typeof(FormMessageBox).Name];
            if (e!=null) {
                LangManager.PullControl(e,f);
            }
            f.Prepare(text,caption,buttons,icon);
            new Sizer(f).Update(grow_rate);
            return f.ShowDialog(owner);
        }
    }
}

}
