namespace Library {
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Plain settings file that remembers each form's position and size under its Name, one
/// "Name=left,top,width,height" line a form.
/// </summary>
public class InitFile {
    Dictionary<string,Rectangle> Bounds=new Dictionary<string,Rectangle>();

    /// <summary>Reads the file; a file that isn't there yet leaves the settings empty.</summary>
    public void FileLoad(string path) {
        Bounds.Clear();
        if (!File.Exists(path)) {
            return;
        }
        foreach (string line in File.ReadAllLines(path)) {
            int at=line.IndexOf('=');
            if (at<0) {
                continue;
            }
            string[] v=line.Substring(at+1).Split(',');
            Bounds[line.Substring(0,at)]=new Rectangle(int.Parse(v[0]),int.Parse(v[1]),
             int.Parse(v[2]),int.Parse(v[3]));
        }
    }

    /// <summary>Writes the settings to the file.</summary>
    public void FileSave(string path) {
        List<string> lines=new List<string>();
        foreach (KeyValuePair<string,Rectangle> it in Bounds) {
            Rectangle r=it.Value;
            lines.Add(string.Format(CultureInfo.InvariantCulture,"{0}={1},{2},{3},{4}",
             it.Key,r.Left,r.Top,r.Width,r.Height));
        }
        File.WriteAllLines(path,lines.ToArray());
    }

    /// <summary>Puts the saved bounds back on the form; without any, the form stays as it is.</summary>
    public void FormLoad(Form f) {
        Rectangle r;
        if (Bounds.TryGetValue(f.Name,out r)) {
            f.Bounds=r;
        }
    }

    /// <summary>Records the form's position and size.</summary>
    public void FormSave(Form f) {
        Bounds[f.Name]=f.Bounds;
    }
}

}
