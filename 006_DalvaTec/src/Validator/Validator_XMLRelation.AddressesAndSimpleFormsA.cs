/*
 * Applies form-level validation rules to the XML document held in m_Doc. Each rule reads values by
 * XPath, through XMLUtil and SelectNodes, and reports problems in one of two ways: with
 * raiseValidErrorCollect and a message code from UserMessageHandler, or, for Taiwanese addresses,
 * by appending text to the shared WarnMsg string. The address check runs once per party type. It
 * looks up a district prefix of each address in the AreaZipcode dictionary and compares it with
 * the first three characters of the zip code. LoadZipCode fills that dictionary from a
 * comma-separated mapping file on first use. After all party types are checked, the collected
 * warnings are shown in a Yes/No dialog unless Global.isMsWord is set, and choosing the 中斷 button
 * aborts by throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DalvaTec.Html2Pdf;
using DalvaTec.Service;

namespace DalvaTec.Validator
{
    /// <summary>
    /// Validator_XMLRelation 的摘要描述。
    /// </summary>
    public partial class Validator_XMLRelation
    {
        #region 有關外觀的檢核規則
        /// <summary>
        /// 規則1：更正或補充說明之圖表名稱、期別、圖面版次是否填寫正確
        /// </summary>
        private void ValidDesignDrawing()
        {
            // Checks the raw markup for a specName element. When one is present, the specName
            // values 衍生設計 and 設計 are removed before the text comparison so that they do not end up
            // in InnerText.
            if (m_Doc.InnerXml.IndexOf("<specName>") > -1)
            {
                // Keeps the full original markup so the document can be restored after the check.
                String m_Content1 = m_Doc.InnerXml.ToString();
                // Only elements whose whole content is exactly 衍生設計 or 設計 are removed; a specName
                // with any other text stays and becomes part of InnerText. Assigning InnerXml
                // reparses the whole document.
                m_Doc.InnerXml = m_Content1.Replace("<specName>衍生設計</specName>", "");
                m_Doc.InnerXml = m_Doc.InnerXml.Replace("<specName>設計</specName>", "");
                // InnerText joins every text node of the document, so the check passes only when
                // the document's entire remaining text is exactly (指定代表圖). The text found is
                // passed into the ER10030122 message.
                if (!m_Doc.InnerText.Equals("(指定代表圖)"))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030122", m_Doc.InnerText));
                }
                // Puts back the markup from before the removals, so later rules see the specName
                // elements again.
                m_Doc.InnerXml = m_Content1;
            }
            else
            {
                // Without specName, the same whole-document comparison runs on the unmodified
                // text.
                if (!m_Doc.InnerText.Equals("(指定代表圖)"))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030122", m_Doc.InnerText));
                }
            }
        }
        #endregion

        #region 驗證中文地址或郵遞區號
        /// <summary>
        /// 規則2：驗證中文地址
        /// </summary>
        private void ValidTwAddressZipCode()
        {
            // Each call checks every node matched by the XPath. It uses the prefix to build child
            // element names such as ap-tw-address and ap-zip-code, and the label in messages. All
            // calls append to the same WarnMsg, so one dialog reports every party type.
            ValidTwAddressZipCode("//applicant", "ap", "申請人");
            ValidTwAddressZipCode("//changeapplicant", "chap", "申請變更人");
            ValidTwAddressZipCode("//assignee", "as", "受讓人");
            ValidTwAddressZipCode("//assignor", "ass", "讓與人");
            ValidTwAddressZipCode("//inheritor", "inh", "繼承人");
            ValidTwAddressZipCode("//authorized", "au", "授權人");
            ValidTwAddressZipCode("//toauthorized", "toau", "被授權人");
            ValidTwAddressZipCode("//opposer", "op", "異議人");
            ValidTwAddressZipCode("//raters", "ra", "申請評定人");
            ValidTwAddressZipCode("//canceler", "ca", "申請廢止人");
            ValidTwAddressZipCode("//agent", "ag", "代理人");
            ValidTwAddressZipCode("//agent-assignee", "agas", "受讓人之代理人");
            ValidTwAddressZipCode("//agent-assignor", "agass", "讓與人之代理人");
            ValidTwAddressZipCode("//agent-authorized", "agau", "授權人之代理人");
            ValidTwAddressZipCode("//agent-toauthorized", "agtoau", "被授權人之代理人");
            ValidTwAddressZipCode("//correspondence-address", "co", "送達代收人");
     
            // The dialog appears only when some warning was collected and Global.isMsWord is not
            // set; otherwise the warnings stay in WarnMsg without a prompt.
            if (WarnMsg!=""&&!DalvaTec.Html2Pdf.Global.isMsWord)
            {
                // Relabels Yes as 中斷 and No as 繼續 for this box; Register is called before Show and
                // Unregister right after it.
                MessageBoxManager.Yes = "中斷";
                MessageBoxManager.No = "繼續";
                MessageBoxManager.Register();
                DialogResult dr = MessageBox.Show("［中文地址］或［郵遞區號］欄位格式填寫錯誤："+Environment.NewLine+WarnMsg + "是否繼續?", "檢核", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                MessageBoxManager.Unregister();
                if (dr == DialogResult.Yes)
                {
                    // Choosing 中斷 stops validation by throwing an exception with an empty message;
                    // choosing 繼續 returns normally.
                    throw new Exception("");
                }
            }
        }

        /// <summary>
        /// For each node under rootXpath, checks the Taiwanese address and zip code. Parties are
        /// checked when they live in TW中華民國; agent and service-address types are checked whatever
        /// their living country, unless it is NA, 後補 or na. Problems are appended to WarnMsg; the
        /// only exception leaving this method is the rewritten one from the catch block.
        /// </summary>
        private void ValidTwAddressZipCode(string rootXpath, string pre, string type)
        {
            // One-based position of the current party, shown as 第{0}位 in every message.
            int i=0;
            int EMsg = 1;
            // cut and flag help collect district-word positions; idnum holds the result of each
            // IndexOf.
            int cut = -1;
            int flag = 1;
            int idnum = -2;
            string TwAddress = "";
            string errorMsg_idnum = "";
            // Set when a dictionary prefix matches the zip code. It is reset at the end of each
            // party, so one success does not hide the next party's error.
            bool ValidSuccess = false;
            // Start positions of the district words found in the current address; cleared after
            // each party.
            List<int> indexOfWords = new List<int>();
            try
            {

                // Characters that end a district name. Each is searched for only from index 3
                // onward, past a three-character city name such as 臺北市.
                string[] distWords = { "區", "鄉", "市", "鎮", "島" };
                
                foreach (XmlNode rootNode in m_Doc.SelectNodes(rootXpath))
                {
                    i++;//計算是第幾個人
                    // Reads this party's living-country option. For agent and service-address
                    // types the value matters only for the NA, 後補 and na exclusions.
                    string LivingCountry = XMLUtil.GetOptionValue(rootNode, "./" + pre + "-living-country", "");
                    //2023/04/26新增，代理人  
                    if (LivingCountry.Equals("TW中華民國")|| type == "代理人" 
                        || type == "受讓人之代理人" || type == "讓與人之代理人" 
                        || type == "授權人之代理人" || type == "被授權人之代理人"
                        ||type == "送達代收人")
                    {
                        //當地址不為NA時才驗證
                        if (!LivingCountry.Equals("NA") && !LivingCountry.Equals("後補")&&!LivingCountry.Equals("na"))
                        {
                            //如果台灣人的住居所為空值時
                            if (rootNode.SelectNodes("./" + pre + "-tw-address").Item(0) == null)
                            {
                                // Returns from the whole method rather than skipping one node, so
                                // once one party lacks a tw-address element, the later parties
                                // under the same path are not checked.
                                return;
                            }
                            //中文地址
                            TwAddress = rootNode.SelectNodes("./" + pre + "-tw-address").Item(0).InnerText;
                            // Stays empty when there is no zip-code element, so any dictionary
                            // match then reports a mismatch.
                            String ZipCode = "";
                            //郵遞區號
                            if (rootNode.SelectNodes("./" + pre + "-zip-code").Item(0) != null)
                            {
                                ZipCode = rootNode.SelectNodes("./" + pre + "-zip-code").Item(0).InnerText;
                                // Keeps only the first three characters, e.g. 10048 becomes 100,
                                // because the comparison with AreaZipcode uses this truncated
                                // value. Placeholders and codes shorter than three characters are
                                // compared as they are.
                                if (!ZipCode.Equals("NA")&&!ZipCode.Equals("後補") && !ZipCode.Equals("na")&&ZipCode.Length>=3)
                                {
                                    ZipCode = ZipCode.Substring(0, 3);
                                }
                            }
                            // The placeholder addresses NA, 後補 and na skip every format and zip
                            // check.
                            if (!TwAddress.Equals("NA")&&!TwAddress.Equals("後補") && !TwAddress.Equals("na"))
                            {
                                ///檢核項目
                                //台北市 改 臺北市
                                if (TwAddress.IndexOf("台北市") >= 0)
                                {
                                    // Each format problem below adds a separate warning line, and
                                    // the zip lookup still runs afterwards.
                                    WarnMsg += string.Format("第{0}位{1}：居住國為TW中華民國時，[台北市]請改為[臺北市]。", i, type) + Environment.NewLine;
                                }
                                //號 一定要存在。
                                if (TwAddress.IndexOf("號") == -1)
                                {
                                    // Every address must contain 號 somewhere.
                                    WarnMsg += string.Format("第{0}位{1}：居住國為TW中華民國時，地址一定要出現[號]。", i, type) + Environment.NewLine;
                                }
                                //中文地址不可空白
                                if (TwAddress.Contains(" ") || TwAddress.Contains("　"))
                                {
                                    // Both the ASCII space and the full-width space U+3000 are
                                    // rejected.
                                    WarnMsg += string.Format("第{0}位{1}：居住國為TW中華民國時，[{2}]不可含有空白字元。", i, type, TwAddress) + Environment.NewLine;
                                }
                                //中文地址不可有全形阿拉伯數字
                                if (TwAddress.Contains("１") || TwAddress.Contains("２") || TwAddress.Contains("３") || TwAddress.Contains("４") || TwAddress.Contains("５") || TwAddress.Contains("６") || TwAddress.Contains("７") || TwAddress.Contains("８") || TwAddress.Contains("９") || TwAddress.Contains("０"))
                                {
                                    // Any full-width digit from ０ to ９ triggers the same warning,
                                    // which quotes the whole address.
                                    WarnMsg += string.Format("第{0}位{1}：居住國為TW中華民國時，[{2}]含有全形數字,請改為半形數字。", i, type, TwAddress) + Environment.NewLine;
                                }
                                //允許展開
                                bool allowValid = true;
                                // An address of three characters or fewer cannot hold a city plus
                                // a district, so it goes straight to the failure message in the
                                // else branch.
                                if (TwAddress.Length > 3)
                                {
                                    //取得所有【區市鄉鎮島】的位置
                                    foreach (string N in distWords)
                                    {
                                        // For each district word, only its first occurrence at or
                                        // after index 3 is recorded. For 臺北市中正區忠孝東路一段1號, 區 is
                                        // found at 5, while the start index skips 市 at 2, so the
                                        // list is [5].
                                        idnum = TwAddress.IndexOf(N, 3);
                                        if (idnum != -1)
                                        {
                                            if (flag == 1)//第一個符合的字
                                            {
                                                cut = idnum;//儲存該字詞的index
                                            }
                                            else
                                            {
                                                if (idnum < cut)
                                                {
                                                    cut = idnum;//重疊的字詞取最前面的為主
                                                }
                                            }

                                        }
                                        // A position is added once per word found, so the list
                                        // holds at most five entries, ordered as in distWords
                                        // rather than by position.
                                        if (cut != -1)
                                        {
                                            indexOfWords.Add(cut);
                                        }
                                        cut = -1;

                                    }//foreach
                                    //載入郵遞區號
                                    LoadZipCode();
                                    //當index內有值
                                    if (indexOfWords.Count != 0)
                                    {

                                        if (allowValid)
                                        {
                                            // Builds one candidate prefix for each recorded
                                            // position, each ending at its district word.
                                            String myWords = "";                                        //組字
                                            List<string> mySub = new List<string>();                      //組字後的串列
                                            foreach (int N in indexOfWords)
                                            {
                                                // Substring(0, N + 1) keeps everything up to and
                                                // including the district word; with N = 5 in the
                                                // example this gives 臺北市中正區.
                                                myWords = TwAddress.Substring(0, N + 1);        //組字到該次的l最後一個字，ex:台北市中正區忠孝東路，最後一字是[區」，index是6，取前7個字，台北市中正區
                                                mySub.Add(myWords); //存取
                                            }
                                            //找該縣市、區域
                                            foreach (string N in mySub)
                                            {
                                                //如果字典檔內容包含該組字
                                                if (AreaZipcode.ContainsKey(N))
                                                {
                                                    //且縣市區域對應的郵遞區號，不相同時則顯示錯誤訊息
                                                    if (!AreaZipcode[N].Equals(ZipCode))
                                                    {
                                                        if (EMsg != i)
                                                        {
                                                            EMsg = i;
                                                        }
                                                        // A known area with a different zip code, e.g.
                                                        // 臺北市中正區 mapped to 100 while the form says 104,
                                                        // records the expected code and stops trying further
                                                        // prefixes.
                                                        errorMsg_idnum = String.Format("第{0}位{1}：居住國為TW中華民國時，[{2}]的郵遞區號應為[{3}]。", i, type, TwAddress, AreaZipcode[N]) + Environment.NewLine;
                                                        break;
                                                    }
                                                    else if (AreaZipcode[N].Equals(ZipCode))
                                                    {
                                                        // A match also clears any unknown-prefix message
                                                        // left by earlier candidates, because ValidSuccess
                                                        // discards errorMsg_idnum below.
                                                        ValidSuccess = true;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    if (EMsg != i)
                                                    {
                                                        EMsg = i;
                                                    }
                                                    // An unknown prefix only overwrites the pending
                                                    // message and the loop goes on, so a later candidate
                                                    // can still succeed or replace this text.
                                                    errorMsg_idnum = String.Format("第{0}位{1}：居住國為TW中華民國時，[{2}]無法正確對應縣市與鄉鎮市(例:臺北市中正區，高雄市岡山區...)。", i, type, TwAddress) + Environment.NewLine;
                                                }
                                            }//foreach
                                        }
                                        else
                                        {
                                            //如果尋找不到字典檔有符合的縣市鄉鎮
                                            String SpecialIsle = TwAddress.Substring(0, 3);
                                            if (SpecialIsle.Equals("釣魚台"))
                                            {
                                                if (AreaZipcode[SpecialIsle].Equals(ZipCode))
                                                {
                                                    ValidSuccess = true;
                                                }
                                                else if (!AreaZipcode[SpecialIsle].Equals(ZipCode))
                                                {
                                                    if (EMsg != i)
                                                    {
                                                        EMsg = i;
                                                    }
                                                    errorMsg_idnum = String.Format("第{0}位{1}：居住國為TW中華民國時，[{2}]的郵遞區號應為[{3}]。", i, type, TwAddress, AreaZipcode[SpecialIsle]) + Environment.NewLine;
                                                }
                                            }
                                            else
                                            {
                                                errorMsg_idnum = String.Format("第{0}位{1}：居住國為TW中華民國時，需填寫行政區資訊(例:臺北市中正區，高雄市岡山區...)。", i, type) + Environment.NewLine;
                                            }
                                        }

                                    }
                                    else//index內沒值的話，跳出錯誤訊息，表示需填寫行政區資訊
                                    {
                                        // When no district word is found, the first three
                                        // characters are checked against the key 釣魚台, which is
                                        // used to index the dictionary directly.
                                        String SpecialIsle = TwAddress.Substring(0, 3);
                                        if (SpecialIsle.Equals("釣魚台"))
                                        {
                                            // AreaZipcode[SpecialIsle] throws KeyNotFoundException
                                            // when the mapping file has no 釣魚台 entry, and the
                                            // catch block turns that into the generic address
                                            // message.
                                            if (!AreaZipcode[SpecialIsle].Equals(ZipCode))
                                            {
                                                if (EMsg != i)
                                                {
                                                    EMsg = i;
                                                }
                                                errorMsg_idnum = String.Format("第{0}位{1}：居住國為TW中華民國時，[{2}]的郵遞區號應為[{3}]。", i, type, TwAddress, AreaZipcode[SpecialIsle]) + Environment.NewLine;
                                            }
                                            else
                                            {
                                                ValidSuccess = true;
                                            }
                                        }
                                        else
                                        {
                                            // Any other address without a district word is
                                            // reported as lacking administrative-area information.
                                            errorMsg_idnum = String.Format("第{0}位{1}：居住國為TW中華民國時，需填寫行政區資訊(例:臺北市中正區，高雄市岡山區...)。", i, type) + Environment.NewLine;
                                        }
                                    }
                                }
                                else//當地址長度小於3時
                                {
                                    // An address of three characters or fewer, e.g. 臺北市 alone,
                                    // gets the cannot-map message.
                                    errorMsg_idnum = String.Format("第{0}位{1}：居住國為TW中華民國時，[{2}]無法正確對應縣市與鄉鎮市(例:臺北市中正區，高雄市岡山區...)。", i, type, TwAddress) + Environment.NewLine;
                                    allowValid = false;
                                }
                                // Only one zip-related message is kept per party: it is appended
                                // to WarnMsg on failure and dropped on success.
                                if (ValidSuccess)
                                {
                                    errorMsg_idnum = "";
                                }
                                else
                                {
                                    WarnMsg = WarnMsg+errorMsg_idnum;
                                    errorMsg_idnum = "";
                                }
                                allowValid = true;
                            }//if TW地址為NA
                        }
                    }
                    // Resets the per-party state before the next node; this also runs for parties
                    // whose country or placeholder values skipped the checks.
                    ValidSuccess = false;
                    indexOfWords.Clear();
                }
            }
            catch (Exception)
            {
                //有錯誤，丟出錯誤訊息
                throw new Exception(String.Format("第{0}位{1}：[{2}]無法正確對應縣市與鄉鎮市(例:臺北市中正區，高雄市岡山區...)。", i, type, TwAddress) + Environment.NewLine);
            }

        }
        /// <summary>
        /// 載入郵遞區號
        /// </summary>
        private void LoadZipCode()
        {
            // The dictionary is filled only when it is empty.
            if (AreaZipcode.Count == 0)
            {
                // Reads the mapping file from html2xml-mapping under the application base
                // directory. A missing file makes the StreamReader constructor throw, and
                // ValidTwAddressZipCode's catch rewrites that as its address message.
                string path = AppDomain.CurrentDomain.BaseDirectory + @"\html2xml-mapping\DV000_ZIP_CODE.txt";
                using (StreamReader sr = new StreamReader(path))
                {
                    string li;
                    while ((li = sr.ReadLine()) != null)
                    {
                        // Splits each line on commas: field 0 is the zip code and field 1 the area
                        // name, each with its double quotes removed. For example, "100","臺北市中正區"
                        // gives the key 臺北市中正區 with value 100. A line without a comma throws when
                        // field 1 is read.
                        string ZipCode = li.Split(',')[0];
                        ZipCode = ZipCode.Replace("\"", "");
                        string CountryArea = li.Split(',')[1];
                        CountryArea = CountryArea.Replace("\"", "");
                        try
                        {
                            // A duplicate area name makes Add throw, and the empty catch ignores
                            // it, so the first zip code read for an area is kept.
                            AreaZipcode.Add(CountryArea, ZipCode);

                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
        #endregion 驗證中文地址或郵遞區號

        /// <summary>
        /// 規則3：商標證明書之檢核
        /// </summary>
        private void ValidTrademarkSimpleA()
        {
            // Reads the case code once. The blocks below are independent, so one document can
            // raise several messages.
            string caseCode = XMLUtil.GetOptionValue(m_Doc, "//case-code", "");
            //BC
            if (caseCode == "BC")
            {
                // For BC, the required number category depends on bc-appl-type: 全期 needs 申請案號 and
                // 第二期 needs 註冊號. Any other value raises nothing here.
                if (m_Doc.SelectNodes("//bc-appl-type").Count > 0)
                {
                    if (XMLUtil.GetOptionValue(m_Doc, "//bc-appl-type", "") == "全期")
                    {
                        if (XMLUtil.GetOptionValue(m_Doc, "//application-num-category", "") != "申請案號")
                        {
                            //全期應檢附申請案號的商標註冊證明書
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030085", "全期", "申請案號"));
                        }
                    }
                    else if (XMLUtil.GetOptionValue(m_Doc, "//bc-appl-type", "") == "第二期")
                    {
                        if (XMLUtil.GetOptionValue(m_Doc, "//application-num-category", "") != "註冊號")
                        {
                            //第二期應檢附註冊號的商標註冊證明書
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030085", "第二期", "註冊號"));
                        }
                    }
                }
            }
            else
            {
                //其他案由，若填寫<bc-appl-type>回復，則請通知開發人員。
                if (m_Doc.SelectNodes("//bc-appl-type").Count > 0)
                {
                    // Any case code other than BC must not carry bc-appl-type at all.
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030086"));
                }
            }
            //註冊號
            if (caseCode == "9R" || caseCode == "BR" || caseCode == "DR" || caseCode == "ER" || caseCode == "FR" || caseCode == "GR" || caseCode == "HR" || caseCode == "IR" || caseCode == "JR" || caseCode == "R7" || caseCode == "R8")
            {
                // These eleven case codes require 註冊號 in application-num-category.
                if (XMLUtil.GetOptionValue(m_Doc, "//application-num-category", "") != "註冊號")
                {
                    //商標部份異動、換照、讓與、授權、繼承、註銷、商標使用許可撤回申請書
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030087", "註冊號"));
                }
            }
            //申請案號
            if (caseCode == "R5" || caseCode == "R6" || caseCode == "RFS")
            {
                // R5, R6 and RFS require 申請案號.
                if (XMLUtil.GetOptionValue(m_Doc, "//application-num-category", "") != "申請案號")
                {
                    //商標申請權讓與、轉讓、商標申請事項部分異動申請書
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030087", "申請案號"));
                }
            }
            // AAR uses a separate message code, ER10030088, that names the form, with 申請案號.
            if (caseCode == "AAR")
            {
                if (XMLUtil.GetOptionValue(m_Doc, "//application-num-category", "") != "申請案號")
                {
                    //商標復權申請書 應檢附 申請案號
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030088", "商標復權申請書", "申請案號"));
                }
            }
            // R3 likewise requires 註冊號 under ER10030088.
            if (caseCode == "R3")
            {
                if (XMLUtil.GetOptionValue(m_Doc, "//application-num-category", "") != "註冊號")
                {
                    //商標權拋棄申請書  應檢附 註冊號
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030088", "商標權拋棄申請書", "註冊號"));
                }
            }
            // Whatever the case code, the number's length is checked against the chosen category:
            // 9 characters for 申請案號 and 8 for 註冊號. Any other category value skips the length
            // check.
            string category = XMLUtil.GetOptionValue(m_Doc, "//application-num-category", "");
            if (category == "申請案號")
            {
                if (XMLUtil.GetOptionValue(m_Doc, "//application-num", "").Length != 9)
                {
                    //商標申請號格式不正確
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030089", "申請案號", "9"));
                    return;
                }
            }
            else if (category == "註冊號")
            {
                if (XMLUtil.GetOptionValue(m_Doc, "//application-num", "").Length != 8)
                {
                    //商標申請號格式不正確
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030089", "註冊號", "8"));
                }
            }
        }

        /// <summary>
        /// 規則4：案由審查意見答券筒頭聯絡人填寫檢核
        /// </summary>
        private void ValidTMarkWithContact()
        {
            // Reads the case code for the exemption test below.
            string caseCode = XMLUtil.GetOptionValue(m_Doc, "//case-code", "");
            // Case codes are tested by substring search in this string, so any code that appears
            // inside it, such as BC, is exempt from the contact check.
            string trueCase = "V@@BC";
            // Only the first contact node's text is compared, through SelectSingleNode.
            if (m_Doc.SelectNodes("//check-list/contact").Count > 0)
            {
                if (trueCase.IndexOf(caseCode) == -1)
                {
                    // The error is raised only for the exact text 未變更本案基本資料.
                    if (m_Doc.SelectSingleNode("//check-list/contact").InnerText.Equals("未變更本案基本資料"))
                    {
                        //案由審查意見答覆書(圖紙表) 不應有聯絡人檢核項目
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030043"));
                    }
                }
            }
        }

        /// <summary>
        /// 規則5：專利證明書之檢核
        /// </summary>
        private void ValidPatentSimpleA()
        {
            // Each case-code block below runs independently.
            string caseCode = XMLUtil.GetOptionValue(m_Doc, "//case-code", "");
            //專利加速審查費 應檢附 侵權訴訟證明文件
            if (caseCode == "15004")
            {
                string AppNum = XMLUtil.GetOptionValue(m_Doc, "//application-num", "");

                // Only lengths 12 and 15 are accepted. A 10-character number raises the length
                // message, and neither N check below applies to it.
                if (AppNum.Length != 12)
                {
                    if (AppNum.Length != 15)
                    {
                        //申請案號 內請填寫12碼或15碼之申請案號。
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030038", "內請填寫12碼或15碼之申請案號"));
                    }
                }
                if (AppNum.Length == 12)
                {
                    // For 12 characters, Substring(9, 1) is the 10th character, which must be N.
                    if (AppNum.Substring(9, 1) != "N")
                    {
                        //申請案號 中的第10碼應為N。
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030038", "中的第10碼應為N"));
                    }
                }
                else if (AppNum.Length == 15)
                {
                    // For 15 characters, Substring(12, 1) is the 13th character, which must be N.
                    if (AppNum.Substring(12, 1) != "N")
                    {
                        //申請案號 中的第13碼應為N。
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030038", "中的第13碼應為N"));
                    }
                }

                // The certificate requirement is checked regardless of the number's format.
                if (m_Doc.SelectNodes("//tort-suit-certificate").Count == 0)
                {
                    //檢附項目 應檢附 侵權訴訟證明文件
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030039"));
                }
            }

            //21400-優先權聲明相關
            if (caseCode == "21400")
            {
                // For 21400, a priority-claim element must exist; its content is not checked.
                if (m_Doc.SelectSingleNode("//priority-claim") == null)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030040"));//請填寫［優先權主張］欄位資料，才能進行表單資料自動填寫。
                }
            }

            //24404-實體審查案相關
            if (caseCode == "24404")
            {
                //原下招申請民國 111 年 12 月 1 日以前「發明專利」實體審查案之申請人，均應提送本項文件
                //原下招申請民國 111 年 12 月 1 日以後「發明及設計專利」實體審查案之申請人，均應提送本項文件
                if (m_Doc.SelectSingleNode("//substantive-date") == null)
                {
                    //案件實體審查請求相關事項聲明書(24404)  ### 請填寫［實體審查日、是否已提出申請］欄位資料，才能進行表單資料自動填寫。
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030041"));
                }
                //112年4/1後，發明及設計均可選擇，沒填寫提醒
                XmlNode typeOfPatentNode = m_Doc.SelectSingleNode("//type-of-patent");
                // A missing type-of-patent element is treated as empty text, so the comparison
                // below raises the message instead of failing on null.
                string typeOfPatent = typeOfPatentNode == null ? "" : typeOfPatentNode.InnerText;
                // Only the exact values 發明 and 設計 pass.
                if ((typeOfPatent != "發明") && (typeOfPatent != "設計"))
                {
                    //請填寫［專利別］欄位資料，才能進行表單資料自動填寫。
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030042"));
                }
            }
        }
    }
}
