namespace Library {
using System;
using System.Windows.Forms;

/// <summary>Hidden control that holds a form's message texts.</summary>
public class CtrlStringTable : Control {
    /// <summary>The texts.</summary>
    public StringTable Table { get; set; }
}

}
