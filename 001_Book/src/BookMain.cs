/*
 * Shows the members and agents of an Access address book, read through OleDb on Lib1's shared
 * connection. Dialogs add and modify them, and delete removes the ticked or current rows. Other
 * buttons copy rows into three chosen grids of applicants, inventors and agents; every add or move
 * there is followed by Renumber, and every change to the book by LoadBook. Switching books closes
 * the connection, clears the chosen grids and reloads. Export writes both tables into one CSV with
 * each line tagged by its table, and import inserts those lines back, counting the ones the
 * database rejects with one error code.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Book.Forms;
using Book.Lib;

namespace Book
{
    /// <summary>
    /// The address book's main window: the members and agents of the open book, the dialogs that add
    /// and change them, and the chosen applicants, inventors and agents in their order. The book in
    /// use is Lib1.ADDRESSBOOK ("1" the book under DB, "0" another file, Lib1.txtPathfile). The
    /// constructor opens nothing; the lists load when the window is shown.
    /// </summary>
    public class BookMain : Form
    {
        /// <summary>
        /// Import maps CSV field i+1 onto column i of this list and splits it on ", " exactly, so
        /// the order and the separator must stay as ExportCSV selects them.
        /// </summary>
        private const string MemCols = "CustomerID, kind, Applicant, Inventor, country, id, orgname_c, lastname_c, firstname_c, orgname_e, lastname_e, firstname_e, livingcountry, postcode_c, address_c, address_e, repLastname_c, repFirstname_c, repLastname_e, repFirstname_e, phone, fax, cellphone, email, agentID, agentLastname_c, agentFirstname_c, memo1";
        /// <summary>
        /// The same contract holds for agent lines; DefaultAgent is turned back into a boolean on
        /// import.
        /// </summary>
        private const string AgentCols = "DefaultAgent, seq, CerNo, ID, lastname_c, firstname_c, postcode_c, address_c, phone, fax, cellphone, email, memo1";

        private Label lbBook;
        /// <summary>
        /// dataGridView1 and dataGridView2 list the book; 4, 5 and 6 hold the chosen applicants,
        /// inventors and agents, and Renumber tells 4 apart by its Name.
        /// </summary>
        private DataGridView dataGridView1;
        private DataGridView dataGridView2;
        private DataGridView dataGridView4;
        private DataGridView dataGridView5;
        private DataGridView dataGridView6;

        public BookMain()
        {
            InitializeComponent();
        }

        private void BookMain_Load(object sender, EventArgs e)
        {
            // Runs on every Load, so the window starts on the default book whatever Lib1 held
            // before.
            Lib1.ADDRESSBOOK = "1";
            LoadBook();
        }

        /// <summary>Lists the members and the agents of the book in use.</summary>
        public void LoadBook()
        {
            lbBook.Text = Lib1.ADDRESSBOOK == "0" ? Lib1.txtPathfile : "DB\\book.mdb";
            // SN is fetched because the modify, delete and choose handlers read it from the grid;
            // name_c joins the organisation and personal names into the one column Choose copies.
            DataTable mem = Query("SELECT SN, CustomerID, kind, orgname_c + lastname_c + firstname_c AS name_c, id, Applicant, Inventor FROM addressbook ORDER BY CustomerID, SN");
            // kindname is filled in the DataTable before binding, so btnChoose_Click can read it
            // from the grid row.
            mem.Columns.Add("kindname");
            foreach (DataRow r in mem.Rows) r["kindname"] = Lib1.TransKindName(r["kind"].ToString());
            dataGridView1.DataSource = mem;
            dataGridView2.DataSource = Query("SELECT SN, DefaultAgent, seq, CerNo, ID, lastname_c + firstname_c AS name_c, phone FROM agent ORDER BY SN");
            foreach (DataGridView dgv in new[] { dataGridView1, dataGridView2 })
            {
                // SN stays in the grid but hidden; only the member query has kind, hence the
                // Contains check.
                dgv.Columns["SN"].Visible = false;
                if (dgv.Columns.Contains("kind")) dgv.Columns["kind"].Visible = false;
            }
        }

        private static DataTable Query(string sql)
        {
            var dt = new DataTable();
            // The connection follows the current book flag and path; Fill opens a closed
            // connection itself and closes it again afterwards.
            new OleDbDataAdapter(new OleDbCommand(sql, Lib1.GetConnection(Lib1.ADDRESSBOOK, Lib1.txtPathfile))).Fill(dt);
            return dt;
        }

        private static int Execute(string sql, params object[] values)
        {
            var cmd = new OleDbCommand(sql, Lib1.GetConnection(Lib1.ADDRESSBOOK, Lib1.txtPathfile));
            // OleDb binds parameters by position, not by name, so every value goes in as "@p" and
            // fills the ? marks in order.
            foreach (object v in values) cmd.Parameters.AddWithValue("@p", v);
            return cmd.ExecuteNonQuery();
        }

        /// <summary>The ticked rows, or the current row when none is ticked.</summary>
        private static DataGridViewRow[] Picked(DataGridView dgv)
        {
            // Convert.ToBoolean of a null cell gives false, so tick boxes never touched count as
            // unticked.
            DataGridViewRow[] rows = dgv.Rows.Cast<DataGridViewRow>().Where(r => Convert.ToBoolean(r.Cells["chk"].Value)).ToArray();
            // With nothing ticked and no current row the empty array comes back, and the callers
            // then do nothing.
            return rows.Length > 0 || dgv.CurrentRow == null ? rows : new[] { dgv.CurrentRow };
        }

        private void btnAddMem_Click(object sender, EventArgs e)
        {
            if (new BookAddMem(Lib1.ADDRESSBOOK, Lib1.txtPathfile).ShowDialog(this) == DialogResult.OK) LoadBook();
        }

        private void btnModMem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentRow == null) return;
            var f = new BookModMem(Lib1.ADDRESSBOOK, Lib1.txtPathfile);
            // The dialog is set up for the book and then loaded with the current row's SN; the
            // list reloads only when it closes with OK.
            f.SetDelete(Lib1.ADDRESSBOOK);
            f.LoadData(dataGridView1.CurrentRow.Cells["SN"].Value.ToString(), Lib1.ADDRESSBOOK, Lib1.txtPathfile);
            if (f.ShowDialog(this) == DialogResult.OK) LoadBook();
        }

        private void btnAddAgent_Click(object sender, EventArgs e)
        {
            if (new BookAddAgent(Lib1.ADDRESSBOOK, Lib1.txtPathfile).ShowDialog(this) == DialogResult.OK) LoadBook();
        }

        private void btnModAgent_Click(object sender, EventArgs e)
        {
            if (dataGridView2.CurrentRow == null) return;
            var f = new BookModAgent(Lib1.ADDRESSBOOK, Lib1.txtPathfile);
            f.SetDelete(Lib1.ADDRESSBOOK);
            f.LoadData(dataGridView2.CurrentRow.Cells["SN"].Value.ToString(), Lib1.ADDRESSBOOK, Lib1.txtPathfile);
            if (f.ShowDialog(this) == DialogResult.OK) LoadBook();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Both delete buttons share this handler, and only the member button is kept in a
            // field, so any other sender means the agent grid.
            DataGridView dgv = sender == btnDelMem ? dataGridView1 : dataGridView2;
            DataGridViewRow[] rows = Picked(dgv);
            if (rows.Length == 0 || MessageBox.Show("確定刪除" + rows.Length + "筆?", "刪除", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            foreach (DataGridViewRow r in rows)
            {
                // One DELETE runs per row, with SN as the parameter and the table chosen from the
                // grid.
                Execute("DELETE FROM " + (dgv == dataGridView1 ? "addressbook" : "agent") + " WHERE SN=?", r.Cells["SN"].Value);
            }
            LoadBook();
        }

        /// <summary>Ticked members go to the applicants and/or inventors chosen, ticked agents to the agents chosen.</summary>
        private void btnChoose_Click(object sender, EventArgs e)
        {
            // As with delete, any sender but btnChooseMem selects the agent list.
            foreach (DataGridViewRow r in Picked(sender == btnChooseMem ? dataGridView1 : dataGridView2))
            {
                object sn = r.Cells["SN"].Value, name = r.Cells["name_c"].Value;
                // Cells fill the chosen grid's columns left to right, an empty seq5 and then the
                // name; Choose sets SN.
                if (sender != btnChooseMem) Choose(dataGridView6, sn, "", name);
                else
                {
                    // Values line up with dataGridView4's columns kind, kseq, seq, kindname, name;
                    // a member marked both applicant and inventor goes into both grids.
                    if (Convert.ToBoolean(r.Cells["Applicant"].Value)) Choose(dataGridView4, sn, r.Cells["kind"].Value, "", "", r.Cells["kindname"].Value, name);
                    if (Convert.ToBoolean(r.Cells["Inventor"].Value)) Choose(dataGridView5, sn, "", name);
                }
            }
        }

        private static void Choose(DataGridView dgv, object sn, params object[] cells)
        {
            // A row whose SN is already in the grid is skipped, so choosing the same member twice
            // adds it once; Equals compares the boxed values.
            if (dgv.Rows.Cast<DataGridViewRow>().Any(r => r.Cells["SN"].Value.Equals(sn))) return;
            dgv.Rows[dgv.Rows.Add(cells)].Cells["SN"].Value = sn;
            Renumber(dgv);
        }

        private static void Renumber(DataGridView dgv)
        {
            // Every chosen grid gets updateSeq; the applicant grid, found by its Name, also gets
            // updateSeqByType, so renaming dataGridView4 drops that step.
            Lib1.updateSeq(dgv);
            if (dgv.Name == "dataGridView4") Lib1.updateSeqByType(dgv);
        }

        private void btnMove_Click(object sender, EventArgs e)
        {
            // Each move button carries its grid in Tag, set in InitializeComponent, so all six
            // share this handler.
            var dgv = (DataGridView)((Button)sender).Tag;
            if (dgv.SelectedCells.Count == 0) return;
            // The direction comes from the button text, which must match this literal.
            if (((Button)sender).Text == "上移") Lib1.btnUp(dgv);
            else Lib1.btnDown(dgv);
            Renumber(dgv);
        }

        private void btnOpenBook_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog { Filter = "通訊錄 (*.mdb)|*.mdb" };
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            SwitchBook("0", dlg.FileName);
        }

        private void btnDefaultBook_Click(object sender, EventArgs e)
        {
            SwitchBook("1", null);
        }

        /// <summary>Closes the shared connection so that the next GetConnection opens the other book.</summary>
        public void SwitchBook(string book, string path)
        {
            // The connection is closed before the flag and path change, so the next GetConnection
            // follows the new values.
            Lib1.CloseConnection();
            Lib1.ADDRESSBOOK = book;
            Lib1.txtPathfile = path;
            // The chosen rows carry SNs from the old book, so they are dropped.
            foreach (DataGridView dgv in new[] { dataGridView4, dataGridView5, dataGridView6 }) dgv.Rows.Clear();
            LoadBook();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            var dlg = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv" };
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            ExportCSV(dlg.FileName);
            MessageBox.Show("匯出完成!!", "匯出", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>Each line starts with its table's name in place of SN: the members, then the agents.</summary>
        public static void ExportCSV(string file)
        {
            // Both tables go into the same file through two calls, so any old file is removed
            // first; File.Delete does nothing when the file is absent.
            File.Delete(file);
            // SN is selected first so that field 0 is the slot that takes the table name, keeping
            // the later fields aligned with MemCols.
            Lib1.CreateCSVFile(Query("SELECT SN, " + MemCols + " FROM addressbook ORDER BY SN"), file, "addressbook");
            Lib1.CreateCSVFile(Query("SELECT SN, " + AgentCols + " FROM agent ORDER BY SN"), file, "agent");
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog { Filter = "CSV (*.csv)|*.csv" };
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            int[] n = ImportCSV(dlg.FileName);
            LoadBook();
            MessageBox.Show("匯入" + n[0] + "筆，已存在" + n[1] + "筆。", "匯入", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>Adds the rows of a file ExportCSV wrote; returns the count added and the count already there.</summary>
        public static int[] ImportCSV(string file)
        {
            int[] n = new int[2];
            foreach (DataRow r in Lib1.ReadCSVFile(Path.GetDirectoryName(file), Path.GetFileName(file), "UTF8").Rows)
            {
                // Field 0 names the table, and any value but "agent" goes to addressbook.
                string table = r[0].ToString();
                string[] cols = (table == "agent" ? AgentCols : MemCols).Split(new[] { ", " }, StringSplitOptions.None);
                // Field i+1 is used because field 0 is the table name: on an agent line, field 1
                // becomes the boolean DefaultAgent and field 2 the string seq.
                object[] values = cols.Select((c, i) => c == "Applicant" || c == "Inventor" || c == "DefaultAgent"
                    ? (object)Convert.ToBoolean(r[i + 1]) : Convert.ToString(r[i + 1])).ToArray();
                try
                {
                    // One ? per column, filled in order by Execute; SN is not in the column list.
                    Execute("INSERT INTO " + (table == "agent" ? "agent" : "addressbook") + " (" + string.Join(", ", cols) + ") VALUES ("
                        + string.Join(",", cols.Select(c => "?")) + ")", values);
                    n[0]++;
                }
                catch (OleDbException ex) when (ex.ErrorCode == -2147467259)
                {
                    // Only an OleDbException with this error code counts the line as already there
                    // and lets the loop go on; any other exception ends the import with the
                    // earlier lines already inserted.
                    n[1]++;
                }
            }
            return n;
        }

        /// <summary>
        /// Kept so the shared delete and choose handlers can tell which list a click came from.
        /// </summary>
        private Button btnDelMem, btnChooseMem;

        private Button AddButton(string text, int x, int y, EventHandler click, object tag = null)
        {
            // Width follows text length: "新增代理人" has five characters and gets 110, "新增成員" has four
            // and gets 80.
            var b = new Button { Text = text, Location = new Point(x, y), Size = new Size(text.Length > 4 ? 110 : 80, 28), Tag = tag };
            b.Click += click;
            Controls.Add(b);
            return b;
        }

        /// <summary>Columns are "name=header"; an empty header hides the column.</summary>
        private DataGridView AddGrid(string name, string title, int x, int y, int w, int h, params string[] columns)
        {
            Controls.Add(new Label { Text = title, Location = new Point(x, y), AutoSize = true });
            // With AllowUserToAddRows off, Rows holds only real rows, which Picked and Choose walk
            // in full.
            var dgv = new DataGridView { Name = name, Location = new Point(x, y + 18), Size = new Size(w, h), AllowUserToAddRows = false, RowHeadersVisible = false };
            foreach (string[] c in columns.Select(c => c.Split('=')))
            {
                // Each entry is split on '=': "kind=" gives an empty header and so a hidden
                // column, while "seq=序號" gives a visible one.
                dgv.Columns[dgv.Columns.Add(c[0], c[1])].Visible = c[1] != "";
            }
            Controls.Add(dgv);
            return dgv;
        }

        /// <summary>The list grids get a tick column whose header box ticks or clears every row.</summary>
        private void AddCheckColumn(DataGridView dgv)
        {
            var header = new Lib1.DatagridViewCheckBoxHeaderCell();
            header.OnCheckBoxClicked += (s, e) =>
            {
                foreach (DataGridViewRow r in dgv.Rows) r.Cells["chk"].Value = e.Checked;
                // RefreshEdit makes a tick box that is being edited show the new value too.
                dgv.RefreshEdit();
            };
            // The column is inserted at index 0 before LoadBook binds data, so the bound columns
            // follow it; Picked finds it by the name "chk".
            dgv.Columns.Insert(0, new DataGridViewCheckBoxColumn { Name = "chk", HeaderCell = header, Width = 30 });
            // Mono's DataGridView raises ColumnHeaderMouseClick but does not hand the click to the header cell.
            if (Type.GetType("Mono.Runtime") != null)
                dgv.ColumnHeaderMouseClick += (s, e) => { if (e.ColumnIndex == 0) typeof(DataGridViewCell).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(header, new object[] { e }); };
        }

        /// <summary>
        /// Builds every control in code; the two list grids get only their tick column here and
        /// take the rest of their columns from the DataSource in LoadBook.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            lbBook = new Label { Location = new Point(12, 15), AutoSize = true };
            Controls.Add(lbBook);
            AddButton("開啟其他通訊錄", 400, 8, btnOpenBook_Click);
            AddButton("預設通訊錄", 515, 8, btnDefaultBook_Click);
            AddButton("匯出CSV", 630, 8, btnExport_Click);
            AddButton("匯入CSV", 715, 8, btnImport_Click);
            dataGridView1 = AddGrid("dataGridView1", "客戶成員", 12, 45, 560, 240);
            AddCheckColumn(dataGridView1);
            AddButton("新增成員", 12, 308, btnAddMem_Click);
            AddButton("修改成員", 97, 308, btnModMem_Click);
            btnDelMem = AddButton("刪除成員", 182, 308, btnDelete_Click);
            btnChooseMem = AddButton("選入", 267, 308, btnChoose_Click);
            dataGridView2 = AddGrid("dataGridView2", "代理人", 12, 345, 560, 190);
            AddCheckColumn(dataGridView2);
            AddButton("新增代理人", 12, 558, btnAddAgent_Click);
            AddButton("修改代理人", 127, 558, btnModAgent_Click);
            AddButton("刪除代理人", 242, 558, btnDelete_Click);
            AddButton("選入", 357, 558, btnChoose_Click);
            dataGridView4 = AddGrid("dataGridView4", "申請人", 590, 45, 300, 150, "kind=", "kseq=同類序號", "seq=序號", "kindname=種類", "name=名稱", "SN=");
            dataGridView5 = AddGrid("dataGridView5", "發明人", 590, 235, 300, 120, "seq2=序號", "name=名稱", "SN=");
            dataGridView6 = AddGrid("dataGridView6", "代理人", 590, 395, 300, 120, "seq5=序號", "name=名稱", "SN=");
            foreach (DataGridView dgv in new[] { dataGridView4, dataGridView5, dataGridView6 })
            {
                AddButton("上移", 900, dgv.Top + 10, btnMove_Click, dgv);
                AddButton("下移", 900, dgv.Top + 45, btnMove_Click, dgv);
            }
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(990, 600);
            Name = "BookMain";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "通訊錄";
            Load += BookMain_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
