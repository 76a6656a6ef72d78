// Stand-in for the cloud-sheet SDK (LANRIDORCloud). The cloud is never reachable here: each book
// the object names is read from its local file, Books/<bookId>.json beside the program, and its
// listeners are told (bookId, false) on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class LANRIDORCloud : MonoBehaviour
{
    public string[] books = new string[0];

    static readonly List<Action<string, bool>> listeners = new List<Action<string, bool>>();
    static readonly Dictionary<string, JsonElement> loaded = new Dictionary<string, JsonElement>();

    public static void AddOnLoadListener(Action<string, bool> listener) { listeners.Add(listener); }
    public static void RemoveOnLoadListener(Action<string, bool> listener) { listeners.Remove(listener); }

    void Awake()
    {
        foreach (string book in books)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Books", book + ".json");
            if (File.Exists(path)) loaded[book] = JsonDocument.Parse(File.ReadAllText(path)).RootElement.Clone();
            else loaded.Remove(book);
            Engine.Later(() => { foreach (Action<string, bool> l in listeners.ToArray()) l(book, false); });
        }
    }

    /// <summary>The sheet's rows, or null when the book or the sheet is missing.</summary>
    public static T[] ReadSheet<T>(string bookId, string sheet)
    {
        if (!loaded.TryGetValue(bookId, out JsonElement book) || !book.TryGetProperty(sheet, out JsonElement rows)) return null;
        return rows.Deserialize<T[]>(new JsonSerializerOptions { IncludeFields = true });
    }
}
