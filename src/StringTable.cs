namespace Library {
using System;
using System.Xml;

/// <summary>
/// Named texts kept as XML, such as
/// &lt;StringTable&gt;&lt;AskSave Text="Save changes?" /&gt;&lt;/StringTable&gt;.
/// </summary>
public class StringTable {
    /// <summary>The entries, each a child element of the document element.</summary>
    public XmlDocument Document=new XmlDocument();

    /// <summary>Builds the table from its XML.</summary>
    public StringTable(string xml) {
        Document.LoadXml(xml);
    }

    /// <summary>The Text of the entry of that name.</summary>
    public string this[string name] {
        get {
            return Document.DocumentElement[name].GetAttribute("Text");
        }
    }
}

}
