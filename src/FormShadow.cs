namespace Library {
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

/// <summary>How a popup slides in or out.</summary>
public enum PopupSlide {
    By0ToOpacity100,
    ByOpacity0To100
}

/// <summary>Borderless shadow that sits just behind a popup and fades with it.</summary>
public class FormShadow : Form {
    const int Offset=4;
    const int Steps=8;
    const double ShadowOpacity=0.4;

    /// <summary>Constructor.</summary>
    public FormShadow() {
        AutoScaleMode=AutoScaleMode.None;
        BackColor=Color.Black;
        ControlBox=false;
        FormBorderStyle=FormBorderStyle.None;
        Opacity=0;
        ShowInTaskbar=false;
        StartPosition=FormStartPosition.Manual;
    }

    /// <summary>Starts the shadow for a popup of owner.</summary>
    public void Start(Form owner) {
        Owner=owner;
    }

    /// <summary>Shows the shadow just behind the popup, offset a few pixels.</summary>
    public void ShadowTo(Form popup) {
        Bounds=new Rectangle(popup.Left+Offset,popup.Top+Offset,popup.Width,popup.Height);
        WinAPI.ShowWindow(Handle,WinAPI.SW_SHOWNA);
        popup.BringToFront();
        popup.Activate();
    }

    /// <summary>Fades the popup from opacity 0 to full opacity.</summary>
    public void SlideIn(Form popup, PopupSlide slide) {
        for (int i=1; i<=Steps; i++) {
            Fade(popup,(double)i/Steps);
        }
    }

    /// <summary>Fades the popup back down to opacity 0.</summary>
    public void SlideOut(Form popup, PopupSlide slide) {
        for (int i=Steps-1; i>=0; i--) {
            Fade(popup,(double)i/Steps);
        }
    }

    /// <summary>Hides the shadow.</summary>
    public void Stop() {
        Hide();
    }

    void Fade(Form popup, double opacity) {
        popup.Opacity=opacity;
        Opacity=opacity*ShadowOpacity;
        Application.DoEvents();
        Thread.Sleep(15);
    }
}

}
