/*
 * These are relationship checks run over the loaded XML form document held in m_Doc. Each method
 * reads elements by XPath, usually only the first match of a "//" path. It compares a field with
 * the case code, with another field or with the current form name in
 * ConvertParser.ConvertHTML2PDF.FormName, and reports a numbered message built by
 * UserMessageHandler through raiseValidErrorCollect. A few checks search the raw OuterXml or
 * InnerXml text for markup instead of walking nodes. Two checks show a Yes/No dialog, or only log
 * when Html2Pdf.Global.isMsWord is true, and stop the caller by throwing when the user picks the
 * first button. Several checks dereference //case-code or //application-num directly, so those
 * elements must exist when they run.
 */
using DalvaTec.Service;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using HtmlAgilityPack;
using System.Windows.Forms;
using System.Linq;

namespace DalvaTec.Validator
{
    /// <summary>
    /// XML間的關聯檢核
    /// </summary>
    public partial class Validator_XMLRelation
    {
        #region 專利 依原書件之第1項原則，於關係檢核時因先判斷原申請案是否依原書件案件代碼操作:
        /// <summary>
        /// Ｂ、傳送單位：
        /// 指定案件代碼外（22210、22320、22104、22106、22202），依原書件之第1項原則，檢查欄位check-list/contact的值為【未變更本案基本資料】，則系統顯示「依原書件之第1項原則，請勿勾選【未變更本案基本資料】」，並擋住不讓使用者進行操作。
        /// </summary>
        private void VaildPatentBWithContact()
        {
            // The case code read here is only compared against the list below. The contact check
            // needs both a check-list/contact element and the "unchanged basic data" text before
            // the error is raised.
            string casecode = XMLUtil.GetOptionValue(m_Doc, "//case-code", "");
            // 指定案件代碼外（22210、22320、22104、22106、22202），依原書件之第1項原則，檢查欄位check-list/contact的值為【未變更本案基本資料】，
            // 則系統顯示「依原書件之第1項原則，請勿勾選【未變更本案基本資料】」，並擋住不讓使用者進行操作。
            string casecodelist = "22210@@22320@@22104@@22106@@22202";
            // Membership is a substring search in the "@@"-joined string, so any code that occurs
            // inside it counts as listed. An empty case code matches at index 0 and is therefore
            // treated as listed, which suppresses this error.
            if ((m_Doc.SelectNodes("//check-list/contact").Count > 0) &&
                (casecodelist.IndexOf(casecode) == -1) && 
                (m_Doc.SelectSingleNode("//check-list/contact").InnerText.Equals("未變更本案基本資料")))
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030043"));
            }
        }

