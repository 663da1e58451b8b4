/*
 * Adds one member record to the addressbook table through OLE DB. When the form is built, both
 * country drop-downs are filled from the Country table. Each change to the customer ID box runs a
 * LIKE lookup and lists the matches. Confirming an ID with Enter, the confirm button or a
 * double-click on a match reveals the other fields and locks the ID. The kind combo and the two
 * checkboxes decide which name fields are enabled and which red required markers show. SAVE
 * normalizes the text boxes, runs every validation rule and then inserts one row; OK closes the
 * dialog on success, while Next clears the boxes for another entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using Book.Lib;
using Book.Properties;

namespace Book.Forms
{
    public class BookAddMem : Form
    {
        /// <summary>
        /// Set by SAVE: taken from chkApplicant for the first kind, forced to true for the other
        /// kinds. It is written to the Applicant column and decides whether the address rules run.
        /// </summary>
        private bool Applicant;

        private readonly OleDbCommand _SqlComm = new OleDbCommand();

        /// <summary>
        /// Shared by Initialization and the customer lookup. Its SelectCommand is replaced before
        /// every Fill, so only the most recent query is held.
        /// </summary>
        private readonly OleDbDataAdapter _SqlApr = new OleDbDataAdapter();

        /// <summary>
        /// Set by SAVE: taken from chkInventor for the first kind, forced to false otherwise.
        /// </summary>
        private bool Inventor;

        /// <summary>
        /// "1", "2" or "3" for comboKind indexes 0 to 2, stored in the kind column. The customer
        /// lookup leaves out rows whose kind is '1'.
        /// </summary>
        private string kind;

        public static string appDir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Static, so every instance shares one pair of connection arguments. The lookup and the OK
        /// and Next handlers read these fields, not constructor arguments.
        /// </summary>
        public static string ADDRESSBOOK;

        public static string txtPathfile;

        public static OleDbConnection _Conn = new OleDbConnection();

        private readonly BookMain BM = new BookMain();

        private IContainer components;

        private Label label3;

        private TextBox txtFirstname_e;

        private TextBox txtLastname_e;

        private Label label2;

        private TextBox txtFirstname_c;

        private TextBox txtMemo;

        private Label lbMemo;

        private TextBox txtCustomerID;

        private Label lbAgentName_c;

        private TextBox txtAgentID;

        private Label lbAgentID;

        private TextBox txtEmail;

        private Label lbEmail;

        private TextBox txtCellphone;

        private Label lbCellphone;

        private TextBox txtFax;

        private Label lbFax;

        private ComboBox comboLivingcountry;

        private TextBox txtPhone;

        private Label lbPhone;

        private Label lbRepName_e;

        private Label lbRepName_c;

        private TextBox txtAddress_e;

        private Label lbAddress_e;

        private TextBox txtAddress_c;

        private Label lbAddress_c;

        private TextBox txtPostcode_c;

        private Label lbPostcode_c;

        private Label lbLivingcountry;

        private Label lbName_e;

        private TextBox txtOrgname_e;

        private Label lbOrgname_e;

        private TextBox txtLastname_c;

        private Label lbName_c;

        private TextBox txtOrgname_c;

        private Label lbOrgname_c;

        private TextBox txtID;

        private Label lbID;

        private ComboBox comboCountry;

        private Label lbCountry;

        private Label lbCustomerID;

        private ComboBox comboKind;

        private Label lbKind;

        private TextBox txtRepLastname_c;

        private TextBox txtRepLastname_e;

        private Button btnCID;

        private Label label6;

        private TextBox txtAgentFirstname_c;

        private TextBox txtAgentLastname_c;

        private Button btnExit;

        private Button btnOK;

        private CheckBox chkApplicant;

        private CheckBox chkInventor;

        private ListBox listBox1;

        private Label lbValKind;

        private Label lbValOrgname_c;

        private Label lbValName_c;

        private Button btnNext;

        private Label lbValPostcode_c;

        private Label lbValAddress_c;

        private Label lbValAddress_e;

        private Label lbValChk;

        private Label lbValID;

        private Label lbValRepName_c;

        private Label lbExaPhone;

        private Label lbValName_e;

        private Label lbValAgeName_c;

        /// <summary>
        /// Uses whatever static ADDRESSBOOK and txtPathfile values are already present, for example
        /// from an earlier two-argument construction.
        /// </summary>
        public BookAddMem()
        {
            InitializeComponent();
            Initialization(ADDRESSBOOK, txtPathfile);
        }

        /// <summary>
        /// The arguments fill the country lists and are kept in the static fields of the same
        /// names, which SAVE and the lookup read.
        /// </summary>
        public BookAddMem(string ADDRESSBOOK, string txtPathfile)
        {
            InitializeComponent();
            Initialization(ADDRESSBOOK, txtPathfile);
            // Assigned only after Initialization, which is why Initialization takes the arguments
            // directly rather than reading the statics.
            BookAddMem.ADDRESSBOOK = ADDRESSBOOK;
            BookAddMem.txtPathfile = txtPathfile;
        }

        /// <summary>
        /// Runs the same Country query twice into two separate DataTables. Binding both combos to
        /// one table would make them share a currency position, so picking one country would move
        /// the other.
        /// </summary>
        private void Initialization(string ADDRESSBOOK, string txtPathfile)
        {
            var dataTable = new DataTable();
            // The display column joins EnCountry and ChCountry. The combo Text is therefore this
            // joined form, which is what the comparisons with strings such as "TW中華民國" elsewhere
            // match, while SelectedValue stays the EnCountry column.
            _SqlApr.SelectCommand =
                new OleDbCommand(
                    "SELECT EnCountry , EnCountry + ChCountry as ChCountry FROM Country;",
                    Lib1.GetConnection(ADDRESSBOOK, txtPathfile));
            _SqlApr.Fill(dataTable);
            _SqlApr.Dispose();
            comboCountry.ValueMember = "EnCountry";
            comboCountry.DisplayMember = "ChCountry";
            comboCountry.DataSource = dataTable;
            // Raises comboCountry_SelectedIndexChanged, which resets lbValID. It throws
            // ArgumentOutOfRangeException if the table has fewer than 249 rows. ChkCHName tests
            // this same index, so the two must change together.
            comboCountry.SelectedIndex = 248;
            var dataTable2 = new DataTable();
            _SqlApr.SelectCommand =
                new OleDbCommand(
                    "SELECT EnCountry , EnCountry + ChCountry as ChCountry FROM Country;",
                    Lib1.GetConnection(ADDRESSBOOK, txtPathfile));
            _SqlApr.Fill(dataTable2);
            _SqlApr.Dispose();
            comboLivingcountry.ValueMember = "EnCountry";
            comboLivingcountry.DisplayMember = "ChCountry";
            comboLivingcountry.DataSource = dataTable2;
            // Raises comboLivingcountry_SelectedIndexChanged. ShowAll compares against the same
            // index when deciding whether to show the postcode and Chinese address markers.
            comboLivingcountry.SelectedIndex = 248;
        }

        /// <summary>
        /// DialogResult is set only when SAVE succeeds. A failed save leaves the dialog open with
        /// its error markers showing.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SAVE(ADDRESSBOOK, txtPathfile))
            {
                base.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Reveals the full form and disables the ID box, so the CustomerID that SAVE inserts
        /// cannot be edited after confirmation.
        /// </summary>
        private void btnCID_Click(object sender, EventArgs e)
        {
            ShowAll();
            listBox1.Visible = false;
            txtCustomerID.Enabled = false;
        }

        /// <summary>
        /// Makes every field and label visible. The postcode and Chinese address markers appear
        /// only when the living country combo is at index 248; the other markers keep their current
        /// visibility.
        /// </summary>
        public void ShowAll()
        {
            lbAddress_c.Visible = true;
            lbAddress_e.Visible = true;
            lbAgentID.Visible = true;
            lbAgentName_c.Visible = true;
            lbCellphone.Visible = true;
            lbCountry.Visible = true;
            lbCustomerID.Visible = true;
            lbEmail.Visible = true;
            lbFax.Visible = true;
            lbID.Visible = true;
            lbKind.Visible = true;
            lbLivingcountry.Visible = true;
            lbMemo.Visible = true;
            lbName_c.Visible = true;
            lbName_e.Visible = true;
            lbOrgname_c.Visible = true;
            lbOrgname_e.Visible = true;
            lbPhone.Visible = true;
            lbPostcode_c.Visible = true;
            lbRepName_c.Visible = true;
            lbRepName_e.Visible = true;
            label2.Visible = true;
            label3.Visible = true;
            label6.Visible = true;
            lbValKind.Visible = true;
            if (comboLivingcountry.SelectedIndex == 248)
            {
                lbValPostcode_c.Visible = true;
                lbValAddress_c.Visible = true;
            }

            lbValID.Visible = true;
            lbExaPhone.Visible = true;
            comboCountry.Visible = true;
            comboKind.Visible = true;
            comboLivingcountry.Visible = true;
            txtAddress_c.Visible = true;
            txtAddress_e.Visible = true;
            txtAgentFirstname_c.Visible = true;
            txtAgentID.Visible = true;
            txtAgentLastname_c.Visible = true;
            txtCellphone.Visible = true;
            txtCustomerID.Visible = true;
            txtEmail.Visible = true;
            txtFax.Visible = true;
            txtFirstname_c.Visible = true;
            txtFirstname_e.Visible = true;
            txtID.Visible = true;
            txtLastname_c.Visible = true;
            txtLastname_e.Visible = true;
            txtMemo.Visible = true;
            txtOrgname_c.Visible = true;
            txtOrgname_e.Visible = true;
            txtPhone.Visible = true;
            txtPostcode_c.Visible = true;
            txtRepLastname_c.Visible = true;
            txtRepLastname_e.Visible = true;
        }

        /// <summary>
        /// Enter ('\r') confirms the customer ID the same way the confirm button does.
        /// </summary>
        private void txtCustomerID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btnCID_Click(sender, e);
            }
        }

        /// <summary>
        /// The first item, "自然人", enables the personal name boxes and shows both checkboxes. The
        /// other kinds enable the organization names and hide the checkboxes but leave Applicant
        /// checked, so SAVE's "at least one checkbox" rule still passes for them.
        /// </summary>
        private void comboKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbValKind.Text = "*";
            if (comboKind.Text == "自然人")
            {
                chkApplicant.Visible = true;
                chkInventor.Visible = true;
                txtLastname_c.Enabled = true;
                txtFirstname_c.Enabled = true;
                lbValName_c.Visible = true;
                txtLastname_e.Enabled = true;
                txtFirstname_e.Enabled = true;
                txtOrgname_c.Enabled = false;
                lbValOrgname_c.Visible = false;
                txtOrgname_e.Enabled = false;
                // Checked raises CheckedChanged only when the value actually changes; when it
                // does, setRequired reruns and resets the address and ID markers.
                chkApplicant.Checked = false;
                lbValRepName_c.Visible = false;
            }
            else
            {
                chkApplicant.Visible = false;
                chkInventor.Visible = false;
                txtLastname_c.Enabled = false;
                txtFirstname_c.Enabled = false;
                lbValName_c.Visible = false;
                txtLastname_e.Enabled = false;
                txtFirstname_e.Enabled = false;
                txtOrgname_c.Enabled = true;
                lbValOrgname_c.Visible = true;
                txtOrgname_e.Enabled = true;
                chkApplicant.Checked = true;
                lbValRepName_c.Visible = true;
            }
        }

        /// <summary>
        /// Refreshes the suggestion list on every text change. Empty text hides the list without
        /// querying. Otherwise matching IDs are listed with their Chinese organization name,
        /// excluding kind '1' rows.
        /// </summary>
        private void txtCustomerID_TextChanged(object sender, EventArgs e)
        {
            listBox1.Items.Clear();
            if (txtCustomerID.TextLength == 0)
            {
                listBox1.Visible = false;
                return;
            }

            var dataTable = new DataTable();
            var selectCommand =
                new OleDbCommand(
                    "SELECT customerID, orgname_c FROM addressbook WHERE kind<>'1' AND customerID like ? ORDER BY customerID;",
                    Lib1.GetConnection(ADDRESSBOOK, txtPathfile));
            // OLE DB binds "?" placeholders by position and ignores the "@" name. Wildcards on
            // both sides give a substring match, so typing "A1" matches "XA12".
            selectCommand.Parameters.AddWithValue("@customerID", "%" + txtCustomerID.Text + "%");
            _SqlApr.SelectCommand = selectCommand;
            _SqlApr.Fill(dataTable);
            _SqlApr.Dispose();
            if (dataTable.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Items are "customerID orgname_c" joined by a single space.
                    // listBox1_DoubleClick cuts at the first space, so "C001 X" yields "C001".
                    listBox1.Items.Add(dataRow["customerID"] + " " + dataRow["orgname_c"]);
                }

                listBox1.Visible = true;
            }
            else
            {
                listBox1.Visible = false;
            }
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            // Text is the selected item; a blank selection does nothing. Setting
            // txtCustomerID.Text fires the lookup again before btnCID_Click hides the list.
            string text = listBox1.Text;
            if (text.Trim() == "")
            {
                return;
            }

            txtCustomerID.Text = text.Substring(0, text.IndexOf(" "));
            btnCID_Click(sender, e);
        }

        /// <summary>
        /// Works in a fixed order: derive Applicant, Inventor and kind; normalize and write back
        /// the text boxes; run every rule; run ChkCHName; then insert. Returns true only after
        /// ExecuteNonQuery succeeds, and every other path shows a message and returns false.
        /// </summary>
        public bool SAVE(string ADDRESSBOOK, string txtPathfile)
        {
            // For the non-personal kinds the checkboxes are ignored, so the row always has
            // Applicant true and Inventor false.
            if (comboKind.SelectedIndex == 0)
            {
                Applicant = chkApplicant.Checked;
                Inventor = chkInventor.Checked;
            }
            else
            {
                Applicant = true;
                Inventor = false;
            }

            // With no selection (-1), kind keeps its previous value, but the -1 check further down
            // still blocks the insert.
            if (comboKind.SelectedIndex == 0)
            {
                kind = "1";
            }
            else if (comboKind.SelectedIndex == 1)
            {
                kind = "2";
            }
            else if (comboKind.SelectedIndex == 2)
            {
                kind = "3";
            }

            string text = "";
            string text2 = "";
            // Each field is written back after passing through Lib1.ToNchr, or ToWchr for the
            // Chinese organization and agent names. This lets the user see the stored form. The ID
            // is then upper-cased, so "a123" becomes "A123".
            txtID.Text = Lib1.ToNchr(txtID.Text);
            txtID.Text = txtID.Text.ToUpper();
            txtOrgname_c.Text = Lib1.ToWchr(txtOrgname_c.Text);
            txtOrgname_e.Text = Lib1.ToNchr(txtOrgname_e.Text);
            txtLastname_e.Text = Lib1.ToNchr(txtLastname_e.Text);
            txtFirstname_e.Text = Lib1.ToNchr(txtFirstname_e.Text);
            txtAddress_e.Text = Lib1.ToNchr(txtAddress_e.Text);
            txtPhone.Text = Lib1.ToNchr(txtPhone.Text);
            txtFax.Text = Lib1.ToNchr(txtFax.Text);
            txtCellphone.Text = Lib1.ToNchr(txtCellphone.Text);
            txtEmail.Text = Lib1.ToNchr(txtEmail.Text);
            txtAgentID.Text = Lib1.ToNchr(txtAgentID.Text);
            txtAgentLastname_c.Text = Lib1.ToWchr(txtAgentLastname_c.Text);
            txtAgentFirstname_c.Text = Lib1.ToWchr(txtAgentFirstname_c.Text);
            // Starts true and is only ever set to false, so every rule runs and marks its own
            // field rather than stopping at the first failure.
            bool chk2 = true;
            // The ID rule depends on nationality. For TW, a personal kind with Applicant checked
            // uses isIdentificationId, and kinds 1 and 2 use COIDCHECK; a personal kind without
            // Applicant has no check. For other nationalities, only a non-empty personal ID is
            // checked, with isValidStayId.
            if (comboCountry.Text == "TW中華民國")
            {
                if (comboKind.SelectedIndex == 0 && chkApplicant.Checked)
                {
                    if (!Lib1.isIdentificationId(txtID.Text))
                    {
                        chk2 = false;
                        lbValID.Visible = true;
                        lbValID.Text = "請填身分證字號!!";
                    }
                }
                else if ((comboKind.SelectedIndex == 1 || comboKind.SelectedIndex == 2) && !Lib1.COIDCHECK(txtID.Text))
                {
                    chk2 = false;
                    lbValID.Visible = true;
                    lbValID.Text = "請填統一編號!!";
                }
            }
            else if (comboKind.SelectedIndex == 0 && txtID.Text.Trim() != "" && !Lib1.isValidStayId(txtID.Text))
            {
                chk2 = false;
                lbValID.Visible = true;
                lbValID.Text = "請填居留證號碼!!";
            }

            // For kinds 1 and 2 the hidden Applicant box was checked by
            // comboKind_SelectedIndexChanged, so this rule only bites for personal entries.
            if (!chkApplicant.Checked && !chkInventor.Checked)
            {
                chk2 = false;
                lbValChk.Visible = true;
            }

            // lbValKind was made visible by ShowAll, so only its text changes here.
            if (comboKind.SelectedIndex == -1)
            {
                chk2 = false;
                lbValKind.Text = "身分種類不可為空!!";
            }

            if ((comboKind.SelectedIndex == 1 || comboKind.SelectedIndex == 2) && txtOrgname_c.Text.Trim() == "")
            {
                chk2 = false;
                lbValOrgname_c.Text = "若[身分種類]為[法人公司機關學校]或[商號行號工廠非法人團體]，則需填寫[中文名稱]!!";
            }

            if ((comboKind.SelectedIndex == 1 || comboKind.SelectedIndex == 2) && txtRepLastname_c.Text.Trim() == "")
            {
                chk2 = false;
                lbValRepName_c.Text = "若[身分種類]為[法人公司機關學校]或[商號行號工廠非法人團體]，則需填寫[代表人中文姓名]!!";
            }

            // Runs for every organization kind, and for personal entries only when Applicant is
            // checked. TW needs a postcode. TW, CN, HK and MO need the Chinese address; any other
            // living country needs the English address.
            if (Applicant)
            {
                if (comboLivingcountry.Text == "TW中華民國" && txtPostcode_c.Text.Trim() == "")
                {
                    chk2 = false;
                    lbValPostcode_c.Text = "若[居住國]為[TW中華民國]，則須填寫[郵遞區號]!!";
                }

                if (comboLivingcountry.Text == "TW中華民國" || comboLivingcountry.Text == "CN中國大陸" ||
                    comboLivingcountry.Text == "HK香港" || comboLivingcountry.Text == "MO澳門")
                {
                    if (txtAddress_c.Text.Trim() == "")
                    {
                        chk2 = false;
                        lbValAddress_c.Text = "請填寫!!";
                    }
                }
                else if (txtAddress_e.Text.Trim() == "")
                {
                    chk2 = false;
                    lbValAddress_e.Text = "請填寫!!";
                }
            }

            // A cross-check of postcode and address, run only when both are filled for TW. Any
            // result other than "OK" asks the user. Yes blocks the save and shows the returned
            // text; No saves the pair unchanged.
            if (comboLivingcountry.Text == "TW中華民國" && txtPostcode_c.Text.Trim() != "" &&
                txtAddress_c.Text.Trim() != "")
            {
                string text3 = Lib1.ValidTwAddressZipCode(txtPostcode_c.Text, txtAddress_c.Text);
                if (text3 != "OK")
                {
                    DialogResult dialogResult = MessageBox.Show("［中文地址］或［郵遞區號］欄位格式填寫錯誤：" + Environment.NewLine + text3 +
                                                                Environment.NewLine + "是否停止?", "檢核", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Yes)
                    {
                        chk2 = false;
                        lbValAddress_c.Visible = true;
                        lbValAddress_c.Text = text3;
                    }
                }
            }

            // Runs last and can only turn the flag to false, never back to true.
            chk2 = ChkCHName(chk2);
            if (chk2)
            {
                try
                {
                    // The 28 placeholders are filled strictly in the order of the column list,
                    // because OleDb ignores the parameter names. Adding or removing a column means
                    // editing both lists in step.
                    OleDbCommand oleDbCommand = new OleDbCommand
                    {
                        Connection = Lib1.GetConnection(ADDRESSBOOK, txtPathfile),
                        CommandText = "INSERT INTO addressbook (CustomerID, kind, Applicant, Inventor, country, id, orgname_c, lastname_c, firstname_c, orgname_e, lastname_e, firstname_e, livingcountry, postcode_c, address_c, address_e, repLastname_c, repFirstname_c, repLastname_e, repFirstname_e, phone, fax, cellphone, email, agentID, agentLastname_c, agentFirstname_c, memo1)  VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)"
                    };
                    oleDbCommand.Parameters.AddWithValue("@CustomerID", txtCustomerID.Text);
                    oleDbCommand.Parameters.AddWithValue("@kind", kind);
                    oleDbCommand.Parameters.AddWithValue("@Applicant", Applicant);
                    oleDbCommand.Parameters.AddWithValue("@Inventor", Inventor);
                    oleDbCommand.Parameters.AddWithValue("@country", comboCountry.Text);
                    oleDbCommand.Parameters.AddWithValue("@id", txtID.Text);
                    oleDbCommand.Parameters.AddWithValue("@orgname_c", txtOrgname_c.Text);
                    oleDbCommand.Parameters.AddWithValue("@lastname_c", txtLastname_c.Text);
                    oleDbCommand.Parameters.AddWithValue("@firstname_c", txtFirstname_c.Text);
                    oleDbCommand.Parameters.AddWithValue("@orgname_e", txtOrgname_e.Text);
                    oleDbCommand.Parameters.AddWithValue("@lastname_e", txtLastname_e.Text);
                    oleDbCommand.Parameters.AddWithValue("@firstname_e", txtFirstname_e.Text);
                    oleDbCommand.Parameters.AddWithValue("@livingcountry", comboLivingcountry.Text);
                    oleDbCommand.Parameters.AddWithValue("@postcode_c", txtPostcode_c.Text);
                    oleDbCommand.Parameters.AddWithValue("@address_c", txtAddress_c.Text);
                    oleDbCommand.Parameters.AddWithValue("@address_e", txtAddress_e.Text);
                    oleDbCommand.Parameters.AddWithValue("@repLastname_c", txtRepLastname_c.Text);
                    oleDbCommand.Parameters.AddWithValue("@repFirstname_c", text);
                    oleDbCommand.Parameters.AddWithValue("@repLastname_e", txtRepLastname_e.Text);
                    oleDbCommand.Parameters.AddWithValue("@repFirstname_e", text2);
                    oleDbCommand.Parameters.AddWithValue("@phone", txtPhone.Text);
                    oleDbCommand.Parameters.AddWithValue("@fax", txtFax.Text);
                    oleDbCommand.Parameters.AddWithValue("@cellphone", txtCellphone.Text);
                    oleDbCommand.Parameters.AddWithValue("@email", txtEmail.Text);
                    oleDbCommand.Parameters.AddWithValue("@agentID", txtAgentID.Text);
                    oleDbCommand.Parameters.AddWithValue("@agentLastname_c", txtAgentLastname_c.Text);
                    oleDbCommand.Parameters.AddWithValue("@agentFirstname_c", txtAgentFirstname_c.Text);
                    oleDbCommand.Parameters.AddWithValue("@memo1", txtMemo.Text);

                    oleDbCommand.ExecuteNonQuery();
                    MessageBox.Show("新增成功!!", "成功", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Hides the leftover markers after a successful insert. The text boxes keep
                    // their values unless the Next handler clears them.
                    RefreshLabel();
                    return true;
                }
                catch (OleDbException ex)
                {
                    // One provider error code gets a fixed "already exists" message; any other
                    // OleDbException shows its own message.
                    if (ex.ErrorCode == -2147467259)
                    {
                        MessageBox.Show("資料已存在!!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        MessageBox.Show(ex.Message, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    return false;
                }
                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }

            // Reached only when a validation rule failed; each failing field already shows its
            // marker text.
            MessageBox.Show("新增失敗!!", "失敗", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }

        /// <summary>
        /// Applies only to the first kind. At least one Chinese name part is required, and the
        /// joined length may not exceed 133; for example 70 + 64 = 134 fails. When the nationality
        /// combo is not at index 248, both parts are required, and this message overwrites any
        /// earlier one in lbValName_c.
        /// </summary>
        private bool ChkCHName(bool chk)
        {
            if (comboKind.SelectedIndex == 0)
            {
                if (txtLastname_c.Text.Length > 0 || txtFirstname_c.Text.Length > 0)
                {
                    string text = txtLastname_c.Text + txtFirstname_c.Text;
                    if (text.Length > 133)
                    {
                        chk = false;
                        lbValName_c.Text = "中文姓名長度限制133字元!!!";
                    }
                }
                else
                {
                    chk = false;
                    lbValName_c.Text = "中文姓名不可為空!!!";
                }

                chk = ChkENAndAgent(chk);
                if (comboCountry.SelectedIndex != 248 && (txtLastname_c.Text.Length < 1 || txtFirstname_c.Text.Length < 1))
                {
                    chk = false;
                    lbValName_c.Text = "國籍非[TW中華民國]時，中文姓與名皆為必填!!!";
                }
            }

            return chk;
        }

        /// <summary>
        /// The English parts may total at most 254 characters, which the message counts as 255 with
        /// a separating comma. The agent's Chinese parts may total at most 133; each box allows 99,
        /// so 99 + 35 = 134 fails. Empty pairs skip their check.
        /// </summary>
        private bool ChkENAndAgent(bool chk)
        {
            if (txtLastname_e.Text.Length > 0 || txtFirstname_e.Text.Length > 0)
            {
                int length = txtLastname_e.Text.Length + txtFirstname_e.Text.Length;
                if (length > 254)
                {
                    chk = false;
                    lbValName_e.Visible = true;
                    lbValName_e.Text = "英文姓名含(,)不可超過255字!!!";
                }
            }

            if (txtAgentLastname_c.Text.Length > 0 || txtAgentFirstname_c.Text.Length > 0)
            {
                int length2 = txtAgentLastname_c.Text.Length + txtAgentFirstname_c.Text.Length;
                if (length2 > 133)
                {
                    chk = false;
                    lbValAgeName_c.Visible = true;
                    lbValAgeName_c.Text = "法定代理人中文姓名長度限制133字元!!!";
                }
            }

            return chk;
        }

        /// <summary>
        /// Keeps lbValID visible for TW nationality, where the ID stays required. It hides the
        /// other address and checkbox markers and restores lbValRepName_c to a plain "*".
        /// </summary>
        public void RefreshLabel()
        {
            lbValChk.Visible = false;
            if (comboCountry.Text != "TW中華民國")
            {
                lbValID.Visible = false;
            }

            lbValAddress_c.Visible = false;
            lbValAddress_e.Visible = false;
            lbValRepName_c.Text = "*";
            lbValRepName_c.Visible = false;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// After a successful save, clears every TextBox that is a direct child of the form except
        /// the customer ID, so the next member goes under the same customer. Combos, checkboxes and
        /// markers keep their state.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (SAVE(ADDRESSBOOK, txtPathfile))
            {
                foreach (Control control in Controls)
                {
                    if (control is TextBox && control.Name != nameof(txtCustomerID))
                    {
                        control.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Resets the marker texts to "*", which wipes any SAVE message. It then shows a marker
        /// only when its field is already visible, so nothing appears before the customer ID is
        /// confirmed. It uses the same region list as SAVE's address rule.
        /// </summary>
        private void comboLivingcountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbValPostcode_c.Text = "*";
            if (comboLivingcountry.Text == "TW中華民國")
            {
                if (txtPostcode_c.Visible)
                {
                    lbValPostcode_c.Visible = true;
                }
            }
            else
            {
                lbValPostcode_c.Visible = false;
            }

            lbValAddress_c.Text = "*";
            lbValAddress_e.Text = "*";
            if (comboLivingcountry.Text == "TW中華民國" || comboLivingcountry.Text == "CN中國大陸" ||
                comboLivingcountry.Text == "HK香港" || comboLivingcountry.Text == "MO澳門")
            {
                if (txtAddress_c.Visible)
                {
                    lbValAddress_c.Visible = true;
                }

                lbValAddress_e.Visible = false;
            }
            else
            {
                if (txtAddress_e.Visible)
                {
                    lbValAddress_e.Visible = true;
                }

                lbValAddress_c.Visible = false;
            }
        }

        /// <summary>
        /// A TW nationality shows the "*" ID marker only once txtID is visible; any other
        /// nationality hides it.
        /// </summary>
        private void comboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbValID.Text = "*";
            if (comboCountry.Text == "TW中華民國")
            {
                if (txtID.Visible)
                {
                    lbValID.Visible = true;
                    return;
                }
            }
            else
            {
                lbValID.Visible = false;
            }
        }

        private void chkInventor_CheckedChanged(object sender, EventArgs e)
        {
            setRequired();
        }

        private void chkApplicant_CheckedChanged(object sender, EventArgs e)
        {
            setRequired();
        }

        /// <summary>
        /// Shared by both checkboxes. Unchecking Applicant hides the postcode, address and ID
        /// markers. Checking it shows the postcode and Chinese address markers whatever the living
        /// country is, and shows the ID marker for a TW or empty nationality.
        /// </summary>
        private void setRequired()
        {
            if (!chkApplicant.Checked)
            {
                lbValPostcode_c.Visible = false;
                lbValAddress_c.Visible = false;
                lbValAddress_e.Visible = false;
                lbValID.Visible = false;
                return;
            }

            lbValPostcode_c.Visible = true;
            lbValAddress_c.Visible = true;
            lbValAddress_e.Visible = false;
            lbValID.Visible = comboCountry.Text == "TW中華民國" || comboCountry.Text == "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the customer ID row and the three bottom buttons start visible; ShowAll reveals the
        /// rest. The MaxLength values set here cap each box, for example 133 for each Chinese name
        /// part, and these caps interact with the combined-length rules in ChkCHName and
        /// ChkENAndAgent.
        /// </summary>
        private void InitializeComponent()
        {
            label3 = new Label();
            txtFirstname_e = new TextBox();
            txtLastname_e = new TextBox();
            label2 = new Label();
            txtFirstname_c = new TextBox();
            txtMemo = new TextBox();
            lbMemo = new Label();
            txtCustomerID = new TextBox();
            lbAgentName_c = new Label();
            txtAgentID = new TextBox();
            lbAgentID = new Label();
            txtEmail = new TextBox();
            lbEmail = new Label();
            txtCellphone = new TextBox();
            lbCellphone = new Label();
            txtFax = new TextBox();
            lbFax = new Label();
            comboLivingcountry = new ComboBox();
            txtPhone = new TextBox();
            lbPhone = new Label();
            lbRepName_e = new Label();
            lbRepName_c = new Label();
            txtAddress_e = new TextBox();
            lbAddress_e = new Label();
            txtAddress_c = new TextBox();
            lbAddress_c = new Label();
            txtPostcode_c = new TextBox();
            lbPostcode_c = new Label();
            lbLivingcountry = new Label();
            lbName_e = new Label();
            txtOrgname_e = new TextBox();
            lbOrgname_e = new Label();
            txtLastname_c = new TextBox();
            lbName_c = new Label();
            txtOrgname_c = new TextBox();
            lbOrgname_c = new Label();
            txtID = new TextBox();
            lbID = new Label();
            comboCountry = new ComboBox();
            lbCountry = new Label();
            lbCustomerID = new Label();
            comboKind = new ComboBox();
            lbKind = new Label();
            txtRepLastname_c = new TextBox();
            txtRepLastname_e = new TextBox();
            btnCID = new Button();
            label6 = new Label();
            txtAgentFirstname_c = new TextBox();
            txtAgentLastname_c = new TextBox();
            chkApplicant = new CheckBox();
            chkInventor = new CheckBox();
            listBox1 = new ListBox();
            lbValKind = new Label();
            lbValOrgname_c = new Label();
            lbValName_c = new Label();
            btnNext = new Button();
            btnExit = new Button();
            btnOK = new Button();
            lbValPostcode_c = new Label();
            lbValAddress_c = new Label();
            lbValAddress_e = new Label();
            lbValChk = new Label();
            lbValID = new Label();
            lbValRepName_c = new Label();
            lbExaPhone = new Label();
            lbValName_e = new Label();
            lbValAgeName_c = new Label();
            SuspendLayout();
            label3.AutoSize = true;
            label3.Location = new Point(159, 206);
            label3.Name = "label3";
            label3.Size = new Size(8, 12);
            label3.TabIndex = 98;
            label3.Text = ",";
            label3.Visible = false;
            txtFirstname_e.Location = new Point(170, 199);
            txtFirstname_e.MaxLength = 254;
            txtFirstname_e.Name = "txtFirstname_e";
            txtFirstname_e.Size = new Size(83, 22);
            txtFirstname_e.TabIndex = 13;
            txtFirstname_e.Visible = false;
            txtLastname_e.Location = new Point(86, 199);
            txtLastname_e.MaxLength = 254;
            txtLastname_e.Name = "txtLastname_e";
            txtLastname_e.Size = new Size(67, 22);
            txtLastname_e.TabIndex = 12;
            txtLastname_e.Visible = false;
            label2.AutoSize = true;
            label2.Location = new Point(159, 151);
            label2.Name = "label2";
            label2.Size = new Size(8, 12);
            label2.TabIndex = 95;
            label2.Text = ",";
            label2.Visible = false;
            txtFirstname_c.Location = new Point(170, 144);
            txtFirstname_c.MaxLength = 133;
            txtFirstname_c.Name = "txtFirstname_c";
            txtFirstname_c.Size = new Size(83, 22);
            txtFirstname_c.TabIndex = 10;
            txtFirstname_c.Visible = false;
            txtMemo.Location = new Point(42, 569);
            txtMemo.MaxLength = 50;
            txtMemo.Multiline = true;
            txtMemo.Name = "txtMemo";
            txtMemo.Size = new Size(316, 30);
            txtMemo.TabIndex = 29;
            txtMemo.Visible = false;
            lbMemo.AutoSize = true;
            lbMemo.Location = new Point(7, 569);
            lbMemo.Name = "lbMemo";
            lbMemo.Size = new Size(29, 12);
            lbMemo.TabIndex = 92;
            lbMemo.Text = "備註";
            lbMemo.Visible = false;
            txtCustomerID.Location = new Point(85, 7);
            txtCustomerID.MaxLength = 20;
            txtCustomerID.Name = "txtCustomerID";
            txtCustomerID.Size = new Size(167, 22);
            txtCustomerID.TabIndex = 1;
            txtCustomerID.TextChanged += new EventHandler(txtCustomerID_TextChanged);
            txtCustomerID.KeyPress += new KeyPressEventHandler(txtCustomerID_KeyPress);
            lbAgentName_c.AutoSize = true;
            lbAgentName_c.Location = new Point(7, 545);
            lbAgentName_c.Name = "lbAgentName_c";
            lbAgentName_c.Size = new Size(113, 12);
            lbAgentName_c.TabIndex = 89;
            lbAgentName_c.Text = "法定代理人中文姓名";
            lbAgentName_c.Visible = false;
            txtAgentID.Location = new Point(89, 513);
            txtAgentID.MaxLength = 10;
            txtAgentID.Name = "txtAgentID";
            txtAgentID.Size = new Size(165, 22);
            txtAgentID.TabIndex = 26;
            txtAgentID.Visible = false;
            lbAgentID.AutoSize = true;
            lbAgentID.Location = new Point(8, 517);
            lbAgentID.Name = "lbAgentID";
            lbAgentID.Size = new Size(77, 12);
            lbAgentID.TabIndex = 87;
            lbAgentID.Text = "法定代理人ID";
            lbAgentID.Visible = false;
            txtEmail.Location = new Point(87, 485);
            txtEmail.MaxLength = 40;
            txtEmail.Name = "txtEmail";
            txtEmail.Size = new Size(165, 22);
            txtEmail.TabIndex = 25;
            txtEmail.Visible = false;
            lbEmail.AutoSize = true;
            lbEmail.Location = new Point(16, 489);
            lbEmail.Name = "lbEmail";
            lbEmail.Size = new Size(36, 12);
            lbEmail.TabIndex = 85;
            lbEmail.Text = "E-mail";
            lbEmail.Visible = false;
            txtCellphone.Location = new Point(88, 457);
            txtCellphone.MaxLength = 10;
            txtCellphone.Name = "txtCellphone";
            txtCellphone.Size = new Size(165, 22);
            txtCellphone.TabIndex = 24;
            txtCellphone.Visible = false;
            lbCellphone.AutoSize = true;
            lbCellphone.Location = new Point(17, 461);
            lbCellphone.Name = "lbCellphone";
            lbCellphone.Size = new Size(29, 12);
            lbCellphone.TabIndex = 83;
            lbCellphone.Text = "手機";
            lbCellphone.Visible = false;
            txtFax.Location = new Point(88, 429);
            txtFax.MaxLength = 20;
            txtFax.Name = "txtFax";
            txtFax.Size = new Size(164, 22);
            txtFax.TabIndex = 23;
            txtFax.Visible = false;
            lbFax.AutoSize = true;
            lbFax.Location = new Point(17, 433);
            lbFax.Name = "lbFax";
            lbFax.Size = new Size(29, 12);
            lbFax.TabIndex = 81;
            lbFax.Text = "傳真";
            lbFax.Visible = false;
            comboLivingcountry.DropDownStyle = ComboBoxStyle.DropDownList;
            comboLivingcountry.FormattingEnabled = true;
            comboLivingcountry.Location = new Point(87, 228);
            comboLivingcountry.Name = "comboLivingcountry";
            comboLivingcountry.Size = new Size(166, 20);
            comboLivingcountry.TabIndex = 14;
            comboLivingcountry.Visible = false;
            comboLivingcountry.SelectedIndexChanged += new EventHandler(comboLivingcountry_SelectedIndexChanged);
            txtPhone.Location = new Point(88, 401);
            txtPhone.MaxLength = 20;
            txtPhone.Name = "txtPhone";
            txtPhone.Size = new Size(165, 22);
            txtPhone.TabIndex = 22;
            txtPhone.Visible = false;
            lbPhone.AutoSize = true;
            lbPhone.Location = new Point(17, 405);
            lbPhone.Name = "lbPhone";
            lbPhone.Size = new Size(29, 12);
            lbPhone.TabIndex = 78;
            lbPhone.Text = "電話";
            lbPhone.Visible = false;
            lbRepName_e.AutoSize = true;
            lbRepName_e.Location = new Point(17, 375);
            lbRepName_e.Name = "lbRepName_e";
            lbRepName_e.Size = new Size(89, 12);
            lbRepName_e.TabIndex = 76;
            lbRepName_e.Text = "代表人英文姓名";
            lbRepName_e.Visible = false;
            lbRepName_c.AutoSize = true;
            lbRepName_c.Location = new Point(17, 347);
            lbRepName_c.Name = "lbRepName_c";
            lbRepName_c.Size = new Size(89, 12);
            lbRepName_c.TabIndex = 74;
            lbRepName_c.Text = "代表人中文姓名";
            lbRepName_c.Visible = false;
            txtAddress_e.Location = new Point(86, 312);
            txtAddress_e.MaxLength = 180;
            txtAddress_e.Name = "txtAddress_e";
            txtAddress_e.Size = new Size(271, 22);
            txtAddress_e.TabIndex = 17;
            txtAddress_e.Visible = false;
            lbAddress_e.AutoSize = true;
            lbAddress_e.Location = new Point(15, 316);
            lbAddress_e.Name = "lbAddress_e";
            lbAddress_e.Size = new Size(53, 12);
            lbAddress_e.TabIndex = 72;
            lbAddress_e.Text = "英文地址";
            lbAddress_e.Visible = false;
            txtAddress_c.Location = new Point(86, 284);
            txtAddress_c.MaxLength = 50;
            txtAddress_c.Name = "txtAddress_c";
            txtAddress_c.Size = new Size(271, 22);
            txtAddress_c.TabIndex = 16;
            txtAddress_c.Visible = false;
            lbAddress_c.AutoSize = true;
            lbAddress_c.Location = new Point(15, 288);
            lbAddress_c.Name = "lbAddress_c";
            lbAddress_c.Size = new Size(53, 12);
            lbAddress_c.TabIndex = 70;
            lbAddress_c.Text = "中文地址";
            lbAddress_c.Visible = false;
            txtPostcode_c.Location = new Point(86, 256);
            txtPostcode_c.MaxLength = 6;
            txtPostcode_c.Name = "txtPostcode_c";
            txtPostcode_c.Size = new Size(167, 22);
            txtPostcode_c.TabIndex = 15;
            txtPostcode_c.Visible = false;
            lbPostcode_c.AutoSize = true;
            lbPostcode_c.Location = new Point(15, 260);
            lbPostcode_c.Name = "lbPostcode_c";
            lbPostcode_c.Size = new Size(53, 12);
            lbPostcode_c.TabIndex = 68;
            lbPostcode_c.Text = "郵遞區號";
            lbPostcode_c.Visible = false;
            lbLivingcountry.AutoSize = true;
            lbLivingcountry.Location = new Point(15, 232);
            lbLivingcountry.Name = "lbLivingcountry";
            lbLivingcountry.Size = new Size(41, 12);
            lbLivingcountry.TabIndex = 67;
            lbLivingcountry.Text = "居住國";
            lbLivingcountry.Visible = false;
            lbName_e.AutoSize = true;
            lbName_e.Location = new Point(15, 204);
            lbName_e.Name = "lbName_e";
            lbName_e.Size = new Size(53, 12);
            lbName_e.TabIndex = 66;
            lbName_e.Text = "英文姓名";
            lbName_e.Visible = false;
            txtOrgname_e.Location = new Point(86, 172);
            txtOrgname_e.MaxLength = 255;
            txtOrgname_e.Name = "txtOrgname_e";
            txtOrgname_e.Size = new Size(167, 22);
            txtOrgname_e.TabIndex = 11;
            txtOrgname_e.Visible = false;
            lbOrgname_e.AutoSize = true;
            lbOrgname_e.Location = new Point(15, 176);
            lbOrgname_e.Name = "lbOrgname_e";
            lbOrgname_e.Size = new Size(53, 12);
            lbOrgname_e.TabIndex = 64;
            lbOrgname_e.Text = "英文名稱";
            lbOrgname_e.Visible = false;
            txtLastname_c.Location = new Point(86, 144);
            txtLastname_c.MaxLength = 133;
            txtLastname_c.Name = "txtLastname_c";
            txtLastname_c.Size = new Size(67, 22);
            txtLastname_c.TabIndex = 9;
            txtLastname_c.Visible = false;
            lbName_c.AutoSize = true;
            lbName_c.Location = new Point(15, 148);
            lbName_c.Name = "lbName_c";
            lbName_c.Size = new Size(53, 12);
            lbName_c.TabIndex = 62;
            lbName_c.Text = "中文姓名";
            lbName_c.Visible = false;
            txtOrgname_c.Location = new Point(87, 113);
            txtOrgname_c.MaxLength = 100;
            txtOrgname_c.Name = "txtOrgname_c";
            txtOrgname_c.Size = new Size(166, 22);
            txtOrgname_c.TabIndex = 8;
            txtOrgname_c.Visible = false;
            lbOrgname_c.AutoSize = true;
            lbOrgname_c.Location = new Point(16, 117);
            lbOrgname_c.Name = "lbOrgname_c";
            lbOrgname_c.Size = new Size(53, 12);
            lbOrgname_c.TabIndex = 60;
            lbOrgname_c.Text = "中文名稱";
            lbOrgname_c.Visible = false;
            txtID.Location = new Point(86, 85);
            txtID.MaxLength = 10;
            txtID.Name = "txtID";
            txtID.Size = new Size(167, 22);
            txtID.TabIndex = 7;
            txtID.Visible = false;
            lbID.AutoSize = true;
            lbID.Location = new Point(15, 89);
            lbID.Name = "lbID";
            lbID.Size = new Size(17, 12);
            lbID.TabIndex = 58;
            lbID.Text = "ID";
            lbID.Visible = false;
            comboCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            comboCountry.FormattingEnabled = true;
            comboCountry.Location = new Point(86, 60);
            comboCountry.Name = "comboCountry";
            comboCountry.Size = new Size(167, 20);
            comboCountry.TabIndex = 6;
            comboCountry.Visible = false;
            comboCountry.SelectedIndexChanged += new EventHandler(comboCountry_SelectedIndexChanged);
            lbCountry.AutoSize = true;
            lbCountry.Location = new Point(15, 63);
            lbCountry.Name = "lbCountry";
            lbCountry.Size = new Size(29, 12);
            lbCountry.TabIndex = 56;
            lbCountry.Text = "國籍";
            lbCountry.Visible = false;
            lbCustomerID.AutoSize = true;
            lbCustomerID.Location = new Point(14, 12);
            lbCustomerID.Name = "lbCustomerID";
            lbCustomerID.Size = new Size(53, 12);
            lbCustomerID.TabIndex = 55;
            lbCustomerID.Text = "客戶代號";
            comboKind.DropDownStyle = ComboBoxStyle.DropDownList;
            comboKind.FormattingEnabled = true;
            comboKind.Items.AddRange(new object[]
            {
                "自然人",
                "法人公司機關學校",
                "商號行號工廠非法人團體"
            });
            comboKind.Location = new Point(86, 34);
            comboKind.Name = "comboKind";
            comboKind.Size = new Size(167, 20);
            comboKind.TabIndex = 3;
            comboKind.Visible = false;
            comboKind.SelectedIndexChanged += new EventHandler(comboKind_SelectedIndexChanged);
            lbKind.AutoSize = true;
            lbKind.Location = new Point(14, 38);
            lbKind.Name = "lbKind";
            lbKind.Size = new Size(53, 12);
            lbKind.TabIndex = 53;
            lbKind.Text = "身分種類";
            lbKind.Visible = false;
            txtRepLastname_c.Location = new Point(108, 344);
            txtRepLastname_c.MaxLength = 120;
            txtRepLastname_c.Name = "txtRepLastname_c";
            txtRepLastname_c.Size = new Size(167, 22);
            txtRepLastname_c.TabIndex = 18;
            txtRepLastname_c.Visible = false;
            txtRepLastname_e.Location = new Point(108, 372);
            txtRepLastname_e.MaxLength = 255;
            txtRepLastname_e.Name = "txtRepLastname_e";
            txtRepLastname_e.Size = new Size(167, 22);
            txtRepLastname_e.TabIndex = 20;
            txtRepLastname_e.Visible = false;
            btnCID.Location = new Point(258, 7);
            btnCID.Name = "btnCID";
            btnCID.Size = new Size(75, 23);
            btnCID.TabIndex = 2;
            btnCID.Text = "確定";
            btnCID.UseVisualStyleBackColor = true;
            btnCID.Click += new EventHandler(btnCID_Click);
            label6.AutoSize = true;
            label6.Location = new Point(194, 548);
            label6.Name = "label6";
            label6.Size = new Size(8, 12);
            label6.TabIndex = 108;
            label6.Text = ",";
            label6.Visible = false;
            txtAgentFirstname_c.Location = new Point(205, 541);
            txtAgentFirstname_c.MaxLength = 99;
            txtAgentFirstname_c.Name = "txtAgentFirstname_c";
            txtAgentFirstname_c.Size = new Size(83, 22);
            txtAgentFirstname_c.TabIndex = 28;
            txtAgentFirstname_c.Visible = false;
            txtAgentLastname_c.Location = new Point(121, 541);
            txtAgentLastname_c.MaxLength = 99;
            txtAgentLastname_c.Name = "txtAgentLastname_c";
            txtAgentLastname_c.Size = new Size(67, 22);
            txtAgentLastname_c.TabIndex = 27;
            txtAgentLastname_c.Visible = false;
            chkApplicant.AutoSize = true;
            chkApplicant.Location = new Point(270, 38);
            chkApplicant.Name = "chkApplicant";
            chkApplicant.Size = new Size(60, 16);
            chkApplicant.TabIndex = 4;
            chkApplicant.Text = "申請人";
            chkApplicant.UseVisualStyleBackColor = true;
            chkApplicant.Visible = false;
            chkApplicant.CheckedChanged += new EventHandler(chkApplicant_CheckedChanged);
            chkInventor.AutoSize = true;
            chkInventor.Location = new Point(333, 38);
            chkInventor.Name = "chkInventor";
            chkInventor.Size = new Size(60, 16);
            chkInventor.TabIndex = 5;
            chkInventor.Text = "發明人";
            chkInventor.UseVisualStyleBackColor = true;
            chkInventor.Visible = false;
            chkInventor.CheckedChanged += new EventHandler(chkInventor_CheckedChanged);
            listBox1.FormattingEnabled = true;
            listBox1.ItemHeight = 12;
            listBox1.Location = new Point(85, 27);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(167, 100);
            listBox1.TabIndex = 113;
            listBox1.Visible = false;
            listBox1.DoubleClick += new EventHandler(listBox1_DoubleClick);
            lbValKind.AutoSize = true;
            lbValKind.ForeColor = Color.Red;
            lbValKind.Location = new Point(256, 37);
            lbValKind.Name = "lbValKind";
            lbValKind.Size = new Size(11, 12);
            lbValKind.TabIndex = 114;
            lbValKind.Text = "*";
            lbValKind.Visible = false;
            lbValOrgname_c.AutoSize = true;
            lbValOrgname_c.ForeColor = Color.Red;
            lbValOrgname_c.Location = new Point(256, 115);
            lbValOrgname_c.MaximumSize = new Size(160, 0);
            lbValOrgname_c.Name = "lbValOrgname_c";
            lbValOrgname_c.Size = new Size(11, 12);
            lbValOrgname_c.TabIndex = 115;
            lbValOrgname_c.Text = "*";
            lbValOrgname_c.Visible = false;
            lbValName_c.AutoSize = true;
            lbValName_c.ForeColor = Color.Red;
            lbValName_c.Location = new Point(256, 151);
            lbValName_c.Name = "lbValName_c";
            lbValName_c.Size = new Size(11, 12);
            lbValName_c.TabIndex = 116;
            lbValName_c.Text = "*";
            lbValName_c.Visible = false;
            btnNext.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 136);
            btnNext.Image = Resources.Add;
            btnNext.ImageAlign = ContentAlignment.MiddleLeft;
            btnNext.Location = new Point(142, 610);
            btnNext.Name = "btnNext";
            btnNext.Size = new Size(125, 40);
            btnNext.TabIndex = 31;
            btnNext.Text = "新增下一筆";
            btnNext.TextAlign = ContentAlignment.MiddleRight;
            btnNext.UseVisualStyleBackColor = true;
            btnNext.Click += new EventHandler(btnNext_Click);
            btnExit.DialogResult = DialogResult.Cancel;
            btnExit.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 136);
            btnExit.Image = Resources.Delete;
            btnExit.ImageAlign = ContentAlignment.MiddleLeft;
            btnExit.Location = new Point(283, 610);
            btnExit.Name = "btnExit";
            btnExit.Size = new Size(80, 40);
            btnExit.TabIndex = 32;
            btnExit.Text = "離開";
            btnExit.TextAlign = ContentAlignment.MiddleRight;
            btnExit.UseVisualStyleBackColor = true;
            btnExit.Click += new EventHandler(btnExit_Click);
            btnOK.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 136);
            btnOK.Image = Resources.Accept;
            btnOK.ImageAlign = ContentAlignment.MiddleLeft;
            btnOK.Location = new Point(44, 610);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(80, 40);
            btnOK.TabIndex = 30;
            btnOK.Text = "確定";
            btnOK.TextAlign = ContentAlignment.MiddleRight;
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            lbValPostcode_c.AutoSize = true;
            lbValPostcode_c.ForeColor = Color.Red;
            lbValPostcode_c.Location = new Point(256, 258);
            lbValPostcode_c.MaximumSize = new Size(160, 0);
            lbValPostcode_c.Name = "lbValPostcode_c";
            lbValPostcode_c.Size = new Size(11, 12);
            lbValPostcode_c.TabIndex = 117;
            lbValPostcode_c.Text = "*";
            lbValPostcode_c.Visible = false;
            lbValAddress_c.AutoSize = true;
            lbValAddress_c.ForeColor = Color.Red;
            lbValAddress_c.Location = new Point(359, 290);
            lbValAddress_c.MaximumSize = new Size(160, 0);
            lbValAddress_c.Name = "lbValAddress_c";
            lbValAddress_c.Size = new Size(11, 12);
            lbValAddress_c.TabIndex = 118;
            lbValAddress_c.Text = "*";
            lbValAddress_c.Visible = false;
            lbValAddress_e.AutoSize = true;
            lbValAddress_e.ForeColor = Color.Red;
            lbValAddress_e.Location = new Point(359, 317);
            lbValAddress_e.MaximumSize = new Size(160, 0);
            lbValAddress_e.Name = "lbValAddress_e";
            lbValAddress_e.Size = new Size(11, 12);
            lbValAddress_e.TabIndex = 119;
            lbValAddress_e.Text = "*";
            lbValAddress_e.Visible = false;
            lbValChk.AutoSize = true;
            lbValChk.ForeColor = Color.Red;
            lbValChk.Location = new Point(265, 55);
            lbValChk.Name = "lbValChk";
            lbValChk.Size = new Size(161, 12);
            lbValChk.TabIndex = 120;
            lbValChk.Text = "[申請人][發明人]至少勾一筆!!";
            lbValChk.Visible = false;
            lbValID.AutoSize = true;
            lbValID.ForeColor = Color.Red;
            lbValID.Location = new Point(256, 88);
            lbValID.MaximumSize = new Size(160, 0);
            lbValID.Name = "lbValID";
            lbValID.Size = new Size(11, 12);
            lbValID.TabIndex = 121;
            lbValID.Text = "*";
            lbValID.Visible = false;
            lbValRepName_c.AutoSize = true;
            lbValRepName_c.ForeColor = Color.Red;
            lbValRepName_c.Location = new Point(277, 348);
            lbValRepName_c.MaximumSize = new Size(160, 0);
            lbValRepName_c.Name = "lbValRepName_c";
            lbValRepName_c.Size = new Size(11, 12);
            lbValRepName_c.TabIndex = 122;
            lbValRepName_c.Text = "*";
            lbValRepName_c.Visible = false;
            lbExaPhone.AutoSize = true;
            lbExaPhone.Location = new Point(255, 407);
            lbExaPhone.Name = "lbExaPhone";
            lbExaPhone.Size = new Size(128, 12);
            lbExaPhone.TabIndex = 123;
            lbExaPhone.Text = "(範例:02-12345678#123)";
            lbExaPhone.Visible = false;
            lbValName_e.AutoSize = true;
            lbValName_e.ForeColor = Color.Red;
            lbValName_e.Location = new Point(255, 203);
            lbValName_e.Name = "lbValName_e";
            lbValName_e.Size = new Size(11, 12);
            lbValName_e.TabIndex = 124;
            lbValName_e.Text = "*";
            lbValName_e.Visible = false;
            lbValAgeName_c.AutoSize = true;
            lbValAgeName_c.ForeColor = Color.Red;
            lbValAgeName_c.Location = new Point(291, 545);
            lbValAgeName_c.MaximumSize = new Size(160, 0);
            lbValAgeName_c.Name = "lbValAgeName_c";
            lbValAgeName_c.Size = new Size(11, 12);
            lbValAgeName_c.TabIndex = 125;
            lbValAgeName_c.Text = "*";
            lbValAgeName_c.Visible = false;
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(434, 661);
            Controls.Add(lbValAgeName_c);
            Controls.Add(lbValName_e);
            Controls.Add(lbExaPhone);
            Controls.Add(lbValRepName_c);
            Controls.Add(lbValID);
            Controls.Add(lbValChk);
            Controls.Add(lbValAddress_e);
            Controls.Add(lbValAddress_c);
            Controls.Add(lbValPostcode_c);
            Controls.Add(btnNext);
            Controls.Add(lbValName_c);
            Controls.Add(lbValOrgname_c);
            Controls.Add(lbValKind);
            Controls.Add(listBox1);
            Controls.Add(chkInventor);
            Controls.Add(chkApplicant);
            Controls.Add(btnExit);
            Controls.Add(btnOK);
            Controls.Add(label6);
            Controls.Add(txtAgentFirstname_c);
            Controls.Add(txtAgentLastname_c);
            Controls.Add(btnCID);
            Controls.Add(txtRepLastname_e);
            Controls.Add(txtRepLastname_c);
            Controls.Add(label3);
            Controls.Add(txtFirstname_e);
            Controls.Add(txtLastname_e);
            Controls.Add(label2);
            Controls.Add(txtFirstname_c);
            Controls.Add(txtMemo);
            Controls.Add(lbMemo);
            Controls.Add(txtCustomerID);
            Controls.Add(lbAgentName_c);
            Controls.Add(txtAgentID);
            Controls.Add(lbAgentID);
            Controls.Add(txtEmail);
            Controls.Add(lbEmail);
            Controls.Add(txtCellphone);
            Controls.Add(lbCellphone);
            Controls.Add(txtFax);
            Controls.Add(lbFax);
            Controls.Add(comboLivingcountry);
            Controls.Add(txtPhone);
            Controls.Add(lbPhone);
            Controls.Add(lbRepName_e);
            Controls.Add(lbRepName_c);
            Controls.Add(txtAddress_e);
            Controls.Add(lbAddress_e);
            Controls.Add(txtAddress_c);
            Controls.Add(lbAddress_c);
            Controls.Add(txtPostcode_c);
            Controls.Add(lbPostcode_c);
            Controls.Add(lbLivingcountry);
            Controls.Add(lbName_e);
            Controls.Add(txtOrgname_e);
            Controls.Add(lbOrgname_e);
            Controls.Add(txtLastname_c);
            Controls.Add(lbName_c);
            Controls.Add(txtOrgname_c);
            Controls.Add(lbOrgname_c);
            Controls.Add(txtID);
            Controls.Add(lbID);
            Controls.Add(comboCountry);
            Controls.Add(lbCountry);
            Controls.Add(lbCustomerID);
            Controls.Add(comboKind);
            Controls.Add(lbKind);
            Name = "BookAddMem";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "新增客戶成員";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
