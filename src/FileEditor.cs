using System.IO;

/// <summary>
/// Text files in a folder; the folder is made when it is missing.
/// </summary>
public struct FileEditor {
    public FileInfo[] GetFiles(string folder) {
        return Directory.CreateDirectory(folder).GetFiles();
    }
    public string Read(string folder, string fileName) {
        return File.ReadAllText(Path.Combine(folder, fileName));
    }
    public void Write(string text, string folder, string fileName) {
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, fileName), text);
    }
}
