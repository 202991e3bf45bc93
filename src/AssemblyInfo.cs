namespace Library {
using System;
using System.IO;

/// <summary>Facts about the running program.</summary>
public class AssemblyInfo {
    /// <summary>
    /// The folder that the program keeps its settings in: the running program's own folder,
    /// ending with a separator.
    /// </summary>
    public string RPath {
        get {
            string path=AppDomain.CurrentDomain.BaseDirectory;
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                path+=Path.DirectorySeparatorChar;
            }
            return path;
        }
    }
}

}
