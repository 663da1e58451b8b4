/*
 * Runs form-level validation over the filing XML held in m_Doc: filing and amendment flags, agent
 * fields, party ids, addresses and names, designated receivers and representatives, duplicate ids
 * and the design drawings. Each check reads the document through XPath and records problems with
 * raiseValidErrorCollect and a message from UserMessageHandler; ValidDesignatedReceiver and
 * ValidDesignSpec also fire raiseValidError at once. The same routines are reused for many party
 * kinds by passing a container XPath, a child-element prefix such as "ap" and a display label, and
 * the label also decides which id rules apply. The checks share no state beyond m_Doc, so their
 * relative order only affects the order of messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DalvaTec.Properties;
using DalvaTec.Service;

namespace DalvaTec.Validator
{
    public partial class Validator_XMLRelation
    {
        #region Methods
        /// <summary>
        /// 檢查新式樣是否有填寫
        /// </summary>
        /// <returns></returns>
        private bool validElecSwap()
        {
            // Returns true only when the patent type text is "設計" and an elec-swap element exists
            // whose text is "是". The Count check runs before the elec-swap text is read, and &&
            // short-circuits, so that read happens only when the element exists.
            if (m_Doc.SelectSingleNode("//type-of-patent").InnerText == "設計" &&
                m_Doc.SelectNodes("//elec-swap").Count > 0 &&
                m_Doc.SelectSingleNode("//elec-swap").InnerText == "是")
            {
                return true;
            }
            return false;
        }     

        /// <summary>
        /// 檢查是否申請變更、更正
        /// </summary>
        private void ValidWithAmendmentAndAlter()
        {
            // ValidType stays empty when neither certificate nor case-code exists. An empty value
            // matches neither branch below, so the status-based checks are skipped.
            string ValidType = string.Empty;
            string ValidTypeMsg = string.Empty;


            // Each node is the first match anywhere in the document. null means that element is
            // absent, and most rules below test only presence.
            XmlNode OtherCorrection = m_Doc.SelectSingleNode("//with-other-alter");
            XmlNode Amendment = m_Doc.SelectSingleNode("//with-supplement");
            XmlNode SpecificationItem = m_Doc.SelectSingleNode("//specification-item");
            XmlNode Alter= m_Doc.SelectSingleNode("//alter-item");

            // A certificate value wins over case-code. ValidTypeMsg records which field supplied
            // ValidType so that ER10030063 can name it.
            if (m_Doc.SelectNodes("//certificate").Count > 0)
            {
                ValidType = m_Doc.SelectSingleNode("//certificate").InnerText;
                ValidTypeMsg = "【專利申請案已領專利證書】";
            }
            else if (m_Doc.SelectNodes("//case-code").Count > 0)
            {
                ValidType = m_Doc.SelectSingleNode("//case-code").InnerText;
                ValidTypeMsg = "【案由】";               
            }

            // The document must not carry both an alter-item and a specification-item.
            if (Alter != null && SpecificationItem != null)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030062", new String[] { "修正事項", "更正事項" }));
            }

            // Together with the next check, this requires exactly one of with-other-alter and
            // with-supplement. Both present and both absent raise the same ER10030062 message.
            if (OtherCorrection != null && Amendment != null)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030062", new String[] { "一併申請修正", "一併申請其他事由之更正" }));
            }

            if (OtherCorrection == null && Amendment == null)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030062", new String[] { "一併申請修正", "一併申請其他事由之更正" }));
            }

            


            // "否" and "24060" are handled identically, as are "是" and "24062", so a certificate
            // text and a case-code value follow the same rules. In this branch with-other-alter
            // and alter-item are rejected, and the litigation proof and corrections-time elements
            // are reported as not allowed.
            if (ValidType.Equals("否") || ValidType.Equals("24060")) //否
            {
                // The outer if already limits ValidType to these two values, so in effect this
                // fires whenever with-other-alter is present.
                if ((OtherCorrection != null && ValidType.Equals("24060"))
                    || (OtherCorrection != null && ValidType.Equals("否")))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030063", new string[] { ValidTypeMsg, ValidType, "一併申請修正" }));
                }

                if ((Alter != null && ValidType.Equals("24060"))
                    || (Alter != null && ValidType.Equals("否")))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030063", new string[] { ValidTypeMsg, ValidType, "修正事項" }));
                }

                if (m_Doc.SelectNodes("//utility-litigation-prove").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030064", new string[] { "附送【新型專利權有訴訟案件繫屬中之證明文件】" }));
                }

                if (m_Doc.SelectNodes("//corrections-time").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030064", new string[] { "填寫【更正時機】" }));
                }
            }
            else if (ValidType.Equals("是") || ValidType.Equals("24062")) //是
            {
                if ((Amendment != null && ValidType.Equals("24062"))
                    || (Amendment != null && ValidType.Equals("是")))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030063", new string[] { ValidTypeMsg, ValidType, "一併申請其他事由之更正" }));
                }

                if ((SpecificationItem != null && ValidType.Equals("24062"))
                    || (SpecificationItem != null && ValidType.Equals("是")))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030063", new string[] { ValidTypeMsg, ValidType, "更正事項" }));
                }
            }


            // A "是" answer to with-other-alter needs an alter-item and no specification-item.
            // Either violation gives the same ER10030065 message.
            if (OtherCorrection != null && OtherCorrection.InnerText.Equals("是"))
            {
                if (SpecificationItem != null || Alter == null)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030065", new string[] { "一併申請其他事由之更正", "【更正事項】" }));
                }
            }

            // A "否" answer allows neither item, so both present yields a single ER10030066.
            if (OtherCorrection != null && OtherCorrection.InnerText.Equals("否"))
            {
                if (Alter != null || SpecificationItem != null)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030066", new string[] { "一併申請其他事由之更正", "【更正事項】或【修正事項】" }));
                }
            }



            // Same pattern for with-supplement, with the roles reversed: "是" needs a
            // specification-item and forbids an alter-item.
            if (Amendment != null && Amendment.InnerText.Equals("是"))
            {
                if (Alter != null || SpecificationItem == null)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030065", new string[] { "一併申請修正", "【修正事項】" }));
                }
            }

            // These rules are independent of each other, so one document can collect several
            // messages from this method.
            if (Amendment != null && Amendment.InnerText.Equals("否"))
            {
                if (Alter != null || SpecificationItem != null)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030066", new string[] { "一併申請修正", "【更正事項】或【修正事項】" }));
                }
            }
        }


        /// <summary>
        /// 檢查代理人資料
        /// </summary>
        private void ValidAgent()
        {
            // Only the first match of each ag-* field anywhere in the document is checked. "NA" or
            // "後補" is rejected and the message names the field. If one of the four elements is
            // absent, reading its InnerText throws, and the empty catch ends the remaining field
            // checks without any message.
            if (m_Doc.SelectNodes("//agent").Count > 0)
            {
                try
                {

                    if (m_Doc.SelectSingleNode("//ag-tw-name").InnerText.Equals("NA") ||
                        (m_Doc.SelectSingleNode("//ag-tw-name").InnerText.Equals("後補")))
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030113", new String[] { "中文姓名" }));
                    }
                    if (m_Doc.SelectSingleNode("//ag-zip-code").InnerText.Equals("NA") ||
                        (m_Doc.SelectSingleNode("//ag-zip-code").InnerText.Equals("後補")))
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030113", new String[] { "郵遞區號" }));
                    }
                    if (m_Doc.SelectSingleNode("//ag-tw-address").InnerText.Equals("NA") ||
                        (m_Doc.SelectSingleNode("//ag-tw-address").InnerText.Equals("後補")))
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030113", new String[] { "中文地址" }));
                    }
                    if (m_Doc.SelectSingleNode("//ag-tw-phone").InnerText.Equals("NA") ||
                        (m_Doc.SelectSingleNode("//ag-tw-phone").InnerText.Equals("後補")))
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030113", new String[] { "電話" }));
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #region ID Distinct Validator
        /// <summary>
        /// 身分證、統一編號檢查：A123456789
        /// </summary>
        private void ValidTwId()
        {
            // Each call passes the container XPath, the prefix used to build child names such as
            // "ap-tw-iid", and the label used in messages. The label also picks the rules: 代理人
            // takes the agent path, labels listed in CheckAppType go to CheckAppID, and 送達代收人 and
            // 選定代表人 go to CheckOthersID.
            ValidTwId("//applicant", "ap", "申請人");
            ValidTwId("//changeapplicant", "chap", "申請變更人");
            ValidTwId("//assignee", "as", "受讓人");
            ValidTwId("//assignor", "ass", "讓與人");
            ValidTwId("//inheritor", "inh", "繼承人");
            ValidTwId("//agent", "ag", "代理人");
            ValidTwId("//correspondence-address", "co", "送達代收人");
            ValidTwId("//choicecorrespondence-address", "chco", "選定代表人");
            ValidTwId("//inventor", "in", "發明人");
            ValidTwId("//authorized", "au", "授權人");
            ValidTwId("//toauthorized", "toau", "被授權人");
            ValidTwId("//opposer", "op", "異議人");
            ValidTwId("//raters", "ra", "申請評定人");
            ValidTwId("//canceler", "ca", "申請廢止人");
        }

        private void ValidTwId(String rootXpath, String pre, String type)
        {
            try
            {
                // i is the 1-based position among the matches of rootXpath. For example, a bad id
                // on the second inventor reports "2" together with the label.
                int i = 0;
                foreach (XmlNode node in m_Doc.SelectNodes(rootXpath))
                {
                    i++;
                    // Each child value is read with "" as the fallback, so later comparisons
                    // against "" cover absent elements as well as empty ones.
                    string twIid = XMLUtil.GetOptionValue(node, "./" + pre + "-tw-iid", "");
                    string country = XMLUtil.GetOptionValue(node, "./" + pre + "-country", "");
                    string nameType = XMLUtil.GetOptionValue(node, "./" + pre + "-name-type", "");
                    string AgentID = XMLUtil.GetOptionValue(node, "./" + pre + "-customer-number", "");

                    // An agent with no customer number must have an id accepted by either
                    // isValidTwId or isValidStayId. An agent with a customer number falls to the
                    // else branch. CheckAppType rejects the agent label, so it goes to
                    // CheckOthersID, which still checks the id because the label contains 代理人.
                    if (type.IndexOf("代理人") >= 0 && AgentID == "")
                    {
                        if (!ValidatorTwID.isValidTwId(twIid) && !ValidatorTwID.isValidStayId(twIid))
                        {                           
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030093", new String[] { Convert.ToString(i), type }));
                        }
                    }
                    else
                    {
                        if (CheckAppType(type))
                        {
                            CheckAppID(country, nameType, twIid, i, type);
                        }
                        else
                        {
                            CheckOthersID(twIid, country, nameType, AgentID, i, type);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Rethrows unchanged, so messages collected for earlier nodes remain and later
                // party kinds are not processed.
                throw;
            }
        }

        private bool CheckAppType(string type)
        {
            // Exact string match on the display label. 代理人, 送達代收人 and 選定代表人 are not listed and
            // return false.
            if (type == "申請人" ||
                type == "申請變更人" ||
                type == "受讓人" ||
                type == "讓與人" ||
                type == "繼承人" ||
                type == "授權人" ||
                type == "被授權人" ||
                type == "異議人" ||
                type == "申請評定人" ||
                type == "申請廢止人" ||
                type== "發明人")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 檢查申請人類型統一身分證字號
        /// </summary>
        /// <param name="country"></param>
        /// <param name="nameType"></param>
        /// <param name="twIid"></param>
        /// <param name="i"></param>
        /// <param name="type"></param>
        private void CheckAppID(string country, string nameType, string twIid, int i, string type)
        {
            // A country or trimmed id equal to "NA" or "後補" skips all id checks for this entry.
            List<string> ValidNationList = new List<string>() { "NA", "後補" };
            List<string> NameTypeList = new List<string>() { "法人公司機關學校", "商號行號工廠", "商號行號工廠非法人團體" };
            if (ValidNationList.Contains(country) || ValidNationList.Contains(twIid.Trim()))
            {
                return;
            }
            // Trace: country "TW中華民國" with "自然人" checks a national id. A foreign "自然人" with a
            // non-blank id checks a stay id. An empty or unlisted name type matches neither
            // branch, and no natural-person check runs.
            if (country.Equals("TW中華民國") && nameType.Equals("自然人"))
            {
                CheckPeopleORCompany("TwId", twIid, i, type);
            }
            else if (!country.Equals("TW中華民國") && nameType.Equals("自然人") && twIid.Trim() != "")
            {
                CheckPeopleORCompany("StayId", twIid, i, type);
            }

            // A Taiwan entry whose name type is one of the three organisation kinds is checked
            // with COIDCHECK.
            if (country.Equals("TW中華民國") && NameTypeList.Contains(nameType))
            {
                CheckPeopleORCompany("COIDCHECK", twIid, i, type);
            }

            // Any organisation-type entry, whatever its country, is reported if its id passes
            // isValidTwId. Such an entry can therefore get a second ER10030093 message when
            // COIDCHECK has also failed.
            if (NameTypeList.Contains(nameType) && ValidatorTwID.isValidTwId(twIid))
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030093", new String[] { Convert.ToString(i), type }));
            }
        }

        /// <summary>
        /// 檢查自然人和法人統一編號
        /// </summary>
        /// <param name="CheckType"></param>
        /// <param name="twIid"></param>
        /// <param name="i"></param>
        /// <param name="type"></param>
        private void CheckPeopleORCompany(string CheckType, string twIid, int i, string type)
        {
            // Dispatches on the CheckType string. An unknown CheckType leaves IDFlag false and
            // reports nothing. Every failure uses ER10030093 with the position and label.
            bool IDFlag = false;
            if (CheckType == "TwId")
            {
                if (!ValidatorTwID.isValidTwId(twIid))
                {
                    IDFlag = true;
                }
            }
            else if (CheckType == "StayId")
            {
                if (!ValidatorTwID.isValidStayId(twIid))
                {
                    IDFlag = true;
                }
            }
            else if (CheckType== "COIDCHECK")
            {
                if (!ValidatorTwID.COIDCHECK(twIid))
                {
                    IDFlag = true;
                }
            }
            if (IDFlag)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030093", new String[] { Convert.ToString(i), type }));
            }
        }

        /// <summary>
        /// 申請方式為非書面，填寫代理人相關資料
        /// </summary>
        /// <param name="twIid"></param>
        /// <param name="country"></param>
        /// <param name="nameType"></param>
        /// <param name="AgentID"></param>
        /// <param name="i"></param>
        /// <param name="type"></param>
        private void CheckOthersID(string twIid, string country, string nameType, string AgentID, int i, string type)
        {
            // The id must not be "NA", "後補", "na" or "", compared exactly and without trimming.
            // The country must be "TW中華民國" or empty, and the name type "自然人" or empty. Any other
            // value returns without a check.
            List<string> ValidTwIidList = new List<string>() { "NA", "後補", "na", "" };
            List<string> NationList = new List<string>() { "TW中華民國", "" };
            List<string> NameTypeList = new List<string>() { "自然人", "" };
            if (ValidTwIidList.Contains(twIid))
            {
                return;
            }
            if (!NationList.Contains(country))
            {
                return;
            }
            if (!NameTypeList.Contains(nameType))
            {
                return;
            }
            // A non-agent entry with a customer number is not checked. For example, a 送達代收人 entry
            // with empty country and name type, no customer number and id "X" is reported unless
            // one of the two validators accepts it.
            if (AgentID == "" ||type.Contains("代理人"))
            {
                if (!ValidatorTwID.isValidTwId(twIid) && !ValidatorTwID.isValidStayId(twIid))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030093", new String[] { Convert.ToString(i), type }));
                }
            }
        }
        #endregion

        #region Address Validator
        /// <summary>
        /// 檢查必填地址
        /// </summary>
        private void ValidApplicant()
        {
            // Covers a different set of parties than ValidTwId: agents, correspondence addresses
            // and inventors are absent, while several authorisation, trust and submitter roles are
            // added.
            ValidApplicant("//applicant", "ap", "申請人");
            ValidApplicant("//changeapplicant", "chap", "申請變更人");
            ValidApplicant("//assignee", "as", "受讓人");
            ValidApplicant("//assignor", "ass", "讓與人");
            ValidApplicant("//inheritor", "inh", "繼承人");
            ValidApplicant("//authorized", "au", "授權人");
            ValidApplicant("//toauthorized", "toau", "被授權人");
            ValidApplicant("//opposer", "op", "異議人");
            ValidApplicant("//raters", "ra", "申請評定人");
            ValidApplicant("//canceler", "ca", "申請廢止人");
            ValidApplicant("//otoauthorized", "otoau", "原被授權人");
            ValidApplicant("//atoauthorized", "atoau", "再被授權人");
            ValidApplicant("//appointor", "appo", "委託人");
            ValidApplicant("//trustee", "tr", "受託人");
            ValidApplicant("//submitter", "sub", "意見提交人");
        }

        private void ValidApplicant(String rootXpath, String pre, String type)
        {
            try
            {
                int i = 0;
                string country;
                foreach (XmlNode node in m_Doc.SelectNodes(rootXpath))
                {
                    i++;
                    country = XMLUtil.GetOptionValue(node, "./" + pre + "-country", "");
                    // `|` evaluates both comparisons, and for bools the result is the same as ||.
                    // A Taiwan or unspecified country requires tw-address and tw-iid child
                    // elements; only their presence is tested, not their text.
                    if (country.Equals("TW中華民國") | country.Equals(""))
                    {
                        if (node.SelectNodes("./" + pre + "-tw-address").Count < 1)
                        {
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030094", new String[] { Convert.ToString(i), type }));
                        }

                        if (node.SelectNodes("./" + pre + "-tw-iid").Count < 1)
                        {
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030095", new String[] { Convert.ToString(i), type }));
                        }
                    }
                    else
                    {
                        // A foreign country requires living-country instead. A missing
                        // living-country uses the same code, ER10030095, as a missing tw-iid.
                        if (node.SelectNodes("./" + pre + "-living-country").Count < 1)
                        {
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030095", new String[] { Convert.ToString(i), type }));
                        }
                    }

                    // Residence in Taiwan needs an address that is present and not "NA"
                    // (ER10030096 and ER10030097) and a zip-code element (ER10030098), even when
                    // the nationality check above has passed.
                    string livingCountryVal = XMLUtil.GetOptionValue(node, "./" + pre + "-living-country", "");
                    if (livingCountryVal.Equals("TW中華民國"))
                    {

                        if (!livingCountryVal.Equals("後補") || livingCountryVal.Equals("NA"))
                        {
                            if (node.SelectNodes("./" + pre + "-tw-address").Count < 1)
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030096", new String[] { Convert.ToString(i), type }));
                            }
                            else if (node.SelectSingleNode("./" + pre + "-tw-address").InnerText.Equals("NA"))
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030097", new String[] { Convert.ToString(i), type }));
                            }

                            if (node.SelectNodes("./" + pre + "-zip-code").Count < 1)
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030098", new String[] { Convert.ToString(i), type }));
                            }
                        }
                    }

                    // A name type of "NA" or "後補" skips all name checks. ValidNameType still runs
                    // afterwards.
                    string nameTypeVal = XMLUtil.GetOptionValue(node, "./" + pre + "-name-type", "");
                    if (!nameTypeVal.Equals("NA") && !nameTypeVal.Equals("後補"))
                    {
                        // Natural person or empty name type: the Chinese name must not be "NA" or
                        // "NA,NA", and at least one of the Chinese and English name elements must
                        // exist. Any company-name element whose text is not "NA" or "NA,NA" is
                        // reported as not allowed, so "後補" there raises both ER10030101 and
                        // ER10030102.
                        if (nameTypeVal.Equals("自然人") | nameTypeVal.Equals(""))
                        {
                            if (node.SelectNodes("./" + pre + "-tw-name").Count > 0)
                            {
                                if (node.SelectSingleNode("./" + pre + "-tw-name").InnerText.Equals("NA") || node.SelectSingleNode("./" + pre + "-tw-name").InnerText.Equals("NA,NA"))
                                {
                                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030099", new String[] { Convert.ToString(i), type }));
                                }
                            }

                            if (node.SelectNodes("./" + pre + "-tw-name").Count
                                + node.SelectNodes("./" + pre + "-en-name").Count < 1)
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030100", new String[] { Convert.ToString(i), type }));
                            }
                            if (node.SelectNodes("./" + pre + "-tw-comname").Count > 0 &&
                                node.SelectSingleNode("./" + pre + "-tw-comname").InnerText.Equals("後補"))
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030101", new String[] { Convert.ToString(i), type }));
                            }
                            if (node.SelectNodes("./" + pre + "-en-comname").Count > 0 &&
                                node.SelectSingleNode("./" + pre + "-en-comname").InnerText.Equals("後補"))
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030101", new String[] { Convert.ToString(i), type }));
                            }
                            if (node.SelectNodes("./" + pre + "-tw-comname").Count > 0 &&
                                !node.SelectSingleNode("./" + pre + "-tw-comname").InnerText.Equals("NA") &&
                                !node.SelectSingleNode("./" + pre + "-tw-comname").InnerText.Equals("NA,NA"))
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030102", new String[] { Convert.ToString(i), type, "中文" }));
                            }
                            if (node.SelectNodes("./" + pre + "-en-comname").Count > 0 &&
                                !node.SelectSingleNode("./" + pre + "-en-comname").InnerText.Equals("NA") &&
                                !node.SelectSingleNode("./" + pre + "-en-comname").InnerText.Equals("NA,NA"))
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030102", new String[] { Convert.ToString(i), type, "英文" }));
                            }
                        }
                        else
                        {
                            // Organisation types: a personal name of "後補" is rejected. A Chinese
                            // company name must not be "NA", at least one company name element
                            // must exist, and a representative element is required.
                            if (node.SelectNodes("./" + pre + "-tw-name").Count > 0 &&
                                node.SelectSingleNode("./" + pre + "-tw-name").InnerText.Equals("後補"))
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030103", new String[] { Convert.ToString(i), type }));
                            }
                            if (node.SelectNodes("./" + pre + "-en-name").Count > 0 &&
                                node.SelectSingleNode("./" + pre + "-en-name").InnerText.Equals("後補"))
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030103", new String[] { Convert.ToString(i), type }));
                            }
                            if (node.SelectNodes("./" + pre + "-tw-comname").Count > 0 &&
                                node.SelectSingleNode("./" + pre + "-tw-comname").InnerText.Equals("NA"))
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030104", new String[] { Convert.ToString(i), type }));
                            }


                            if (node.SelectNodes("./" + pre + "-tw-comname").Count
                                + node.SelectNodes("./" + pre + "-en-comname").Count < 1)
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030105", new String[] { Convert.ToString(i), type }));
                            }
                            if (node.SelectNodes("./" + pre + "-tw-representative").Count < 1)
                            {
                                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030106", new String[] { Convert.ToString(i), type }));
                            }
                        }
                    }




                    // Runs for every party node, whatever the name checks above found.
                    ValidNameType(node, pre, type, i);
                }


            }
            catch (Exception ex)
            {

                throw;
            }
        }

        private void ValidNameType(XmlNode node, string pre, string type, int i)
        {
            // Applies only when country is exactly "TW中華民國" and the name-type and Chinese
            // company-name elements both exist.
            if (
                node.SelectNodes("./" + pre + "-country").Count > 0 &&
                node.SelectSingleNode("./" + pre + "-country").InnerText == "TW中華民國"
                && node.SelectNodes("./" + pre + "-name-type").Count > 0
                && node.SelectNodes("./" + pre + "-tw-comname").Count > 0
                )
            {

                int nameLen = node.SelectSingleNode("./" + pre + "-tw-comname").InnerText.Length;
                string checkName = node.SelectSingleNode("./" + pre + "-tw-comname").InnerText;

                // Keeps the last two characters. For "測試有限公司", length 6 gives Substring(4, 2) =
                // "公司". A one-character name is kept whole and can never equal "公司".
                if (nameLen > 1)
                {
                    checkName = checkName.Substring(nameLen - 2, 2);
                }

                // A name ending in "公司" must carry the name type "法人公司機關學校", otherwise ER10030107
                // is raised.
                if (checkName == "公司" && node.SelectSingleNode("./" + pre + "-name-type").InnerText != "法人公司機關學校")
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030107", new String[] { Convert.ToString(i), type }));
                }
            }
        }

        private void ValidApplicantTel()
        {
            // Runs only when the document has no agent of the three listed kinds. Phones and
            // parties are counted across the whole document. For example, two applicants with one
            // ap-tw-phone is reported, while two phones under one applicant and none under another
            // still balances.
            if (m_Doc.SelectNodes("//agent").Count == 0 && m_Doc.SelectNodes("//agent-authorized").Count == 0 && m_Doc.SelectNodes("//agent-toauthorized").Count == 0)
            {
                if (m_Doc.SelectNodes("//ap-tw-phone").Count != m_Doc.SelectNodes("//applicant").Count)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030108", new String[] { "申請人" }));
                }
                if (m_Doc.SelectNodes("//au-tw-phone").Count != m_Doc.SelectNodes("//authorized").Count)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030108", new String[] { "授權人" }));
                }
                if (m_Doc.SelectNodes("//toau-tw-phone").Count != m_Doc.SelectNodes("//toauthorized").Count)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030108", new String[] { "被授權人" }));
                }
                if (m_Doc.SelectNodes("//op-tw-phone").Count != m_Doc.SelectNodes("//opposer").Count)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030108", new String[] { "異議人" }));
                }
                if (m_Doc.SelectNodes("//ra-tw-phone").Count != m_Doc.SelectNodes("//raters").Count)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030108", new String[] { "申請評定人" }));
                }
                if (m_Doc.SelectNodes("//ca-tw-phone").Count != m_Doc.SelectNodes("//canceler").Count)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030108", new String[] { "申請廢止人" }));
                }
                if (m_Doc.SelectNodes("//chap-tw-phone").Count != m_Doc.SelectNodes("//changeapplicant").Count)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030108", new String[] { "申請變更人" }));
                }
            }
        }
        #endregion

        private void ValidDesignatedReceiver()
        {
            // Totals of designated receivers and designated representatives across the five party
            // kinds. Each add gives 0, 1 or the match count when more than one is designated.
            int applicantNumber = 0;
            int representativeNumber = 0;
            // The gate reads only the first match. If that first value is "NA" or "後補", the whole
            // party kind is skipped even when later entries are designated.
            if (m_Doc.SelectNodes("//parties/applicant/ap-designated-receiver").Count > 0 && !m_Doc.SelectSingleNode("//parties/applicant/ap-designated-receiver").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//parties/applicant/ap-designated-receiver").InnerText.Equals("後補"))
            {
                applicantNumber += ValidDesignatedReceiver("//parties/applicant/ap-designated-receiver", "只能指定一位申請人為應受送達人。");
            }
            if (m_Doc.SelectNodes("//parties/applicant/ap-designated-representative").Count > 0 && !m_Doc.SelectSingleNode("//parties/applicant/ap-designated-representative").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//parties/applicant/ap-designated-representative").InnerText.Equals("後補"))
            {
                representativeNumber += ValidDesignatedReceiver("//parties/applicant/ap-designated-representative", "只能指定一位申請人為選定代表人。");
            }


            if (m_Doc.SelectNodes("//parties/changeapplicant/chap-designated-receiver").Count > 0 && !m_Doc.SelectSingleNode("//parties/changeapplicant/chap-designated-receiver").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//parties/changeapplicant/chap-designated-receiver").InnerText.Equals("後補"))
            {
                applicantNumber += ValidDesignatedReceiver("//parties/changeapplicant/chap-designated-receiver", "只能指定一位申請變更人為應受送達人。");
            }
            if (m_Doc.SelectNodes("//parties/changeapplicant/chap-designated-representative").Count > 0 && !m_Doc.SelectSingleNode("//parties/changeapplicant/chap-designated-representative").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//parties/changeapplicant/chap-designated-representative").InnerText.Equals("後補"))
            {
                representativeNumber += ValidDesignatedReceiver("//parties/changeapplicant/chap-designated-representative", "只能指定一位申請變更人為選定代表人。");
            }


            if (m_Doc.SelectNodes("//parties/assignee/as-designated-receiver").Count > 0 && !m_Doc.SelectSingleNode("//parties/assignee/as-designated-receiver").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//parties/assignee/as-designated-receiver").InnerText.Equals("後補"))
            {
                applicantNumber += ValidDesignatedReceiver("//parties/assignee/as-designated-receiver", "只能指定一位受讓人為應受送達人。");
            }
            if (m_Doc.SelectNodes("//parties/assignee/as-designated-representative").Count > 0 && !m_Doc.SelectSingleNode("//parties/assignee/as-designated-representative").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//parties/assignee/as-designated-representative").InnerText.Equals("後補"))
            {
                representativeNumber += ValidDesignatedReceiver("//parties/assignee/as-designated-representative", "只能指定一位受讓人為選定代表人。");
            }


            if (m_Doc.SelectNodes("//parties/assignor/ass-designated-receiver").Count > 0 && !m_Doc.SelectSingleNode("//parties/assignor/ass-designated-receiver").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//parties/assignor/ass-designated-receiver").InnerText.Equals("後補"))
            {
                applicantNumber += ValidDesignatedReceiver("//parties/assignor/ass-designated-receiver", "只能指定一位讓與人為應受送達人。");
            }
            if (m_Doc.SelectNodes("//parties/assignor/ass-designated-representative").Count > 0 && !m_Doc.SelectSingleNode("//parties/assignor/ass-designated-representative").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//parties/assignor/ass-designated-representative").InnerText.Equals("後補"))
            {
                representativeNumber += ValidDesignatedReceiver("//parties/assignor/ass-designated-representative", "只能指定一位讓與人為選定代表人。");
            }

            if (m_Doc.SelectNodes("//parties/inheritor/inh-designated-receiver").Count > 0 && !m_Doc.SelectSingleNode("//parties/inheritor/inh-designated-receiver").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//parties/inheritor/inh-designated-receiver").InnerText.Equals("後補"))
            {
                applicantNumber += ValidDesignatedReceiver("//parties/inheritor/inh-designated-receiver", "只能指定一位繼承人為應受送達人。");
            }
            if (m_Doc.SelectNodes("//parties/inheritor/inh-designated-representative").Count > 0 && !m_Doc.SelectSingleNode("//parties/inheritor/inh-designated-representative").InnerText.Equals("NA") && !m_Doc.SelectSingleNode("//parties/inheritor/inh-designated-representative").InnerText.Equals("後補"))
            {
                representativeNumber += ValidDesignatedReceiver("//parties/inheritor/inh-designated-representative", "只能指定一位繼承人為選定代表人。");
            }

            // Designating both a receiver and a representative, in any party kinds, raises
            // ER10030109. `&` on bools evaluates both sides with the same result as &&.
            if (applicantNumber > 0 & representativeNumber > 0)
            {

                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030109"));
            }
            // Agent count over all five agent containers.
            int agentNumber = m_Doc.SelectNodes("//agent").Count
                            + m_Doc.SelectNodes("//agent-assignee").Count
                            + m_Doc.SelectNodes("//agent-assignor").Count
                            + m_Doc.SelectNodes("//agent-authorized").Count
                            + m_Doc.SelectNodes("//agent-toauthorized").Count;
            int correspondenceNumber = 0;
            // Correspondence addresses count only when the first one's InnerText, which joins all
            // its descendant text, contains no "NA" substring anywhere. When it counts, all
            // correspondence-address elements are counted.
            if(m_Doc.SelectNodes("//correspondence-address").Count>0 && m_Doc.SelectSingleNode("//correspondence-address").InnerText.ToString().IndexOf("NA")<0)
            {
                correspondenceNumber= m_Doc.SelectNodes("//correspondence-address").Count;
            }
            // Total party count, including originalapplicant, which the designation checks above
            // do not inspect.
            int applicantsNumber = m_Doc.SelectNodes("//applicant").Count
                                 + m_Doc.SelectNodes("//changeapplicant").Count
                                 + m_Doc.SelectNodes("//originalapplicant").Count
                                 + m_Doc.SelectNodes("//assignee").Count
                                 + m_Doc.SelectNodes("//assignor").Count
                                 + m_Doc.SelectNodes("//inheritor").Count;
            // A designation is refused when there is any agent or correspondence address, or when
            // only one party exists. Trace: receivers 1, agents 0, correspondence 0, parties 1
            // raises ER10030110.
            if (applicantNumber > 0 || representativeNumber > 0)
            {
                if (agentNumber + correspondenceNumber > 0 || applicantsNumber == 1)
                {
                    
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030110"));
                }
            }
            // An agent and a correspondence address together raise ER10030111, whether or not
            // anything is designated.
            if (agentNumber > 0 && correspondenceNumber > 0)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030111"));
            }
        }

        private int ValidDesignatedReceiver(string xPath, string message)
        {
            // Counts matches from the document element. None returns 0, which cannot normally
            // happen because the caller has already seen a match.
            if (m_Doc.DocumentElement.SelectNodes(xPath).Count == 0)
            {
                return 0;
            }
            else if (m_Doc.DocumentElement.SelectNodes(xPath).Count > 1)
            {
                // More than one match both collects ER10030134 and immediately raises a validation
                // event with the same text. The count is returned so that the caller's totals
                // reflect every designation.
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030134", new String[] { message }));
                raiseValidError(this, new Args_ValidEvent(message));
                return m_Doc.DocumentElement.SelectNodes(xPath).Count;
            }
            return 1;
        }

        private void ValidDistinct()
        {
            // Ids must be unique within each group, not across groups. An applicant may share an
            // id with an inventor, and an assignor may share one with an assignee, because
            // assignor ids form their own group.
            String[] pathApp = {"//applicant/ap-tw-iid",
                              "//changeapplicant/chap-tw-iid",
                              "//assignee/as-tw-iid",
                              "//inheritor/inh-tw-iid",
                              "//authorized/au-tw-iid",
                              "//toauthorized/toau-tw-iid",
                              "//opposer/op-tw-iid",
                              "//raters/ra-tw-iid",
                              "//canceler/ca-tw-iid"};
            ValidDistinct(pathApp);

            // Agent ids are split into two groups, so an agent-assignor may share an id with a
            // plain agent.
            String[] pathAgt = {"//agent/ag-tw-iid",
                              "//agent-assignee/agas-tw-iid",
                              "//agent-authorized/agau-tw-iid"};
            ValidDistinct(pathAgt);

            String[] pathAgt2 = {"//agent-assignor/agass-tw-iid",
                              "//agent-toauthorized/agtoau-tw-iid"};
            ValidDistinct(pathAgt2);

            String[] pathCor = { "//correspondence-address/co-tw-iid" };
            ValidDistinct(pathCor);

            String[] pathCor2 = { "//choicecorrespondence-address/chco-tw-iid" };
            ValidDistinct(pathCor2);


            String[] pathInv = {"//inventor/in-tw-iid"};
            ValidDistinct(pathInv);

            String[] pathInv2 = { "//creator/cr-tw-iid" };
            ValidDistinct(pathInv2);

            String[] pathInv3 = { "//designer/ds-tw-iid"};
            ValidDistinct(pathInv3);

            String[] pathAss3 = { "//assignor/ass-tw-iid" };
            ValidDistinct(pathAss3);


        }

        private void ValidDistinct(String[] xPaths)
        {
            // uList holds ids seen so far in this group, and dList holds ids already reported.
            // Trace: ids A, B, A, A give a single ER10030112 for A.
            List<String> uList = new List<string>();
            List<String> dList = new List<string>();
            foreach (String xPath in xPaths)
            {
                foreach (XmlNode node in m_Doc.SelectNodes(xPath))
                {
                    // The comparison uses the raw InnerText, so "A" and "A " are different ids.
                    // Only the NA and 後補 exclusion trims the text.
                    if (uList.Contains(node.InnerText))
                    {
                        if (!dList.Contains(node.InnerText) && !node.InnerText.ToString().Trim().Equals("NA") 
                            && !node.InnerText.ToString().Trim().Equals("後補"))
                        {
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030112", new String[] { node.InnerText }));
                            dList.Add(node.InnerText);
                        }
                    }
                    else
                    {
                        uList.Add(node.InnerText);
                    }
                }
            }
        }

        private void ValidDesignSpec()
        {
            // A document with neither figure1 nor figure8 anywhere raises a validation event at
            // once with a fixed message instead of collecting an error.
            if (m_Doc.SelectNodes("//figure1").Count + m_Doc.SelectNodes("//figure8").Count == 0)
            {
                raiseValidError(this, new Args_ValidEvent("您的表單不是使用標準的表單格式，請參考填表須知"));
            }
        }

        #endregion        
    }
}
