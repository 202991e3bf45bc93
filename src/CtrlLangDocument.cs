namespace Library {
using System;
using System.Windows.Forms;
using System.Xml;

/// <summary>
/// Hidden control that holds the language elements of the forms that its form shows.
/// </summary>
public class CtrlLangDocument : Control {
    /// <summary>The language elements, each a child of the document element.</summary>
    public XmlDocument Document { get; private set; }

    public CtrlLangDocument() {
        Document=new XmlDocument();
        Document.AppendChild(Document.CreateElement("LangDocument"));
    }

    /// <summary>
    /// Adds the language element of a form type, made by its (XmlElement) constructor.
    /// </summary>
    public void Add(Type form_type) {
        XmlElement e=Document.CreateElement(form_type.Name);
        Document.DocumentElement.AppendChild(e);
        ((IDisposable)Activator.CreateInstance(form_type,e)).Dispose();
    }
}

}
