/*
 * Checks the party elements of the e-pleading XML in m_Doc against its case-code value. The first
 * if/else chain puts the code in one of six groups. For that group it raises an error, with the
 * role label as argument, for each forbidden simple* party or agent element found. A second,
 * independent chain checks applicant-rep-type2: some codes forbid it, and the others require it to
 * hold one of two role labels that match the elements the first chain left untested. A code
 * outside every list runs no check at all.
 */
using System.Xml.Serialization;
using DalvaTec.Service;
using System.Net.NetworkInformation;
using static System.Net.Mime.MediaTypeNames;

namespace DalvaTec.Validator
{
    // 2022-08-17 e-pleading-b、f 專用
    public partial class Validator_XMLRelation
    {
        // XML專用內文驗證功能（商標、法務用）
        private void ValidPatentSimpleB()
        {
            //取全部案件編號
            string sCaseCode = XMLUtil.GetOptionValue(m_Doc, "//case-code", "");

            //關聯人條件判斷及訊息回應 201607
            if (sCaseCode == "22320" || sCaseCode == "22104" || sCaseCode == "22106" || sCaseCode == "22210" || sCaseCode == "22202")
            {
                #region 請求項目代表人為受讓人者，簡式文件申請書當事人X不得檢附

                // These five codes forbid 18 elements, each reported with key ER10030049 and its
                // role label as the single argument. Neither simpleapplicant nor the plain
                // simpleagent is tested in this group, so those two may remain. The checks are
                // separate if statements, not else-if, so a document holding both simpleassignor
                // and simpletrustee produces two calls, with labels 讓與人 and 受託人, provided each
                // call returns.
                if (m_Doc.SelectSingleNode("//simpleassignee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "受讓人" })); }
                // The // axis matches the element at any depth, and only its presence counts: an
                // empty <simpleassignor/> triggers the error just as a filled one does.
                if (m_Doc.SelectSingleNode("//simpleassignor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "讓與人" })); }
                if (m_Doc.SelectSingleNode("//simpleauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "授權人" })); }
                if (m_Doc.SelectSingleNode("//simpletoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpleotoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "原被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpleatoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "再被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpletrustee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "受託人" })); }
                if (m_Doc.SelectSingleNode("//simpleappointor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "委託人" })); }
                if (m_Doc.SelectSingleNode("//simpleinheritor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "繼承人" })); }
                // Agent elements carry their own names, so forbidding simpleassignee does not
                // cover simpleagent-assignee; each role and each role's agent needs its own line.
                if (m_Doc.SelectSingleNode("//simpleagent-assignee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "受讓人之代理人" })); }
                // The lines run in source order, which sets the order in which role labels reach
                // raiseValidErrorCollect; no check depends on another, so moving a line changes
                // only that order.
                if (m_Doc.SelectSingleNode("//simpleagent-assignor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "讓與人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-authorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-toauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-otoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "原被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-atoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "再被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-trustee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "受託人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-appointor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "委託人之代理人" })); }
                // simpleancestor pairs with simpleinheritor above; in this group both sides of
                // that pair are forbidden.
                if (m_Doc.SelectSingleNode("//simpleancestor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030049", new string[] { "被繼承人" })); }
                
                #endregion
            }
            else if (sCaseCode == "18000")
            {
                // Code 18000 forbids 16 elements under key ER10030050, simpleapplicant included.
                // The assignee and assignor elements and their agents are the ones not tested,
                // which lines up with the second chain accepting only 受讓人 or 讓與人 as
                // applicant-rep-type2 for this code.
                if (m_Doc.SelectSingleNode("//simpleapplicant") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "申請人" })); }
                if (m_Doc.SelectSingleNode("//simpleauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "授權人" })); }
                if (m_Doc.SelectSingleNode("//simpletoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpleotoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "原被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpleatoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "再被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpletrustee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "受託人" })); }
                if (m_Doc.SelectSingleNode("//simpleappointor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "委託人" })); }
                if (m_Doc.SelectSingleNode("//simpleinheritor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "繼承人" })); }
                // The XPath name test is exact, so //simpleagent finds only elements named
                // simpleagent, never simpleagent-authorized or the other per-role agent elements
                // checked on the following lines.
                if (m_Doc.SelectSingleNode("//simpleagent") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-authorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-toauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-otoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "原被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-atoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "再被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-trustee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "受託人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-appointor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "委託人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleancestor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030050", new string[] { "被繼承人" })); }
            }
            else if (sCaseCode == "18002")
            {
                // Code 18002 forbids 17 elements under key ER10030051. Here simpleinheritor,
                // simpleancestor and the plain simpleagent are not tested. Unlike the five-code
                // group above, simpleapplicant is forbidden. In the second chain 18002 is grouped
                // with those five codes, so applicant-rep-type2 must also be absent.
                if (m_Doc.SelectSingleNode("//simpleapplicant") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "申請人" })); }
                if (m_Doc.SelectSingleNode("//simpleassignee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "受讓人" })); }
                if (m_Doc.SelectSingleNode("//simpleassignor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "讓與人" })); }
                if (m_Doc.SelectSingleNode("//simpleauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "授權人" })); }
                if (m_Doc.SelectSingleNode("//simpletoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpleotoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "原被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpleatoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "再被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpletrustee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "受託人" })); }
                if (m_Doc.SelectSingleNode("//simpleappointor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "委託人" })); }
                // Codes 18000 and 18002 differ in opposite ways: 18000 leaves the assignee pair
                // open but forbids the inheritance elements, while 18002 forbids the assignee pair
                // and leaves the inheritance elements and plain agent open.
                if (m_Doc.SelectSingleNode("//simpleagent-assignee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "受讓人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-assignor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "讓與人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-authorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-toauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-otoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "原被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-atoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "再被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-trustee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "受託人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-appointor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030051", new string[] { "委託人之代理人" })); }
            }
            else if (sCaseCode == "19300" || sCaseCode == "19302" || sCaseCode == "19304")
            {
                // These three codes forbid 16 elements under key ER10030052. simpleauthorized,
                // simpletoauthorized and their agent elements are left untested, matching the 授權人
                // or 被授權人 values the second chain requires for the same codes.
                if (m_Doc.SelectSingleNode("//simpleapplicant") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "申請人" })); }
                if (m_Doc.SelectSingleNode("//simpleassignee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "受讓人" })); }
                if (m_Doc.SelectSingleNode("//simpleassignor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "讓與人" })); }
                // simpleotoauthorized and simpleatoauthorized are element names distinct from
                // simpletoauthorized, so they stay forbidden here even though the plain authorized
                // pair is allowed.
                if (m_Doc.SelectSingleNode("//simpleotoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "原被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpleatoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "再被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpletrustee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "受託人" })); }
                if (m_Doc.SelectSingleNode("//simpleappointor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "委託人" })); }
                if (m_Doc.SelectSingleNode("//simpleinheritor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "繼承人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-assignee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "受讓人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-assignor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "讓與人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-otoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "原被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-atoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "再被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-trustee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "受託人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-appointor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "委託人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleancestor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030052", new string[] { "被繼承人" })); }
            }
            else if (sCaseCode == "19306" || sCaseCode == "19308" || sCaseCode == "19310")
            {
                // These three codes forbid 16 elements under key ER10030053. The untested ones are
                // simpleotoauthorized, simpleatoauthorized and their agents, matching the 原被授權人 or
                // 再被授權人 values required later.
                if (m_Doc.SelectSingleNode("//simpleapplicant") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "申請人" })); }
                if (m_Doc.SelectSingleNode("//simpleassignee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "受讓人" })); }
                if (m_Doc.SelectSingleNode("//simpleassignor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "讓與人" })); }
                // The plain authorized pair is forbidden here, the reverse of the 19300 group. The
                // two licensing groups therefore accept disjoint sets of authorized elements.
                if (m_Doc.SelectSingleNode("//simpleauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "授權人" })); }
                if (m_Doc.SelectSingleNode("//simpletoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpletrustee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "受託人" })); }
                if (m_Doc.SelectSingleNode("//simpleappointor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "委託人" })); }
                if (m_Doc.SelectSingleNode("//simpleinheritor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "繼承人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-assignee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "受讓人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-assignor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "讓與人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-authorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-toauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-trustee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "受託人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-appointor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "委託人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleancestor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030053", new string[] { "被繼承人" })); }
            }
            else if (sCaseCode == "17004" || sCaseCode == "17006" || sCaseCode == "17008" || sCaseCode == "17010")
            {
                // These four codes forbid 16 elements under key ER10030054. simpletrustee,
                // simpleappointor and their agents are the untested ones, matching the 受託人 or 委託人
                // values required later.
                if (m_Doc.SelectSingleNode("//simpleapplicant") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "申請人" })); }
                if (m_Doc.SelectSingleNode("//simpleassignee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "受讓人" })); }
                if (m_Doc.SelectSingleNode("//simpleassignor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "讓與人" })); }
                if (m_Doc.SelectSingleNode("//simpleauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "授權人" })); }
                if (m_Doc.SelectSingleNode("//simpletoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpleotoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "原被授權人" })); }
                if (m_Doc.SelectSingleNode("//simpleatoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "再被授權人" })); }
                // simpleinheritor and simpleancestor are forbidden here as in every other group
                // except the 18002 branch, which is the only one that leaves them untested.
                if (m_Doc.SelectSingleNode("//simpleinheritor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "繼承人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-assignee") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "受讓人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-assignor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "讓與人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-authorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-toauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-otoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "原被授權人之代理人" })); }
                if (m_Doc.SelectSingleNode("//simpleagent-atoauthorized") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "再被授權人之代理人" })); }
                // A new party element must be added to each group that should forbid it, since
                // every group spells out its own list.
                if (m_Doc.SelectSingleNode("//simpleancestor") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030054", new string[] { "被繼承人" })); }
            }


            /* Rule
             * 請求項目代表人為受讓人者：簡式文件部分，申請書當事人X不得檢附「讓與人」之相關資料。且申請書「申請人檢附文件之身分」限為受讓人。erorr  
                請求項目代表人為讓與人者：簡式文件部分，申請書當事人X不得檢附「受讓人」之相關資料。且申請書「申請人檢附文件之身分」限為讓與人。ERR.
                請求項目代表人為授權人者：簡式文件部分，申請書當事人X不得檢附「被授權人」之相關資料。且申請書「申請人檢附文件之身分」限為授權人。ERR.
                請求項目代表人為被授權人者：簡式文件部分，申請書當事人X不得檢附「授權人」之相關資料。且申請書「申請人檢附文件之身分」限為被授權人。ERR.
                請求項目代表人為原被授權人者：簡式文件部分，申請書當事人X不得檢附「再被授權人」及「原被授權人之代理人」之相關資料。且申請書「申請人檢附文件之身分」限為原被授權人。 ERR.
                請求項目代表人為再被授權人者：簡式文件部分，申請書當事人X不得檢附「原被授權人」及「再被授權人之代理人」之相關資料。且申請書「申請人檢附文件之身分」限為再被授權人。ERR.
                請求項目代表人為受託人者：簡式文件部分，申請書當事人X不得檢附「委託人」之相關資料。且申請書「申請人檢附文件之身分」限為受託人，e-pleadings-sm-t101 ERR.
                請求項目代表人為委託人者：簡式文件部分，申請書當事人X不得檢附「受託人」之相關資料。且申請書「申請人檢附文件之身分」限為委託人，e-pleadings-sm-t102  ERR
                請求項目代表人為繼承人者：簡式文件部分，申請書當事人X不得檢附「被繼承人」之相關資料。且申請書「申請人檢附文件之身分」限為繼承人。 ERR
            * */

            //新型38-替代文字/商標12-變更登記後名義/商標77-變更登記後名義
            //可申請書「申請人檢附文件之身分」請求項目-當事人條件判斷(0322)
            if (sCaseCode == "22320" || sCaseCode == "22104" || sCaseCode == "22106" || sCaseCode == "22210" || sCaseCode == "18002" || sCaseCode == "22202")    //新型38
            {
                // This chain runs whatever the first chain reported, using the same case code. For
                // the five-code group and 18002 the representative element must not appear at all.
                // Its presence raises ER10030055 with an empty argument array, and the return ends
                // the method.
                if (m_Doc.SelectSingleNode("//applicant-rep-type2") != null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030055", new string[] { })); return; }// <簡式文件申請書內代表人必須與請求項目的當事人一致 2017/09/06
            }
            else if (sCaseCode == "18000")  //商標12-變更登記後名義
            {
                // For 18000 the representative element is required. A missing element raises
                // ER10030056 with no arguments, and execution continues to the value check below.
                if (m_Doc.SelectSingleNode("//applicant-rep-type2") == null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030056", new string[] {})); }

                // Reads the text of the same element, passing "" as the fallback argument.
                string applicantrep2 = XMLUtil.GetOptionValue(m_Doc, "//applicant-rep-type2", "");
                // Only an exact match of 受讓人 or 讓與人 passes. Any other text, such as 授權人, raises
                // ER10030057 with both allowed labels as arguments. If the element was missing and
                // the read yields "", one document gets both ER10030056 and ER10030057.
                if (applicantrep2 != "受讓人" && applicantrep2 != "讓與人") { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030057", new string[] { "受讓人", "讓與人" })); return; }    //【請求項目】之【代表人】不正確，可填寫項目「受讓人」、「讓與人」。
            }
            else if (sCaseCode == "19300" || sCaseCode == "19302" || sCaseCode == "19304") //21專商標 授權名義變更
            {
                // This is the same required-element check as for code 18000, applied to the first
                // licensing group. Absence raises ER10030056, and the value check still follows.
                if (m_Doc.SelectSingleNode("//applicant-rep-type2") == null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030056", new string[] { })); }

                string applicantrep2 = XMLUtil.GetOptionValue(m_Doc, "//applicant-rep-type2", "");
                // The test is string equality, not containment. 原被授權人 ends with 被授權人 yet fails
                // here, raising ER10030057 with the arguments 授權人 and 被授權人.
                if (applicantrep2 != "授權人" && applicantrep2 != "被授權人") { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030057", new string[] { "授權人", "被授權人" })); return; }
            }
            else if (sCaseCode == "19306" || sCaseCode == "19308" || sCaseCode == "19310") //21專商標 授權名義變更
            {
                // This is the same required-element check, applied to the second three-code
                // licensing group.
                if (m_Doc.SelectSingleNode("//applicant-rep-type2") == null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030056", new string[] { })); }

                string applicantrep2 = XMLUtil.GetOptionValue(m_Doc, "//applicant-rep-type2", "");
                // Accepted values are 原被授權人 and 再被授權人. A plain 被授權人, valid for the 19300 group,
                // fails here with ER10030057 listing these two labels.
                if (applicantrep2 != "原被授權人" && applicantrep2 != "再被授權人") { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030057", new string[] { "原被授權人", "再被授權人" })); return; }
            }
            else if (sCaseCode == "17004" || sCaseCode == "17006" || sCaseCode == "17008" || sCaseCode == "17010")    //商標77-變更登記後名義
            {
                // This is the same required-element check for these four codes; absence raises
                // ER10030056 before the value test.
                if (m_Doc.SelectSingleNode("//applicant-rep-type2") == null) { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030056", new string[] { })); }

                string applicantrep2 = XMLUtil.GetOptionValue(m_Doc, "//applicant-rep-type2", "");
                // Accepted values are 受託人 and 委託人. Anything else, an empty read included, raises
                // ER10030057 with these two labels. This is the method's last statement, so
                // nothing runs after it in either case.
                if (applicantrep2 != "受託人" && applicantrep2 != "委託人") { raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030057", new string[] { "受託人", "委託人" })); }    //【請求項目】之【代表人】不正確，可填寫項目「受託人」、「委託人」。
            }
        }

    }
}
