/*
 * Checks the address book's CSV round trip through BookMain, the Lib1 grid helpers that move and
 * renumber chosen applicants, and BookMain switching between book files. Each test runs on its own
 * copy of the book file from BookTest. Rows are seeded and read back with plain SQL, and whole
 * tables are compared as single strings.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Book;
using Book.Lib;
using Xunit;

namespace Tests.Book
{
    public class BookMainTests : BookTest
    {
        /// <summary>
        /// SN is left out of the compared columns and only orders the rows, so the comparison holds
        /// whatever SN values the import gives.
        /// </summary>
        private const string Cols = "CustomerID, kind, Applicant, Inventor, country, id, orgname_c, lastname_c, firstname_c, postcode_c, address_c, repLastname_c, phone, memo1";

        /// <summary>
        /// Flattens the table in SN order, one line per row with values joined by "|". For example,
        /// two rows become "C001|1|...\nC002|2|...", so a single Assert.Equal compares whole
        /// tables.
        /// </summary>
        private string Rows(string table, string cols) =>
            string.Join("\n", Sql("SELECT " + cols + " FROM " + table + " ORDER BY SN").Rows.Cast<System.Data.DataRow>()
                .Select(r => string.Join("|", r.ItemArray.Select(v => v.ToString()))));

        [Fact]
        public void CsvExportThenImport_BringsBackEveryRowOnce()
        {
            // The first member's memo1 holds "a, b", a comma inside a field, which the round trip
            // must bring back as written.
            Sql("INSERT INTO addressbook (" + Cols + ") VALUES ('C001', '1', 1, 1, 'TW中華民國', 'A123456789', '', '王', '小明', '100', '臺北市中正區重慶南路一段122號', '', '02-2345', 'a, b'), " +
                "('C002', '2', 1, 0, 'TW中華民國', '22099131', '大同股份有限公司', '', '', '104', '臺北市中山區中山北路三段22號', '林大同', '', '')");
            Sql("INSERT INTO agent (DefaultAgent, seq, CerNo, ID, lastname_c, firstname_c, phone) VALUES (1, '1', '12345', 'B123456780', '李', '四', '02-2700')");
            string members = Rows("addressbook", Cols), agents = Rows("agent", "DefaultAgent, seq, CerNo, ID, lastname_c, firstname_c, phone");
            string csv = Path.Combine(Dir, "book.csv");

            BookMain.ExportCSV(csv);
            // Both tables are emptied after the export, so the import can rebuild them only from
            // the CSV file.
            Sql("DELETE FROM addressbook; DELETE FROM agent;");
            // Two members plus one agent give 3 in the first count; nothing is in the second count
            // yet.
            Assert.Equal(new[] { 3, 0 }, BookMain.ImportCSV(csv));
            Assert.Equal(members, Rows("addressbook", Cols));
            Assert.Equal(agents, Rows("agent", "DefaultAgent, seq, CerNo, ID, lastname_c, firstname_c, phone"));
            // Importing the same file again adds nothing and puts all three rows in the second
            // count, so no row is added twice.
            Assert.Equal(new[] { 0, 3 }, BookMain.ImportCSV(csv));
        }

        [Fact]
        public void ChosenApplicants_MoveUpAndRenumber()
        {
            // AllowUserToAddRows is off, so the grid holds only the three added rows and no blank
            // new-row line.
            var dgv = new DataGridView { Name = "dataGridView4", AllowUserToAddRows = false };
            dgv.Columns.Add("kind", "");
            dgv.Columns.Add("kseq", "");
            dgv.Columns.Add("seq", "");
            foreach (string kind in new[] { "1", "2", "1" }) dgv.Rows.Add(kind, "", "");
            dgv.Rows[2].Cells[0].Selected = true;

            // Trace: kinds 1,2,1 with the third row chosen; moving it up gives 1,1,2. seq then
            // runs 1,2,3 over all rows, and kseq counts within each kind (1,2 for kind 1 and 1 for
            // kind 2). That gives "1 1 1|1 2 2|2 1 3", and the selection follows the moved row to
            // index 1.
            Lib1.btnUp(dgv);
            Lib1.updateSeq(dgv);
            Lib1.updateSeqByType(dgv);

            Assert.Equal("1 1 1|1 2 2|2 1 3", string.Join("|", dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value + " " + r.Cells[2].Value)));
            Assert.True(dgv.Rows[1].Cells[0].Selected);
        }

        [Fact]
        public void SwitchBook_ListsTheOtherFileThenTheDefaultAgain()
        {
            string other = Path.Combine(Dir, "Other.mdb");
            File.Copy(Mdb, other);
            SqlIn(other, "INSERT INTO addressbook (CustomerID, kind, Applicant, Inventor, orgname_c, lastname_c, firstname_c) VALUES ('C9', '1', 1, 0, '', '陳', '一')");
            var main = new BookMain();
            DataGridView members = C<DataGridView>(main, "dataGridView1");

            // The path passed differs in case from the copied "Other.mdb". The grid is still
            // expected to list its one member, whose name_c joins the surname and given name.
            main.SwitchBook("0", Path.Combine(Dir, "other.MDB"));
            Assert.Equal("陳一", members.Rows[0].Cells["name_c"].Value);
            // The default book copy has no members here, so an empty grid shows that the rows were
            // reloaded from it.
            main.SwitchBook("1", null);
            Assert.Equal(0, members.Rows.Count);
        }
    }
}
