/*
 * Collects one agent record (ID, certificate number, Chinese name, postcode, address, phone and
 * optional contacts) and inserts it into the agent table through a connection from
 * Lib1.GetConnection. The OK button and the next-record button both run SAVE. SAVE normalises the
 * input, runs every validation, marks failures in red labels beside the fields, and inserts only
 * when all checks pass. After a successful save, OK closes the dialog, while next-record keeps it
 * open and blanks the text boxes. The database location given to the constructor is kept in static
 * fields that the handlers pass back into SAVE.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Collections.Generic;
using Book.Lib;
using log4net;

namespace Book.Forms
{
    public class BookAddAgent : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so every instance shares it: constructing another BookAddAgent overwrites the
        /// value for all open forms. The constructor sets it together with txtPathfile, and every
        /// save passes both to Lib1.GetConnection.
        /// </summary>
        public static string ADDRESSBOOK;
        /// <summary>
        /// Adapter used only for the default-agent count query in SAVE.
        /// </summary>
        private OleDbDataAdapter _SqlApr = new OleDbDataAdapter();
        public static string txtPathfile; //20210615儲存在本機
        /// <summary>
        /// InitializeComponent must run first so the controls exist before anything touches them.
        /// The two connection arguments are then stored in the static fields.
        /// </summary>
        public BookAddAgent(string ADDRESSBOOK, string txtPathfile)
        {
            //
            // 此為 Windows Form 設計工具支援所必需的
            //
            InitializeComponent();
            BookAddAgent.ADDRESSBOOK = ADDRESSBOOK;
            BookAddAgent.txtPathfile = txtPathfile;
        }

        /// <summary>
        /// The order combo only matters for default agents, so it is shown only while the box is
        /// checked.
        /// </summary>
        private void chkDefaultAgent_CheckedChanged(object sender, EventArgs e)//檔選[新增預設聯絡人]->出現顯示順序下拉式選單
        {
            if (chkDefaultAgent.Checked)//勾選[新增預設聯絡人]
            {
                lbSeq.Visible = true;
                comboSeq.Visible = true;
            }
            else//取消勾選[新增預設聯絡人]
            {
                lbSeq.Visible = false;
                comboSeq.Visible = false;
                // Clearing the text selects the empty list item, so an unchecked record is saved
                // with an empty seq rather than a stale order number.
                comboSeq.Text = "";
            }
        }

        /// <summary>
        /// Setting DialogResult closes a modally shown form. On a failed save it is left unset, so
        /// the user can correct the fields.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (SAVE(ADDRESSBOOK, txtPathfile))
            {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns true only after a row has been inserted. Validation does not stop at the first
        /// error: every check runs and sets its own label, so the user sees all problems at once.
        /// The parameters shadow the static fields of the same names.
        /// </summary>
        public bool SAVE(string ADDRESSBOOK, string txtPathfile)
        {
            txtCerNo.Text = Lib1.ToNchr(txtCerNo.Text);//1000414凡為全型字母都轉半型!!
            // Upper-casing happens before the format checks below, so a lowercase leading letter
            // still passes.
            txtID.Text = txtID.Text.ToUpper();
            bool blnOK = true;//判斷能不能存檔
            //------檢核開始---------------------------------------------
            if (chkDefaultAgent.Checked)//勾選[新增預設聯絡人]
            {
                // Counts the default agents already stored. With two stored, a third is allowed.
                // With three, the save is refused and the label lists their names, e.g.
                // "[AB][CD][EF]".
                DataTable dtSeq = new DataTable();
                _SqlApr.SelectCommand = new OleDbCommand("SELECT lastname_c+firstname_c as name_c FROM agent WHERE DefaultAgent=true;", Lib1.GetConnection(ADDRESSBOOK, txtPathfile));
                _SqlApr.Fill(dtSeq);
                _SqlApr.Dispose();
                if (dtSeq.Rows.Count >= 3)//已經3筆了不能再新增
                {
                    blnOK = false;
                    string strname_c = string.Empty;
                    foreach (DataRow dr in dtSeq.Rows)
                    {
                        strname_c = strname_c + "[" + dr["name_c"] + "]";
                    }
                    lbValAgent.Visible = true;
                    lbValAgent.Text = "[預設代理人]最多三筆!!已有" + strname_c;
                }
            }

            // An empty ID skips the format check. Otherwise the ID is accepted if either of the
            // two Lib1 checks passes.
            if (txtID.Text.Trim() == "")
            {
                blnOK = false;
                lbValID.Text = "不可為空!!";
            }
            else if (!Lib1.isIdentificationId(txtID.Text) && !Lib1.isValidStayId(txtID.Text))
            {
                blnOK = false;
                lbValID.Visible = true;
                lbValID.Text = "ID格式有誤!!";
            }


            {
                // The two name parts are length-checked together. For example, 100 + 40 characters
                // gives 140, which is over the 133 limit even though each box allows 133 on its
                // own.
                if (txtLastname_c.Text.Length > 0 || txtFirstname_c.Text.Length > 0)
                {
                    string name_c = txtLastname_c.Text + txtFirstname_c.Text;
                    if (name_c.Length > 133)
                    {
                        blnOK = false;
                        lbValName_c.Text = "中文姓名長度限制133字元!!!";
                    }
                }
                else
                {
                    blnOK = false;
                    lbValName_c.Text = "不可為空!!";
                }


                if (txtPostcode_c.Text.Trim() == "")
                {
                    blnOK = false;
                    lbValPostcode_c.Text = "不可為空!!";
                }
                if (txtAddress_c.Text.Trim() == "")
                {
                    blnOK = false;
                    lbValAddress_c.Text = "不可為空!!";
                }
                if (txtPhone.Text.Trim() == "")
                {
                    blnOK = false;
                    lbValPhone.Text = "不可為空!!";
                }


                // The postcode/address check runs only when both fields are filled, because the
                // empty cases were already reported above.
                if (txtPostcode_c.Text.Trim() != "" && txtAddress_c.Text.Trim()!="")
                {
                    string result = Lib1.ValidTwAddressZipCode(txtPostcode_c.Text, txtAddress_c.Text);
                    if (result != "OK")
                    {
                        DialogResult dr = MessageBox.Show("［中文地址］或［郵遞區號］欄位格式填寫錯誤：" + Environment.NewLine +
                            result + Environment.NewLine + "是否停止?", "檢核", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        // Answering No leaves blnOK unchanged, so the record can still be saved
                        // with a postcode/address pair the check rejected.
                        if (dr == DialogResult.Yes)
                        {
                            blnOK = false;
                            lbValAddress_c.Visible = true;
                            lbValAddress_c.Text = result;
                        }
                    }
                }



                if (txtLastname_c.Text.Length > 0 || txtFirstname_c.Text.Length > 0)
                {
                    int num = txtLastname_c.Text.Length + txtFirstname_c.Text.Length;
                    if (num > 133)
                    {
                        blnOK = false;
                        lbValName_c.Text = "中文姓名長度限制133字元!!!";//67中文
                    }
                }


                //---------檢核結束--------------------------------------------
                if (blnOK)//可以存檔
                {
                    // OleDb binds ? placeholders by position, not by name, so the AddWithValue
                    // calls must stay in the same order as the column list.
                    try
                    {
                        OleDbCommand cmd = new OleDbCommand();
                        cmd.Connection = Lib1.GetConnection(ADDRESSBOOK, txtPathfile);
                        cmd.CommandText = "INSERT INTO agent ( DefaultAgent, seq, CerNo, ID, lastname_c, firstname_c, postcode_c, address_c, phone, fax, cellphone, email, memo1) " +
                        " VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?)";
                        cmd.Parameters.AddWithValue("@DefaultAgent", chkDefaultAgent.Checked);
                        cmd.Parameters.AddWithValue("@seq", comboSeq.Text);
                        cmd.Parameters.AddWithValue("@CerNo", txtCerNo.Text);
                        cmd.Parameters.AddWithValue("@ID", txtID.Text);
                        cmd.Parameters.AddWithValue("@lastname_c", txtLastname_c.Text);
                        cmd.Parameters.AddWithValue("@firstname_c", txtFirstname_c.Text);
                        cmd.Parameters.AddWithValue("@postcode_c", txtPostcode_c.Text);
                        cmd.Parameters.AddWithValue("@address_c", txtAddress_c.Text);
                        cmd.Parameters.AddWithValue("@phone", txtPhone.Text);
                        cmd.Parameters.AddWithValue("@fax", txtFax.Text);
                        cmd.Parameters.AddWithValue("@cellphone", txtCellphone.Text);
                        cmd.Parameters.AddWithValue("@email", txtEmail.Text);
                        cmd.Parameters.AddWithValue("@memo1", txtMemo.Text);
                        cmd.ExecuteNonQuery();
                        MessageBox.Show("新增成功!!", "成功", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Messages written by earlier failed attempts stay in the labels until
                        // this call resets them after a successful insert.
                        RefreshLabel();
                        return true;
                    }
                    catch (OleDbException e)
                    {
                        // Only this error code gets the already-exists message. Any other
                        // OleDbException shows its own text, and other exceptions are caught
                        // below; every failure returns false.
                        if (e.ErrorCode == -2147467259)//唯一
                        {
                            MessageBox.Show("資料已存在!!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(e.Message, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return false;
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(exc.Message, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                else//有誤
                {
                    MessageBox.Show("新增失敗!!", "失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }//不可存檔
            }
        }//SAVE

        /// <summary>
        /// Puts the validation labels back to the plain asterisk and hides the default-agent
        /// warning. It does not touch lbValCerNo.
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

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel; //離開視窗
        }

        /// <summary>
        /// Saves the same way as OK but keeps the dialog open for another entry.
        /// </summary>
        private void btnNext_Click(object sender, System.EventArgs e)
        {
            if (SAVE(ADDRESSBOOK, txtPathfile))
            {
                // Only text boxes placed directly on the form are blanked. The checkbox and the
                // order combo keep their values, so consecutive entries keep the default-agent
                // setting.
                foreach (Control ctl in this.Controls)//將控制項設定為空
                {
                    if (ctl is TextBox)
                    {
                        ctl.Text = "";
                    }
                }
            }
        }//btnNext_Click end

        #region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose. The base form then
            // releases its controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// Designer layout. It creates the controls and sets the maximum lengths that bound input
        /// (ID 10, certificate number 5, each name part 133, postcode 6). It wires the checkbox and
        /// the three button handlers, and hides the order label, the order combo and the agent
        /// warning until they are needed.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.lbMemo = new System.Windows.Forms.Label();
            this.chkDefaultAgent = new System.Windows.Forms.CheckBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lbEmail = new System.Windows.Forms.Label();
            this.txtCellphone = new System.Windows.Forms.TextBox();
            this.lbCellphone = new System.Windows.Forms.Label();
            this.txtFax = new System.Windows.Forms.TextBox();
            this.lbFax = new System.Windows.Forms.Label();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.lbPhone = new System.Windows.Forms.Label();
            this.txtAddress_c = new System.Windows.Forms.TextBox();
            this.lbAddress_c = new System.Windows.Forms.Label();
            this.txtPostcode_c = new System.Windows.Forms.TextBox();
            this.lbPostcode_c = new System.Windows.Forms.Label();
            this.lbName_c = new System.Windows.Forms.Label();
            this.txtID = new System.Windows.Forms.TextBox();
            this.lbID = new System.Windows.Forms.Label();
            this.txtCerNo = new System.Windows.Forms.TextBox();
            this.lbCerNo = new System.Windows.Forms.Label();
            this.lbSeq = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFirstname_c = new System.Windows.Forms.TextBox();
            this.txtLastname_c = new System.Windows.Forms.TextBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.lbValAgent = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.comboSeq = new System.Windows.Forms.ComboBox();
            this.lbValCerNo = new System.Windows.Forms.Label();
            this.lbValID = new System.Windows.Forms.Label();
            this.lbValName_c = new System.Windows.Forms.Label();
            this.lbValPostcode_c = new System.Windows.Forms.Label();
            this.lbValAddress_c = new System.Windows.Forms.Label();
            this.lbValPhone = new System.Windows.Forms.Label();
            this.lbExaPhone = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new System.Drawing.Point(69, 305);
            this.txtMemo.MaxLength = 50;
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(244, 51);
            this.txtMemo.TabIndex = 13;
            // 
            // lbMemo
            // 
            this.lbMemo.AutoSize = true;
            this.lbMemo.Location = new System.Drawing.Point(12, 308);
            this.lbMemo.Name = "lbMemo";
            this.lbMemo.Size = new System.Drawing.Size(29, 12);
            this.lbMemo.TabIndex = 69;
            this.lbMemo.Text = "備註";
            // 
            // chkDefaultAgent
            // 
            this.chkDefaultAgent.AutoSize = true;
            this.chkDefaultAgent.Location = new System.Drawing.Point(12, 13);
            this.chkDefaultAgent.Name = "chkDefaultAgent";
            this.chkDefaultAgent.Size = new System.Drawing.Size(84, 16);
            this.chkDefaultAgent.TabIndex = 1;
            this.chkDefaultAgent.Text = "預設代理人";
            this.chkDefaultAgent.UseVisualStyleBackColor = true;
            this.chkDefaultAgent.CheckedChanged += new System.EventHandler(this.chkDefaultAgent_CheckedChanged);
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(69, 277);
            this.txtEmail.MaxLength = 40;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(167, 22);
            this.txtEmail.TabIndex = 12;
            // 
            // lbEmail
            // 
            this.lbEmail.AutoSize = true;
            this.lbEmail.Location = new System.Drawing.Point(10, 281);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new System.Drawing.Size(36, 12);
            this.lbEmail.TabIndex = 66;
            this.lbEmail.Text = "E-mail";
            // 
            // txtCellphone
            // 
            this.txtCellphone.Location = new System.Drawing.Point(69, 249);
            this.txtCellphone.MaxLength = 10;
            this.txtCellphone.Name = "txtCellphone";
            this.txtCellphone.Size = new System.Drawing.Size(167, 22);
            this.txtCellphone.TabIndex = 11;
            // 
            // lbCellphone
            // 
            this.lbCellphone.AutoSize = true;
            this.lbCellphone.Location = new System.Drawing.Point(10, 253);
            this.lbCellphone.Name = "lbCellphone";
            this.lbCellphone.Size = new System.Drawing.Size(29, 12);
            this.lbCellphone.TabIndex = 64;
            this.lbCellphone.Text = "手機";
            // 
            // txtFax
            // 
            this.txtFax.Location = new System.Drawing.Point(69, 221);
            this.txtFax.MaxLength = 20;
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(167, 22);
            this.txtFax.TabIndex = 10;
            // 
            // lbFax
            // 
            this.lbFax.AutoSize = true;
            this.lbFax.Location = new System.Drawing.Point(10, 225);
            this.lbFax.Name = "lbFax";
            this.lbFax.Size = new System.Drawing.Size(29, 12);
            this.lbFax.TabIndex = 62;
            this.lbFax.Text = "傳真";
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(69, 193);
            this.txtPhone.MaxLength = 20;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(167, 22);
            this.txtPhone.TabIndex = 9;
            // 
            // lbPhone
            // 
            this.lbPhone.AutoSize = true;
            this.lbPhone.Location = new System.Drawing.Point(10, 197);
            this.lbPhone.Name = "lbPhone";
            this.lbPhone.Size = new System.Drawing.Size(29, 12);
            this.lbPhone.TabIndex = 60;
            this.lbPhone.Text = "電話";
            // 
            // txtAddress_c
            // 
            this.txtAddress_c.Location = new System.Drawing.Point(69, 150);
            this.txtAddress_c.MaxLength = 50;
            this.txtAddress_c.Multiline = true;
            this.txtAddress_c.Name = "txtAddress_c";
            this.txtAddress_c.Size = new System.Drawing.Size(244, 37);
            this.txtAddress_c.TabIndex = 8;
            // 
            // lbAddress_c
            // 
            this.lbAddress_c.AutoSize = true;
            this.lbAddress_c.Location = new System.Drawing.Point(10, 154);
            this.lbAddress_c.Name = "lbAddress_c";
            this.lbAddress_c.Size = new System.Drawing.Size(53, 12);
            this.lbAddress_c.TabIndex = 58;
            this.lbAddress_c.Text = "中文地址";
            // 
            // txtPostcode_c
            // 
            this.txtPostcode_c.Location = new System.Drawing.Point(69, 122);
            this.txtPostcode_c.MaxLength = 6;
            this.txtPostcode_c.Name = "txtPostcode_c";
            this.txtPostcode_c.Size = new System.Drawing.Size(167, 22);
            this.txtPostcode_c.TabIndex = 7;
            // 
            // lbPostcode_c
            // 
            this.lbPostcode_c.AutoSize = true;
            this.lbPostcode_c.Location = new System.Drawing.Point(10, 126);
            this.lbPostcode_c.Name = "lbPostcode_c";
            this.lbPostcode_c.Size = new System.Drawing.Size(53, 12);
            this.lbPostcode_c.TabIndex = 56;
            this.lbPostcode_c.Text = "郵遞區號";
            // 
            // lbName_c
            // 
            this.lbName_c.AutoSize = true;
            this.lbName_c.Location = new System.Drawing.Point(10, 98);
            this.lbName_c.Name = "lbName_c";
            this.lbName_c.Size = new System.Drawing.Size(53, 12);
            this.lbName_c.TabIndex = 54;
            this.lbName_c.Text = "中文姓名";
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(69, 66);
            this.txtID.MaxLength = 10;
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(167, 22);
            this.txtID.TabIndex = 4;
            // 
            // lbID
            // 
            this.lbID.AutoSize = true;
            this.lbID.Location = new System.Drawing.Point(10, 70);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(17, 12);
            this.lbID.TabIndex = 52;
            this.lbID.Text = "ID";
            // 
            // txtCerNo
            // 
            this.txtCerNo.Location = new System.Drawing.Point(69, 38);
            this.txtCerNo.MaxLength = 5;
            this.txtCerNo.Name = "txtCerNo";
            this.txtCerNo.Size = new System.Drawing.Size(167, 22);
            this.txtCerNo.TabIndex = 3;
            // 
            // lbCerNo
            // 
            this.lbCerNo.AutoSize = true;
            this.lbCerNo.Location = new System.Drawing.Point(10, 42);
            this.lbCerNo.Name = "lbCerNo";
            this.lbCerNo.Size = new System.Drawing.Size(53, 12);
            this.lbCerNo.TabIndex = 50;
            this.lbCerNo.Text = "證書字號";
            // 
            // lbSeq
            // 
            this.lbSeq.AutoSize = true;
            this.lbSeq.Location = new System.Drawing.Point(97, 14);
            this.lbSeq.Name = "lbSeq";
            this.lbSeq.Size = new System.Drawing.Size(29, 12);
            this.lbSeq.TabIndex = 74;
            this.lbSeq.Text = "順序";
            this.lbSeq.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(142, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(8, 12);
            this.label2.TabIndex = 98;
            this.label2.Text = ",";
            // 
            // txtFirstname_c
            // 
            this.txtFirstname_c.Location = new System.Drawing.Point(153, 95);
            this.txtFirstname_c.MaxLength = 133;
            this.txtFirstname_c.Name = "txtFirstname_c";
            this.txtFirstname_c.Size = new System.Drawing.Size(83, 22);
            this.txtFirstname_c.TabIndex = 6;
            // 
            // txtLastname_c
            // 
            this.txtLastname_c.Location = new System.Drawing.Point(69, 95);
            this.txtLastname_c.MaxLength = 133;
            this.txtLastname_c.Name = "txtLastname_c";
            this.txtLastname_c.Size = new System.Drawing.Size(67, 22);
            this.txtLastname_c.TabIndex = 5;
            // 
            // btnNext
            // 
            this.btnNext.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnNext.Image = global::Book.Properties.Resources.Add;
            this.btnNext.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNext.Location = new System.Drawing.Point(116, 381);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(125, 40);
            this.btnNext.TabIndex = 15;
            this.btnNext.Text = "新增下一筆";
            this.btnNext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lbValAgent
            // 
            this.lbValAgent.AutoSize = true;
            this.lbValAgent.ForeColor = System.Drawing.Color.Red;
            this.lbValAgent.Location = new System.Drawing.Point(179, 9);
            this.lbValAgent.MaximumSize = new System.Drawing.Size(180, 0);
            this.lbValAgent.Name = "lbValAgent";
            this.lbValAgent.Size = new System.Drawing.Size(0, 12);
            this.lbValAgent.TabIndex = 119;
            this.lbValAgent.Visible = false;
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnExit.Image = global::Book.Properties.Resources.Delete;
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExit.Location = new System.Drawing.Point(262, 381);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(80, 40);
            this.btnExit.TabIndex = 16;
            this.btnExit.Text = "離開";
            this.btnExit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnOK.Image = global::Book.Properties.Resources.Accept;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOK.Location = new System.Drawing.Point(15, 381);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 40);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "確定";
            this.btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // comboSeq
            // 
            this.comboSeq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSeq.FormattingEnabled = true;
            this.comboSeq.Items.AddRange(new object[] {
            "",
            "1",
            "2",
            "3"});
            this.comboSeq.Location = new System.Drawing.Point(125, 10);
            this.comboSeq.Name = "comboSeq";
            this.comboSeq.Size = new System.Drawing.Size(50, 20);
            this.comboSeq.TabIndex = 120;
            this.comboSeq.Visible = false;
            // 
            // lbValCerNo
            // 
            this.lbValCerNo.AutoSize = true;
            this.lbValCerNo.ForeColor = System.Drawing.Color.Red;
            this.lbValCerNo.Location = new System.Drawing.Point(238, 42);
            this.lbValCerNo.MaximumSize = new System.Drawing.Size(160, 0);
            this.lbValCerNo.Name = "lbValCerNo";
            this.lbValCerNo.Size = new System.Drawing.Size(11, 12);
            this.lbValCerNo.TabIndex = 122;
            this.lbValCerNo.Text = "*";
            this.lbValCerNo.Visible = false;
            // 
            // lbValID
            // 
            this.lbValID.AutoSize = true;
            this.lbValID.ForeColor = System.Drawing.Color.Red;
            this.lbValID.Location = new System.Drawing.Point(238, 70);
            this.lbValID.MaximumSize = new System.Drawing.Size(160, 0);
            this.lbValID.Name = "lbValID";
            this.lbValID.Size = new System.Drawing.Size(11, 12);
            this.lbValID.TabIndex = 123;
            this.lbValID.Text = "*";
            // 
            // lbValName_c
            // 
            this.lbValName_c.AutoSize = true;
            this.lbValName_c.ForeColor = System.Drawing.Color.Red;
            this.lbValName_c.Location = new System.Drawing.Point(238, 99);
            this.lbValName_c.MaximumSize = new System.Drawing.Size(130, 0);
            this.lbValName_c.Name = "lbValName_c";
            this.lbValName_c.Size = new System.Drawing.Size(11, 12);
            this.lbValName_c.TabIndex = 124;
            this.lbValName_c.Text = "*";
            // 
            // lbValPostcode_c
            // 
            this.lbValPostcode_c.AutoSize = true;
            this.lbValPostcode_c.ForeColor = System.Drawing.Color.Red;
            this.lbValPostcode_c.Location = new System.Drawing.Point(238, 126);
            this.lbValPostcode_c.MaximumSize = new System.Drawing.Size(160, 0);
            this.lbValPostcode_c.Name = "lbValPostcode_c";
            this.lbValPostcode_c.Size = new System.Drawing.Size(11, 12);
            this.lbValPostcode_c.TabIndex = 125;
            this.lbValPostcode_c.Text = "*";
            // 
            // lbValAddress_c
            // 
            this.lbValAddress_c.AutoSize = true;
            this.lbValAddress_c.ForeColor = System.Drawing.Color.Red;
            this.lbValAddress_c.Location = new System.Drawing.Point(315, 155);
            this.lbValAddress_c.MaximumSize = new System.Drawing.Size(160, 0);
            this.lbValAddress_c.Name = "lbValAddress_c";
            this.lbValAddress_c.Size = new System.Drawing.Size(11, 12);
            this.lbValAddress_c.TabIndex = 126;
            this.lbValAddress_c.Text = "*";
            // 
            // lbValPhone
            // 
            this.lbValPhone.AutoSize = true;
            this.lbValPhone.ForeColor = System.Drawing.Color.Red;
            this.lbValPhone.Location = new System.Drawing.Point(238, 195);
            this.lbValPhone.MaximumSize = new System.Drawing.Size(160, 0);
            this.lbValPhone.Name = "lbValPhone";
            this.lbValPhone.Size = new System.Drawing.Size(11, 12);
            this.lbValPhone.TabIndex = 127;
            this.lbValPhone.Text = "*";
            // 
            // lbExaPhone
            // 
            this.lbExaPhone.AutoSize = true;
            this.lbExaPhone.Location = new System.Drawing.Point(237, 203);
            this.lbExaPhone.Name = "lbExaPhone";
            this.lbExaPhone.Size = new System.Drawing.Size(128, 12);
            this.lbExaPhone.TabIndex = 186;
            this.lbExaPhone.Text = "(範例:02-12345678#123)";
            // 
            // BookAddAgent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 436);
            this.Controls.Add(this.lbExaPhone);
            this.Controls.Add(this.lbValPhone);
            this.Controls.Add(this.lbValAddress_c);
            this.Controls.Add(this.lbValPostcode_c);
            this.Controls.Add(this.lbValName_c);
            this.Controls.Add(this.lbValID);
            this.Controls.Add(this.lbValCerNo);
            this.Controls.Add(this.comboSeq);
            this.Controls.Add(this.lbValAgent);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFirstname_c);
            this.Controls.Add(this.txtLastname_c);
            this.Controls.Add(this.lbSeq);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.lbMemo);
            this.Controls.Add(this.chkDefaultAgent);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lbEmail);
            this.Controls.Add(this.txtCellphone);
            this.Controls.Add(this.lbCellphone);
            this.Controls.Add(this.txtFax);
            this.Controls.Add(this.lbFax);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.lbPhone);
            this.Controls.Add(this.txtAddress_c);
            this.Controls.Add(this.lbAddress_c);
            this.Controls.Add(this.txtPostcode_c);
            this.Controls.Add(this.lbPostcode_c);
            this.Controls.Add(this.lbName_c);
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.lbID);
            this.Controls.Add(this.txtCerNo);
            this.Controls.Add(this.lbCerNo);
            this.Name = "BookAddAgent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新增代理人";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        /// <summary>
        /// Controls created by InitializeComponent. The lbVal* labels carry the red validation
        /// messages that SAVE writes and RefreshLabel resets.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtMemo;
        private System.Windows.Forms.Label lbMemo;
        private System.Windows.Forms.CheckBox chkDefaultAgent;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lbEmail;
        private System.Windows.Forms.TextBox txtCellphone;
        private System.Windows.Forms.Label lbCellphone;
        private System.Windows.Forms.TextBox txtFax;
        private System.Windows.Forms.Label lbFax;
        private System.Windows.Forms.TextBox txtPhone;
        private System.Windows.Forms.Label lbPhone;
        private System.Windows.Forms.TextBox txtAddress_c;
        private System.Windows.Forms.Label lbAddress_c;
        private System.Windows.Forms.TextBox txtPostcode_c;
        private System.Windows.Forms.Label lbPostcode_c;
        private System.Windows.Forms.Label lbName_c;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lbID;
        private System.Windows.Forms.TextBox txtCerNo;
        private System.Windows.Forms.Label lbCerNo;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lbSeq;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtFirstname_c;
        private System.Windows.Forms.TextBox txtLastname_c;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label lbValAgent;
        private System.Windows.Forms.ComboBox comboSeq;
        private System.Windows.Forms.Label lbValCerNo;
        private System.Windows.Forms.Label lbValID;
        private System.Windows.Forms.Label lbValName_c;
        private System.Windows.Forms.Label lbValPostcode_c;
        private System.Windows.Forms.Label lbValAddress_c;
        private System.Windows.Forms.Label lbValPhone;
        private Label lbExaPhone;
    }
}
