/*
 * A hand-laid dialog that stands in for the system message box so that its button texts can be
 * translated. Both constructors build a picture, a label and seven hidden buttons. The XmlElement
 * constructor then writes the texts of the form's named controls into that element, which is how
 * its language element gets made. Prepare has to be called before the box is shown: it sets the
 * caption and text, shows the buttons that fit the MessageBoxButtons value, picks the icon, then
 * sizes the label and the form around the measured text. Each button carries a DialogResult, so a
 * click closes the box with that result.
 */
namespace Library {
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

/// <summary>Message box whose button texts come from a language element.</summary>
public class FormMessageBox : Form {
    private System.Windows.Forms.PictureBox PictureIcon;
    private System.Windows.Forms.Label LabelText;
    private System.Windows.Forms.Button PushOK;
    private System.Windows.Forms.Button PushCancel;
    private System.Windows.Forms.Button PushAbort;
    private System.Windows.Forms.Button PushRetry;
    private System.Windows.Forms.Button PushIgnore;
    private System.Windows.Forms.Button PushYes;
    private System.Windows.Forms.Button PushNo;

    /// <summary>Constructor.</summary>
    public FormMessageBox(XmlElement e) {
        InitializeComponent();
        // Runs after InitializeComponent, so the element gets the designed texts, each button's
        // default text among them.
        LangManager.PushControl(e,this);
    }

    /// <summary>Constructor.</summary>
    public FormMessageBox() {
        InitializeComponent();
    }

    /// <summary>Lays out the text, caption, icon and buttons.</summary>
    public void Prepare(string text, string caption, MessageBoxButtons buttons,
     MessageBoxIcon icon) {
        Text=caption;
        LabelText.Text=text;
        Button[] shown;
        switch (buttons) {
        case MessageBoxButtons.OKCancel: shown=new Button[] {PushOK,PushCancel}; break;
        case MessageBoxButtons.AbortRetryIgnore: shown=new Button[] {PushAbort,PushRetry,PushIgnore}; break;
        case MessageBoxButtons.YesNoCancel: shown=new Button[] {PushYes,PushNo,PushCancel}; break;
        case MessageBoxButtons.YesNo: shown=new Button[] {PushYes,PushNo}; break;
        case MessageBoxButtons.RetryCancel: shown=new Button[] {PushRetry,PushCancel}; break;
        // OK, and any value not listed, shows only OK.
        default: shown=new Button[] {PushOK}; break;
        }
        AcceptButton=shown[0];
        // Escape presses Cancel when it is shown, or the one button when there is only one; YesNo
        // and AbortRetryIgnore leave Escape with no button.
        CancelButton=Array.IndexOf(shown,PushCancel)>=0 ? PushCancel : shown.Length==1 ? shown[0] : null;

        switch (icon) {
        case MessageBoxIcon.Hand: PictureIcon.Image=SystemIcons.Hand.ToBitmap(); break;
        case MessageBoxIcon.Question: PictureIcon.Image=SystemIcons.Question.ToBitmap(); break;
        case MessageBoxIcon.Exclamation: PictureIcon.Image=SystemIcons.Exclamation.ToBitmap(); break;
        case MessageBoxIcon.Asterisk: PictureIcon.Image=SystemIcons.Asterisk.ToBitmap(); break;
        // With no picture shown, the label moves left to x=12, where the picture stood.
        default: PictureIcon.Visible=false; LabelText.Left=PictureIcon.Left; break;
        }

        // Wraps at 360 px; a height of 0 lets the height be whatever the wrapped text needs.
        Size text_size=TextRenderer.MeasureText(text,Font,new Size(360,0),TextFormatFlags.WordBreak);
        LabelText.Size=text_size;
        int push_top=Math.Max(LabelText.Bottom,PictureIcon.Bottom)+16;
        // Each button takes 81 px, 75 wide plus a 6 px gap. For two buttons and a label ending at
        // 300, the width is max(312,180)=312.
        int x_size=Math.Max(LabelText.Right+12,shown.Length*81+18);
        // Right-aligns the row: 312-12-162+6=144, so the buttons sit at 144 and 225, and the last
        // one ends at 300, 12 px inside the edge.
        int x=x_size-12-shown.Length*81+6;
        foreach (Button b in shown) {
            b.Location=new Point(x,push_top);
            b.Visible=true;
            x+=81;
        }
        // Adds the 23 px button height and a 12 px bottom margin.
        ClientSize=new Size(x_size,push_top+23+12);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Every button starts hidden at 75 by 23, and Prepare shows only the chosen ones; the Name is
    /// what LangManager matches on.
    /// </summary>
    private Button NewPush(string name, string text, DialogResult result) {
        Button b=new Button();
        b.Name=name;
        b.Text=text;
        b.DialogResult=result;
        b.Size=new Size(75,23);
        b.UseVisualStyleBackColor=true;
        b.Visible=false;
        Controls.Add(b);
        return b;
    }

    /// <summary>
    /// AutoScaleMode None means the only scaling is the grow rate that MyMessageBox applies through
    /// Sizer.
    /// </summary>
    private void InitializeComponent() {
        this.SuspendLayout();
        this.PictureIcon = new System.Windows.Forms.PictureBox();
        this.PictureIcon.Location = new System.Drawing.Point(12, 12);
        this.PictureIcon.Name = "PictureIcon";
        this.PictureIcon.Size = new System.Drawing.Size(32, 32);
        this.LabelText = new System.Windows.Forms.Label();
        this.LabelText.Location = new System.Drawing.Point(56, 12);
        this.LabelText.Name = "LabelText";
        this.Controls.Add(this.PictureIcon);
        this.Controls.Add(this.LabelText);
        this.PushOK = NewPush("PushOK", "OK", DialogResult.OK);
        this.PushYes = NewPush("PushYes", "Yes", DialogResult.Yes);
        this.PushNo = NewPush("PushNo", "No", DialogResult.No);
        this.PushAbort = NewPush("PushAbort", "Abort", DialogResult.Abort);
        this.PushRetry = NewPush("PushRetry", "Retry", DialogResult.Retry);
        this.PushIgnore = NewPush("PushIgnore", "Ignore", DialogResult.Ignore);
        this.PushCancel = NewPush("PushCancel", "Cancel", DialogResult.Cancel);
        // 
        // FormMessageBox
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormMessageBox";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.ResumeLayout(false);
    }
    #endregion
}

}
