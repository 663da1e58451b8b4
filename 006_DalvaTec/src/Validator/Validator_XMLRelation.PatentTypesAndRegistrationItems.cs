/*
 * Cross-field checks for Validator_XMLRelation that run on the loaded form document m_Doc. One
 * check tests whether the specification attachments listed in check-list fit the patent type
 * derived from the application number. Others check whether required content applies for the case
 * code, warn about punctuation in short Chinese names, and require at least one registration item
 * answered 是. Failures are reported as coded user messages through raiseValidErrorCollect. Two of
 * the checks catch their own exceptions and only log them, while the name check can show a dialog
 * and throw to stop its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DalvaTec.Service;

namespace DalvaTec.Validator
{
    public partial class Validator_XMLRelation
    {
        #region 硲dtk

        /// <summary>
        /// Skipped when there is no type-of-patent node or its text is exactly NA or 後補. A child of
        /// check-list is listed when its local name contains one of the four spec names and
        /// ValidTypeOfSpe flags it; the break lists it only once. Listed names are matched against
        /// the name attributes under 附送書件 in the mapping file, producing text such as 【A】【B】 for
        /// ER10030074. Any exception, including a missing check-list or mapping node, is only
        /// logged.
        /// </summary>
        private void ValidTypeOfPatent()
        {
            if (m_Doc.SelectNodes("//type-of-patent").Count < 1)
                return;
            if (m_Doc.SelectSingleNode("//type-of-patent").InnerText.Equals("NA") ||
                m_Doc.SelectSingleNode("//type-of-patent").InnerText.Equals("後補"))
                return;

            try
            {
                String[] specNode = { "abstract", "description", "claims", "drawing" };
                List<string> errorAttNode = new List<string>();
                XmlNode ndTYPE = m_Doc.SelectSingleNode("//check-list");
                foreach (XmlNode nd in ndTYPE)
                {
                    foreach (string str in specNode)
                    {
                        if (nd.LocalName.Contains(str) && ValidTypeOfSpe(m_Doc.DocumentElement.LocalName, nd))
                        {
                            errorAttNode.Add(nd.LocalName);
                            break;
                        }
                    }
                }
                string errorAttNodeString = "";
                if (errorAttNode.Count > 0)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(m_File.m_MappingPath);
                    XmlNode attachNode = doc.SelectSingleNode("//附送書件");
                    foreach (string str in errorAttNode)
                    {
                        foreach (XmlNode node in attachNode)
                        {
                            if (node.Attributes["name"].InnerText == str)
                                errorAttNodeString += "【" + node.Name + "】";
                        }
                    }
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030074", errorAttNodeString));
                }
            }
            catch (Exception)
            {
                _logger.Error("[專利類別]與允許附送的說明書附件之關聯性檢核-檢核發生錯誤");
            }
        }

        /// <summary>
        /// Returns true when the attachment node does not fit the patent type read from
        /// application-num. For example, if the character at index 3 is 3 and the one at index 9 is
        /// D, the type is 04, so a node named drawing03 (suffix 03) is flagged. Any character other
        /// than 1, 2 or 3 at index 3 leaves the type empty, and then the suffix test flags every
        /// node.
        /// </summary>
        private bool ValidTypeOfSpe(string AppName, XmlNode node)
        {
            bool bResult = false;

            string strPatentType = m_Doc.SelectSingleNode("//type-of-patent").InnerText;
            string strApplNo = m_Doc.SelectSingleNode("//application-num").InnerText;
            string strType = "";
            // Throws when application-num has fewer than four characters; the catch in
            // ValidTypeOfPatent then logs the error.
            switch (strApplNo.Substring(3, 1))
            {
                case "1":
                    {
                        strType = "01";
                        break;
                    }
                case "2":
                    {
                        strType = "02";
                        break;
                    }
                case "3":
                    {
                        if (strApplNo.Length > 9 && strApplNo.Substring(9, 1) == "D")                        
                            strType = "04";                        
                        else                        
                            strType = "03";                        
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // Compares the node name's last two characters with the type code; a name shorter than
            // two characters would throw here.
            if (node.LocalName.Substring(node.LocalName.Length - 2, 2) != strType)
                bResult = true;

            // For reexam documents this block replaces the suffix result. It finds 03 or 04 at a
            // position after index 1 in the name, otherwise uses 01, and flags the node exactly
            // when that differs from the type.
            if (AppName == "reexam")
            {
                string strProofType = "";
                if (node.LocalName.IndexOf("03") > 1)
                    strProofType = "03";
                else if (node.LocalName.IndexOf("04") > 1)
                    strProofType = "04";
                else
                    strProofType = "01";

                if (strProofType != strType)
                    bResult = true;
                else if (strProofType == strType)
                    bResult = false;

            }
            return bResult;
        }

        #endregion

        #region 硲d寮tk

        /// <summary>
        /// Case codes V, BC, W and X skip ValidAppContent, and every other code is passed to it. A
        /// missing case-code node throws here, and this method does not catch it.
        /// </summary>
        private void ValidRequiredcolumn()
        {
            List<string> strCaseCode = new List<string>() { "V", "BC", "W", "X" };

            if (!strCaseCode.Contains(m_Doc.SelectSingleNode("//case-code").InnerText))
            {
                ValidAppContent(m_Doc.SelectSingleNode("//case-code").InnerText);
            }
        }
        #endregion

        #region 磅陑X磅

        #region 硲d庙Wr

        /// <summary>
        /// Collects the text of every node matching the fixed simple*-tw-name and
        /// simple*-tw-comname paths, each wrapped in 「」. The results follow list order and, within
        /// a path, document order.
        /// </summary>
        private List<string> Valid_AppSimpleapName2List()
        {
            List<string> vList = new List<string>();

            List<string> ListnodeName = new List<string>() 
            { 
                "//simpleap-tw-name","//simplechap-tw-name",
                "//simpleas-tw-name","//simpleass-tw-name","//simpleinh-tw-name",
                "//simpleau-tw-name","//simpletoau-tw-name","//simpleop-tw-name",
                "//simplera-tw-name","//simpleca-tw-name","//simpleotoau-tw-name",
                "//simpleatoau-tw-name","//simpletr-tw-name"
                ,"//simpleappo-tw-name"
                ,"//simplean-tw-name"
                ,"//simplere-tw-name"
                ,"//simpletoop-tw-name"
                ,"//simpleatoau-tw-name"
                ,"//simplesub-tw-name"
                ,"//simpleple-tw-name"
                ,"//simplepledo-tw-name"
                 ,"//simpleap-tw-comname","//simplechap-tw-comname",
                "//simpleas-tw-comname","//simpleass-tw-comname","//simpleinh-tw-comname",
                "//simpleau-tw-comname","//simpletoau-tw-comname","//simpleop-tw-comname",
                "//simplera-tw-comname","//simpleca-tw-comname","//simpleotoau-tw-comname",
                "//simpleatoau-tw-comname","//simpletr-tw-comname"
                ,"//simpleappo-tw-comname"
                ,"//simplean-tw-comname"
                ,"//simplere-tw-comname"
                ,"//simpletoop-tw-comname"
                ,"//simpleatoau-tw-comname"
                ,"//simplesub-tw-comname"
                ,"//simpleple-tw-comname"
                ,"//simplepledo-tw-comname"
                  
            };
            foreach (string nodePath in ListnodeName)
            {
                // This only skips absent paths; SelectNodes then returns every match, not just the
                // first.
                if (m_Doc.SelectSingleNode(nodePath) != null)
                {
                    foreach (XmlNode node in m_Doc.SelectNodes(nodePath))
                    {
                        vList.Add("「" + node.InnerText + "」");
                    }
                }

            }
            return vList;
        }

        /// <summary>
        /// When check-list/contact exists and its text lacks 未變更本案基本資料, the method returns without
        /// checking; with no contact node the check always runs.
        /// </summary>
        private void Valid_AppSimpleapName()
        {
            XmlNode nApplicant;
            if (m_Doc.SelectSingleNode("//check-list/contact") != null)
            {
                nApplicant = m_Doc.SelectSingleNode("//check-list/contact");
                if (!nApplicant.InnerText.Contains("未變更本案基本資料"))
                    return;
            }

            List<string> listError = Valid_AppSimpleapName2List();

            string s = "";

            // Full-width and ASCII marks; a name is appended once, at the first mark found in it.
            string[] listSign = { "．", "，", "。", "‧", "－", "；", "-", ",", "." };

            foreach (string scurrent in listError)
            {
                foreach (string sign in listSign)
                {
                    if (scurrent.Contains(sign))
                    {
                        s += scurrent + "、";
                        break;
                    }
                }
            }
            // Removes the trailing separator, leaving e.g. 「A.B」、「C,D」.
            s = s.TrimEnd(new char[] { '、' });

            if (s != "")
            {
                string strMessage = string.Format("{0}以上【中文姓名】或【中文名稱】含有標點符號，送件後將過濾該符號轉換為全形空白!", s);
                // Relabels the Yes and No buttons to 中斷 and 繼續. Register is called just before
                // Show and Unregister right after, so other message boxes keep their default
                // labels.
                System.Windows.Forms.MessageBoxManager.Yes = "中斷";
                System.Windows.Forms.MessageBoxManager.No = "繼續";
                System.Windows.Forms.MessageBoxManager.Register();

                DialogResult dr = MessageBox.Show(strMessage, "檢核", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                System.Windows.Forms.MessageBoxManager.Unregister();
                // Choosing 中斷 (Yes) throws out of this method to stop the caller's validation run;
                // 繼續 returns normally.
                if (dr == DialogResult.Yes)                
                    throw new Exception("");
            }
        }
        #endregion

        #region 硲充浌﹚
        /// <summary>
        /// Counts children of the registration-items node whose text contains 是. A count of zero,
        /// which includes the case where the node is absent, raises ER10030158. Exceptions are only
        /// logged.
        /// </summary>
        private void Valid_RegistrationItems()
        {
            try
            {
                int iChkCount = 0;
                foreach (XmlNode node in m_Doc.SelectNodes("//login-review-changelogin-registration-items/*"))
                {
                    if (node.InnerText.Contains("是"))
                        iChkCount ++;
                }

                if (iChkCount < 1)
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030158"));
            }
            catch (Exception)
            {
                _logger.Error("檢核【登錄及備查及變更登錄及登記事項】至少其一填「是」過程發生錯誤!");
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// A single static logger shared by every instance of the class.
        /// </summary>
        private static log4net.ILog _logger = log4net.LogManager.GetLogger("AppLogger");
    }
}
