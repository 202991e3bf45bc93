namespace Library {
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>Drawing effects for popups.</summary>
public static class Effects {
    /// <summary>Draws a raised edge around the area.</summary>
    public static void Make3dEdge(Graphics g, Rectangle area) {
        ControlPaint.DrawBorder3D(g,area,Border3DStyle.Raised);
    }

    /// <summary>Shades the face inside the edge, light at the top to clear at the bottom.</summary>
    public static void Make3dFace(Graphics g, Rectangle area) {
        Rectangle face=Rectangle.Inflate(area,-2,-2);
        using (Brush b=new LinearGradientBrush(face,Color.FromArgb(96,Color.White),
         Color.FromArgb(0,Color.White),LinearGradientMode.Vertical)) {
            g.FillRectangle(b,face);
        }
    }
}

}
