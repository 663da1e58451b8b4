/*
 * Drives the member and agent add and modify dialogs as the user would. Each test fills private
 * controls found by reflection, calls SAVE while Answering closes and records every message box,
 * then checks the texts shown, the validation labels and the rows in the book copy. It covers a
 * first save and a duplicate refusal, rejected ID and company numbers, loading and changing a
 * stored member or agent, a kind change that ticks Applicant, and the three-default-agent limit.
 */
using System.Windows.Forms;
using Book.Forms;
using Xunit;

namespace Tests.Book
{
    public class DialogSaveTests : BookTest
    {
        /// <summary>
        /// This address and postcode 100 pass the zip code check in Lib1Tests, so only the field
        /// under test can fail.
        /// </summary>
        private const string Addr = "臺北市中正區重慶南路一段122號";

        /// <summary>
        /// Fills a new add-member form with kind index 0 (saved as kind "1") and Applicant ticked.
        /// The country is never set, but the saved row is expected to carry Taiwan.
        /// </summary>
        private static BookAddMem Person(string id)
        {
            var f = new BookAddMem("1", null);
            C<TextBox>(f, "txtCustomerID").Text = "C001";
            C<ComboBox>(f, "comboKind").SelectedIndex = 0;
            C<CheckBox>(f, "chkApplicant").Checked = true;
            C<TextBox>(f, "txtID").Text = id;
            C<TextBox>(f, "txtLastname_c").Text = "王";
            C<TextBox>(f, "txtFirstname_c").Text = "小明";
            C<TextBox>(f, "txtPostcode_c").Text = "100";
            C<TextBox>(f, "txtAddress_c").Text = Addr;
            return f;
        }

        [Fact]
        public void AddMember_SavesPersonUnderTaiwanThenRefusesTheSameOne()
        {
            bool saved = false, again = true;
            // Exactly one message box is expected, and SAVE must return true.
            Assert.Equal(new[] { "新增成功!!" }, Answering(() => saved = Person("A123456789").SAVE("1", null)));
            Assert.True(saved);
            // The surname and given name are joined in SQL, so one column holds "王小明". country and
            // livingcountry both come out as Taiwan.
            var row = Sql("SELECT kind, Applicant, Inventor, country, livingcountry, lastname_c || firstname_c AS n FROM addressbook").Rows[0];
            Assert.Equal(new object[] { "1", true, false, "TW中華民國", "TW中華民國", "王小明" }, row.ItemArray);

            // A second form with the same ID is refused with "資料已存在!!", returns false and writes
            // no second row.
            Assert.Equal(new[] { "資料已存在!!" }, Answering(() => again = Person("A123456789").SAVE("1", null)));
            Assert.False(again);
            Assert.Equal(1, Sql("SELECT * FROM addressbook").Rows.Count);
        }

        [Fact]
        public void AddMember_RejectsBadPersonalIdAndCompanyNumber()
        {
            // This ID fails the check digit (see Lib1Tests), so the save fails and lbValID asks
            // for the personal ID.
            BookAddMem f = Person("A123456788");
            Assert.Equal(new[] { "新增失敗!!" }, Answering(() => f.SAVE("1", null)));
            Assert.Equal("請填身分證字號!!", C<Label>(f, "lbValID").Text);

            // Kind index 1 needs the organisation and representative names, which are filled here.
            // The number 22099132 fails COIDCHECK, so lbValID asks for the company number instead.
            f = Person("22099132");
            C<ComboBox>(f, "comboKind").SelectedIndex = 1;
            C<TextBox>(f, "txtOrgname_c").Text = "大同股份有限公司";
            C<TextBox>(f, "txtRepLastname_c").Text = "林大同";
            Assert.Equal(new[] { "新增失敗!!" }, Answering(() => f.SAVE("1", null)));
            Assert.Equal("請填統一編號!!", C<Label>(f, "lbValID").Text);
            // Neither failed save may leave a row behind.
            Assert.Equal(0, Sql("SELECT * FROM addressbook").Rows.Count);
        }

        /// <summary>
        /// Inserts one Taiwan member directly with the given Applicant and Inventor flags and an
        /// empty given name. It returns the new row's SN, read back as max(SN), as text.
        /// </summary>
        private string Member(bool applicant, bool inventor)
        {
            Sql("INSERT INTO addressbook (CustomerID, kind, Applicant, Inventor, country, id, lastname_c, firstname_c, livingcountry, postcode_c, address_c) " +
                "VALUES ('C001', '1', @p0, @p1, 'TW中華民國', 'A123456789', '王', '', 'TW中華民國', '100', @p2)", applicant, inventor, Addr);
            return Sql("SELECT max(SN) FROM addressbook").Rows[0][0].ToString();
        }

