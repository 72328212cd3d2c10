// Stand-in for NGUI (the widget kit): Localization, the table of texts by key. It reads the game's
// data file Localization.txt, embedded in the assembly: CSV, first line "KEY,<language>,...", then
// one line a key with one text a language; a field holding a comma or a quote is quoted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class Localization
{
    static string[] _languages;
    static Dictionary<string, string[]> _texts;
    static int _column;

    /// <summary>The language the texts are taken in; setting a language that the file lacks keeps the current one.</summary>
    public static string language
    {
        get { Load(); return _column < _languages.Length ? _languages[_column] : null; }
        set { Load(); int i = Array.IndexOf(_languages, value); if (i >= 0) _column = i; }
    }

    /// <summary>The text of the key in the current language; the key itself when there is none.</summary>
    public static string Get(string key)
    {
        Load();
        string[] row;
        if (key != null && _texts.TryGetValue(key, out row) && _column < row.Length) return row[_column];
        return key;
    }

    static void Load()
    {
        if (_texts != null) return;
        _languages = new string[0];
        _texts = new Dictionary<string, string[]>();
        Stream stream = typeof(Localization).Assembly.GetManifestResourceStream("Localization.txt");
        if (stream == null) { UnityEngine.Debug.Log("Localization: no Localization.txt in the assembly."); return; }
        using (var reader = new StreamReader(stream, Encoding.UTF8))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Length == 0) continue;
                List<string> fields = SplitCsv(line);
                string[] rest = fields.GetRange(1, fields.Count - 1).ToArray();
                if (fields[0] == "KEY") _languages = rest;
                else _texts[fields[0]] = rest;
            }
        }
    }

    static List<string> SplitCsv(string line)
    {
        var fields = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
            else field.Append(c);
        }
        fields.Add(field.ToString());
        return fields;
    }
}
