/*
 * Keeps connection bookmarks in a text file, one tab-separated line per entry holding name, IP and
 * port. Get returns one lazily created instance whose file lies in the UserDataFolder of a new
 * WebBrowserCreationProperties. The internal constructor lets tests use another path. Every call
 * rereads the whole file, and AddInfo and DeleteInfo rewrite it completely, so nothing is cached
 * between calls.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WebGate.Model;
using WebGate.ViewModel.DependencyObjects;

namespace WebGate.Utility
{
    /// <summary>
    /// ブックマークファイル(1行1件: 名前 TAB IP TAB ポート)
    /// </summary>
    class IpBookmark
    {
        private static IpBookmark m_Instance;
        private readonly string m_FilePath;

        internal IpBookmark(string _filePath)
        {
            m_FilePath = _filePath;
        }

        public static IpBookmark Get()
        {
            if (m_Instance == null)
            {
                m_Instance = new IpBookmark(new WebBrowserCreationProperties().UserDataFolder + "\\" + "IpBookmark.txt");
            }
            return m_Instance;
        }

        public BookmarkModelCollection GetInfo()
        {
            BookmarkModelCollection collection = new BookmarkModelCollection();
            foreach (string[] item in ReadLines())
            {
                // ReadLines keeps only three-field lines, so item[0] to item[2] always exist;
                // IsHttps and CurrentLanguage keep their defaults.
                collection.Add(new TargetConfigModel { BookMarkName = item[0], TargetIp = item[1], TargetPort = item[2] });
            }
            return collection;
        }

        public bool AddInfo(TargetConfigModel _model)
        {
            List<string[]> lines = ReadLines();
            // Names compare exactly and case-sensitively; a repeated name returns false and leaves
            // the file untouched, while the same address under a new name is accepted.
            if (lines.Any(x => x[0] == _model.BookMarkName))
            {
                return false;
            }
            lines.Add(new[] { _model.BookMarkName, _model.TargetIp, _model.TargetPort });
            WriteLines(lines);
            return true;
        }

        public void DeleteInfo(string _name)
        {
            // Removes every line with that name; an unknown name rewrites the file unchanged,
            // creating it empty if it was missing.
            WriteLines(ReadLines().Where(x => x[0] != _name).ToList());
        }

        private List<string[]> ReadLines()
        {
            if (!File.Exists(m_FilePath))
            {
                return new List<string[]>();
            }
            // A value containing a tab splits into more than three fields, so its line is skipped.
            // Since rewrites go through this filter, such lines are also dropped from the file.
            return File.ReadAllLines(m_FilePath).Select(x => x.Split('\t')).Where(x => x.Length == 3).ToList();
        }

        private void WriteLines(List<string[]> _lines)
        {
            // Creates the folder on first write; nothing happens if it already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(m_FilePath));
            File.WriteAllLines(m_FilePath, _lines.Select(x => string.Join("\t", x)));
        }
    }
}
