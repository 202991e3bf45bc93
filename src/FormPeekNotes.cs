/*
 * Shows a borderless popup that draws part of a NotesMap and works as a small modal prompt. The
 * caller calls Start to place and show it and to disable the owner. It then calls Wait, which
 * pumps messages until a mouse or key handler sets DialogResult, and finally Stop, which
 * re-enables and reactivates the owner and hides the popup. Each paint renders off-screen, then
 * copies the result to the window in one step.
 */
namespace Library {
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;

public class FormPeekNotes : Form {
    /// <summary>
    /// Set only by the map constructor; the paint handler reads both fields.
    /// </summary>
    NotesMap TheMap;
    Rectangle TheArea;

    private System.ComponentModel.IContainer components;

    /// <summary>Constructor.</summary>
    public FormPeekNotes(XmlElement e) {
        InitializeComponent();
        LangManager.PushControl(e,this);
    }

    /// <summary>Constructor.</summary>
    public FormPeekNotes(NotesMap the_map, Rectangle the_area) {
        InitializeComponent();
        TheMap=the_map;
        TheArea=the_area;
    }

    //=======================================================================

    /// <summary>Start showing the control.</summary>
    public void Start(Form f, int x_pos, int y_pos, int x_size, int y_size) {
        Owner=f;
        SetBounds(x_pos,y_pos,x_size,y_size);
        // SW_SHOWNA shows the window without activating it; Activate then gives it focus so
        // KeyDown events can reach it.
        WinAPI.ShowWindow(Handle,WinAPI.SW_SHOWNA);
        Activate();
        // Disabling the owner keeps input on this popup until Stop enables the owner again.
        if (f!=null) {
            f.Enabled=false;
        }
    }

    /// <summary>Waits for the result of the dialog.</summary>
    public DialogResult Wait() {
        // One args object is reused, and Cancel is reset on every pass, so a closing handler can
        // veto the result; the outer loop then clears DialogResult and keeps pumping.
        FormClosingEventArgs e=
         new FormClosingEventArgs(CloseReason.None,false);
        do {
            DialogResult=DialogResult.None;
            do {
                PopupWait.DoPump(this);
            } while (DialogResult==DialogResult.None);
            e.Cancel=false;
            OnFormClosing(e);
        } while (e.Cancel);
        return DialogResult;
    }

    /// <summary>Stops the control.</summary>
    public void Stop() {
        Form f=Owner;
        if (f!=null) {
            f.Enabled=true;
            f.Activate();
        }
        this.Hide();
    }

    //=======================================================================

    protected override void OnPaintBackground(PaintEventArgs pevent) {
        // Erasing is skipped because the Paint handler covers the whole client area with its
        // bitmap.
        return;
    }

    private void FormPeekNotes_Paint(object sender, PaintEventArgs e) {
        int x_size=ClientSize.Width,y_size=ClientSize.Height;

        Bitmap base_bitmap=new Bitmap(x_size,y_size);
        Graphics g=Graphics.FromImage(base_bitmap);
        Rectangle full_area=new Rectangle(0,0,x_size,y_size);

        Brush brush=new SolidBrush(Color.FromKnownColor(KnownColor.InactiveCaption));
        g.FillRectangle(brush,full_area);
        brush.Dispose();

        g.SmoothingMode=SmoothingMode.AntiAlias;
        g.InterpolationMode=InterpolationMode.HighQualityBilinear;
        g.TextRenderingHint=System.Drawing.Text.TextRenderingHint.AntiAlias;

        Effects.Make3dEdge(g,full_area);
        Effects.Make3dFace(g,full_area);

        // Centres the map area: a 160x120 client with a 100x80 area gives an offset of (30,20),
        // which is negative if the area is larger.
        int pos_x=(x_size-TheArea.Width)/2;
        int pos_y=(y_size-TheArea.Height)/2;

        Color c=Color.FromKnownColor(KnownColor.ActiveCaptionText);
        TheMap.Draw(g,pos_x,pos_y,TheArea,c);

        g.Dispose();
        e.Graphics.DrawImage(base_bitmap,0,0);
        base_bitmap.Dispose();
    }

    /// <summary>
    /// Any mouse button confirms, and leaving the window cancels.
    /// </summary>
    private void FormPeekNotes_MouseDown(object sender, MouseEventArgs e) {
        DialogResult=DialogResult.OK;
    }

    private void FormPeekNotes_MouseLeave(object sender, EventArgs e) {
        DialogResult=DialogResult.Cancel;
    }

    private void FormPeekNotes_KeyDown(object sender, KeyEventArgs e) {
        // KeyData includes modifiers, so Shift+Enter matches neither case.
        switch (e.KeyData) {
        case Keys.Enter:
            DialogResult=DialogResult.OK;
            break;
        case Keys.Escape:
            DialogResult=DialogResult.Cancel;
            break;
        }
    }

    //=======================================================================

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        this.SuspendLayout();
        // 
        // FormPeekNotes
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.ClientSize = new System.Drawing.Size(160, 120);
        this.ControlBox = false;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormPeekNotes";
        this.Opacity = 0;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormPeekNotes_Paint);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPeekNotes_MouseDown);
        this.MouseLeave += new System.EventHandler(this.FormPeekNotes_MouseLeave);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPeekNotes_KeyDown);
        this.ResumeLayout(false);
    }
    #endregion
}
}
