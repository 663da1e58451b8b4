/*
 * Edits one row of the agent table in an OLE DB database. LoadData reads the row with the given SN
 * into the form's controls and keeps that SN in SerialNum; SAVE validates the controls and writes
 * them back with a parameterized UPDATE keyed on the same SerialNum, so LoadData has to run before
 * SAVE. The OK button calls SAVE with the constructor's paths and closes the dialog with OK only
 * when SAVE returns true. Ticking the default-agent box shows the order combo, and unticking it
 * hides and clears the combo.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Book.Lib;
using System.Data.OleDb;

namespace Book.Forms
{
    public partial class BookModAgent : Form
    {
        public string ADDRESSBOOK = null;
        /// <summary>
        /// Static, so constructing any instance replaces the path that the OK button of every open
        /// instance passes to SAVE.
        /// </summary>
        public static string txtPathfile = null;
        /// <summary>
        /// Set by LoadData. Used as the key both in the default-agent count and in the UPDATE's
        /// WHERE clause.
        /// </summary>
        private string SerialNum=null;
        private OleDbDataAdapter _SqlApr= new OleDbDataAdapter();//宣告
        private OleDbCommand _SqlComm = new OleDbCommand();//宣告
    
        public BookModAgent(string ADDRESSBOOK, String txtPathfile)
        {
            InitializeComponent();
            this.ADDRESSBOOK = ADDRESSBOOK;
            BookModAgent.txtPathfile = txtPathfile;
        }
        /// <summary>
        /// Convert.ToInt32 turns a null string into 0, which also disables OK. Non-numeric text
        /// throws a FormatException instead.
        /// </summary>
        public void SetDelete(String AddressBook)
        {
            if(Convert.ToInt32(AddressBook)==0)
            {
                btnOK.Enabled = false;
            }
        }

        //---取得資料---//
        public void LoadData( String SN,String ADDRESSBOOK, String txtPathfile)
        {
            // Rows[0] below assumes the query finds a row; an unknown SN leaves the table empty,
            // and the indexer then throws.
            SerialNum =SN;

            DataTable _dtbl = new DataTable();
            _SqlApr.SelectCommand = new OleDbCommand("SELECT * FROM agent WHERE SN=?", Lib1.GetConnection(ADDRESSBOOK, txtPathfile));
            _SqlApr.SelectCommand.Parameters.AddWithValue("@SN", SerialNum);
            _SqlApr.Fill(_dtbl);
            _SqlApr.Dispose();

            // Setting Checked raises chkDefaultAgent_CheckedChanged. This runs before seq is
            // loaded, so clearing the combo on an unticked box cannot wipe the loaded seq. The
            // value round-trips through ToString, so only text that Convert.ToBoolean accepts,
            // such as "True" or "False", gets through.
            chkDefaultAgent.Checked = Convert.ToBoolean(_dtbl.Rows[0]["DefaultAgent"].ToString());
            comboSeq.Text = _dtbl.Rows[0]["seq"].ToString();
            txtCerNo.Text = _dtbl.Rows[0]["CerNo"].ToString();
            txtID.Text = _dtbl.Rows[0]["ID"].ToString();
            txtLastname_c.Text = _dtbl.Rows[0]["lastname_c"].ToString();
            txtFirstname_c.Text = _dtbl.Rows[0]["firstname_c"].ToString();
            txtPostcode_c.Text = _dtbl.Rows[0]["postcode_c"].ToString();
            txtAddress_c.Text = _dtbl.Rows[0]["address_c"].ToString();
            txtPhone.Text = _dtbl.Rows[0]["phone"].ToString();
            txtFax.Text = _dtbl.Rows[0]["fax"].ToString();
            txtCellphone.Text = _dtbl.Rows[0]["cellphone"].ToString();
            txtEmail.Text = _dtbl.Rows[0]["email"].ToString();
            txtMemo.Text = _dtbl.Rows[0]["memo1"].ToString();
        }

        //---SAVE---//
        private void btnOK_Click(object sender, EventArgs e)
        {
            
            // The dialog stays open on any failed SAVE, so the user can correct the marked fields.
            if (SAVE(ADDRESSBOOK,txtPathfile))
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Normalizes CerNo and ID first, so the same text is both validated and stored. Every
        /// check runs, even after one fails, so each bad field gets its message in one pass;
        /// CheckOK records whether any failed.
        /// </summary>
        public   bool SAVE(String ADDRESSBOOK, String txtPathfile)
        {
            //轉全型
            txtCerNo.Text=Lib1.ToNchr(txtCerNo.Text);
            //小寫轉大寫
            txtID.Text=txtID.Text.ToUpper();

            
            bool CheckOK = true;

            // Counts the other default agents, leaving out this row by SN. If three or more
            // already exist, the save is blocked. For example, three other defaults named A, B and
            // C produce "...已有[A][B][C]".
            if (chkDefaultAgent.Checked)
            {
                DataTable _dtbl = new DataTable();
                _SqlApr.SelectCommand = new OleDbCommand("SELECT lastname_c+firstname_c as name_c FROM agent WHERE DefaultAgent=true AND SN<>?", Lib1.GetConnection(ADDRESSBOOK, txtPathfile));
                _SqlApr.SelectCommand.Parameters.AddWithValue("@SN", SerialNum);
                _SqlApr.Fill(_dtbl);
                _SqlApr.Dispose();

                if (_dtbl.Rows.Count >= 3)
                {
                    CheckOK = false;
                    string name_c = string.Empty;
                    foreach (DataRow row in _dtbl.Rows)
                    {
                        name_c = name_c + "[" + row["name_c"] + "]";
                    }
                    lbValAgent.Visible = true;
                    lbValAgent.Text = "[預設代理人]最多三筆!!已有" + name_c;
                }
                
            }
            // The format check below runs afterwards, so whenever both checks fail its message
            // replaces "不可為空!!".
            if (txtID.Text.Trim() == "")
            {
                CheckOK = false;
                lbValID.Text = "不可為空!!";
            }
            //境外人士驗證
            if (!Lib1.isIdentificationId(txtID.Text) && !Lib1.isValidStayId(txtID.Text))
            {
                CheckOK = false;
                lbValID.Visible = true;
                lbValID.Text = "ID格式有誤!!";
            }
            if (txtPostcode_c.Text.Trim() == "")
            {
                CheckOK = false;
                lbValPostcode_c.Text = "不可為空!!";
            }
            if (txtAddress_c.Text.Trim() == "")
            {
                CheckOK = false;
                lbValAddress_c.Text = "不可為空!!";
            }
           
            if (txtPhone.Text.Trim() == "")
            {
                CheckOK = false;
                lbValPhone.Text = "不可為空!!";
            }

            // The cross-check runs only when both fields are filled, so an empty field gets only
            // its own message. Answering Yes blocks the save and shows the returned message.
            // Answering No lets the save go ahead even though the check failed.
            if (txtPostcode_c.Text.Trim() != "" && txtAddress_c.Text.Trim() != "")
            {
                string AddressErrorMessage = Lib1.ValidTwAddressZipCode(txtPostcode_c.Text, txtAddress_c.Text);

                if (AddressErrorMessage != "OK")
                {
                    DialogResult result = MessageBox.Show("［中文地址］或［郵遞區號］欄位格式填寫錯誤：" + Environment.NewLine + AddressErrorMessage + Environment.NewLine + "是否停止?", "檢核", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        CheckOK = false;
                        this.lbValAddress_c.Visible = true;
                        this.lbValAddress_c.Text = AddressErrorMessage;
                    }
                }
            }

            // Each name box allows 133 characters, but the limit applies to both together. For
            // example, 100 + 40 = 140 is rejected. Leaving both empty is also rejected.
            if (txtLastname_c.Text.Length > 0 || txtFirstname_c.Text.Length > 0)
            {
                string name= txtLastname_c.Text + txtFirstname_c.Text;

                if (name.Length > 133)
                {
                    CheckOK = false;
                    lbValName_c.Text = "中文姓名長度限制133字元!!!";
                }
            }
            else
            {
                CheckOK = false;
                lbValName_c.Text = "不可為空!!";
            }

            if (CheckOK)
            {
                try
                {
                    OleDbCommand sc_OleDb = new OleDbCommand();
                    sc_OleDb.Connection = Lib1.GetConnection(ADDRESSBOOK, txtPathfile);

                    // OleDb binds "?" placeholders by position, not by the parameter names. The
                    // AddWithValue calls must therefore stay in the same order as the
                    // placeholders, with SN last.
                    sc_OleDb.CommandText = "UPDATE agent SET DefaultAgent=?, seq=?, CerNo=?, ID=?, lastname_c=?, firstname_c=?, postcode_c=?, address_c=?, " +
                                            "phone=?, fax=?, cellphone=?, email=?, memo1=? WHERE SN=?";
                    sc_OleDb.Parameters.AddWithValue("@DefaultAgent", chkDefaultAgent.Checked);
                    // When the box is unticked, the combo was cleared, so an empty seq is stored.
                    sc_OleDb.Parameters.AddWithValue("@seq", comboSeq.Text);
                    sc_OleDb.Parameters.AddWithValue("@CerNo", txtCerNo.Text);
                    sc_OleDb.Parameters.AddWithValue("@ID", txtID.Text);
                    sc_OleDb.Parameters.AddWithValue("@lastname_c", txtLastname_c.Text);
                    sc_OleDb.Parameters.AddWithValue("@firstname_c", txtFirstname_c.Text);
                    sc_OleDb.Parameters.AddWithValue("@postcode_c", txtPostcode_c.Text);
                    sc_OleDb.Parameters.AddWithValue("@address_c", txtAddress_c.Text);
                    sc_OleDb.Parameters.AddWithValue("@phone", txtPhone.Text);
                    sc_OleDb.Parameters.AddWithValue("@fax", txtFax.Text);
                    sc_OleDb.Parameters.AddWithValue("@cellphone", txtCellphone.Text);
                    sc_OleDb.Parameters.AddWithValue("@email", txtEmail.Text);
                    sc_OleDb.Parameters.AddWithValue("@memo1", txtMemo.Text);
                    sc_OleDb.Parameters.AddWithValue("@SN", SerialNum);
                    sc_OleDb.ExecuteNonQuery();
                    MessageBox.Show("修改成功!!", "成功", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Restores the markers only after a successful write, so messages from a
                    // failed attempt stay visible.
                    RefreshLabel();
                    return true;
                }
                catch (OleDbException eO)
                {
                    // This one error code is reported to the user as a record that already exists.
                    // Any other OLE DB error shows its own message.
                    if (eO.ErrorCode == -2147467259)
                    {
                        MessageBox.Show("資料已存在!!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else
                    {
                        MessageBox.Show(eO.Message, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }

                    return false;
                }
                catch (Exception eG)
                {
                    MessageBox.Show(eG.Message, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);

                    return false;
                }
            }
            else
            {
                MessageBox.Show("修改失敗!!", "失敗", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Puts back the "*" markers and hides the default-agent message. The visibility that SAVE
        /// set on the ID and address labels is left as it is.
        /// </summary>
        public void RefreshLabel()
        {
            lbValAgent.Visible = false;
            lbValID.Text = "*";
            lbValName_c.Text = "*";
            lbValPostcode_c.Text = "*";
            lbValAddress_c.Text = "*";
            lbValPhone.Text = "*";

        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// This also fires when LoadData sets Checked, so a loaded default agent shows its order
        /// combo.
        /// </summary>
        private void chkDefaultAgent_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDefaultAgent.Checked)
            {
                lbSeq.Visible = true;
                comboSeq.Visible = true;
            }
            else
            {
                lbSeq.Visible = false;
                comboSeq.Visible = false;
                // Clearing the combo here means an agent that is not a default is saved with an
                // empty seq.
                comboSeq.Text = "";
            }

        }
    }
}
