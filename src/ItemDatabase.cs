using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The items database: an SQLite file in the persistent data folder with one table of saved items
/// per item kind, "Saved" + the class name, created from the schema in Resources.
/// </summary>
public class ItemDatabase
{
    private static ItemDatabase instance;

    public static ItemDatabase Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ItemDatabase();
            }
            return instance;
        }
    }

    private ItemDatabase()
    {
        Connection = new SqliteConnection("URI=file:" + Path.Combine(Application.persistentDataPath, "Items.db"));
        Connection.Open();

        using (SqliteCommand command = Connection.CreateCommand())
        {
            command.CommandText = Resources.Load<TextAsset>("ItemsSchema").text;
            command.ExecuteNonQuery();
        }

        Ready = true;
    }

    public SqliteConnection Connection { get; private set; }

    /// <summary>
    /// True once the database is open and its tables exist.
    /// </summary>
    public bool Ready { get; private set; }
}
