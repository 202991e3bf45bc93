// Stand-in for the Windows API calls (user32.dll) that the library makes; Mono has no user32.dll,
// so this shows the window of the handle through Windows Forms instead.
namespace Library {
using System;
using System.Windows.Forms;

public static class WinAPI {
    /// <summary>Shows the window without activating it.</summary>
    public const int SW_SHOWNA=8;

    /// <summary>Shows the window of that handle.</summary>
    public static bool ShowWindow(IntPtr hWnd, int nCmdShow) {
        Control c=Control.FromHandle(hWnd);
        c.Show();
        return true;
    }
}

}
