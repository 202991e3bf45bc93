namespace Library {
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>Scales a form by a grow rate.</summary>
public class Sizer {
    Form TheForm;
    Size DesignedMin;

    /// <summary>Takes the form as designed.</summary>
    public Sizer(Form f) {
        TheForm=f;
        DesignedMin=f.MinimumSize;
    }

    /// <summary>Scales the form, its controls and its font by the rate.</summary>
    public void Update(float grow_rate) {
        Size size=TheForm.Size;
        TheForm.Scale(new SizeF(grow_rate,grow_rate));
        // Frameworks differ on whether Scale grows the frame too, so the outer size is set.
        TheForm.Size=new Size((int)(size.Width*grow_rate),(int)(size.Height*grow_rate));
        Font font=TheForm.Font;
        TheForm.Font=new Font(font.FontFamily,font.Size*grow_rate,font.Style,font.Unit);
    }

    /// <summary>Sets the form's designed MinimumSize times the rate.</summary>
    public void FormMin(float grow_rate) {
        TheForm.MinimumSize=new Size((int)(DesignedMin.Width*grow_rate),
         (int)(DesignedMin.Height*grow_rate));
    }
}

}
