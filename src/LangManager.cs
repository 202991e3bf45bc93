namespace Library {
using System;
using System.Windows.Forms;
using System.Xml;

/// <summary>
/// Moves the texts of a control and its named children to and from an XML element: the Text
/// attribute, then a child element for each named child control.
/// </summary>
public static class LangManager {
    /// <summary>Writes the texts of c into e.</summary>
    public static void PushControl(XmlElement e, Control c) {
        XmlElement contents=Contents(c);
        if (contents!=null) {
            foreach (XmlNode n in contents.ChildNodes) {
                e.AppendChild(e.OwnerDocument.ImportNode(n,true));
            }
            return;
        }
        if (c.Text.Length>0) {
            e.SetAttribute("Text",c.Text);
        }
        foreach (Control child in c.Controls) {
            if (child.Name.Length>0) {
                XmlElement ce=e.OwnerDocument.CreateElement(child.Name);
                e.AppendChild(ce);
                PushControl(ce,child);
            }
        }
    }

    /// <summary>Puts the texts in e back onto c; what e doesn't name stays as it is.</summary>
    public static void PullControl(XmlElement e, Control c) {
        XmlElement contents=Contents(c);
        if (contents!=null) {
            Merge(e,contents);
            return;
        }
        if (e.HasAttribute("Text")) {
            c.Text=e.GetAttribute("Text");
        }
        foreach (Control child in c.Controls) {
            XmlElement ce=child.Name.Length>0 ? e[child.Name] : null;
            if (ce!=null) {
                PullControl(ce,child);
            }
        }
    }

    /// <summary>The element whose children a string table or language document holds.</summary>
    static XmlElement Contents(Control c) {
        if (c is CtrlStringTable) {
            return ((CtrlStringTable)c).Table.Document.DocumentElement;
        }
        if (c is CtrlLangDocument) {
            return ((CtrlLangDocument)c).Document.DocumentElement;
        }
        return null;
    }

    /// <summary>Copies the attributes of from into to, and so on down the child elements that both name.</summary>
    static void Merge(XmlElement from, XmlElement to) {
        foreach (XmlAttribute a in from.Attributes) {
            to.SetAttribute(a.Name,a.Value);
        }
        foreach (XmlNode n in from.ChildNodes) {
            if (n is XmlElement) {
                XmlElement target=to[n.Name];
                if (target!=null) {
                    Merge((XmlElement)n,target);
                }
            }
        }
    }
}

}