        /// <summary>
        /// Ａ、傳送單位：
        /// 指定案件代碼（30600、30602、24400、30000、10010、21890、15004、21400、30604、24404、26400、26004、24730、21896、24810、24814）
        /// 依原書件之第1項原則，檢查欄位check-list/contact的值為【未變更本案基本資料】，則系統顯示「依原書件之第1項原則，請勿勾選【未變更本案基本資料】」，並擋住不讓使用者進行操作。
        /// </summary>
        private void VaildPatentAWithContact()
        {
            // This check is the mirror of the one above: the same contact text is rejected only
            // when the case code is found in this list. With the same substring search, an empty
            // case code counts as listed here and so triggers the error.
            string casecode = XMLUtil.GetOptionValue(m_Doc, "//case-code", "");
            // 指定案件代碼（30600、30602、24400、30000、10010、21890、15004、21400、30604、24404、26400、26004、24730、21896、24810、24814）
            // 依原書件之第1項原則，檢查欄位check-list/contact的值為【未變更本案基本資料】，
            // 則系統顯示「依原書件之第1項原則，請勿勾選【未變更本案基本資料】」，並擋住不讓使用者進行操作。
            string casecodelist = "30600@@30602@@24400@@30000@@10010@@21890@@15004@21400@@30604@@24404@@26400@@26004@@24730@@21896@@24810@@24814";
            // Same guard order as above; the error is raised when the case code is in this
            // list.
            if ((m_Doc.SelectNodes("//check-list/contact").Count > 0) &&
                (casecodelist.IndexOf(casecode) != -1) && 
                (m_Doc.SelectSingleNode("//check-list/contact").InnerText.Equals("未變更本案基本資料")))
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030043"));
            }
        }
        #endregion

        #region 專利檢核: 說明書若有sequence檢核
        /// <summary>
        /// 當文件內，有存在sequence tag時，要強制性去偵測是否，有檢附描述說明書01.Txt檔，如無，則報錯
        /// ER10030018：XML內有sequence標籤，卻無檢附描述說明書01.txt，請檢附txt檔並重新操作。
        /// </summary>
        private void ValidSpecSeq()
        {
            // Both counts cover the whole document. Any sequence element anywhere, together with
            // no description01 element at all, raises ER10030018. A document without sequence
            // elements never reaches the second test.
            if ((m_Doc.SelectNodes("//sequence").Count > 0) &&
                (m_Doc.SelectNodes("//description01").Count == 0))
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030018"));
            }
        }
        #endregion

        #region 專利 上傳審查意見申復書正副本操作時且選擇為代理人

        /// <summary>
        /// <申請人> 
        ///代理人：當代理人 申請人 其中一個欄位填入未變更時，且同時填入NA時顯示警示訊息
        /// ER10030026：全部姓名資料皆為NA，請重新確認並調整(01’’, 'APPLICANT’ID '26=‘’(NA),申請人/代理人姓名(原名稱都未變更-本次提送書件資料同前案)
        /// 且如果在代理人變動才需要驗出警示，代表需改取用<代理人>欄位，國別欄位亦改為<代理人國別>國別欄位。
        /// </summary>
        private void ValidAppman()
        {
            // The applicant-name scan only runs when the first check-list/contact element says the
            // basic data is unchanged. Without a contact element, names are not checked for NA
            // here.
            if ((m_Doc.SelectNodes("//check-list/contact").Count > 0) &&
                (m_Doc.SelectSingleNode("//check-list/contact").InnerText.Equals("未變更本案基本資料")))
            {
                // These are the Chinese and English personal-name and company-name paths of the
                // simplified applicant block. Every node under every path is scanned by the
                // overload below.
                string[] xapplicants = { "//simpleapplicant/simpleap-tw-name",
                                        "//simpleapplicant/simpleap-tw-comname",
                                        "//simpleapplicant/simpleap-en-name",
                                        "//simpleapplicant/simpleap-en-comname"};
                ValidAppman(xapplicants);
            }
        }

        /// <summary>
        /// The overload sets the flag on the first node whose whole text is exactly "NA" or
        /// "NA,NA". Break leaves only the inner loop, so the outer loop keeps going, but the flag
        /// stays true and at most one ER10030026 is raised. Text such as "na" or " NA" does not
        /// match.
        /// </summary>
        private void ValidAppman(string[] xapplicants)
        {
            bool flag = false;
            foreach (string xmlpath in xapplicants)
            {
                foreach (XmlNode node in m_Doc.SelectNodes(xmlpath))
                {
                    if (node.InnerText.Equals("NA") ||
                        node.InnerText.Equals("NA,NA"))
                    {
                        flag = true;
                        break;
                    }
                }
            }

            if (flag)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030026"));
            }
        }
        #endregion
        #region 專利權設定質權申請 診所案
        /// <summary>
        /// 【區收文號】檢核欄位字數上限為60字元
        /// ER10030019：專利權設定質權申請書的【區收文號】欄位字數（漢字）最多只能輸入60字，請將區收文號重新進行修改後再次送出。
        /// </summary>
        private void Validfilereferenceid()
        {
            // The limit is counted in UTF-8 bytes, not characters. Sixty ASCII characters give 60
            // bytes and pass. Common CJK characters take 3 bytes each, so 20 of them give 60 bytes
            // and pass, while 21 give 63 and fail. Only the first file-reference-id is measured.
            if ((m_Doc.SelectNodes("//file-reference-id").Count > 0) &&
                (System.Text.Encoding.GetEncoding("utf-8").GetByteCount(m_Doc.SelectSingleNode("//file-reference-id").InnerText) > 60))
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030019"));
            }
        }
        #endregion

        #region 是否檢附變更申請專利範圍部分憑證(申請理由書內【二、變更申請專利範圍及其理由】之『是否檢附變更申請專利範圍部分憑證』(opt-claim07)，若選是者，則需再填入【申請專利範圍項次】等欄位)，且當不進行更正時，必須顯示項次欄位為NA
        /// <summary>
        /// 前提1：檢核更正理由，當is-correct-reason-choice = 02時 才能進行後面檢核；
        /// 前提2：檢核更正理由，若 reason-amendment-3-2-2-fixed和reason-amendment-3-2-99-memo兩者欄位皆為空值（無填寫），返回TRUE，反之返回FALSE
        /// 檢核項目： 當opt-claim06 = 是，則opt-claim07欄位，需全部填入NA告知>「您已選擇是否檢附變更申請專利範圍部分憑證欄位為'是'，則 其餘欄位皆不可空白，請填入NA」
        /// </summary>
        private void ValidOptClaim07()
        {
            // The check applies only when the first opt-claim06 element's text is exactly "是". Any
            // other value, or a missing element, skips all six field tests.
            if ((m_Doc.SelectNodes("//opt-claim06").Count > 0) &&
                (m_Doc.SelectSingleNode("//opt-claim06").InnerText == "是"))
            {
                // Each of the six fields is tested only if it exists. A present field whose text
                // is anything but exactly "NA", including empty, raises ER10030058 once. Absent
                // fields count as acceptable.
                if ((m_Doc.SelectNodes("//claim07-item-of-prev").Count > 0 && m_Doc.SelectSingleNode("//claim07-item-of-prev").InnerText != "NA") ||
                    (m_Doc.SelectNodes("//claim07-item-of-add").Count > 0 && m_Doc.SelectSingleNode("//claim07-item-of-add").InnerText != "NA") ||
                    (m_Doc.SelectNodes("//claim07-item-of-erase").Count > 0 && m_Doc.SelectSingleNode("//claim07-item-of-erase").InnerText != "NA") ||
                    (m_Doc.SelectNodes("//claim07-item-of-total").Count > 0 && m_Doc.SelectSingleNode("//claim07-item-of-total").InnerText != "NA") ||
                    (m_Doc.SelectNodes("//claim07-amount-total").Count > 0 && m_Doc.SelectSingleNode("//claim07-amount-total").InnerText != "NA") ||
                    (m_Doc.SelectNodes("//claim07-amount-refund").Count > 0 && m_Doc.SelectSingleNode("//claim07-amount-refund").InnerText != "NA"))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030058"));
                }
            }
        }
        #endregion

        #region 檢核說明書標籤
        /// <summary>
        /// IB-5001 檢核說明書標籤
        /// 
        /// 【商標圖樣分析】欄位內容中，不可夾帶「<b>粗體</b>」、「<s>刪除線</s>」、「<i>斜體</i>」、「<u>加底線</u>」、「<sup>上標</sup>」、「<sub>下標</sub>」等標籤內容，
        /// 「商標(圖樣)」欄位中，亦不可夾帶「<img>圖片</img>」、「<tables>清單格式</tables>」、「<table>表格格式</table>」。
        /// 程式檢核「商標名稱[tw-literal-element]」、「商標圖樣分析-中文[denomination]」、「商標圖樣分析-外文記號[sign]」、「商標圖樣分析-外文內容[text]」、
        /// 「商標圖樣分析-外文中文字義[translation]」、「商標圖樣分析-圖形[figure]」、「商標圖樣分析-主張條款[majorlaw]」、
        /// 「據以異議商標或標章[objection]」、「據以評定商標或標章[assessment]」、「據以廢止商標或標章[cancel]」等欄位值，是否存在有「<b>」、「<s>」、「<i>」、「<u>」、
        /// 「<sup>」、「<sub>」、「<img>」、「<tables>」、「<table>」等標籤內容，若存在則報錯，且視窗密呈。
        /// </summary>
        /// <param name="Type"></param>
        private void ValidMarkType(int Type)
        {
            // The whole document is serialised once, and each field below is cut out of this text
            // by GetString. Text content in OuterXml has "<" escaped, so the later tag search
            // finds real child elements such as <b>, not typed angle brackets.
            string FullXml = m_Doc.OuterXml;
            //商標名稱[tw-literal-element]
            //商標圖樣分析-中文[denomination]
            if (m_Doc.SelectNodes("//denomination").Count > 0)
            {
                string Tag = "<denomination>", ViewName = "";
                // Type only changes the label shown in the error for the denomination field. Value
                // 2 gives the mark-or-emblem label, 3 the emblem label, and 1 or any other value
                // the trademark label.
                switch(Type)
                {
                    case 1:
                        ViewName = "【商標名稱】";
                        break;
                    case 2:
                        ViewName = "【商標或標章名稱】";
                        break;
                    case 3:
                        ViewName = "【標章名稱】";
                        break;
                    default:
                        ViewName = "【商標名稱】";
                        break;
                }

                // GetString returns only the first denomination block in the serialised text, so
                // later elements with the same name are not checked.
                string DenominationXml = GetString(FullXml, Tag);
                ValidMarkTag(DenominationXml, ViewName);
            }

            //商標圖樣分析-中文[tw-literal-element]
            if (m_Doc.SelectNodes("//tw-literal-element").Count > 0)
            {
                string Tag = "<tw-literal-element>", ViewName = "【商標圖樣分析】【中文】";
                string TradeMarkChineseXml = GetString(FullXml, Tag);
                ValidMarkTag(TradeMarkChineseXml, ViewName);
            }

            //商標圖樣分析-外文內容[text]
            if (m_Doc.SelectNodes("//text").Count > 0)
            {
                // The XPath //text finds a text element at any depth, while GetString takes the
                // first literal "<text>" in the serialised document. Both refer to the first
                // occurrence in document order.
                string Tag = "<text>", ViewName = "【商標圖樣分析】【外文】【內容】";
                string TradeMarkChineseXml = GetString(FullXml, Tag);
                ValidMarkTag(TradeMarkChineseXml, ViewName);
            }

            ////商標圖樣分析-外文中文字義[translation]
            if (m_Doc.SelectNodes("//translation").Count > 0)
            {
                string Tag = "<translation>", ViewName = "【商標圖樣分析】【外文】【中文字義】";
                string TradeMarkChineseXml = GetString(FullXml, Tag);
                ValidMarkTag(TradeMarkChineseXml, ViewName);
            }

            ////商標圖樣分析-圖形[figure]
            if (m_Doc.SelectNodes("//figure").Count > 0)
            {
                string Tag = "<figure>", ViewName = "【商標圖樣分析】【圖形】";
                string TradeMarkChineseXml = GetString(FullXml, Tag);
                ValidMarkTag(TradeMarkChineseXml, ViewName);
            }

            //商標圖樣分析-外文記號[sign]
            if (m_Doc.SelectNodes("//sign").Count > 0)
            {
                string Tag = "<sign>", ViewName = "【商標圖樣分析】【記號】";
                string TradeMarkChineseXml = GetString(FullXml, Tag);
                ValidMarkTag(TradeMarkChineseXml, ViewName);
            }

            //據以異議商標或標章[objection]
            if (m_Doc.SelectNodes("//objection").Count > 0)
            {
                string Tag = "<objection>", ViewName = "【據以異議商標或標章】";
                string TradeMarkChineseXml = GetString(FullXml, Tag);
                ValidMarkTag(TradeMarkChineseXml, ViewName);
            }

            //據以評定商標或標章[assessment]
            if (m_Doc.SelectNodes("//assessment").Count > 0)
            {
                string Tag = "<assessment>", ViewName = "【據以評定商標或標章】";
                string TradeMarkChineseXml = GetString(FullXml, Tag);
                ValidMarkTag(TradeMarkChineseXml, ViewName);
            }

            //據以廢止商標或標章[cancel]
            if (m_Doc.SelectNodes("//cancel").Count > 0)
            {
                string Tag = "<cancel>", ViewName = "【據以廢止商標或標章】";
                string TradeMarkChineseXml = GetString(FullXml, Tag);
                ValidMarkTag(TradeMarkChineseXml, ViewName);
            }

            //主張條款[majorlaw]
            if (m_Doc.SelectNodes("//majorlaw").Count > 0)
            {
                string Tag = "<majorlaw>", ViewName = "【主張條款】";
                string TradeMarkChineseXml = GetString(FullXml, Tag);
                ValidMarkTag(TradeMarkChineseXml, ViewName);
            }
        }

        /// <summary>
        /// 驗證標籤 
        /// </summary>
        /// <param name="Tag"></param>
        /// <param name="Name"></param>
        private void ValidMarkTag(string Tag, string Name)
        {
            // The search string always starts with the field's own opening tag, and none of the
            // listed tags can sit at index 0. An empty string from GetString gives -1 for every
            // search. Tags are matched literally, so <b class="x"> or an uppercase <B> is not
            // found.
            if (Tag.IndexOf("<b>") > 0 ||
                Tag.IndexOf("<s>") > 0 ||
                Tag.IndexOf("<i>") > 0 ||
                Tag.IndexOf("<u>") > 0 ||
                Tag.IndexOf("<sup>") > 0 ||
                Tag.IndexOf("<sub>") > 0 ||
                Tag.IndexOf("<img>") > 0 ||
                Tag.IndexOf("<tables>") > 0 ||
                Tag.IndexOf("<table>") > 0)
            {
                // The field label passed in as Name is inserted into ER10030083, so the user sees
                // which field carries the forbidden markup.
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030083", Name));
            }
        }

        /// <summary>
        /// 抓中間字串
        /// </summary>
        /// <param name="FullXml"></param>
        /// <param name="TagName"></param>
        /// <returns></returns>
        private string GetString(string FullXml, string TagName)
        {
            // TagName must include the angle brackets, for example "<sign>". The matching end tag
            // is derived from it below.
            string MatchStart = TagName;

            // The tag must appear in OuterXml exactly as given, with no attributes or prefix.
            // Otherwise an empty string is returned.
            int StartIndex = FullXml.IndexOf(MatchStart);
            // Dropping the leading "<" and prefixing "</" turns "<sign>" into "</sign>".
            string MatchEnd = "</" + MatchStart.Substring(1);
            int EndIndex = FullXml.IndexOf(MatchEnd);
            // If the start tag is missing, or the first end tag comes before the first start tag,
            // the result is an empty string rather than an exception from Substring.
            if (StartIndex < 0 || EndIndex < StartIndex)
            {
                return "";
            }

            // Example: for "<a><text>x<b>y</b></text></a>" and "<text>", StartIndex is 3 and
            // EndIndex is 18. The length is 18+7-3=22, so the result is "<text>x<b>y</b></text>",
            // end tag included.
            string result = FullXml.Substring(StartIndex, EndIndex + MatchEnd.Length - StartIndex);

            return result;
        }
        #endregion

        #region IB-5113-F02 查重報告表（無官方申請日）
        /// <summary>
        /// IB-5113-F02 查重報告表（無官方申請日）：修正遺漏不檢核的問題
        ///  ER10030118：XML內有sequence-list-text標籤，卻無檢附SEQ_LIST.txt，請檢附txt檔並重新操作！
        /// </summary>
        private void ValidSequence()
        {
            // Any sequence-list-text element in the document raises ER10030118 on its own; no
            // other field is consulted here.
            if (m_Doc.SelectNodes("//sequence-list-text").Count > 0)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030118"));
            }
        }
        #endregion

        #region [24730]檢核【修正或補充】是否為【修正書】或是【補充資料】
        /// <summary>
        /// [24730]檢核【修正或補充】是否為【修正書】或是【補充資料】
        /// after 修改文件名稱 30700
        /// </summary>
        private void validFormFormat()
        {
            // 如果案件為30700時且採用自動測試功能開關isMsWord == false時 將開啟對話框
            if (m_Doc.SelectSingleNode("//case-code").InnerText.Equals("30700") && (Html2Pdf.Global.isMsWord == false))
            {
                // Yes and No receive custom captions for this dialog. Register is called before
                // Show and Unregister right after, pairing the two around this single box.
                MessageBoxManager.Yes = "重新選擇";
                MessageBoxManager.No = "正確";
                MessageBoxManager.Register();

                // The first button (Yes, captioned for reselecting the form) means the user wants
                // to go back. The second button (No, captioned as correct) lets validation
                // continue.
                var result = MessageBox.Show("為確保您送件資料處理流程之正確性，請確認是否使用正確表單。若您是專利修正，請使用專利修正申請書；若您是審查意見申復，請使用審查意見申復申請書。並請將附件依附送書件類型歸類。", "檢核", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                MessageBoxManager.Unregister();

                if (result == DialogResult.Yes)
                {
                    // The empty exception aborts the caller's flow when the user chooses to
                    // reselect. Nothing is reported through raiseValidErrorCollect.
                    throw new Exception("");
                }
            }else if (m_Doc.SelectSingleNode("//case-code").InnerText.Equals("30700") && (Html2Pdf.Global.isMsWord == true))
            {
                // In isMsWord mode no dialog is shown, and the same reminder text is only written
                // to the conversion log.
                ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("---- 提示訊息 ---> {0}", "為確保您送件資料處理流程之正確性，請確認是否使用正確表單。若您是專利修正，請使用專利修正申請書；若您是審查意見申復，請使用審查意見申復申請書。並請將附件依附送書件類型歸類。"));
            }
        }
        #endregion

        #region 依條文第7條之1最後一項 其他附加文件（FB-5002）, 後述「檢具專利法施行細則第13條第2項及第14條規定之書件」、「代理人或申請人變更（註銷或補正）須附書面資料……檢附相關書件｣
        /// <summary>
        /// 依條文第7條之1最後一項 其他附加文件（FB-5002）
        /// 【申請書件及相關文件名稱】複選欄位設定「檢具專利法施行細則第13條第2項及第14條規定之書件」及「代理人或申請人變更（註銷或補正）須附書面資料……檢附相關書件」兩選項
        /// </summary>
        private void validOtherFormFormat()
        {
            // The dialog appears whenever any cl-other-document element exists and isMsWord is
            // false. As above, choosing Yes throws to stop processing.
            if (m_Doc.SelectNodes("//cl-other-document").Count > 0 && (Html2Pdf.Global.isMsWord == false))
            {
                MessageBoxManager.Yes = "重新歸類";
                MessageBoxManager.No = "確認為其他";
                MessageBoxManager.Register();

                var result = MessageBox.Show("為確保您送件資料處理流程之正確性，檢附的附件請儘量依附件內容正確歸類。", "檢核", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                MessageBoxManager.Unregister();

                if (result == DialogResult.Yes)
                {
                    throw new Exception("");
                }
            }else if (m_Doc.SelectNodes("//cl-other-document").Count > 0 && (Html2Pdf.Global.isMsWord == true))
            {
                // With isMsWord set, the attachment-classification reminder is only logged and
                // processing continues.
                ConvertParser.ConvertHTML2PDF.WriteLog(string.Format("---- 提示訊息 ---> {0}", "為確保您送件資料處理流程之正確性，檢附的附件請儘量依附件內容正確歸類。"));
            }
        }
        #endregion

        #region 要檢核填表忽略之遺漏，IB-5002 說明書標籤驗證
        /// <summary>
        /// 要檢核填表忽略之遺漏，IB-5002 說明書標籤驗證
        /// 說明書驗證，驗證內容欄位應該不可出現table標籤 驗證【說明書】第1欄 代表圖之符號 1、2、3…之-中文說明、外文說明，也不可存在特例<table>標籤
        ///  ER10030119：代表圖之符號【中文】欄位，請勿使用表格格式填寫。
        ///  ER10030120：代表圖之符號【外文】欄位，請勿使用表格格式填寫。
        /// </summary>
        private void ValidAbsSpecTAG()
        {
            // InnerXml keeps child elements as markup and CDATA sections as raw text. That is why
            // both a <table> element and a CDATA section starting with uppercase "<TABLE" are
            // looked for. Only the first description-of-element is examined.
            if (m_Doc.SelectNodes("//description-of-element").Count > 0)
            {
                string node = m_Doc.SelectSingleNode("//description-of-element").InnerXml;
                if ((node.IndexOf("<table>") > -1) || (node.IndexOf("![CDATA[<TABLE") > -1))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030119"));
                }
            }

            if (m_Doc.SelectNodes("//figure-drawings").Count > 0)
            {
                // The same two table patterns are checked in the first figure-drawings element,
                // and a match there raises the foreign-language message ER10030120 instead of
                // ER10030119.
                string node = m_Doc.SelectSingleNode("//figure-drawings").InnerXml;
                if ((node.IndexOf("<table>") > -1) || (node.IndexOf("![CDATA[<TABLE") > -1))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030120"));
                }
            }
        }
        #endregion

        #region IB-5002 説明書標籤驗證 當XML存在<claim>則提示「依送件須知12.(2)第3項規定，申請專利範圍説明書【申請專利範圍】若沒有撰寫內容就不需要填附。請選擇IB-5002 説明書，並將説明書標籤刪除。
        /// <summary>
        /// IB-5002 説明書標籤驗證
        /// 當XML存在<claim>則提示「依送件須知12.(2)第3項規定，申請專利範圍説明書【申請專利範圍】若沒有撰寫內容就不需要填附。
        /// 請選擇IB-5002 説明書，並將説明書標籤刪除。ER10030121
        /// </summary>
        private void validclaim()
        {
            // Any claim element anywhere raises ER10030121; the element's content is not examined.
            if (m_Doc.SelectNodes("//claim").Count > 0)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030121"));
            }
        }
        #endregion

        #region 商標申請，送件TAG中，商標-正面圖樣或商標分析-圖形最多只能有1張圖
        /// <summary>
        /// 新增商標申請第B群組，XML內<cl-mark-representation>中，最多只能有1個<img>標籤
        ///  ER10030124：【商標(圖樣)/申請商標圖樣】欄位僅能張貼一個圖檔，請勿同時張貼【上、下】或【左、右】等圖樣
        /// </summary>
        private void validTradePic()
        {
            if (m_Doc.SelectNodes("//cl-mark-representation").Count > 0)
            {
                XmlNode clnode = m_Doc.SelectSingleNode("//cl-mark-representation");
                // The relative path "img" counts only direct img children of the first
                // cl-mark-representation. Images nested inside another child element are not
                // counted. Two direct images already raise ER10030124.
                if (clnode.SelectNodes("img").Count > 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030124"));
                }
            }
        }
        #endregion

        #region 新增登記選項
        /// <summary>
        /// 選40108時，3項登記要勾選
        ///  ER10030044：本申請涉及登記，所欲登記事項中，至少需勾選任一項後再送出申請。
        ///  ER10030045：專利代理人之登記、增補僅能選一位，請確認後再行送出申請。
        /// </summary>
        private void validRegisterANDChange()
        {
            // Each flag records whether one of the four registration options has text exactly "是".
            // Only the first element of each name is read.
            bool flag1 = false, flag2 = false, flag3 = false, flag4 = false;
            if (m_Doc.SelectNodes("//patent-simple-A-agent-register-change").Count > 0)
            {
                // The flags are only evaluated when a patent-simple-A-agent-register-change
                // element exists; without it the method does nothing.
                if (m_Doc.SelectNodes("//register-agent-time").Count > 0 && m_Doc.SelectSingleNode("//register-agent-time").InnerText == "是")
                {
                    flag1 = true;
                }
                if (m_Doc.SelectNodes("//on-the-job-training").Count > 0 && m_Doc.SelectSingleNode("//on-the-job-training").InnerText == "是")
                {
                    flag2 = true;
                }
                if (m_Doc.SelectNodes("//change-agent-register").Count > 0 && m_Doc.SelectSingleNode("//change-agent-register").InnerText == "是")
                {
                    flag3 = true;
                }
                if (m_Doc.SelectNodes("//supplement-patent-attorney").Count > 0 && m_Doc.SelectSingleNode("//supplement-patent-attorney").InnerText == "是")
                {
                    flag4 = true;
                }

                //如果四個都沒有的時候，跳出錯誤訊息
                if ((flag1 == false) && (flag2 == false) && (flag3 == false) && (flag4 == false))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030044"));
                }

                // Independently of the options, more than one simpleapplicant element anywhere in
                // the document means more than one attorney. That raises ER10030045.
                if (m_Doc.SelectNodes("//simpleapplicant").Count > 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030045"));
                }
            }
        }
        #endregion

        #region 依強制塗色第22條第3項之規定，申請專利權設定質權登記，申請書【一、表彰系爭專利權即將設定質權之文件】欄位內容須與申請書【二、設定質權人姓名（名稱）及地址】欄位內容相符。
        /// <summary>
        /// 依強制塗色第22條第3項之規定，申請專利權設定質權登記，申請書【一、表彰系爭專利權即將設定質權之文件】欄位內容須與申請書【二、設定質權人姓名（名稱）及地址】欄位內容相符。
        /// ER10030046：表彰系爭專利權即將設定質權之文件中之設定質權人，與設定質權人姓名（名稱）及地址中之申請人姓名（名稱）不相符合，請檢視並修正您填寫的資料。
        /// </summary>
        private void ValidDeclareName()
        {
            // This assumes a case-code element exists; SelectSingleNode returning null would throw
            // here. The pledge-name comparison only runs for case code 24730.
            if (m_Doc.SelectSingleNode("//case-code").InnerText == "24730")
            {
                //如果【一、表彰系爭專利權即將設定質權之文件之申請書名稱】、【一、表彰系爭專利權之文件之質權人姓名（名稱）】、【一、表彰系爭專利權之文件之質權人姓名（名稱）】三個欄位沒有填寫的話，則品質檢核要提醒使用者
                VaildRequiredField();

                // The required-field check has already reported any missing declare-eligible
                // fields. Returning here avoids comparing an empty name list.
                if (m_Doc.SelectSingleNode("//declare-eligible-name") == null)
                {
                    return;
                }

                // These two lists collect the pledgee names stated in the supporting-document
                // section and the Chinese company names of the simplified applicants.
                List<string> Declare_Eligible_Name_Li = new List<string>();
                List<string> simpleal_tw_comname_Li = new List<string>();

                if (m_Doc.SelectNodes("//declare-eligible-name").Count > 0)
                {
                    foreach (XmlNode node in m_Doc.SelectNodes("//declare-eligible-name"))
                    {
                        Declare_Eligible_Name_Li.Add(node.InnerText);
                    }
                }

                if (m_Doc.SelectNodes("//simpleap-tw-comname").Count > 0)
                {
                    foreach (XmlNode node in m_Doc.SelectNodes("//simpleap-tw-comname"))
                    {
                        simpleal_tw_comname_Li.Add(node.InnerText);
                    }

                    List<string> output = new List<string>();
                    // Except yields the distinct declared names that do not appear among the
                    // applicant company names. Example: declared {"甲","乙","乙"} against applicants
                    // {"甲"} gives {"乙"}. Comparison is exact, ordinal string equality.
                    IEnumerable<string> ie = Declare_Eligible_Name_Li.Except(simpleal_tw_comname_Li);

                    foreach (string str in ie)
                    {
                        output.Add(str);
                    }
                    
                    // Any declared name without an exact applicant match raises ER10030046 once,
                    // however many names differ.
                    if (output.Count > 0) raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030046"));

                }
                else
                {
                    // When no simpleap-tw-comname exists at all, ER10030047 is raised instead of
                    // the mismatch error.
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030047"));
                }
            }
        }

        /// <summary>
        /// 檢核表彰系爭專利權之文件之申請書名稱、質權人姓名（名稱）及日期欄位是否填寫
        ///  ER10030135
        /// </summary>
        private void VaildRequiredField()
        {
            // Each of the three declare-eligible elements must occur at least once. A missing one
            // raises ER10030135 once, regardless of how many are absent.
            if (m_Doc.SelectNodes("//declare-eligible-app").Count < 1 || m_Doc.SelectNodes("//declare-eligible-name").Count < 1 || m_Doc.SelectNodes("//declare-eligible-date").Count < 1)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030135"));
            }
        }
        #endregion

        #region [10010] 第二醫學應用申請 送件，安性檢核區，檢核capture-application-num的值，申請案號不能為NA
        /// <summary>
        /// 檢核capture-application-num的值，申請案號不能為NA
        /// ER10030142：傳送檢核錯誤：{原申請案號}、{申請案號}欄位，資料不可填NA
        /// </summary>
        /// <param name="FormName"></param>
        private void ValidAppNum(string FormName)
        {
            // The original application number may be neither the exact text "NA" nor "後補". Only
            // the first element of each path is checked.
            if (m_Doc.SelectNodes("//original-application-num").Count > 0)
            {
                if (m_Doc.SelectSingleNode("//original-application-num").InnerText == "NA" ||
                    m_Doc.SelectSingleNode("//original-application-num").InnerText == "後補")
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030142", "原申請案號"));
                }
            }

            if (m_Doc.SelectNodes("//application-num").Count > 0)
            {
                if (m_Doc.SelectSingleNode("//application-num").InnerText == "NA" ||
                    m_Doc.SelectSingleNode("//application-num").InnerText == "後補")
                {
                    // For the main application number, the caller's FormName is used as the field
                    // label in ER10030142. The other two checks use fixed labels.
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030142", FormName));
                }
            }

            if (m_Doc.SelectNodes("//design-application-num").Count > 0)
            {
                if (m_Doc.SelectSingleNode("//design-application-num").InnerText == "NA" ||
                    m_Doc.SelectSingleNode("//design-application-num").InnerText == "後補")
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030142", "原設計申請案號"));
                }
            }
        }
        #endregion

        #region 中文姓名，國籍關連
        /// <summary>
        /// CDR 關聯性驗證—中文與國籍
        /// CASE1：如果有輸入中文【簡易格式,05】但最後 沒有輸入 【國籍欄位,08】那就驗證沒有輸入，否則就可以傳送  
        /// CASE2：如果有輸入中文【簡易格式,05】但最後 沒有輸入 【國籍欄位,08】為123 則需要驗證【08不能選擇中華民國】，否則就可以傳送 
        ///   ER10030143：錯誤訊息，依據這個格式提示： 「●●●就有填寫姓名但沒有填選國籍」
        ///   原申請人與被繼承人可不用填寫國籍故不檢核國籍
        /// </summary>
        private void ValidTwname()
        {
            // Each call pairs a role's element name with the prefix of its child elements. For
            // example, "simpleapplicant" and "simpleap" make DiffPerson read simpleap-tw-name and
            // simpleap-country inside each simpleapplicant node. The third argument is the role
            // label shown in the message.
            DiffPerson("simpleapplicant", "simpleap", "【申請人】");
            DiffPerson("simpleauthorized", "simpleau", "【授權人】");
            DiffPerson("simpletoauthorized", "simpletoau", "【被授權人】");
            DiffPerson("simpleassignee", "simpleas", "【受讓人】");
            DiffPerson("simpleassignor", "simpleass", "【讓與人】");
            DiffPerson("simpleotoauthorized", "simpleotoau", "【原被授權人】");
            DiffPerson("simpleatoauthorized", "simpleatoau", "【再被授權人】");
            DiffPerson("simpletrustee", "simpletr", "【受託人】");
            DiffPerson("simpleappointor", "simpleappo", "【委託人】");
            DiffPerson("simpleopposer", "simpleop", "【異議人】");
            DiffPerson("simpletoopposer", "simpletoop", "【被異議人】");
            DiffPerson("simpleraters", "simplera", "【申請評定人】");
            DiffPerson("simpleregistrant", "simplere", "【註冊人】");
            DiffPerson("simplecanceler", "simpleca", "【申請廢止人】");
            DiffPerson("simplechangeapplicant", "simplechap", "【申請變更人】");
            DiffPerson("simpleoriginalapplicant", "simpleorap", "【原申請人】");
            DiffPerson("simpleassignee", "simpleas", "【受讓人】");
            DiffPerson("simpleassignor", "simpleass", "【讓與人】");
            DiffPerson("simpleinheritor", "simpleinh", "【繼承人】");
            DiffPerson("simpleancestor", "simplean", "【被繼承人】");
            DiffPerson("simplepledgee", "simpleple", "【質權人】");
            DiffPerson("simplepledgor", "simplepledo", "【出質人】");
            DiffPerson("simpleinventor", "simplein", "【發明人】");
            DiffPerson("simplecreator", "simplecr", "【新型創作人】");
            DiffPerson("simpledesigner", "simpleds", "【設計人】");
            DiffPerson("simplesubmitter", "simplesub", "【意見提交人】");

            DiffPerson("applicant", "ap", "【申請人】");
            DiffPerson("authorized", "au", "【授權人】");
            DiffPerson("toauthorized", "toau", "【被授權人】");
            DiffPerson("otoauthorized", "otoau", "【原被授權人】");
            DiffPerson("atoauthorized", "atoau", "【再被授權人】");
            DiffPerson("trustee", "tr", "【受託人】");
            DiffPerson("appointor", "appo", "【委託人】");
            DiffPerson("opposer", "op", "【異議人】");
            DiffPerson("raters", "ra", "【申請評定人】");
            DiffPerson("canceler", "ca", "【申請廢止人】");
            DiffPerson("changeapplicant", "chap", "【申請變更人】");
            DiffPerson("originalapplicant", "orap", "【原申請人】");
            DiffPerson("assignee", "as", "【受讓人】");
            DiffPerson("assignor", "ass", "【讓與人】");
            DiffPerson("inheritor", "inh", "【繼承人】");
            DiffPerson("ancestor", "an", "【被繼承人】");
            DiffPerson("inventor", "in", "【發明人】");
            DiffPerson("creator", "cr", "【新型創作人】");
            DiffPerson("designer", "ds", "【設計人】");
            DiffPerson("toopposer", "toop", "【被異議人】");
            DiffPerson("registrant", "re", "【註冊人】");
            DiffPerson("submitter", "sub", "【意見提交人】");
        }

        /// <summary>
        /// The method returns true when the name looks like a real name: it either has no comma or
        /// contains a space, and it contains none of "NA", "na" or "後補". Example: "王小明" gives true,
        /// "NA,NA" gives false, and "Lee, Ann" (comma plus space) gives true. The placeholder test
        /// is a substring search.
        /// </summary>
        private bool CheckNA(string GetName)
        {
            if (GetName.IndexOf(',') < 0 || GetName.IndexOf(' ') > -1)
            {
                if (GetName.IndexOf("NA") < 0 && GetName.IndexOf("na") < 0 && GetName.IndexOf("後補") < 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Every element named LongNa is visited, and only those with a ShortNa-tw-name child are
        /// checked. A person with no Chinese name is skipped entirely.
        /// </summary>
        private void DiffPerson(string LongNa, string ShortNa, string PPLTag)
        {
            // The try wraps the whole loop, so an exception stops checking the remaining people of
            // this role. The failure is logged with its stack trace and reported as ER10030144.
            try
            {
                if (m_Doc.SelectNodes("//" + LongNa).Count > 0)
                {
                    foreach (XmlNode PplNode in m_Doc.SelectNodes("//" + LongNa))
                    {
                        if (PplNode.SelectNodes(ShortNa + "-tw-name").Count > 0)
                        {
                            string GetName = PplNode.SelectSingleNode(ShortNa + "-tw-name").InnerText;

                            CompareNameCountry(PplNode, ShortNa, GetName, LongNa, PPLTag);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("判斷國籍與中文姓名關聯發生錯誤：{0}", ex.StackTrace));
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030144"));
            }
        }

        private void CompareNameCountry(XmlNode PplNode, string ShortNa, string GetName, string LongNa, string PPLTag)
        {
            if (PplNode.SelectNodes(ShortNa + "-country").Count > 0)
            {
                // Only the first country child of this person is used.
                string country = PplNode.SelectSingleNode(ShortNa + "-country").InnerText;

                // 把country字串的全形半形空格去掉
                country = country.Replace(" ", "");
                country = country.Replace("　", "");
                //如果姓名有填但選擇的國籍不是TW中華民國
                if ((country != "TW中華民國") && CheckNA(GetName))
                {
                    // The role label and the name itself are inserted into ER10030143, so each
                    // offending person is reported separately.
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030143", PPLTag, GetName));
                }
            }
            else
            {
                //原申請人與被繼承人可不用填寫國籍故不檢核國籍
                if (
                    LongNa == "simpleancestor" ||
                    LongNa == "simpleoriginalapplicant" ||
                    LongNa == "ancestor" ||
                    LongNa == "originalapplicant"
                    )
                {
                    // Original applicants and ancestors, in both the simple and full forms, are
                    // exempt from the missing-country check and only produce a log line.
                    _logger.Info(string.Format("{0}可不用填寫國籍故不檢核國籍", PPLTag));
                }
                else
                {
                    // For every other role, a missing country element together with a real Chinese
                    // name raises ER10030143.
                    if (CheckNA(GetName))
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030143", PPLTag, GetName));
                    }
                }
            }
        }
        #endregion

        #region 證書補發檢核
        /// <summary>
        /// 20191223 證書補發檢核
        /// </summary>
        private void CheckPCert()
        {
            // The current form name decides which of the three certificate fields are required
            // (true) and which must be absent (false). All five trust, transfer and inheritance
            // forms share the transfer form's settings, and both bracket styles of the reissue
            // form are accepted.
            switch (ConvertParser.ConvertHTML2PDF.FormName)
            {
                case "【專利權讓與登記申請書】":
                case "【專利權繼承登記申請書】":
                case "【專利權信託歸屬登記申請書】":
                case "【專利權信託塗銷登記申請書】":
                case "【專利權信託登記申請書】":
                    ValidCertForm("【專利權讓與登記申請書】", true, false, false);
                    break;
                case "【專利證書補(換)發申請書】":
                case "【專利證書補（換）發申請書】":
                    ValidCertForm("【專利證書補(換)發申請書】", true, true, false);
                    break;
                case "【專利證書副本申請書】":
                    ValidCertForm("【專利證書副本申請書】", false, false, true);
                    break;
                default:
                    // Any other form passes all false, so certificate-pattern,
                    // certificate-register and apply-count must all be absent.
                    ValidCertForm("", false, false, false);
                    break;
            }
        }
        #endregion

        #region 一、明定申請書且避免當事人檢具與書件類型【A、新案申請】無關的附件時，建請在程式檢核部分：  
        /// <summary>
        /// 當【原申請案件種類】選擇發明或新型時，但本案輸入之【申請案號】第10碼若是E時【排除國內優先權】，    
        /// 新型改發明物件流程，使用9178-1【新型改發明】，本次未含於上述六項物件時，系統不予接收，並顯示錯誤訊息「本次案件類型非屬【新型改發明】、【19-1】、【23-1】、【新型改發明審查意見答辯】、【19-1審查意見答辯】和【23-1審查意見答辯】六項物件外，不得輸入申請號第10碼為E之申請號」。 
        /// 當【原申請案件種類】選擇設計物件時，且本案輸入之【申請案號】第10碼若是E，當本次輸入之【案件代碼】非屬【21520】且輸入之【原申請書件類別】非屬【設計新式樣】時，系統不予接收，並顯示錯誤訊息「本案若屬【設計新式樣】，應將申請號第10碼設為I；若屬【國內優先權】，則應將申請號第10碼設為E」。   
        /// 欄位說明（報檢案號）：驗證申請號第10碼為「I」、「E」、「V」、「K」、「C」
        /// 此驗證是置於基本資料檢查階段
        /// </summary>
        private void ValidTypeNewAddE()
        {
            // Only when the first type-of-patent text is exactly "新型技報" is the root element and
            // case code cross-check run.
            if (m_Doc.SelectNodes("//type-of-patent").Count > 0 && m_Doc.SelectSingleNode("//type-of-patent").InnerText == "新型技報")
            {
                ValidAppNameANDCaseCode();
            }

            // The length guard of more than 9 makes sure character index 9, the tenth character,
            // exists before ValidApplication_numE reads it.
            if (m_Doc.SelectNodes("//application-num").Count > 0 && m_Doc.SelectSingleNode("//application-num").InnerText.Length > 9)
            {
                ValidApplication_numE(m_Doc.SelectSingleNode("//application-num").InnerText);
            }
        }

        /// <summary>
        /// ER10030156 當【原申請案件種類】選擇發明或新型時，但本案輸入之【申請案號】第10碼若是E時【排除國內優先權】，
        /// 新型改發明物件流程，使用9178-1【新型改發明】，本次未含於上述六項物件時，系統不予接收，并顯示錯誤訊息
        /// “本次案件類型非屬【新型改發明】、【19-1】、【23-1】、【新型改發明審查意見答辯】、【19-1審查意见答辯】和【23-1審查意見答辯】六項物件外，
        /// 不得輸入申請號第10碼為E之申請號”，
        /// </summary>
        private void ValidApplication_numE(string Application_num)
        {
            // Substring(9, 1) is the tenth character. The caller guarantees the number is at least
            // 10 characters long.
            if (Application_num.Substring(9, 1) == "E")
            {
                // A tenth character of "E" is accepted only with case codes 24806, 24808, 24810 or
                // 24814. Every other code raises ER10030156. The case-code element must exist.
                switch (m_Doc.SelectSingleNode("//case-code").InnerText)
                {
                    case "24806":
                    case "24808":
                    case "24810":
                    case "24814":
                        break;
                    default:
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030156"));
                        break;
                }
            }
        }

        /// <summary>
        /// ER10030146 文號檢核：各文號 須合乎以下類型
        /// 當【原申請案件種類】選擇發明時，系統自動帶出21520，且選擇新型式樣欄位帶出24808，則本次申請號第10碼不為E時，
        /// 系統不予接收，并顯示錯誤訊息“申請號第10碼非E，本案為發明流程，不得输入【24808】【專利證書補（換）發申請書】》"。
        /// </summary>
        private void ValidAppNameANDCaseCode()
        {
            // LastChild is the document's last top-level node, which is the root element when
            // nothing follows it. The root name selects the case code or form name that must go
            // with it, and unlisted roots skip this part.
            switch (m_Doc.LastChild.Name)
            {
                case "change-item-application": //新式樣修改
                    if (m_Doc.SelectSingleNode("//case-code").InnerText != "24808")
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030146", "24808"));
                    }
                    break;
                case "supplement-patent-application": //專利申請人變更事項登記
                    if (m_Doc.SelectSingleNode("//case-code").InnerText != "24806")
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030146", "24806"));
                    }
                    break;
                //舊換發：patent-simple-A-one
                //新換發：patent-simple-A
                case "patent-simple-A":
                    // A patent-simple-A root is accepted only under the general-matter or
                    // examination-opinion reply form names; any other form raises ER10030147.
                    if (ConvertParser.ConvertHTML2PDF.FormName != "【一般事項申復申請書】" &&
                        ConvertParser.ConvertHTML2PDF.FormName != "【審查意見申復申請書】")
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030147"));
                    }
                    break;
            }

            // The application number must be exactly 12 characters with "E" as the tenth. Any
            // other length, or another tenth character, raises ER10030145. A missing
            // application-num element would throw here.
            if (m_Doc.SelectSingleNode("//application-num").InnerText.Length == 12)
            {
                if (m_Doc.SelectSingleNode("//application-num").InnerText.Substring(9, 1) != "E")
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030145"));
                }
            }
            else
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030145"));
            }
        }
        #endregion

        #region 證書型態與各欄位依存驗證
        /// <summary>
        /// 證書形式依存判定
        /// </summary>
        /// <param name="AppName"></param>
        /// <param name="CertFormat"></param>
        /// <param name="SignEvent"></param>
        /// <param name="AppNum"></param>
        private void ValidCertForm(string AppName, bool CertFormat, bool SignEvent, bool AppNum)
        {
            // Each flag maps directly to Combine: true requires the element, false forbids it.
            // Example: the certificate reissue form requires certificate-pattern and
            // certificate-register but forbids apply-count.
            if (CertFormat) //需要的丟進此
            {
                Combine(true, "//certificate-pattern", "申請證書形式");
            }
            else   //不需要的丟進此
            {
                Combine(false, "//certificate-pattern", "申請證書形式");
            }
            if (SignEvent)
            {
                Combine(true, "//certificate-register", "申請登記事項");
            }
            else   //不需要的丟進此
            {
                Combine(false, "//certificate-register", "申請登記事項");
            }
            if (AppNum)
            {
                Combine(true, "//apply-count", "申請份數");
            }
            else   //不需要的丟進此
            {
                Combine(false, "//apply-count", "申請份數");
            }
        }

        /// <summary>
        /// 3.e、 證書補發( M ) 
        /// 當linkId=24715指定欄位代號（證書形式）及申請登記事項及申請份數並且擋下且提示如下：
        /// 「（表單名稱）無審查證書補發功能，（欄位名稱）填寫的內容將不能接受。（案件號）」
        /// 3.d、 證書補發( M ) 
        /// 當linkId≠24715指定欄位代號（證書形式）及申請登記事項及申請份數並且擋下且提示如下：
        /// 「（表單名稱）之（欄位名稱）是必填項目。（案件號）」
        /// </summary>
        /// <param name="Result"></param>
        /// <param name="TagName"></param>
        /// <param name="FormName"></param>
        private void Combine(bool Result, string TagName, string FormName)
        {
            // A required element missing from the whole document raises ER10030148 with the field
            // label.
            if (Result)
            {
                if (m_Doc.SelectNodes(TagName).Count == 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030148", FormName));
                }
            }
            else
            {
                if (m_Doc.SelectNodes(TagName).Count > 0)
                {
                    // A forbidden element that is present raises ER10030149. The message names the
                    // current form, taken from the shared FormName, and the field label.
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030149", ConvertParser.ConvertHTML2PDF.FormName, FormName));
                }
            }
        }
        #endregion

        #region 當選擇之物件代碼為商標復權或商標註冊費繳費單(18601、18700)時，需鎖住商標種類選項。
        /// <summary>
        /// 當選擇之物件代碼為商標復權或商標註冊費繳費單(18601、18700)時，需鎖住商標種類選項。
        /// 25018
        /// 【商標註冊費繳費單】之選項【商標種類】不可選【商標(92年修正前服務標章)】(衍生案件)-28091
        /// </summary>
        private void TMark92()
        {
            // The form name is compared with both entries in turn. The "pre-amendment service
            // mark" choice is rejected only when FormName equals the entry being visited.
            List<string> FormL = new List<string> { "【商標復權申請書】", "【商標註冊費繳費單】" };

            foreach (string AppName in FormL)
            {
                if (ConvertParser.ConvertHTML2PDF.FormName == AppName)
                {
                    if (m_Doc.SelectNodes("//type-of-mark").Count > 0)
                    {
                        // Only the exact text of the first type-of-mark element is compared; any
                        // other mark type passes.
                        if (m_Doc.SelectSingleNode("//type-of-mark").InnerText == "商標(92年修正前服務標章)")
                        {
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030150", AppName));
                        }
                    }
                }
                // This test depends only on FormName, not on AppName. It therefore runs on every
                // pass of the loop, and the current AppName is inserted into the message.
                if (ConvertParser.ConvertHTML2PDF.FormName == "【商標註冊費繳費單】")
                {
                    if (m_Doc.SelectNodes("//re-certificate-apply-form").Count > 0)
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030149", AppName, "【補發註冊證核發形式】"));
                    }
                }
            }
        }
        #endregion

        #region 代碼檢核
        /// <summary>
        /// 欄位（CertificateApplyForm）與物件代碼相依性驗證，不可為申請註冊證形式-certificate-apply-form
        /// </summary>
        /// <param name="AppName"></param>
        /// <param name="ReCert"></param>
        /// <param name="Cert"></param>
        /// <param name="ApplyCert"></param>
        private void ValidCertFormT(string AppName, bool ReCert, bool Cert, bool ApplyCert)
        {
            // ReCert decides whether re-certificate-apply-form is required (ER10030148) or
            // forbidden (ER10030149).
            if (ReCert) //需要的丟進此
            {
                if (m_Doc.SelectNodes("//re-certificate-apply-form").Count == 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030148", "申請註冊證副本形式"));
                }
            }
            else   //不需要的丟進此
            {
                if (m_Doc.SelectNodes("//re-certificate-apply-form").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030149", AppName, "申請註冊證副本形式"));
                }
            }
            if (Cert)
            {
                if (m_Doc.SelectNodes("//certificate-apply-form").Count == 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030148", "補發註冊證核發形式"));
                }
            }
            else   //不需要的丟進此
            {
                // When Cert is false, certificate-apply-form is only forbidden in documents that
                // also contain trademark-simple-B. In other document types its presence is
                // tolerated.
                if (m_Doc.SelectNodes("//certificate-apply-form").Count > 0 &&
                    m_Doc.SelectNodes("//trademark-simple-B").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030149", AppName, "補發註冊證核發形式"));
                }
            }
            if (ApplyCert)
            {
                if (m_Doc.SelectNodes("//certificate-apply-form").Count == 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030148", "申請註冊證核發形式"));
                }
            }
            else   //不需要的丟進此
            {
                // Likewise, when ApplyCert is false, certificate-apply-form is rejected only if a
                // trademark-simple-A element exists. Example: the fee form sets ApplyCert, so the
                // field is required, while Cert is false. A document with trademark-simple-B and
                // the field still gets ER10030149 from the branch above.
                if (m_Doc.SelectNodes("//certificate-apply-form").Count > 0 &&
                    m_Doc.SelectNodes("//trademark-simple-A").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030149", AppName, "申請註冊證核發形式"));
                }
            }
        }

        /// <summary>
        /// 編輯模式下檢查相依性
        /// </summary>
        private void CheckTCert()
        {
            // The current form name picks the flag set. The copy form needs only the copy format,
            // both reissue forms need only the reissue format, the fee form needs only the issue
            // format, and any other form must carry none of the three fields.
            switch (ConvertParser.ConvertHTML2PDF.FormName)
            {
                case "【商標註冊證副本申請書】":
                    ValidCertFormT("【商標註冊證副本申請書】", true, false, false);
                    break;
                case "【補換發註冊證申請書】":
                    ValidCertFormT("【補換發註冊證申請書】", false, true, false);
                    break;
                case "【補發註冊證申請書】":
                    ValidCertFormT("【補發註冊證申請書】", false, true, false);
                    break;
                case "【商標註冊費繳費單】":
                    ValidCertFormT("【商標註冊費繳費單】", false, false, true);
                    break;
                default:
                    ValidCertFormT("", false, false, false);
                    break;
            }
        }
        #endregion

        #region 1.3.2.1.Wb 當選擇之物件代碼為專利證書副本申請(024806)時，不出現【申請內容】欄位
        /// <summary>
        /// 1.3.2.1.Wb 當選擇之物件代碼為專利證書副本申請(024806)時，不出現【申請內容】欄位
        /// If linkId = 24806 Then
        /// 欄位代號(申請內容)為[ 必填 ]要驗證並提示說明如下：
        /// 「這是（表單名稱）必填項目」
        /// 「表單名稱」請以現存項目ex.【專利證書補(換)發申請書】
        /// </summary>
        private void ValidAppContent()
        {
            // Every form except the certificate copy form requires an application-content element.
            // For the copy form this check is skipped entirely.
            switch (ConvertParser.ConvertHTML2PDF.FormName)
            {
                case "【專利證書副本申請書】":
                    break;
                default:
                    ValidAppContent(ConvertParser.ConvertHTML2PDF.FormName);
                    break;
            }

        }
        private void ValidAppContent(string AppName)
        {
            // The presence of at least one application-content element anywhere satisfies the
            // rule. The message always names the 【申請內容】 field.
            if (m_Doc.SelectNodes("//application-content").Count < 1)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030152", "【申請內容】"));
            }
        }
        #endregion
    }
}
