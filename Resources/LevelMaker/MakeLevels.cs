// The level maker: writes one file a level into Resources/ from the plain table levels.txt beside it.
// A file is named after the level's header and holds a BinaryFormatter string[,] (rows, then cells),
// which GameData.GetField reads. Run from the repository root:
//   dotnet run Resources/LevelMaker/MakeLevels.cs
#:package System.Runtime.Serialization.Formatters@10.0.15
#:property EnableUnsafeBinaryFormatterSerialization=true
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

string folder = "Resources";
List<string[]> rows = new List<string[]>();
string name = null;
foreach (string line in File.ReadAllLines(Path.Combine(folder, "LevelMaker", "levels.txt")).Append(""))
{
    string text = line.Trim();
    if (text.StartsWith("#"))
    {
        continue;
    }
    if (text.Length > 0)
    {
        if (name == null)
        {
            name = text;
        }
        else
        {
            rows.Add(text.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        continue;
    }
    if (name == null)
    {
        continue;
    }
    string[,] field = new string[rows.Count, rows[0].Length];
    for (int y = 0; y < rows.Count; y++)
    {
        for (int x = 0; x < rows[y].Length; x++)
        {
            field[y, x] = rows[y][x];
        }
    }
    using (FileStream file = File.Create(Path.Combine(folder, name + ".bytes")))
    {
        new BinaryFormatter().Serialize(file, field);
    }
    name = null;
    rows.Clear();
}
