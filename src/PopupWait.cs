namespace Library {
using System;
using System.Threading;
using System.Windows.Forms;

/// <summary>Message pump for a popup that runs its own modal loop.</summary>
public static class PopupWait {
    /// <summary>
    /// Handles the window messages waiting for the popup once, then rests a moment so that a
    /// loop around it doesn't keep a core busy while nothing happens.
    /// </summary>
    public static void DoPump(Form f) {
        Application.DoEvents();
        Thread.Sleep(10);
    }
}

}
