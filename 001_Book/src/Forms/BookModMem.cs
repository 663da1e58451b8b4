/*
 * Edits one existing row of the addressbook table over an OLE DB connection obtained from
 * Lib.GetConnection. The constructor fills both country combo boxes from the Country table. The
 * caller then passes a serial number to LoadData, which copies that row into the controls, and may
 * call SetDelete to lock saving. On OK, SAVE normalizes the text fields through Lib helpers. It
 * then runs a chain of checks that each take and return the running flag chk and write messages
 * into the red validation labels. The parameterized UPDATE keyed on SN runs only if chk is still
 * true. The Country and LivingCountry flags set by LoadData relax some checks and trigger the
 * prompts in CheckLivingAndCountry.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
namespace Book.Forms { using Lib=Book.Lib.Lib1;
	public class BookModMem : System.Windows.Forms.Form {
		/// <summary>
		/// SAVE computes these and writes them to the row. For kinds other than index 0 they are
		/// forced to Applicant true and Inventor false.
		/// </summary>
		bool Applicant, Inventor;
		/// <summary>
		/// kind is the string code "1" to "3" derived from the comboKind index in SAVE. SerialNum
		/// is the SN key stored by LoadData and reused in the UPDATE's WHERE clause.
		/// </summary>
		private string kind, SerialNum;
		/// <summary>
		/// Static, so every instance shares the value. The constructor overwrites it, and
		/// LivingaCountryNO reads these statics rather than taking parameters.
		/// </summary>
		public static string ADDRESSBOOK;
		public static string txtPathfile;
		/// <summary>
		/// Set to true by LoadData when the loaded row's country is "TP東帝文". It makes CheckID skip
		/// the TW ID rules and feeds the prompts in CheckLivingAndCountry.
		/// </summary>
		public bool Country = false;
		/// <summary>
		/// Set to true by LoadData when the loaded livingcountry is "TP東帝文". CheckLiving then skips
		/// the postcode and Chinese-address requirements.
		/// </summary>
		public bool LivingCountry = false;
		/// <summary>
		/// A single adapter is reused for every SELECT in this form, each time with a freshly
		/// assigned SelectCommand.
		/// </summary>
		private System.Data.OleDb.OleDbDataAdapter _SqlApr = new System.Data.OleDb.OleDbDataAdapter();
		private System.Data.OleDb.OleDbCommand _SqlComm = new System.Data.OleDb.OleDbCommand();
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lbValName_c;
		private System.Windows.Forms.Label lbValOrgname_c;
		private System.Windows.Forms.Label lbValKind;
		private System.Windows.Forms.CheckBox chkInventor;
		private System.Windows.Forms.CheckBox chkApplicant;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtAgentFirstname_c;
		private System.Windows.Forms.TextBox txtAgentLastname_c;
		private System.Windows.Forms.TextBox txtRepLastname_e;
		private System.Windows.Forms.TextBox txtRepLastname_c;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtFirstname_e;
		private System.Windows.Forms.TextBox txtLastname_e;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtFirstname_c;
		private System.Windows.Forms.TextBox txtMemo;
		private System.Windows.Forms.Label lbMemo;
		private System.Windows.Forms.TextBox txtCustomerID;
		private System.Windows.Forms.Label lbAgentName_c;
		private System.Windows.Forms.TextBox txtAgentID;
		private System.Windows.Forms.Label lbAgentID;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.Label lbEmail;
		private System.Windows.Forms.TextBox txtCellphone;
		private System.Windows.Forms.Label lbCellphone;
		private System.Windows.Forms.TextBox txtFax;
		private System.Windows.Forms.Label lbFax;
		private System.Windows.Forms.ComboBox comboLivingcountry;
		private System.Windows.Forms.TextBox txtPhone;
		private System.Windows.Forms.Label lbPhone;
		private System.Windows.Forms.Label lbRepName_e;
		private System.Windows.Forms.Label lbRepName_c;
		private System.Windows.Forms.TextBox txtAddress_e;
		private System.Windows.Forms.Label lbAddress_e;
		private System.Windows.Forms.TextBox txtAddress_c;
		private System.Windows.Forms.Label lbAddress_c;
		private System.Windows.Forms.TextBox txtPostcode_c;
		private System.Windows.Forms.Label lbPostcode_c;
		private System.Windows.Forms.Label lbLivingcountry;
		private System.Windows.Forms.Label lbName_e;
		private System.Windows.Forms.TextBox txtOrgname_e;
		private System.Windows.Forms.Label lbOrgname_e;
		private System.Windows.Forms.TextBox txtLastname_c;
		private System.Windows.Forms.Label lbName_c;
		private System.Windows.Forms.TextBox txtOrgname_c;
		private System.Windows.Forms.Label lbOrgname_c;
		private System.Windows.Forms.TextBox txtID;
		private System.Windows.Forms.Label lbID;
		private System.Windows.Forms.ComboBox comboCountry;
		private System.Windows.Forms.Label lbCountry;
		private System.Windows.Forms.Label lbCustomerID;
		private System.Windows.Forms.ComboBox comboKind;
		private System.Windows.Forms.Label lbKind;
		private System.Windows.Forms.Label lbValChk;
		private System.Windows.Forms.Label lbValPostcode_c;
		private System.Windows.Forms.Label lbValAddress_c;
		private System.Windows.Forms.Label lbValAddress_e;
		private System.Windows.Forms.Label lbValID;
		private System.Windows.Forms.Label lbValRepName_c;
		private System.Windows.Forms.Label lbExaPhone;
		private System.Windows.Forms.Label lbValName_e;
		private System.Windows.Forms.Label lbValAgeName_c;
		private System.Windows.Forms.Label lbCountryChk;
		private System.Windows.Forms.Label lbLivingChk;

		public BookModMem(string ADDRESSBOOK,string txtPathfile) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Initialization uses its arguments directly, while the static fields are assigned
			// only afterwards. LivingaCountryNO reads those statics, so LoadData must be called
			// after the constructor returns.
			Initialization(ADDRESSBOOK,txtPathfile);
			BookModMem.ADDRESSBOOK = ADDRESSBOOK;
			BookModMem.txtPathfile = txtPathfile;
		}
		private void Initialization(string ADDRESSBOOK,string txtPathfile) {
			DataTable dtCidCou =  new DataTable();
			// The display text is EnCountry followed directly by ChCountry. That joined string is
			// what the Text comparisons such as "TW中華民國" match, and what SAVE stores in the
			// country columns.
			_SqlApr.SelectCommand = new System.Data.OleDb.OleDbCommand("SELECT EnCountry , EnCountry + ChCountry as ChCountry FROM Country;",Lib.GetConnection(ADDRESSBOOK,txtPathfile));
			_SqlApr.Fill(dtCidCou);
			_SqlApr.Dispose();
			comboCountry.ValueMember = "EnCountry";
			comboCountry.DisplayMember = "ChCountry";
			comboCountry.DataSource = dtCidCou;
			// Index 248 is the default here, the fallback in LivingaCountryNO and the value
			// ChkCHName compares against. All three must change together.
			comboCountry.SelectedIndex = 248;
			
			// A second DataTable is needed so the two combo boxes do not share one binding
			// position. Bound to the same list, selecting a country in one combo would move the
			// other as well.
			DataTable dtCidCou2 =  new DataTable();
			_SqlApr.SelectCommand = new System.Data.OleDb.OleDbCommand("SELECT EnCountry , EnCountry + ChCountry as ChCountry FROM Country;",Lib.GetConnection(ADDRESSBOOK,txtPathfile));
			_SqlApr.Fill(dtCidCou2);
			_SqlApr.Dispose();
			comboLivingcountry.ValueMember = "EnCountry";
			comboLivingcountry.DisplayMember = "ChCountry";
			comboLivingcountry.DataSource = dtCidCou2;
			comboLivingcountry.SelectedIndex = 248;
		}
		public void SetDelete(string AddressBook) {
			// Any value that parses to 0 disables OK, so the form can only be closed with Exit. A
			// non-numeric string makes Convert.ToInt32 throw.
			if (Convert.ToInt32(AddressBook) == 0) btnOK.Enabled = false;

		}
		public void LoadData(string SN,string ADDRESSBOOK,string txtPathfile) {
			SerialNum = SN;
			DataTable Dt =  new DataTable();
			// OLE DB binds ? placeholders by position, so the "@SN" name has no effect. If no row
			// matches, Dt has no rows and the Rows[0] access below throws.
			_SqlApr.SelectCommand = new System.Data.OleDb.OleDbCommand("SELECT * FROM addressbook WHERE SN=?",Lib.GetConnection(ADDRESSBOOK,@txtPathfile));
			_SqlApr.SelectCommand.Parameters.AddWithValue("@SN", SerialNum);
			_SqlApr.Fill(Dt);
			_SqlApr.Dispose();
			txtCustomerID.Text = Dt.Rows[0]["customerID"].ToString();
			// The stored kind is 1-based, as SAVE writes it, while the combo index is 0-based:
			// kind "2" selects index 1. Setting the index raises comboKind_SelectedIndexChanged,
			// which enables or disables the name fields.
			comboKind.SelectedIndex = int.Parse(Dt.Rows[0]["kind"].ToString()) - 1;
			chkApplicant.Checked = Convert.ToBoolean(Dt.Rows[0]["Applicant"].ToString());
			chkInventor.Checked = Convert.ToBoolean(Dt.Rows[0]["Inventor"].ToString());
			// The flag is set from the raw stored value before the lookup. If that text is not in
			// the Country table, the combo falls back to index 248 but the flag stays true, and
			// CheckLivingAndCountry acts on it.
			if (Dt.Rows[0]["country"].ToString() == "TP東帝文")
			{
				Country = true;//原國籍為東帝汶
			}
			// Setting SelectedIndex raises comboCountry_SelectedIndexChanged, which resets lbValID
			// to "*" and shows or hides it.
			comboCountry.SelectedIndex=LivingaCountryNO(Dt.Rows[0]["country"].ToString());
			txtID.Text = Dt.Rows[0]["id"].ToString();
			txtOrgname_c.Text = Dt.Rows[0]["orgname_c"].ToString();
			txtLastname_c.Text = Dt.Rows[0]["lastname_c"].ToString();
			txtFirstname_c.Text = Dt.Rows[0]["firstname_c"].ToString();
			txtOrgname_e.Text = Dt.Rows[0]["orgname_e"].ToString();
			txtLastname_e.Text = Dt.Rows[0]["lastname_e"].ToString();
			txtFirstname_e.Text = Dt.Rows[0]["firstname_e"].ToString();
			if (Dt.Rows[0]["livingcountry"].ToString() == "TP東帝文")
			{
				LivingCountry = true;//原居住國籍為東帝汶
			}
			// Same lookup as for nationality. The change event here resets the postcode and
			// address markers.
			comboLivingcountry.SelectedIndex=LivingaCountryNO(Dt.Rows[0]["livingcountry"].ToString());
			txtPostcode_c.Text = Dt.Rows[0]["postcode_c"].ToString();
			txtAddress_c.Text = Dt.Rows[0]["address_c"].ToString();
			txtAddress_e.Text = Dt.Rows[0]["address_e"].ToString();
			txtRepLastname_c.Text = Dt.Rows[0]["repLastname_c"].ToString();
			txtRepLastname_e.Text = Dt.Rows[0]["repLastname_e"].ToString();
			txtPhone.Text = Dt.Rows[0]["phone"].ToString();
			txtFax.Text = Dt.Rows[0]["fax"].ToString();
			txtCellphone.Text = Dt.Rows[0]["cellphone"].ToString();
			txtEmail.Text = Dt.Rows[0]["email"].ToString();
			txtAgentID.Text = Dt.Rows[0]["agentID"].ToString();
			txtAgentLastname_c.Text = Dt.Rows[0]["agentLastname_c"].ToString();
			txtAgentFirstname_c.Text = Dt.Rows[0]["agentFirstname_c"].ToString();
			txtMemo.Text = Dt.Rows[0]["memo1"].ToString();
		}
		/// <summary>
		/// Returns the row position of CountryName in the Country query, or 248 when nothing
		/// matches. The position is valid as a combo index only while this query returns rows in
		/// the same order as the query in Initialization.
		/// </summary>
		private int LivingaCountryNO(string CountryName) {
			DataTable dtCidCou =  new DataTable();
			_SqlApr.SelectCommand = new System.Data.OleDb.OleDbCommand("SELECT EnCountry + ChCountry as ChCountry FROM Country;",Lib.GetConnection(ADDRESSBOOK,txtPathfile));
			_SqlApr.Fill(dtCidCou);
			_SqlApr.Dispose();
			int num=0;
			foreach (DataRow dr in dtCidCou.Rows) {
				// The match is exact, case-sensitive string equality against the joined display
				// text, and the first matching row wins.
				if (dr["ChCountry"].ToString() == CountryName) return num;
				++num;
			}
			return 248;
		}

		private void comboKind_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Picking any kind clears an earlier error on lbValKind by putting back the "*"
			// marker.
			lbValKind.Text = "*";
			if (comboKind.Text == "自然人") {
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
				lbValRepName_c.Visible = false;
			}
			else {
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

		private void btnExit_Click(object sender, System.EventArgs e) {
			// Setting DialogResult on a modal form closes it.
			this.DialogResult = DialogResult.Cancel;
		}

		private void btnOK_Click(object sender, System.EventArgs e) {
			// DialogResult is set only when the save succeeds, so a failed validation or database
			// error leaves the form open for correction.
			if (SAVE(ADDRESSBOOK,txtPathfile)) this.DialogResult = DialogResult.OK; 
		}

		public bool SAVE(string ADDRESSBOOK,string txtPathfile) {
			if (comboKind.SelectedIndex == 0) {
				Applicant = chkApplicant.Checked;
				Inventor = chkInventor.Checked;
			}
			else {
				Applicant = true;
				Inventor = false;
			}
			// When SelectedIndex is -1, kind keeps its earlier value. The check further down then
			// clears chk, so that value is never written.
			if (comboKind.SelectedIndex == 0) {
				kind = "1";
			}
			else if (comboKind.SelectedIndex == 1) {
				kind = "2";
			}
			else if (comboKind.SelectedIndex == 2) {
				kind = "3";
			}
			// This form has no inputs for the representative's first names, so the UPDATE writes
			// empty strings to repFirstname_c and repFirstname_e.
			string txtRepFirstname_c="" , txtRepFirstname_e="";
			// Each normalized value is written back into its textbox, so the user sees the
			// converted text even when validation later fails. txtID is uppercased after
			// Lib.ToNchr.
			txtID.Text = Lib.ToNchr(txtID.Text);
			txtID.Text = txtID.Text.ToUpper();
			txtOrgname_c.Text = Lib.ToWchr(txtOrgname_c.Text);
			txtOrgname_e.Text = Lib.ToNchr(txtOrgname_e.Text);
			txtLastname_e.Text = Lib.ToNchr(txtLastname_e.Text);
			txtFirstname_e.Text = Lib.ToNchr(txtFirstname_e.Text);
			txtAddress_e.Text = Lib.ToNchr(txtAddress_e.Text);
			txtPhone.Text = Lib.ToNchr(txtPhone.Text);
			txtFax.Text = Lib.ToNchr(txtFax.Text);
			txtCellphone.Text = Lib.ToNchr(txtCellphone.Text);
			txtEmail.Text = Lib.ToNchr(txtEmail.Text);
			txtAgentID.Text = Lib.ToNchr(txtAgentID.Text);
			txtAgentLastname_c.Text = Lib.ToWchr(txtAgentLastname_c.Text);
			txtAgentFirstname_c.Text = Lib.ToWchr(txtAgentFirstname_c.Text);

			// chk only ever goes from true to false. Every check still runs after a failure, so
			// all failing fields get their labels updated in a single click.
			bool chk = true;
			// CheckID runs before the empty-kind check. With no kind selected, CheckTWID matches
			// neither of its branches, and CheckID's stay-ID branch also needs index 0.
			chk=CheckID(chk);
			if (chkApplicant.Checked == false && chkInventor.Checked == false) {
				chk = false;
				lbValChk.Visible =true;
			}
			if (comboKind.SelectedIndex == -1) {
				chk = false;
				lbValKind.Text = "身分種類不可為空!!";
			}
			if (comboKind.SelectedIndex == 1 || comboKind.SelectedIndex == 2) {
				if (txtOrgname_c.Text.Trim() == "") {
					chk = false;
					lbValOrgname_c.Text = "若[身分種類]為[法人公司機關學校]或[商號行號工廠非法人團體]，則需填寫[中文名稱]!!";
				}
			}
			if (comboKind.SelectedIndex == 1 || comboKind.SelectedIndex == 2) {
				if (txtRepLastname_c.Text.Trim() == "") {
					chk = false;
					lbValRepName_c.Text = "若[身分種類]為[法人公司機關學校]或[商號行號工廠非法人團體]，則需填寫[代表人中文姓名]!!";
				}
			}
			// Applicant is the value computed above, so organization kinds always get the address
			// checks, while a natural person gets them only with the Applicant box ticked.
			if (Applicant) {
				chk=CheckLiving(chk);
			}
			string tempZipCodeCheck;
			// The zip check runs only for a TW living country with both fields filled.
			// Lib.ValidTwAddressZipCode returns "OK" or a message. Answering No to the prompt lets
			// the save continue despite the mismatch.
			if(comboLivingcountry.Text=="TW中華民國" && txtPostcode_c.Text.Trim()!="" && txtAddress_c.Text.Trim()!="") {
				tempZipCodeCheck=Lib.ValidTwAddressZipCode(txtPostcode_c.Text,txtAddress_c.Text);
				if (tempZipCodeCheck!="OK") {
					DialogResult boolConti = MessageBox.Show("［中文地址］或［郵遞區號］欄位格式填寫錯誤："+System.Environment.NewLine+tempZipCodeCheck+System.Environment.NewLine+"是否停止?",
						"檢核",
						MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if (boolConti == DialogResult.Yes) {	
						chk = false;
						this.lbValAddress_c.Visible=true;
						this.lbValAddress_c.Text = tempZipCodeCheck;
					}
				}
			}
			// ChkCHName also runs ChkENAndAgent, but only for kind index 0.
			chk=ChkCHName(chk);
			// This may show a Yes/No prompt, so it stays last, after every silent check has
			// already set its labels.
			chk=CheckLivingAndCountry(chk);
			if (chk) {
				try {
					System.Data.OleDb.OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand();
					myCommand.Connection = Lib.GetConnection(ADDRESSBOOK,@txtPathfile);
					// Placeholders are positional, so the parameters below must be added in
					// exactly the order of the ? marks, with SN last. Reordering either list would
					// write values into the wrong columns.
					myCommand.CommandText = "UPDATE addressbook SET customerID=?"
						+ ", kind=?, Applicant=?, Inventor=?, country=?, id=?"
						+ ", orgname_c=?, lastname_c=?, firstname_c=?"
						+ ", orgname_e=?, lastname_e=?, firstname_e=?"
						+ ", livingcountry=?, postcode_c=?, address_c=?"
						+ ",address_e=?, repLastname_c=?, repFirstname_c=?"
						+ ", repLastname_e=?, repFirstname_e=?, phone=?"
						+ ", fax=?, cellphone=?,email=?"
						+ ", agentID=?, agentLastname_c=?, agentFirstname_c=?"
						+ ", memo1=?"
						+ " WHERE SN=?";
					myCommand.Parameters.AddWithValue("@customerID", txtCustomerID.Text);
					myCommand.Parameters.AddWithValue("@kind", kind);
					myCommand.Parameters.AddWithValue("@Applicant", Applicant);
					myCommand.Parameters.AddWithValue("@Inventor", Inventor);
					// Stores the combo's display text, meaning the joined EnCountry and ChCountry
					// form, which is what LivingaCountryNO compares against on the next load.
					myCommand.Parameters.AddWithValue("@country", comboCountry.Text);
					myCommand.Parameters.AddWithValue("@id", txtID.Text);
					myCommand.Parameters.AddWithValue("@orgname_c", txtOrgname_c.Text);
					myCommand.Parameters.AddWithValue("@lastname_c", txtLastname_c.Text);
					myCommand.Parameters.AddWithValue("@firstname_c", txtFirstname_c.Text);
					myCommand.Parameters.AddWithValue("@orgname_e", txtOrgname_e.Text);
					myCommand.Parameters.AddWithValue("@lastname_e", txtLastname_e.Text);
					myCommand.Parameters.AddWithValue("@firstname_e", txtFirstname_e.Text);
					myCommand.Parameters.AddWithValue("@livingcountry", comboLivingcountry.Text);
					myCommand.Parameters.AddWithValue("@postcode_c", txtPostcode_c.Text);
					myCommand.Parameters.AddWithValue("@address_c", txtAddress_c.Text);
					myCommand.Parameters.AddWithValue("@address_e", txtAddress_e.Text);
					myCommand.Parameters.AddWithValue("@repLastname_c", txtRepLastname_c.Text);
					myCommand.Parameters.AddWithValue("@repFirstname_c", txtRepFirstname_c);
					myCommand.Parameters.AddWithValue("@repLastname_e", txtRepLastname_e.Text);
					myCommand.Parameters.AddWithValue("@repFirstname_e", txtRepFirstname_e);
					myCommand.Parameters.AddWithValue("@phone", txtPhone.Text);
					myCommand.Parameters.AddWithValue("@fax", txtFax.Text);
					myCommand.Parameters.AddWithValue("@cellphone", txtCellphone.Text);
					myCommand.Parameters.AddWithValue("@email", txtEmail.Text);
					myCommand.Parameters.AddWithValue("@agentID", txtAgentID.Text);
					myCommand.Parameters.AddWithValue("@agentLastname_c", txtAgentLastname_c.Text);
					myCommand.Parameters.AddWithValue("@agentFirstname_c", txtAgentFirstname_c.Text);
					myCommand.Parameters.AddWithValue("@memo1", txtMemo.Text);
					myCommand.Parameters.AddWithValue("@SN", SerialNum);
					myCommand.ExecuteNonQuery();
					MessageBox.Show("修改成功!!","成功",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					// After a successful update, the validation labels are hidden so the form
					// shows no stale errors.
					RefreshLabel();
					return true;
				}
				catch(OleDbException error) {
					// This one OleDb error code is reported with the "資料已存在" message. Any other
					// OleDb error shows its own message, and both paths return false.
					if (error.ErrorCode == -2147467259) {
						MessageBox.Show("資料已存在!!","錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					else {
						MessageBox.Show(error.Message,"錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					return false;
				}
				catch(Exception error) {
					MessageBox.Show(error.Message,"錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}
			else {
				// A generic failure box is shown here; the specific reasons are already in the red
				// labels set by the checks.
				MessageBox.Show("修改失敗!!","失敗",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
		}
		/// <summary>
		/// Applies only to a natural person. The combined Chinese name must be non-empty and at
		/// most 133 characters, so 3 + 131 = 134 fails. When nationality is not index 248, both the
		/// surname and the given name are required.
		/// </summary>
		private bool ChkCHName(bool chk) {
			if (comboKind.SelectedIndex == 0) {
				if (txtLastname_c.Text.Length>0 || txtFirstname_c.Text.Length>0) {
					string txt=txtLastname_c.Text+txtFirstname_c.Text;
					if (txt.Length > 133) {
						chk = false;
						lbValName_c.Text = "中文姓名長度限制133字元!!!";
					}
				}
				else {
					chk = false;
					lbValName_c.Text = "中文姓名不可為空!!!";
				}
				chk=ChkENAndAgent(chk);
				if(comboCountry.SelectedIndex!=248) {//不是台灣則中文姓與名為必填
					if (txtLastname_c.Text.Length<1 || txtFirstname_c.Text.Length<1) {
						chk = false;
						lbValName_c.Text = "國籍非[TW中華民國]時，中文姓與名皆為必填!!!";
					}
				}
			}
			return chk;
		}
		/// <summary>
		/// Both limits apply only when at least one part is non-empty. The English surname plus
		/// given name may total at most 254: 200 + 54 passes and 200 + 55 fails. The agent's
		/// Chinese name has the same 133 limit as in ChkCHName.
		/// </summary>
		private bool ChkENAndAgent(bool chk) {
			if (txtLastname_e.Text.Length>0 || txtFirstname_e.Text.Length>0) {
				int en_length=txtLastname_e.Text.Length+txtFirstname_e.Text.Length;
				if (en_length > 254) {
					chk = false;
					lbValName_e.Visible = true;
					lbValName_e.Text = "英文姓名含(,)不可超過255字!!!";
				}
			}
			if (txtAgentLastname_c.Text.Length>0 || txtAgentFirstname_c.Text.Length>0) {
				int ag_length=txtAgentLastname_c.Text.Length+txtAgentFirstname_c.Text.Length;
				if (ag_length>133) {
					chk = false;
					lbValAgeName_c.Visible = true;
					lbValAgeName_c.Text = "法定代理人中文姓名長度限制133字元!!!";
				}
			}
			return chk;
		}
		/// <summary>
		/// When LivingCountry is true, the postcode rule is skipped and the else branch is taken
		/// even for a TW living country, so the English address becomes the required one. Otherwise
		/// the four listed countries need a Chinese address and every other country needs an
		/// English one.
		/// </summary>
		private bool CheckLiving(bool chk) {
			if(this.comboLivingcountry.Text=="TW中華民國" && txtPostcode_c.Text.Trim()=="" && !LivingCountry) {
				chk = false;
				lbValPostcode_c.Text = "若[居住國]為[TW中華民國]，則須填寫[郵遞區號]!!";
			}
			if((this.comboLivingcountry.Text=="TW中華民國" || this.comboLivingcountry.Text=="CN中國大陸" || 
				this.comboLivingcountry.Text=="HK香港" || this.comboLivingcountry.Text=="MO澳門") && !LivingCountry) {
				if (txtAddress_c.Text.Trim()=="") {
					chk = false;
					lbValAddress_c.Text = "請填寫!!";
				}
			}
			else {
				if (txtAddress_e.Text.Trim()=="") {
					chk = false;
					lbValAddress_e.Text = "請填寫!!";
				}
			}
			return chk;
		}
		private bool CheckID(bool chk) {
			// A TW nationality, unless it came from a "TP東帝文" row, goes to CheckTWID. Otherwise
			// only a natural person with a non-empty ID is checked with Lib.isValidStayId, so an
			// empty ID passes.
			if(comboCountry.Text=="TW中華民國" && !Country) {
				chk=CheckTWID(chk);
			}
			else if(comboKind.SelectedIndex==0 && txtID.Text.Trim()!="" && !Lib.isValidStayId(txtID.Text)) {
				chk = false;
				lbValID.Visible = true;
				lbValID.Text = "請填居留證號碼!!";
			}
			return chk;
		}
		private bool CheckTWID(bool chk) {
			// A natural person's ID is checked with Lib.isIdentificationId only when the Applicant
			// box is ticked, so an inventor-only record skips it. The organization kinds are
			// checked with Lib.COIDCHECK.
			if(comboKind.SelectedIndex==0 && chkApplicant.Checked) {
				if(!Lib.isIdentificationId(txtID.Text)) {
					chk = false;
					lbValID.Visible = true;
					lbValID.Text = "請填身分證字號!!";
				}
			}
			else if(comboKind.SelectedIndex==1 || comboKind.SelectedIndex==2) {
				if(!Lib.COIDCHECK(txtID.Text)) {
					chk = false;
					lbValID.Visible = true;
					lbValID.Text = "請填統一編號!!";
				}
			}
			return chk;
		}
		private bool CheckLivingAndCountry(bool chk) {

			string tempBoolConti="TP東帝文已移除並被設為預設值TW中華民國，請改為TL東帝汶。"+ 
				System.Environment.NewLine + "是否停止?";
			string tempChange="請修改為\"TL東帝汶\"";
			// The branches exclude each other. If both flags are set and neither combo now reads
			// "TL東帝汶", one prompt covers both fields. Otherwise living country is tested before
			// nationality. Yes blocks the save and marks the fields; No saves the current
			// selections.
			if (comboLivingcountry.Text!="TL東帝汶" && LivingCountry && comboCountry.Text!="TL東帝汶" && Country) {
				DialogResult boolConti = MessageBox.Show(
					"［國籍］以及［居住國］"+tempBoolConti,
					"檢核",
					MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if (boolConti == DialogResult.Yes){
					chk = false;	
					this.lbCountryChk.Visible=true;
					this.lbCountryChk.Text = tempChange;
					this.lbLivingChk.Visible=true;
					this.lbLivingChk.Text = tempChange;
				}
			}
			else if (comboLivingcountry.Text!="TL東帝汶" && LivingCountry) {
				DialogResult boolConti = MessageBox.Show(
					"［居住國］"+tempBoolConti,
					"檢核",
					MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if (boolConti == DialogResult.Yes){
					chk = false;	
					this.lbLivingChk.Visible=true;
					this.lbLivingChk.Text = tempChange;
				} 
			}
			else if (comboCountry.Text!="TL東帝汶" && Country) {
				DialogResult boolConti = MessageBox.Show(
					"［國籍］"+tempBoolConti,
					"檢核",
					MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if (boolConti == DialogResult.Yes){
					chk = false;	
					this.lbCountryChk.Visible=true;
					this.lbCountryChk.Text = tempChange;
				} 
			}
			return chk;
		}

		/// <summary>
		/// lbValID stays visible for a TW nationality, where the ID is required. lbValRepName_c
		/// gets its "*" text back before being hidden.
		/// </summary>
		public void RefreshLabel() {
			lbValChk.Visible = false;
			if (comboCountry.Text!="TW中華民國") {
				lbValID.Visible = false;
			}
			lbValAddress_c.Visible = false;
			lbValAddress_e.Visible = false;
			lbValRepName_c.Text =  "*";
			lbValRepName_c.Visible =  false;
		}
		#region ComboBox 事件
		private void comboLivingcountry_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Resetting the text to "*" replaces any earlier error message with the plain required
			// marker. The country set here must match the one in CheckLiving.
			lbValPostcode_c.Text = "*";
			if (comboLivingcountry.Text == "TW中華民國") lbValPostcode_c.Visible = true;
			else lbValPostcode_c.Visible = false;
			lbValAddress_c.Text = "*";
			if(this.comboLivingcountry.Text=="TW中華民國" || this.comboLivingcountry.Text=="CN中國大陸" || comboLivingcountry.Text=="HK香港" || comboLivingcountry.Text=="MO澳門" ) {
				this.lbValAddress_c.Visible = true;
				this.lbValAddress_e.Visible = false;
			} else {
				this.lbValAddress_e.Visible = true;
				this.lbValAddress_c.Visible = false;
			}
		}

		private void comboCountry_SelectedIndexChanged(object sender, System.EventArgs e) {
			// The ID marker is shown only for a TW nationality, which matches the CheckTWID path
			// in CheckID.
			lbValID.Text = "*";
			if (comboCountry.Text == "TW中華民國") {
				lbValID.Visible = true;
			}
			else {
				lbValID.Visible = false;
			}
		}
		#endregion

		private void chkInventor_CheckedChanged(object sender, System.EventArgs e) {
			// An inventor-only record hides the postcode, address and ID markers. Any other
			// combination shows the postcode and Chinese-address markers whatever the living
			// country is.
			if (chkApplicant.Checked == false && chkInventor.Checked == true) {
				lbValPostcode_c.Visible = false;
				lbValAddress_c.Visible = false;
				lbValAddress_e.Visible = false;
				lbValID.Visible = false;
			}
			else {
				lbValPostcode_c.Visible = true;
				lbValAddress_c.Visible = true;
				lbValAddress_e.Visible = false;
				lbValID.Visible = false;
			}
		}

		private void chkApplicant_CheckedChanged(object sender, System.EventArgs e) {
			// The body is identical to chkInventor_CheckedChanged, because both boxes drive the
			// same marker state; a change to one should be made to both.
			if (chkApplicant.Checked == false && chkInventor.Checked == true) {
				lbValPostcode_c.Visible = false;
				lbValAddress_c.Visible = false;
				lbValAddress_e.Visible = false;
				lbValID.Visible = false;
			}
			else {
				lbValPostcode_c.Visible = true;
				lbValAddress_c.Visible = true;
				lbValAddress_e.Visible = false;
				lbValID.Visible = false;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Designer components are released only on an explicit Dispose; the base class handles
			// the rest in both cases.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.lbValName_c = new System.Windows.Forms.Label();
			this.lbValOrgname_c = new System.Windows.Forms.Label();
			this.lbValKind = new System.Windows.Forms.Label();
			this.chkInventor = new System.Windows.Forms.CheckBox();
			this.chkApplicant = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtAgentFirstname_c = new System.Windows.Forms.TextBox();
			this.txtAgentLastname_c = new System.Windows.Forms.TextBox();
			this.txtRepLastname_e = new System.Windows.Forms.TextBox();
			this.txtRepLastname_c = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtFirstname_e = new System.Windows.Forms.TextBox();
			this.txtLastname_e = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtFirstname_c = new System.Windows.Forms.TextBox();
			this.txtMemo = new System.Windows.Forms.TextBox();
			this.lbMemo = new System.Windows.Forms.Label();
			this.txtCustomerID = new System.Windows.Forms.TextBox();
			this.lbAgentName_c = new System.Windows.Forms.Label();
			this.txtAgentID = new System.Windows.Forms.TextBox();
			this.lbAgentID = new System.Windows.Forms.Label();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.lbEmail = new System.Windows.Forms.Label();
			this.txtCellphone = new System.Windows.Forms.TextBox();
			this.lbCellphone = new System.Windows.Forms.Label();
			this.txtFax = new System.Windows.Forms.TextBox();
			this.lbFax = new System.Windows.Forms.Label();
			this.comboLivingcountry = new System.Windows.Forms.ComboBox();
			this.txtPhone = new System.Windows.Forms.TextBox();
			this.lbPhone = new System.Windows.Forms.Label();
			this.lbRepName_e = new System.Windows.Forms.Label();
			this.lbRepName_c = new System.Windows.Forms.Label();
			this.txtAddress_e = new System.Windows.Forms.TextBox();
			this.lbAddress_e = new System.Windows.Forms.Label();
			this.txtAddress_c = new System.Windows.Forms.TextBox();
			this.lbAddress_c = new System.Windows.Forms.Label();
			this.txtPostcode_c = new System.Windows.Forms.TextBox();
			this.lbPostcode_c = new System.Windows.Forms.Label();
			this.lbLivingcountry = new System.Windows.Forms.Label();
			this.lbName_e = new System.Windows.Forms.Label();
			this.txtOrgname_e = new System.Windows.Forms.TextBox();
			this.lbOrgname_e = new System.Windows.Forms.Label();
			this.txtLastname_c = new System.Windows.Forms.TextBox();
			this.lbName_c = new System.Windows.Forms.Label();
			this.txtOrgname_c = new System.Windows.Forms.TextBox();
			this.lbOrgname_c = new System.Windows.Forms.Label();
			this.txtID = new System.Windows.Forms.TextBox();
			this.lbID = new System.Windows.Forms.Label();
			this.comboCountry = new System.Windows.Forms.ComboBox();
			this.lbCountry = new System.Windows.Forms.Label();
			this.lbCustomerID = new System.Windows.Forms.Label();
			this.comboKind = new System.Windows.Forms.ComboBox();
			this.lbKind = new System.Windows.Forms.Label();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lbValChk = new System.Windows.Forms.Label();
			this.lbValPostcode_c = new System.Windows.Forms.Label();
			this.lbValAddress_c = new System.Windows.Forms.Label();
			this.lbValAddress_e = new System.Windows.Forms.Label();
			this.lbValID = new System.Windows.Forms.Label();
			this.lbValRepName_c = new System.Windows.Forms.Label();
			this.lbExaPhone = new System.Windows.Forms.Label();
			this.lbValName_e = new System.Windows.Forms.Label();
			this.lbValAgeName_c = new System.Windows.Forms.Label();
			this.lbCountryChk = new System.Windows.Forms.Label();
			this.lbLivingChk = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbValName_c
			// 
			this.lbValName_c.AutoSize = true;
			this.lbValName_c.ForeColor = System.Drawing.Color.Red;
			this.lbValName_c.Location = new System.Drawing.Point(256, 151);
			this.lbValName_c.Name = "lbValName_c";
			this.lbValName_c.Size = new System.Drawing.Size(11, 12);
			this.lbValName_c.TabIndex = 178;
			this.lbValName_c.Text = "*";
			// 
			// lbValOrgname_c
			// 
			this.lbValOrgname_c.AutoSize = true;
			this.lbValOrgname_c.ForeColor = System.Drawing.Color.Red;
			this.lbValOrgname_c.Location = new System.Drawing.Point(256, 115);
			this.lbValOrgname_c.Name = "lbValOrgname_c";
			this.lbValOrgname_c.Size = new System.Drawing.Size(11, 12);
			this.lbValOrgname_c.TabIndex = 177;
			this.lbValOrgname_c.Text = "*";
			// 
			// lbValKind
			// 
			this.lbValKind.AutoSize = true;
			this.lbValKind.ForeColor = System.Drawing.Color.Red;
			this.lbValKind.Location = new System.Drawing.Point(256, 37);
			this.lbValKind.Name = "lbValKind";
			this.lbValKind.Size = new System.Drawing.Size(11, 12);
			this.lbValKind.TabIndex = 176;
			this.lbValKind.Text = "*";
			// 
			// chkInventor
			// 
			this.chkInventor.AutoSize = true;
			this.chkInventor.Location = new System.Drawing.Point(333, 38);
			this.chkInventor.Name = "chkInventor";
			this.chkInventor.Size = new System.Drawing.Size(60, 16);
			this.chkInventor.TabIndex = 4;
			this.chkInventor.Text = "發明人";
			this.chkInventor.UseVisualStyleBackColor = true;
			this.chkInventor.CheckedChanged += new System.EventHandler(this.chkInventor_CheckedChanged);
			// 
			// chkApplicant
			// 
			this.chkApplicant.AutoSize = true;
			this.chkApplicant.Location = new System.Drawing.Point(270, 38);
			this.chkApplicant.Name = "chkApplicant";
			this.chkApplicant.Size = new System.Drawing.Size(60, 16);
			this.chkApplicant.TabIndex = 3;
			this.chkApplicant.Text = "申請人";
			this.chkApplicant.UseVisualStyleBackColor = true;
			this.chkApplicant.CheckedChanged += new System.EventHandler(this.chkApplicant_CheckedChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(194, 548);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(8, 12);
			this.label6.TabIndex = 170;
			this.label6.Text = ",";
			// 
			// txtAgentFirstname_c
			// 
			this.txtAgentFirstname_c.Location = new System.Drawing.Point(205, 541);
			this.txtAgentFirstname_c.MaxLength = 99;
			this.txtAgentFirstname_c.Name = "txtAgentFirstname_c";
			this.txtAgentFirstname_c.Size = new System.Drawing.Size(83, 22);
			this.txtAgentFirstname_c.TabIndex = 27;
			// 
			// txtAgentLastname_c
			// 
			this.txtAgentLastname_c.Location = new System.Drawing.Point(121, 541);
			this.txtAgentLastname_c.MaxLength = 99;
			this.txtAgentLastname_c.Name = "txtAgentLastname_c";
			this.txtAgentLastname_c.Size = new System.Drawing.Size(67, 22);
			this.txtAgentLastname_c.TabIndex = 26;
			// 
			// txtRepLastname_e
			// 
			this.txtRepLastname_e.Location = new System.Drawing.Point(108, 372);
			this.txtRepLastname_e.MaxLength = 255;
			this.txtRepLastname_e.Name = "txtRepLastname_e";
			this.txtRepLastname_e.Size = new System.Drawing.Size(167, 22);
			this.txtRepLastname_e.TabIndex = 19;
			// 
			// txtRepLastname_c
			// 
			this.txtRepLastname_c.Location = new System.Drawing.Point(108, 344);
			this.txtRepLastname_c.MaxLength = 120;
			this.txtRepLastname_c.Name = "txtRepLastname_c";
			this.txtRepLastname_c.Size = new System.Drawing.Size(167, 22);
			this.txtRepLastname_c.TabIndex = 17;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(159, 206);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(8, 12);
			this.label3.TabIndex = 160;
			this.label3.Text = ",";
			// 
			// txtFirstname_e
			// 
			this.txtFirstname_e.Location = new System.Drawing.Point(170, 199);
			this.txtFirstname_e.MaxLength = 254;
			this.txtFirstname_e.Name = "txtFirstname_e";
			this.txtFirstname_e.Size = new System.Drawing.Size(83, 22);
			this.txtFirstname_e.TabIndex = 12;
			// 
			// txtLastname_e
			// 
			this.txtLastname_e.Location = new System.Drawing.Point(86, 199);
			this.txtLastname_e.MaxLength = 254;
			this.txtLastname_e.Name = "txtLastname_e";
			this.txtLastname_e.Size = new System.Drawing.Size(67, 22);
			this.txtLastname_e.TabIndex = 11;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(159, 151);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(8, 12);
			this.label2.TabIndex = 157;
			this.label2.Text = ",";
			// 
			// txtFirstname_c
			// 
			this.txtFirstname_c.Location = new System.Drawing.Point(170, 144);
			this.txtFirstname_c.MaxLength = 133;
			this.txtFirstname_c.Name = "txtFirstname_c";
			this.txtFirstname_c.Size = new System.Drawing.Size(83, 22);
			this.txtFirstname_c.TabIndex = 9;
			// 
			// txtMemo
			// 
			this.txtMemo.Location = new System.Drawing.Point(42, 569);
			this.txtMemo.MaxLength = 50;
			this.txtMemo.Multiline = true;
			this.txtMemo.Name = "txtMemo";
			this.txtMemo.Size = new System.Drawing.Size(316, 30);
			this.txtMemo.TabIndex = 28;
			// 
			// lbMemo
			// 
			this.lbMemo.AutoSize = true;
			this.lbMemo.Location = new System.Drawing.Point(7, 569);
			this.lbMemo.Name = "lbMemo";
			this.lbMemo.Size = new System.Drawing.Size(29, 12);
			this.lbMemo.TabIndex = 154;
			this.lbMemo.Text = "備註";
			// 
			// txtCustomerID
			// 
			this.txtCustomerID.Location = new System.Drawing.Point(85, 7);
			this.txtCustomerID.MaxLength = 20;
			this.txtCustomerID.Name = "txtCustomerID";
			this.txtCustomerID.Size = new System.Drawing.Size(167, 22);
			this.txtCustomerID.TabIndex = 1;
			// 
			// lbAgentName_c
			// 
			this.lbAgentName_c.AutoSize = true;
			this.lbAgentName_c.Location = new System.Drawing.Point(7, 545);
			this.lbAgentName_c.Name = "lbAgentName_c";
			this.lbAgentName_c.Size = new System.Drawing.Size(113, 12);
			this.lbAgentName_c.TabIndex = 152;
			this.lbAgentName_c.Text = "法定代理人中文姓名";
			// 
			// txtAgentID
			// 
			this.txtAgentID.Location = new System.Drawing.Point(89, 513);
			this.txtAgentID.MaxLength = 10;
			this.txtAgentID.Name = "txtAgentID";
			this.txtAgentID.Size = new System.Drawing.Size(165, 22);
			this.txtAgentID.TabIndex = 25;
			// 
			// lbAgentID
			// 
			this.lbAgentID.AutoSize = true;
			this.lbAgentID.Location = new System.Drawing.Point(8, 517);
			this.lbAgentID.Name = "lbAgentID";
			this.lbAgentID.Size = new System.Drawing.Size(77, 12);
			this.lbAgentID.TabIndex = 150;
			this.lbAgentID.Text = "法定代理人ID";
			// 
			// txtEmail
			// 
			this.txtEmail.Location = new System.Drawing.Point(87, 485);
			this.txtEmail.MaxLength = 40;
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(165, 22);
			this.txtEmail.TabIndex = 24;
			// 
			// lbEmail
			// 
			this.lbEmail.AutoSize = true;
			this.lbEmail.Location = new System.Drawing.Point(16, 489);
			this.lbEmail.Name = "lbEmail";
			this.lbEmail.Size = new System.Drawing.Size(36, 12);
			this.lbEmail.TabIndex = 148;
			this.lbEmail.Text = "E-mail";
			// 
			// txtCellphone
			// 
			this.txtCellphone.Location = new System.Drawing.Point(88, 457);
			this.txtCellphone.MaxLength = 10;
			this.txtCellphone.Name = "txtCellphone";
			this.txtCellphone.Size = new System.Drawing.Size(165, 22);
			this.txtCellphone.TabIndex = 23;
			// 
			// lbCellphone
			// 
			this.lbCellphone.AutoSize = true;
			this.lbCellphone.Location = new System.Drawing.Point(17, 461);
			this.lbCellphone.Name = "lbCellphone";
			this.lbCellphone.Size = new System.Drawing.Size(29, 12);
			this.lbCellphone.TabIndex = 146;
			this.lbCellphone.Text = "手機";
			// 
			// txtFax
			// 
			this.txtFax.Location = new System.Drawing.Point(88, 429);
			this.txtFax.MaxLength = 20;
			this.txtFax.Name = "txtFax";
			this.txtFax.Size = new System.Drawing.Size(164, 22);
			this.txtFax.TabIndex = 22;
			// 
			// lbFax
			// 
			this.lbFax.AutoSize = true;
			this.lbFax.Location = new System.Drawing.Point(17, 433);
			this.lbFax.Name = "lbFax";
			this.lbFax.Size = new System.Drawing.Size(29, 12);
			this.lbFax.TabIndex = 144;
			this.lbFax.Text = "傳真";
			// 
			// comboLivingcountry
			// 
			this.comboLivingcountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLivingcountry.FormattingEnabled = true;
			this.comboLivingcountry.Location = new System.Drawing.Point(87, 228);
			this.comboLivingcountry.Name = "comboLivingcountry";
			this.comboLivingcountry.Size = new System.Drawing.Size(166, 20);
			this.comboLivingcountry.TabIndex = 13;
			this.comboLivingcountry.SelectedIndexChanged += new System.EventHandler(this.comboLivingcountry_SelectedIndexChanged);
			// 
			// txtPhone
			// 
			this.txtPhone.Location = new System.Drawing.Point(88, 401);
			this.txtPhone.MaxLength = 20;
			this.txtPhone.Name = "txtPhone";
			this.txtPhone.Size = new System.Drawing.Size(165, 22);
			this.txtPhone.TabIndex = 21;
			// 
			// lbPhone
			// 
			this.lbPhone.AutoSize = true;
			this.lbPhone.Location = new System.Drawing.Point(17, 405);
			this.lbPhone.Name = "lbPhone";
			this.lbPhone.Size = new System.Drawing.Size(29, 12);
			this.lbPhone.TabIndex = 141;
			this.lbPhone.Text = "電話";
			// 
			// lbRepName_e
			// 
			this.lbRepName_e.AutoSize = true;
			this.lbRepName_e.Location = new System.Drawing.Point(17, 375);
			this.lbRepName_e.Name = "lbRepName_e";
			this.lbRepName_e.Size = new System.Drawing.Size(89, 12);
			this.lbRepName_e.TabIndex = 140;
			this.lbRepName_e.Text = "代表人英文姓名";
			// 
			// lbRepName_c
			// 
			this.lbRepName_c.AutoSize = true;
			this.lbRepName_c.Location = new System.Drawing.Point(17, 347);
			this.lbRepName_c.Name = "lbRepName_c";
			this.lbRepName_c.Size = new System.Drawing.Size(89, 12);
			this.lbRepName_c.TabIndex = 139;
			this.lbRepName_c.Text = "代表人中文姓名";
			// 
			// txtAddress_e
			// 
			this.txtAddress_e.Location = new System.Drawing.Point(86, 312);
			this.txtAddress_e.MaxLength = 180;
			this.txtAddress_e.Name = "txtAddress_e";
			this.txtAddress_e.Size = new System.Drawing.Size(271, 22);
			this.txtAddress_e.TabIndex = 16;
			// 
			// lbAddress_e
			// 
			this.lbAddress_e.AutoSize = true;
			this.lbAddress_e.Location = new System.Drawing.Point(15, 316);
			this.lbAddress_e.Name = "lbAddress_e";
			this.lbAddress_e.Size = new System.Drawing.Size(53, 12);
			this.lbAddress_e.TabIndex = 137;
			this.lbAddress_e.Text = "英文地址";
			// 
			// txtAddress_c
			// 
			this.txtAddress_c.Location = new System.Drawing.Point(86, 284);
			this.txtAddress_c.MaxLength = 50;
			this.txtAddress_c.Name = "txtAddress_c";
			this.txtAddress_c.Size = new System.Drawing.Size(271, 22);
			this.txtAddress_c.TabIndex = 15;
			// 
			// lbAddress_c
			// 
			this.lbAddress_c.AutoSize = true;
			this.lbAddress_c.Location = new System.Drawing.Point(15, 288);
			this.lbAddress_c.Name = "lbAddress_c";
			this.lbAddress_c.Size = new System.Drawing.Size(53, 12);
			this.lbAddress_c.TabIndex = 135;
			this.lbAddress_c.Text = "中文地址";
			// 
			// txtPostcode_c
			// 
			this.txtPostcode_c.Location = new System.Drawing.Point(86, 256);
			this.txtPostcode_c.MaxLength = 6;
			this.txtPostcode_c.Name = "txtPostcode_c";
			this.txtPostcode_c.Size = new System.Drawing.Size(167, 22);
			this.txtPostcode_c.TabIndex = 14;
			// 
			// lbPostcode_c
			// 
			this.lbPostcode_c.AutoSize = true;
			this.lbPostcode_c.Location = new System.Drawing.Point(15, 260);
			this.lbPostcode_c.Name = "lbPostcode_c";
			this.lbPostcode_c.Size = new System.Drawing.Size(53, 12);
			this.lbPostcode_c.TabIndex = 133;
			this.lbPostcode_c.Text = "郵遞區號";
			// 
			// lbLivingcountry
			// 
			this.lbLivingcountry.AutoSize = true;
			this.lbLivingcountry.Location = new System.Drawing.Point(15, 232);
			this.lbLivingcountry.Name = "lbLivingcountry";
			this.lbLivingcountry.Size = new System.Drawing.Size(41, 12);
			this.lbLivingcountry.TabIndex = 132;
			this.lbLivingcountry.Text = "居住國";
			// 
			// lbName_e
			// 
			this.lbName_e.AutoSize = true;
			this.lbName_e.Location = new System.Drawing.Point(15, 204);
			this.lbName_e.Name = "lbName_e";
			this.lbName_e.Size = new System.Drawing.Size(53, 12);
			this.lbName_e.TabIndex = 131;
			this.lbName_e.Text = "英文姓名";
			// 
			// txtOrgname_e
			// 
			this.txtOrgname_e.Location = new System.Drawing.Point(86, 172);
			this.txtOrgname_e.MaxLength = 255;
			this.txtOrgname_e.Name = "txtOrgname_e";
			this.txtOrgname_e.Size = new System.Drawing.Size(167, 22);
			this.txtOrgname_e.TabIndex = 10;
			// 
			// lbOrgname_e
			// 
			this.lbOrgname_e.AutoSize = true;
			this.lbOrgname_e.Location = new System.Drawing.Point(15, 176);
			this.lbOrgname_e.Name = "lbOrgname_e";
			this.lbOrgname_e.Size = new System.Drawing.Size(53, 12);
			this.lbOrgname_e.TabIndex = 129;
			this.lbOrgname_e.Text = "英文名稱";
			// 
			// txtLastname_c
			// 
			this.txtLastname_c.Location = new System.Drawing.Point(86, 144);
			this.txtLastname_c.MaxLength = 133;
			this.txtLastname_c.Name = "txtLastname_c";
			this.txtLastname_c.Size = new System.Drawing.Size(67, 22);
			this.txtLastname_c.TabIndex = 8;
			// 
			// lbName_c
			// 
			this.lbName_c.AutoSize = true;
			this.lbName_c.Location = new System.Drawing.Point(15, 148);
			this.lbName_c.Name = "lbName_c";
			this.lbName_c.Size = new System.Drawing.Size(53, 12);
			this.lbName_c.TabIndex = 127;
			this.lbName_c.Text = "中文姓名";
			// 
			// txtOrgname_c
			// 
			this.txtOrgname_c.Location = new System.Drawing.Point(87, 113);
			this.txtOrgname_c.MaxLength = 100;
			this.txtOrgname_c.Name = "txtOrgname_c";
			this.txtOrgname_c.Size = new System.Drawing.Size(166, 22);
			this.txtOrgname_c.TabIndex = 7;
			// 
			// lbOrgname_c
			// 
			this.lbOrgname_c.AutoSize = true;
			this.lbOrgname_c.Location = new System.Drawing.Point(16, 117);
			this.lbOrgname_c.Name = "lbOrgname_c";
			this.lbOrgname_c.Size = new System.Drawing.Size(53, 12);
			this.lbOrgname_c.TabIndex = 125;
			this.lbOrgname_c.Text = "中文名稱";
			// 
			// txtID
			// 
			this.txtID.Location = new System.Drawing.Point(86, 85);
			this.txtID.MaxLength = 10;
			this.txtID.Name = "txtID";
			this.txtID.Size = new System.Drawing.Size(167, 22);
			this.txtID.TabIndex = 6;
			// 
			// lbID
			// 
			this.lbID.AutoSize = true;
			this.lbID.Location = new System.Drawing.Point(15, 89);
			this.lbID.Name = "lbID";
			this.lbID.Size = new System.Drawing.Size(17, 12);
			this.lbID.TabIndex = 123;
			this.lbID.Text = "ID";
			// 
			// comboCountry
			// 
			this.comboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboCountry.FormattingEnabled = true;
			this.comboCountry.Location = new System.Drawing.Point(86, 60);
			this.comboCountry.Name = "comboCountry";
			this.comboCountry.Size = new System.Drawing.Size(167, 20);
			this.comboCountry.TabIndex = 5;
			this.comboCountry.SelectedIndexChanged += new System.EventHandler(this.comboCountry_SelectedIndexChanged);
			// 
			// lbCountry
			// 
			this.lbCountry.AutoSize = true;
			this.lbCountry.Location = new System.Drawing.Point(15, 63);
			this.lbCountry.Name = "lbCountry";
			this.lbCountry.Size = new System.Drawing.Size(29, 12);
			this.lbCountry.TabIndex = 121;
			this.lbCountry.Text = "國籍";
			// 
			// lbCustomerID
			// 
			this.lbCustomerID.AutoSize = true;
			this.lbCustomerID.Location = new System.Drawing.Point(14, 12);
			this.lbCustomerID.Name = "lbCustomerID";
			this.lbCustomerID.Size = new System.Drawing.Size(53, 12);
			this.lbCustomerID.TabIndex = 120;
			this.lbCustomerID.Text = "客戶代號";
			// 
			// comboKind
			// 
			this.comboKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboKind.FormattingEnabled = true;
			this.comboKind.Items.AddRange(new object[] {
													 "自然人",
													 "法人公司機關學校",
													 "商號行號工廠非法人團體"});
			this.comboKind.Location = new System.Drawing.Point(86, 34);
			this.comboKind.Name = "comboKind";
			this.comboKind.Size = new System.Drawing.Size(167, 20);
			this.comboKind.TabIndex = 2;
			this.comboKind.SelectedIndexChanged += new System.EventHandler(this.comboKind_SelectedIndexChanged);
			// 
			// lbKind
			// 
			this.lbKind.AutoSize = true;
			this.lbKind.Location = new System.Drawing.Point(14, 38);
			this.lbKind.Name = "lbKind";
			this.lbKind.Size = new System.Drawing.Size(53, 12);
			this.lbKind.TabIndex = 118;
			this.lbKind.Text = "身分種類";
			// 
			// btnExit
			// 
			this.btnExit.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.btnExit.Image = Book.Properties.Resources.Delete;
			this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnExit.Location = new System.Drawing.Point(258, 609);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(80, 40);
			this.btnExit.TabIndex = 30;
			this.btnExit.Text = "離開";
			this.btnExit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.btnOK.Image = Book.Properties.Resources.Accept;
			this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnOK.Location = new System.Drawing.Point(88, 609);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 40);
			this.btnOK.TabIndex = 29;
			this.btnOK.Text = "確定";
			this.btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lbValChk
			// 
			this.lbValChk.AutoSize = true;
			this.lbValChk.ForeColor = System.Drawing.Color.Red;
			this.lbValChk.Location = new System.Drawing.Point(265, 55);
			this.lbValChk.Name = "lbValChk";
			this.lbValChk.Size = new System.Drawing.Size(161, 12);
			this.lbValChk.TabIndex = 179;
			this.lbValChk.Text = "[申請人][發明人]至少勾一筆!!";
			this.lbValChk.Visible = false;
			// 
			// lbValPostcode_c
			// 
			this.lbValPostcode_c.AutoSize = true;
			this.lbValPostcode_c.ForeColor = System.Drawing.Color.Red;
			this.lbValPostcode_c.Location = new System.Drawing.Point(256, 258);
			this.lbValPostcode_c.MaximumSize = new System.Drawing.Size(160, 0);
			this.lbValPostcode_c.Name = "lbValPostcode_c";
			this.lbValPostcode_c.Size = new System.Drawing.Size(11, 12);
			this.lbValPostcode_c.TabIndex = 180;
			this.lbValPostcode_c.Text = "*";
			this.lbValPostcode_c.Visible = false;
			// 
			// lbValAddress_c
			// 
			this.lbValAddress_c.AutoSize = true;
			this.lbValAddress_c.ForeColor = System.Drawing.Color.Red;
			this.lbValAddress_c.Location = new System.Drawing.Point(359, 290);
			this.lbValAddress_c.MaximumSize = new System.Drawing.Size(160, 0);
			this.lbValAddress_c.Name = "lbValAddress_c";
			this.lbValAddress_c.Size = new System.Drawing.Size(11, 12);
			this.lbValAddress_c.TabIndex = 181;
			this.lbValAddress_c.Text = "*";
			this.lbValAddress_c.Visible = false;
			// 
			// lbValAddress_e
			// 
			this.lbValAddress_e.AutoSize = true;
			this.lbValAddress_e.ForeColor = System.Drawing.Color.Red;
			this.lbValAddress_e.Location = new System.Drawing.Point(359, 317);
			this.lbValAddress_e.MaximumSize = new System.Drawing.Size(160, 0);
			this.lbValAddress_e.Name = "lbValAddress_e";
			this.lbValAddress_e.Size = new System.Drawing.Size(11, 12);
			this.lbValAddress_e.TabIndex = 182;
			this.lbValAddress_e.Text = "*";
			this.lbValAddress_e.Visible = false;
			// 
			// lbValID
			// 
			this.lbValID.AutoSize = true;
			this.lbValID.ForeColor = System.Drawing.Color.Red;
			this.lbValID.Location = new System.Drawing.Point(256, 88);
			this.lbValID.MaximumSize = new System.Drawing.Size(160, 0);
			this.lbValID.Name = "lbValID";
			this.lbValID.Size = new System.Drawing.Size(11, 12);
			this.lbValID.TabIndex = 183;
			this.lbValID.Text = "*";
			this.lbValID.Visible = false;
			// 
			// lbValRepName_c
			// 
			this.lbValRepName_c.AutoSize = true;
			this.lbValRepName_c.ForeColor = System.Drawing.Color.Red;
			this.lbValRepName_c.Location = new System.Drawing.Point(277, 348);
			this.lbValRepName_c.MaximumSize = new System.Drawing.Size(160, 0);
			this.lbValRepName_c.Name = "lbValRepName_c";
			this.lbValRepName_c.Size = new System.Drawing.Size(11, 12);
			this.lbValRepName_c.TabIndex = 184;
			this.lbValRepName_c.Text = "*";
			this.lbValRepName_c.Visible = false;
			// 
			// lbExaPhone
			// 
			this.lbExaPhone.AutoSize = true;
			this.lbExaPhone.Location = new System.Drawing.Point(255, 407);
			this.lbExaPhone.Name = "lbExaPhone";
			this.lbExaPhone.Size = new System.Drawing.Size(128, 12);
			this.lbExaPhone.TabIndex = 185;
			this.lbExaPhone.Text = "(範例:02-12345678#123)";
			// 
			// lbValName_e
			// 
			this.lbValName_e.AutoSize = true;
			this.lbValName_e.ForeColor = System.Drawing.Color.Red;
			this.lbValName_e.Location = new System.Drawing.Point(255, 203);
			this.lbValName_e.Name = "lbValName_e";
			this.lbValName_e.Size = new System.Drawing.Size(11, 12);
			this.lbValName_e.TabIndex = 186;
			this.lbValName_e.Text = "*";
			this.lbValName_e.Visible = false;
			// 
			// lbValAgeName_c
			// 
			this.lbValAgeName_c.AutoSize = true;
			this.lbValAgeName_c.ForeColor = System.Drawing.Color.Red;
			this.lbValAgeName_c.Location = new System.Drawing.Point(291, 545);
			this.lbValAgeName_c.MaximumSize = new System.Drawing.Size(160, 0);
			this.lbValAgeName_c.Name = "lbValAgeName_c";
			this.lbValAgeName_c.Size = new System.Drawing.Size(11, 12);
			this.lbValAgeName_c.TabIndex = 187;
			this.lbValAgeName_c.Text = "*";
			this.lbValAgeName_c.Visible = false;
			// 
			// lbCountryChk
			// 
			this.lbCountryChk.AutoSize = true;
			this.lbCountryChk.ForeColor = System.Drawing.Color.Red;
			this.lbCountryChk.Location = new System.Drawing.Point(256, 68);
			this.lbCountryChk.Name = "lbCountryChk";
			this.lbCountryChk.Size = new System.Drawing.Size(11, 12);
			this.lbCountryChk.TabIndex = 188;
			this.lbCountryChk.Text = "*";
			this.lbCountryChk.Visible = false;
			// 
			// lbLivingChk
			// 
			this.lbLivingChk.AutoSize = true;
			this.lbLivingChk.ForeColor = System.Drawing.Color.Red;
			this.lbLivingChk.Location = new System.Drawing.Point(256, 232);
			this.lbLivingChk.Name = "lbLivingChk";
			this.lbLivingChk.Size = new System.Drawing.Size(11, 12);
			this.lbLivingChk.TabIndex = 189;
			this.lbLivingChk.Text = "*";
			this.lbLivingChk.Visible = false;
			// 
			// BookModMem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(434, 661);
			this.Controls.Add(this.lbLivingChk);
			this.Controls.Add(this.lbCountryChk);
			this.Controls.Add(this.lbValAgeName_c);
			this.Controls.Add(this.lbValName_e);
			this.Controls.Add(this.lbExaPhone);
			this.Controls.Add(this.lbValRepName_c);
			this.Controls.Add(this.lbValID);
			this.Controls.Add(this.lbValAddress_e);
			this.Controls.Add(this.lbValAddress_c);
			this.Controls.Add(this.lbValPostcode_c);
			this.Controls.Add(this.lbValChk);
			this.Controls.Add(this.lbValName_c);
			this.Controls.Add(this.lbValOrgname_c);
			this.Controls.Add(this.lbValKind);
			this.Controls.Add(this.chkInventor);
			this.Controls.Add(this.chkApplicant);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtAgentFirstname_c);
			this.Controls.Add(this.txtAgentLastname_c);
			this.Controls.Add(this.txtRepLastname_e);
			this.Controls.Add(this.txtRepLastname_c);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtFirstname_e);
			this.Controls.Add(this.txtLastname_e);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtFirstname_c);
			this.Controls.Add(this.txtMemo);
			this.Controls.Add(this.lbMemo);
			this.Controls.Add(this.txtCustomerID);
			this.Controls.Add(this.lbAgentName_c);
			this.Controls.Add(this.txtAgentID);
			this.Controls.Add(this.lbAgentID);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.lbEmail);
			this.Controls.Add(this.txtCellphone);
			this.Controls.Add(this.lbCellphone);
			this.Controls.Add(this.txtFax);
			this.Controls.Add(this.lbFax);
			this.Controls.Add(this.comboLivingcountry);
			this.Controls.Add(this.txtPhone);
			this.Controls.Add(this.lbPhone);
			this.Controls.Add(this.lbRepName_e);
			this.Controls.Add(this.lbRepName_c);
			this.Controls.Add(this.txtAddress_e);
			this.Controls.Add(this.lbAddress_e);
			this.Controls.Add(this.txtAddress_c);
			this.Controls.Add(this.lbAddress_c);
			this.Controls.Add(this.txtPostcode_c);
			this.Controls.Add(this.lbPostcode_c);
			this.Controls.Add(this.lbLivingcountry);
			this.Controls.Add(this.lbName_e);
			this.Controls.Add(this.txtOrgname_e);
			this.Controls.Add(this.lbOrgname_e);
			this.Controls.Add(this.txtLastname_c);
			this.Controls.Add(this.lbName_c);
			this.Controls.Add(this.txtOrgname_c);
			this.Controls.Add(this.lbOrgname_c);
			this.Controls.Add(this.txtID);
			this.Controls.Add(this.lbID);
			this.Controls.Add(this.comboCountry);
			this.Controls.Add(this.lbCountry);
			this.Controls.Add(this.lbCustomerID);
			this.Controls.Add(this.comboKind);
			this.Controls.Add(this.lbKind);
			this.Name = "BookModMem";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "修改客戶成員";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