        /// <summary>
        /// Builds a modify form in the order the test relies on: SetDelete first, then LoadData
        /// with the member's SN.
        /// </summary>
        private static BookModMem Modify(string sn)
        {
            var f = new BookModMem("1", null);
            f.SetDelete("1");
            f.LoadData(sn, "1", null);
            return f;
        }

        /// <summary>A Taiwan national may give the surname alone; the form must see TW at its own index.</summary>
        [Fact]
        public void ModifyMember_LoadsTaiwanMemberAndSavesTheChange()
        {
            string sn = Member(true, false);
            BookModMem f = Modify(sn);
            // The country combo must show Taiwan after loading a member whose given name is empty.
            Assert.Equal("TW中華民國", C<ComboBox>(f, "comboCountry").Text);
            C<TextBox>(f, "txtPhone").Text = "02-23456789";
            bool saved = false;
            Assert.Equal(new[] { "修改成功!!" }, Answering(() => saved = f.SAVE("1", null)));
            Assert.True(saved);
            // Only the phone was changed, and the stored row must carry the new number.
            Assert.Equal("02-23456789", Sql("SELECT phone FROM addressbook WHERE SN=@p0", sn).Rows[0][0]);
        }

        [Fact]
        public void ModifyMember_KindChangedToOrganisationTicksApplicant()
        {
            // The member is stored as inventor only; choosing kind index 1 must tick Applicant at
            // once, before any save.
            BookModMem f = Modify(Member(false, true));
            C<ComboBox>(f, "comboKind").SelectedIndex = 1;
            Assert.True(C<CheckBox>(f, "chkApplicant").Checked);
        }

        /// <summary>
        /// Fills a new add-agent form marked as default agent, with a valid certificate number and
        /// contact details.
        /// </summary>
        private static BookAddAgent Agent(string id)
        {
            var f = new BookAddAgent("1", null);
            C<CheckBox>(f, "chkDefaultAgent").Checked = true;
            C<TextBox>(f, "txtCerNo").Text = "12345";
            C<TextBox>(f, "txtID").Text = id;
            C<TextBox>(f, "txtLastname_c").Text = "李";
            C<TextBox>(f, "txtFirstname_c").Text = "四";
            C<TextBox>(f, "txtPostcode_c").Text = "106";
            C<TextBox>(f, "txtAddress_c").Text = "臺北市大安區復興南路一段390號";
            C<TextBox>(f, "txtPhone").Text = "02-27001234";
            return f;
        }

        [Fact]
        public void AddAgent_SavesDefaultAgentAndRefusesAFourthDefault()
        {
            Assert.Equal(new[] { "新增成功!!" }, Answering(() => Agent("B123456780").SAVE("1", null)));
            // The first default agent is stored with its flag, certificate number and surname.
            Assert.Equal(new object[] { true, "12345", "李" }, Sql("SELECT DefaultAgent, CerNo, lastname_c FROM agent").Rows[0].ItemArray);

            // Two more default agents are inserted directly, making three, so a fourth is refused.
            Sql("INSERT INTO agent (DefaultAgent, ID, lastname_c, firstname_c) VALUES (1, 'X1', '甲', '一'), (1, 'X2', '乙', '二')");
            BookAddAgent f = Agent("A800000014");
            Assert.Equal(new[] { "新增失敗!!" }, Answering(() => f.SAVE("1", null)));
            // The refusal names the three existing default agents in insertion order, each as
            // surname plus given name.
            Assert.Equal("[預設代理人]最多三筆!!已有[李四][甲一][乙二]", C<Label>(f, "lbValAgent").Text);
        }

        [Fact]
        public void ModifyAgent_LoadsAgentAndSavesTheChange()
        {
            Sql("INSERT INTO agent (DefaultAgent, seq, ID, lastname_c, firstname_c, postcode_c, address_c, phone) " +
                "VALUES (1, '1', 'B123456780', '李', '四', '106', '臺北市大安區復興南路一段390號', '02-27001234')");
            // The SN is read back so the modify form can load this agent.
            string sn = Sql("SELECT SN FROM agent").Rows[0][0].ToString();
            var f = new BookModAgent("1", null);
            f.SetDelete("1");
            f.LoadData(sn, "1", null);
            // The stored default-agent flag must reach the checkbox when the agent is loaded.
            Assert.True(C<CheckBox>(f, "chkDefaultAgent").Checked);
            C<TextBox>(f, "txtPhone").Text = "02-27005678";
            Assert.Equal(new[] { "修改成功!!" }, Answering(() => f.SAVE("1", null)));
            Assert.Equal("02-27005678", Sql("SELECT phone FROM agent").Rows[0][0]);
        }
    }
}
