// Stand-in for Android.Database and Android.Database.Sqlite: SQLiteOpenHelper and SQLiteDatabase hand on to
// Microsoft.Data.Sqlite, with the database file in <data folder>/databases/<name>; OnCreate runs for a new
// database and OnUpgrade when its user_version is lower than the helper's version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Host;
using Microsoft.Data.Sqlite;

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        bool MoveToNext();
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        void Close();
    }
}

namespace Android.Database.Sqlite
{
    public class SQLiteDatabase : Java.Lang.Object
    {
        readonly SqliteConnection connection;

        internal SQLiteDatabase(string path)
        {
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            connection.Open();
        }

        internal int Version
        {
            get => Convert.ToInt32(Scalar("PRAGMA user_version"));
            set => ExecSQL("PRAGMA user_version = " + value);
        }

        object Scalar(string sql)
        {
            using var cmd = connection.CreateCommand();
            cmd.CommandText = sql;
            return cmd.ExecuteScalar();
        }

        public void ExecSQL(string sql)
        {
            using var cmd = connection.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        /// <summary>The new row's id, or -1 on error (as Android).</summary>
        public long Insert(string table, string nullColumnHack, ContentValues values)
        {
            using var cmd = connection.CreateCommand();
            var cols = values.Values;
            cmd.CommandText = cols.Count == 0
                ? $"INSERT INTO \"{table}\" (\"{nullColumnHack}\") VALUES (NULL)"
                : $"INSERT INTO \"{table}\" ({string.Join(", ", cols.Select(c => $"\"{c.Key}\""))}) VALUES ({string.Join(", ", cols.Select((c, i) => "$p" + i))})";
            for (int i = 0; i < cols.Count; i++) cmd.Parameters.AddWithValue("$p" + i, cols[i].Value ?? DBNull.Value);
            try
            {
                cmd.ExecuteNonQuery();
                return Convert.ToInt64(Scalar("SELECT last_insert_rowid()"));
            }
            catch (SqliteException) { return -1; }
        }

        public ICursor Query(string table, string[] columns, string selection, string[] selectionArgs, string groupBy, string having, string orderBy)
        {
            string sql = $"SELECT {(columns == null ? "*" : string.Join(", ", columns.Select(c => $"\"{c}\"")))} FROM \"{table}\""
                + (selection != null ? " WHERE " + selection : "")
                + (groupBy != null ? " GROUP BY " + groupBy : "")
                + (having != null ? " HAVING " + having : "")
                + (orderBy != null ? " ORDER BY " + orderBy : "");
            return RawQuery(sql, selectionArgs);
        }

        ICursor RawQuery(string sql, string[] selectionArgs)
        {
            using var cmd = connection.CreateCommand();
            cmd.CommandText = sql;
            // Android binds "?" placeholders in order.
            int n = 0;
            if (selectionArgs != null)
            {
                var parts = sql.Split('?');
                cmd.CommandText = string.Concat(parts.Select((p, i) => i == 0 ? p : "$a" + (i - 1) + p));
                foreach (var a in selectionArgs) cmd.Parameters.AddWithValue("$a" + n++, a);
            }
            using var reader = cmd.ExecuteReader();
            var names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            return new Cursor(names, rows);
        }

        public void Close() => connection.Dispose();

        public interface ICursorFactory { }

        sealed class Cursor : Java.Lang.Object, ICursor
        {
            readonly string[] names;
            readonly List<object[]> rows;
            int position = -1;
            public Cursor(string[] names, List<object[]> rows) { this.names = names; this.rows = rows; }
            public bool MoveToNext() => ++position < rows.Count || (position = rows.Count) < 0;
            public int GetColumnIndexOrThrow(string columnName)
            {
                int i = Array.FindIndex(names, n => string.Equals(n, columnName, StringComparison.OrdinalIgnoreCase));
                return i >= 0 ? i : throw new Java.Lang.IllegalArgumentException($"column '{columnName}' does not exist");
            }
            /// <summary>
            /// Reading outside the rows throws InvalidOperationException in this stub, unlike
            /// Android, which throws CursorIndexOutOfBoundsException.
            /// </summary>
            object Cell(int column) => position >= 0 && position < rows.Count ? rows[position][column]
                : throw new InvalidOperationException("CursorIndexOutOfBoundsException: Index " + position + " requested, with a size of " + rows.Count);
            public string GetString(int columnIndex) => Cell(columnIndex) is DBNull ? null : Convert.ToString(Cell(columnIndex), System.Globalization.CultureInfo.InvariantCulture);
            /// <summary>
            /// Close does nothing in this stub and the rows stay readable, unlike Android, where a
            /// closed cursor can no longer be read.
            /// </summary>
            public void Close() { }
            void IDisposable.Dispose() { }
        }
    }

    public abstract class SQLiteOpenHelper : Java.Lang.Object
    {
        readonly string name;
        readonly int version;

        protected SQLiteOpenHelper(Context context, string name, SQLiteDatabase.ICursorFactory factory, int version)
        {
            this.name = name;
            this.version = version;
        }

        public abstract void OnCreate(SQLiteDatabase db);
        public abstract void OnUpgrade(SQLiteDatabase db, int oldVersion, int newVersion);

        /// <summary>
        /// Each get opens a new connection in this stub, unlike Android, which returns the same
        /// database object while it stays open.
        /// </summary>
        public SQLiteDatabase WritableDatabase => Open();
        public SQLiteDatabase ReadableDatabase => Open();

        SQLiteDatabase Open()
        {
            var db = new SQLiteDatabase(Path.Combine(AppHost.DataPath("databases"), name));
            int current = db.Version;
            if (current != version)
            {
                // A stored version above the helper's version also goes to OnUpgrade in this stub,
                // unlike Android, which calls onDowngrade, and that throws by default.
                if (current == 0) OnCreate(db); else OnUpgrade(db, current, version);
                db.Version = version;
            }
            return db;
        }
    }
}
