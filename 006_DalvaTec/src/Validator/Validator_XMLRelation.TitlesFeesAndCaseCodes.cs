/*
 * Validation checks for the `Validator_XMLRelation` partial class, all reading the shared XML
 * document `m_Doc` through XPath queries. Hard rule violations go to `raiseValidErrorCollect` with
 * a message built by `UserMessageHandler` from an error code and labels. Softer problems show a
 * Yes/No prompt relabelled through `MessageBoxManager`, and the prompts are skipped when
 * `Global.isMsWord` is set. At a prompt, choosing 中斷 (Yes) throws an exception with an empty
 * message to stop the run, and choosing 繼續 (No) lets the check finish without recording anything.
 * `ValidCaseCode` hands most case codes to `ValidRequiredField`, and `ValidSpecPages` calls
 * `ValidForSpec` and `ValidForSum`; the other methods stand alone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using DalvaTec.Service;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DalvaTec.Html2Pdf;
using System.Linq;

namespace DalvaTec.Validator
{
    public partial class Validator_XMLRelation
    {
        /// <summary>
        /// Checks that a non-blank receipt title (`fee-name`) contains at least one applicant-type
        /// name found elsewhere in the document. Commas are stripped from both sides before
        /// matching. For example, a `fee-name` of "Lin,Wei" becomes "LinWei", and a name element
        /// holding "Lin，Wei" also becomes "LinWei", so the check passes. When no name matches, the
        /// user gets a prompt instead of a collected error.
        /// </summary>
        private void ValidFeeName()
        {
            // With no `fee-name` element there is nothing to compare, so the method ends without
            // any message.
            if (m_Doc.SelectSingleNode("//fee-name") == null)
            {
                return;
            }

            String feeName; // 收據抬頭
            // Only the first `fee-name` node in document order is read; any later `fee-name` nodes
            // are ignored.
            feeName = m_Doc.SelectSingleNode("//fee-name").InnerText;
            // Both the half-width and the full-width comma are removed, so comma style alone never
            // decides whether a name matches.
            feeName = feeName.Replace(",", "");
            feeName = feeName.Replace("，", "");
            // A title that is empty or whitespace-only skips the whole check, so a blank title is
            // accepted as it stands.
            if (feeName.Trim() != "")
            {
                // Gathers the `InnerText` of every node under each listed `*-tw-name` and
                // `*-tw-comname` element, in document order. Each `SelectSingleNode` guard only
                // checks that at least one such node exists before `SelectNodes` walks all of
                // them.
                List<String> lis = new List<string>();
                if (m_Doc.SelectSingleNode("//simpleap-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleap-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simplechap-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simplechap-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleas-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleas-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleass-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleass-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleinh-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleinh-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleau-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleau-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpletoau-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpletoau-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleop-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleop-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simplera-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simplera-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleca-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleca-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleotoau-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleotoau-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleatoau-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleatoau-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpletr-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpletr-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleappo-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleappo-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleinh-tw-name") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleinh-tw-name"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                // The same element prefixes are queried again with the `-comname` suffix, so both
                // kinds of name text take part in the match.
                if (m_Doc.SelectSingleNode("//simpleap-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleap-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simplechap-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simplechap-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleas-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleas-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleass-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleass-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleinh-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleinh-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleau-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleau-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpletoau-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpletoau-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleop-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleop-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simplera-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simplera-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleca-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleca-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleotoau-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleotoau-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleatoau-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleatoau-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpletr-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpletr-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleappo-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleappo-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }
                if (m_Doc.SelectSingleNode("//simpleinh-tw-comname") != null)
                {
                    foreach (XmlNode xNode in m_Doc.SelectNodes("//simpleinh-tw-comname"))
                    {
                        lis.Add(xNode.InnerText);
                    }
                }


                string[] strArr = lis.ToArray();
                bool addmsg = false;

                // One matching name is enough; `addmsg` becomes true on a match and never goes
                // back to false.
                foreach (string s in strArr)
                {
                    string newString = s.Replace(",", "");
                    newString = newString.Replace("，", "");
                    // Empty names are skipped because `IndexOf` of an empty string returns 0,
                    // which would let any title pass. `IndexOf(string)` compares with the current
                    // culture's rules.
                    if (newString != "" && feeName.IndexOf(newString) >= 0)
                    {
                        addmsg = true;
                    }
                }

                // The prompt appears only when no name matched and the run is not in MS Word mode;
                // in MS Word mode a mismatch passes silently.
                if (!addmsg && !Global.isMsWord)
                {
                    DialogResult dr;

                    // The custom button labels are set and registered just before `Show` and
                    // unregistered right after it, so each prompt keeps the
                    // Register/Show/Unregister order.
                    MessageBoxManager.Yes = "中斷";
                    MessageBoxManager.No = "繼續";
                    MessageBoxManager.Register();
                    dr = MessageBox.Show(
                    "［收據抬頭］欄位格式填寫錯誤，請由以下3種樣式擇一填寫，請正確填寫，如有誤填且已開立收據欲申請更正者，請來文檢附收據辦理：" + Environment.NewLine
                    + "1. 申請人" + Environment.NewLine
                    + "2. 申請人(代繳人)" + Environment.NewLine
                    + "3. 空白" + Environment.NewLine
                    + "例如：若申請人為王小甲與王小乙，代繳人為王小丙，請於欄位內填寫「王小甲、王小乙(代繳人：王小丙)。" + Environment.NewLine
                    + "是否繼續?",
                    "檢核",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                    MessageBoxManager.Unregister();
                    // Yes is the button relabelled 中斷, so it aborts by throwing; No (繼續) falls
                    // through and leaves no collected error.
                    if (dr == DialogResult.Yes)
                    {
                        throw new Exception(""); // we use empty string because we make the exception message all write here
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when every character of `str` survives a round trip through the Big5 code
        /// page. The text is encoded to UTF-8, converted to Big5 bytes, decoded back and compared
        /// with the input. Characters with no Big5 mapping are replaced during conversion, so the
        /// decoded text differs and the result is false. For example, "中文" returns true, while a
        /// string holding an emoji returns false.
        /// </summary>
        private bool checkBig5Range(string str)
        {
            string strText = str;
            string b5ToUTF8 = Encoding.GetEncoding("BIG5").GetString(Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding("BIG5"), Encoding.UTF8.GetBytes(str)));

            if (strText.Equals(b5ToUTF8))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void ValidCountryType()
        {
            // 同盟國優先權國別/收件國[pcountry]不能為中華民國【ER10030123】
            foreach (XmlNode xNode in m_Doc.SelectNodes("//pcountry"))
            {
                // The match is exact and ordinal, so only the text "TW中華民國" is caught. Each
                // matching `pcountry` node adds its own error.
                if (xNode.InnerText.Equals("TW中華民國"))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030123"));
                }
            }
        }

        /// <summary>
        /// Checks character-count limits on title elements whose names are built from `pre`; `name`
        /// only fills the message. For example, `pre` "patent" checks `//patent-title-tw` (1 to 200
        /// characters) and `//patent-title-en` (1 to 1000 characters). A 201-character Chinese
        /// title therefore reports ER10030001.
        /// </summary>
        private void ValidTitleLength(string pre, string name)
        {
            // 中/英文名稱字數不能超過系統設定上限
            foreach (XmlNode title in m_Doc.SelectNodes("//" + pre + "-title-tw"))
            {
                // `Length` counts UTF-16 code units, so a character outside the Basic Multilingual
                // Plane counts as two toward the 200 limit. An empty element fails the lower
                // bound.
                if (title.InnerText.Length > 200 || title.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030001", name));
                }
            }

            foreach (XmlNode title in m_Doc.SelectNodes("//" + pre + "-title-en"))
            {
                if (title.InnerText.Length > 1000 || title.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030002", name));
                }
            }

            // `doc-description` does not depend on `pre`, so each call checks the same nodes
            // again, with a 1 to 30 character limit.
            foreach (XmlNode title in m_Doc.SelectNodes("//doc-description"))
            {
                if (title.InnerText.Length > 30 || title.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030003", name));
                }
            }
        }

        /// <summary>
        /// Prompts once for each English title, `//{pre}-title-en`, that contains anything beyond
        /// half-width characters.
        /// </summary>
        private void ValidTitleEn(string pre, string name)
        {
            // 只能含英數字與英文符號
            foreach (XmlNode title in m_Doc.SelectNodes("//" + pre + "-title-en"))
            {
                // The pattern accepts printable ASCII from space to tilde, the Greek block, and
                // the three extra characters listed. The `+` quantifier needs at least one
                // character, so an empty title also triggers the prompt. For example, "Method (A)"
                // passes and "方法" fails.
                Regex regex = new Regex(@"^[\u0020-\u007E\p{IsGreek}”·．]+$");
                if (!regex.IsMatch(title.InnerText) && !Global.isMsWord)
                {
                    // Each failing node shows its own prompt, so two bad titles mean two prompts
                    // unless the first one aborts.
                    Megbox(name);
                }
            }
        }

        /// <summary>
        /// Shared half-width prompt used by `ValidTitleEn`. Yes (中斷) throws to stop the run; No
        /// (繼續) returns normally and records nothing.
        /// </summary>
        private static void Megbox(string name)
        {
            MessageBoxManager.Yes = "中斷";
            MessageBoxManager.No = "繼續";
            MessageBoxManager.Register();
            DialogResult dr = MessageBox.Show(
                "【英文" + name + "名稱】僅能填寫英數字、符號等半形字元，請勿填寫中文字或全形字元，是否繼續轉檔? (本訊息僅為提示)",
                "檢核",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            MessageBoxManager.Unregister();
            if (dr == DialogResult.Yes)
            {
                throw new Exception(""); // we use empty string because we make the exception message all write here
            }
        }

        /// <summary>
        /// Same half-width check and prompt text as `ValidTitleEn`, but for elements named
        /// `//en-{pre}-title`, and the prompt is written inline here rather than calling `Megbox`.
        /// </summary>
        private void ValidSpecTitleEn(string pre, string name)
        {
            // 只能含英數字與英文符號
            foreach (XmlNode title in m_Doc.SelectNodes("//en-" + pre + "-title"))
            {
                Regex regex = new Regex(@"^[\u0020-\u007E\p{IsGreek}”·．]+$");
                if (!regex.IsMatch(title.InnerText) && !Global.isMsWord)
                {
                    DialogResult dr;
                    MessageBoxManager.Yes = "中斷";
                    MessageBoxManager.No = "繼續";
                    MessageBoxManager.Register();
                    dr = MessageBox.Show(
                        "【英文" + name + "名稱】僅能填寫英數字、符號等半形字元，請勿填寫中文字或全形字元，是否繼續轉檔? (本訊息僅為提示)",
                        "檢核",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    MessageBoxManager.Unregister();
                    if (dr == DialogResult.Yes)
                    {
                        throw new Exception(""); // we use empty string because we make the exception message all write here
                    }
                }
            }
        }

        /// <summary>
        /// Applies the 200 and 1000 character limits to `tw-{pre}-title` and `en-{pre}-title`,
        /// reporting ER10030114 and ER10030115. It then requires non-empty Chinese and English
        /// abstracts, which do not depend on `pre`.
        /// </summary>
        private void ValidSpecTitleLength(string pre, string name)
        {
            // 申請中/英文名稱字數不能超過系統設定上限
            foreach (XmlNode title in m_Doc.SelectNodes("//tw-" + pre + "-title"))
            {
                if (title.InnerText.Length > 200 || title.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030114", name));
                }
            }

            foreach (XmlNode title in m_Doc.SelectNodes("//en-" + pre + "-title"))
            {
                if (title.InnerText.Length > 1000 || title.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030115", name));
                }
            }

            // 摘要中/英文不能為空
            foreach (XmlNode title in m_Doc.SelectNodes("//tw-abstract-dtext"))
            {
                // Only emptiness is tested here, so an abstract made only of whitespace passes.
                if (title.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030116"));
                }
            }

            foreach (XmlNode title in m_Doc.SelectNodes("//en-abstract-dtext"))
            {
                if (title.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030117"));
                }
            }
        }

        /// <summary>
        /// Each `practice-for-commercial-purpose` node must hold 1 to 5000 characters, or
        /// ER10030004 is added for that node.
        /// </summary>
        private void ValidPriorExam()
        {
            // 現有文獻情報檢索機構等其他有助於審查之資訊
            foreach (XmlNode xNode in m_Doc.SelectNodes("//practice-for-commercial-purpose"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030004"));
                }
            }
        }

        /// <summary>
        /// Case codes other than 26004 and 26400 go to `ValidRequiredField`; those two codes
        /// instead get the payment-year checks. Code 26400 then also gets the fee-reduction check
        /// below. The document must contain a `case-code` element, otherwise reading `InnerText`
        /// from the null result throws `NullReferenceException`.
        /// </summary>
        private void ValidCaseCode()
        {
            if (m_Doc.SelectSingleNode("//case-code").InnerText != "26004" && m_Doc.SelectSingleNode("//case-code").InnerText != "26400")
            {
                ValidRequiredField();
            }
            else
            {
                if (m_Doc.SelectNodes("//start-year").Count > 0)
                {
                    // The test compares exact text against "NA", "後補", empty, "1" and "01". Only
                    // these five spellings are rejected here, and a start year of 2 or more
                    // passes.
                    if (m_Doc.SelectSingleNode("//start-year").InnerText == "NA" || m_Doc.SelectSingleNode("//start-year").InnerText == "後補" || m_Doc.SelectSingleNode("//start-year").InnerText == "" || m_Doc.SelectSingleNode("//start-year").InnerText == "1" || m_Doc.SelectSingleNode("//start-year").InnerText == "01")
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030033", "【繳納年度】【起年】", "，不能為「NA」或「後補」，且不能小於2"));
                    }
                }
                else
                {
                    // A missing `start-year` element is reported as deleted.
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030033", "【繳納年度】【起年】", "，不能刪除"));
                }

                // Finish-year content is checked only when both year elements exist. When
                // `finish-year` exists but `start-year` does not, only the missing start year,
                // already reported above, is flagged.
                if (m_Doc.SelectNodes("//finish-year").Count > 0 && m_Doc.SelectNodes("//start-year").Count > 0)
                {
                    if (m_Doc.SelectSingleNode("//finish-year").InnerText == "NA" || m_Doc.SelectSingleNode("//finish-year").InnerText == "後補" || m_Doc.SelectSingleNode("//finish-year").InnerText == "" || m_Doc.SelectSingleNode("//finish-year").InnerText == "1" || m_Doc.SelectSingleNode("//finish-year").InnerText == "01")
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030033", "【繳納年度】【迄年】", "，不能為「NA」或「後補」，且不能小於2"));
                    }

                    // Finish year must not be earlier than start year, and equal years pass. For
                    // example, start 3 with finish 5 passes, while start 5 with finish 3 reports
                    // ER10030034. Both texts are parsed with int.TryParse here, and non-numeric text is skipped.
                    int caseStartYear, caseFinishYear;
                    if (m_Doc.SelectSingleNode("//start-year").InnerText != "" && m_Doc.SelectSingleNode("//finish-year").InnerText != "" && int.TryParse(m_Doc.SelectSingleNode("//start-year").InnerText, out caseStartYear) && int.TryParse(m_Doc.SelectSingleNode("//finish-year").InnerText, out caseFinishYear) && (caseFinishYear - caseStartYear) < 0)
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030034"));
                    }
                }
                else if (m_Doc.SelectNodes("//finish-year").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030033", "【繳納年度】【迄年】", "，不能刪除"));
                }
            }

            // For case code 26400, reduction type 中小企業 requires a `reason` element. Any other type
            // may carry `reason` only when its text is "NA". For example, type 自然人 with reason
            // "NA" passes, but with any other reason text it reports ER10030035. The document must
            // contain `reduction-annual` for this code.
            if (m_Doc.SelectSingleNode("//case-code").InnerText == "26400")
            {
                if (m_Doc.SelectSingleNode("//reduction-annual").InnerText == "中小企業")
                {
                    // Only the presence of `reason` is checked here, not its content.
                    if (m_Doc.SelectNodes("//reason").Count < 1)
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030035", "【符合年費減收資格】", "『中小企業』", "，請填寫【中小企業符合減收資格依據】"));
                    }
                }
                else if (m_Doc.SelectNodes("//reason").Count > 0 && m_Doc.SelectSingleNode("//reason").InnerText != "NA")
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030035", "【符合年費減收資格】", "『自然人』或『學校』", "，不該填寫【中小企業符合減收資格依據】"));
                }
            }
        }

        /// <summary>
        /// Reports required elements that are absent, depending on the case code. Codes 23034,
        /// 23036, 23040 and 23024 are exempt from needing `type-of-patent` and `patent-title-tw`.
        /// Code 24404 is exempt from `application-content`, and code 21896 also needs
        /// `applicate-detial`. Each rule checks only that the element exists, not its text.
        /// </summary>
        private void ValidRequiredField()
        {
            if (m_Doc.SelectSingleNode("//case-code").InnerText != "23034" && m_Doc.SelectSingleNode("//case-code").InnerText != "23036" && m_Doc.SelectSingleNode("//case-code").InnerText != "23040" && m_Doc.SelectSingleNode("//case-code").InnerText != "23024")
            {
                if (m_Doc.SelectNodes("//type-of-patent").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030031", "專利類別"));
                }

                if (m_Doc.SelectNodes("//patent-title-tw").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030031", "中文專利名稱"));
                }
            }

            // Every case code except 24404 needs at least one `application-content` element.
            if (m_Doc.SelectSingleNode("//case-code").InnerText != "24404" && m_Doc.SelectNodes("//application-content").Count < 1)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030032", "【申請內容】"));
            }

            if (m_Doc.SelectSingleNode("//case-code").InnerText == "21896" && m_Doc.SelectNodes("//applicate-detial").Count < 1)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030032", "【附送書件】【申請案明細表】"));
            }
        }

        /// <summary>
        /// Payment-year checks that report ER10030067 to ER10030069. Unlike the year branch in
        /// `ValidCaseCode`, "1" and "01" are not rejected here. Non-numeric years skip the order
        /// test because `int.TryParse` fails.
        /// </summary>
        private void ValidFeeYear()
        {
            // 檢查起迄年
            if (m_Doc.SelectNodes("//start-year").Count > 0)
            {
                // "NA", "後補" and empty text are rejected for the start year.
                if (m_Doc.SelectSingleNode("//start-year").InnerText == "NA" || m_Doc.SelectSingleNode("//start-year").InnerText == "後補" || m_Doc.SelectSingleNode("//start-year").InnerText == "")
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030067", "起年"));
                }
            }
            else
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030068", "起年"));
            }

            // As in `ValidCaseCode`, the finish year is examined only when both elements are
            // present.
            if (m_Doc.SelectNodes("//finish-year").Count > 0 && m_Doc.SelectNodes("//start-year").Count > 0)
            {
                if (m_Doc.SelectSingleNode("//finish-year").InnerText == "NA" || m_Doc.SelectSingleNode("//finish-year").InnerText == "後補" || m_Doc.SelectSingleNode("//finish-year").InnerText == "")
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030067", "迄年"));
                }

                int feeStartYear, feeFinishYear;
                // A finish year earlier than the start year reports ER10030069, and equal years
                // pass. For example, start 4 with finish 2 gives 2 - 4 = -2, which is below 0 and
                // so is reported.
                if (m_Doc.SelectSingleNode("//start-year").InnerText != "" && m_Doc.SelectSingleNode("//finish-year").InnerText != "" && int.TryParse(m_Doc.SelectSingleNode("//start-year").InnerText, out feeStartYear) && int.TryParse(m_Doc.SelectSingleNode("//finish-year").InnerText, out feeFinishYear) && (feeFinishYear - feeStartYear) < 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030069"));
                    return;
                }
            }
            else if (m_Doc.SelectNodes("//finish-year").Count < 1)
            {
                // The deleted-finish-year error is raised only when `finish-year` is missing.
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030068", "迄年"));
            }
        }

        /// <summary>
        /// Four amendment text fields must each hold 1 to 5000 characters. Three of them report
        /// ER10030036 with a field label, while `other-addition` reports ER10030037. One error is
        /// added for each offending node.
        /// </summary>
        private void ValidAmendment()
        {
            // 說明書修正頁數段落行數與修正理由
            foreach (XmlNode xNode in m_Doc.SelectNodes("//page-of-specification"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030036", "說明書修正之頁數及段落編號及行數及修正理由"));
                }
            }

            // 申請專利範圍修正之請求項與修正理由
            foreach (XmlNode xNode in m_Doc.SelectNodes("//numbers-of-claims"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030036", "申請專利範圍修正之項號及修正理由"));
                }
            }

            // 其他事項
            foreach (XmlNode xNode in m_Doc.SelectNodes("//other-addition"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030037"));
                }
            }

            foreach (XmlNode xNode in m_Doc.SelectNodes("//others"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030036", "其他說明事項"));
                }
            }
        }

        /// <summary>
        /// Checks four correction text fields for a 1 to 5000 character length. Every failure
        /// reports ER10030059, with a label naming which field failed.
        /// </summary>
        private void ValidCorrections()
        {
            // 說明書修正頁數段落行數與修正理由
            foreach (XmlNode xNode in m_Doc.SelectNodes("//page-of-specification"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030059", "說明書更正之頁數及段落編號及行數及更正理由"));
                }
            }

            // 申請專利範圍修正之請求項與修正理由
            foreach (XmlNode xNode in m_Doc.SelectNodes("//numbers-of-claims"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030059", "申請專利範圍更正之項號及更正理由"));
                }
            }

            // 圖式或圖號與修正理由
            foreach (XmlNode xNode in m_Doc.SelectNodes("//drawing-addition"))
            {
                // `drawing-addition` is checked here and in `ValidMistranslation`, but not in
                // `ValidAmendment`.
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030059", "圖式更正之圖號或圖式名稱及更正理由"));
                }
            }

            // 其他事項
            foreach (XmlNode xNode in m_Doc.SelectNodes("//others"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030059", "其他說明事項"));
                }
            }
        }

        /// <summary>
        /// Runs the same four-field, 1 to 5000 character check as `ValidCorrections`, but every
        /// failure reports ER10030060 with its own labels.
        /// </summary>
        private void ValidMistranslation()
        {
            // 說明書修正頁數段落行數與修正理由
            foreach (XmlNode xNode in m_Doc.SelectNodes("//page-of-specification"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030060", "說明書修正之頁數-段落編號與行數-修正理由"));
                }
            }

            // 申請專利範圍修正之請求項與修正理由
            foreach (XmlNode xNode in m_Doc.SelectNodes("//numbers-of-claims"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030060", "申請專利範圍修正之請求項-修正理由"));
                }
            }

            // 圖式或圖號與修正理由
            foreach (XmlNode xNode in m_Doc.SelectNodes("//drawing-addition"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030060", "圖式修正之圖號或圖式名稱-修正理由"));
                }
            }

            // 其他事項
            foreach (XmlNode xNode in m_Doc.SelectNodes("//others"))
            {
                if (xNode.InnerText.Length > 5000 || xNode.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030060", "其他說明事項"));
                }
            }
        }

        /// <summary>
        /// Cross-checks foreign and simplified-Chinese specification and summary elements. A
        /// specification whose text is neither "NA" nor "後補" needs its matching summary, and a
        /// summary with such text needs its specification. For example, a `foreign-specification`
        /// with real text and no `foreign-summary` element reports ER10030005 with 外文 and 資訊.
        /// </summary>
        private void ValidSpecPages()
        {
            // 外文/簡體字說明書種類
            if (m_Doc.SelectNodes("//foreign-specification").Count > 0 && !m_Doc.SelectSingleNode("//foreign-specification").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//foreign-specification").InnerText.Equals("後補"))
            {
                // A real foreign specification must also state its language, which `ValidForSpec`
                // checks.
                ValidForSpec();
            }

            // 外文/簡體字摘要種類
            if (m_Doc.SelectNodes("//foreign-summary").Count > 0 && !m_Doc.SelectSingleNode("//foreign-summary").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//foreign-summary").InnerText.Equals("後補") && m_Doc.SelectNodes("//foreign-specification").Count < 1)
            {
                // A foreign summary without any `foreign-specification` element reports ER10030006
                // for 外文.
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030006", "外文"));
            }

            // 外文/簡體字說明書資訊
            if (m_Doc.SelectNodes("//foreign-specification").Count > 0 && !m_Doc.SelectSingleNode("//foreign-specification").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//foreign-specification").InnerText.Equals("後補"))
            {
                // Same condition as above; this step requires the `foreign-summary` element
                // through `ValidForSum`.
                ValidForSum();
            }

            // 外文/簡體字摘要資訊
            if (m_Doc.SelectNodes("//simplified-summary").Count > 0 && !m_Doc.SelectSingleNode("//simplified-summary").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//simplified-summary").InnerText.Equals("後補") && m_Doc.SelectNodes("//simplified-specification").Count < 1)
            {
                // A real simplified summary without a simplified specification reports ER10030006
                // for 簡體字.
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030006", "簡體字"));
            }

            // 外文/簡體字說明書資訊
            if (m_Doc.SelectNodes("//simplified-specification").Count > 0 && !m_Doc.SelectSingleNode("//simplified-specification").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//simplified-specification").InnerText.Equals("後補") && m_Doc.SelectNodes("//simplified-summary").Count < 1)
            {
                // The simplified-Chinese pair gets no language-element check, only this
                // specification-without-summary test.
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030005", "簡體字", "資訊"));
            }
        }

        /// <summary>
        /// Called from `ValidSpecPages` once a real foreign specification is present; it reports
        /// ER10030005 (外文, 種類) when no `foreign-description-lang` element exists.
        /// </summary>
        private void ValidForSpec()
        {
            if (m_Doc.SelectNodes("//foreign-description-lang").Count < 1)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030005", "外文", "種類"));
            }
        }

        /// <summary>
        /// Called from `ValidSpecPages` under the same condition; it reports ER10030005 (外文, 資訊)
        /// when no `foreign-summary` element exists.
        /// </summary>
        private void ValidForSum()
        {
            if (m_Doc.SelectNodes("//foreign-summary").Count < 1)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030005", "外文", "資訊"));
            }
        }
    }
}
