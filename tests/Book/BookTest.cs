using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Book.Lib;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests.Book
{
    [CollectionDefinition("Book", DisableParallelization = true)]
    public class BookCollection { }

    /// <summary>
    /// Each test gets its own copy of the book file the build made (DB\book.mdb) as the program's
    /// DB folder (Lib1.appDir), with the shared connection closed before and after.
    /// </summary>
    [Collection("Book")]
    public abstract class BookTest : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "booktest-" + Guid.NewGuid().ToString("N"));
        protected string Mdb => Path.Combine(Dir, "DB", "book.mdb");

        protected BookTest()
        {
            Directory.CreateDirectory(Path.Combine(Dir, "DB"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB", "book.mdb"), Mdb);
            Lib1.CloseConnection();
            Lib1.appDir = Dir + "/";
            Lib1.ADDRESSBOOK = "1";
            Lib1.txtPathfile = null;
        }

        public void Dispose()
        {
            Lib1.CloseConnection();
            Directory.Delete(Dir, true);
        }

        /// <summary>Runs SQL (@p0, @p1...) on a book file directly, to set up rows and read back what the code wrote.</summary>
        protected static DataTable SqlIn(string file, string sql, params object[] args)
        {
            using (var conn = new SqliteConnection("Data Source=" + file))
            using (var cmd = new SqliteCommand(sql, conn))
            {
                conn.Open();
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                var dt = new DataTable();
                new SqliteDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        protected DataTable Sql(string sql, params object[] args) => SqlIn(Mdb, sql, args);

        protected static T C<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        /// <summary>Runs the action, closing each message box it opens; returns their texts.</summary>
        protected static List<string> Answering(Action action)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return texts;
        }
    }
}
