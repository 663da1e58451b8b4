/*
 * Validation rules for a trademark or patent application held as XML in m_Doc, covering required
 * elements, text lengths, division numbering, goods lists, change and withdrawal items, and
 * priority claims. Every method reads m_Doc through XPath and passes an error code plus message
 * arguments from UserMessageHandler.getUserMessageERROR to raiseValidErrorCollect, then moves on
 * to its next check, so one call can report several problems. Some methods hand off to helpers:
 * ValidCancelItem ends by calling ValidObj, ValidGoods() ends by calling ValidGoodItems, and the
 * two priority-claim loops call the country, IP-type and access-code checks for each claim.
 * ValidGoodItems also rewrites the goods items inside m_Doc, so checks that read those items after
 * it see the changed text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using DalvaTec.Service;

namespace DalvaTec.Validator
{
    public partial class Validator_XMLRelation
    {
        /// <summary>
        /// Makes two independent checks. First, a mistranslation-application-form element must
        /// exist, or ER10030020 is reported. Second, the ticked items in the check-list must form
        /// an allowed combination, or ER10030023 is reported. The second check runs whether or not
        /// the first one failed.
        /// </summary>
        private void ValidSupAndMisIsTrue()
        {
            // 比對在同一階段商標聲請單及誤譯訂正申請單必須同時存在
            if (m_Doc.SelectNodes("//mistranslation-application-form").Count < 1)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030020"
                    , new string[] { "一併申請誤譯訂正", "專利誤譯訂正申請書" }));
            }
            // 一併申請誤譯訂正或一併申請修正或一併申請PPH修正是否至少勾選一個
            //取得check_list
            List<string> checkList = new List<string>();
            // Only the element names of the first check-list's children are gathered. Their text
            // is ignored, so an item counts as ticked just by being present.
            if (m_Doc.SelectNodes("//check-list").Count > 0)
            {
                XmlNodeList nodelist = m_Doc.GetElementsByTagName("check-list");
                XmlNode node = m_Doc.SelectSingleNode("//check-list");
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    checkList.Add(node.ChildNodes[i].Name);
                }
            }
            // Items for attachments without underline marks. Ticking one of these counts only when
            // an item from the next array is ticked as well.
            string [] arrOnlyOne= {"without-line-abstract-complete01",
                                                "without-line-description-complete01", 
                                                "without-line-claims-complete01",
                                                "drawing-complete01",
                                                "without-line-description-complete03",
                                                "drawing-complete03", 
                                                "without-line-sequence" };
            // Mistranslation attachments. One of these must be ticked together with one from the
            // previous array.
            string [] arrIsNtnecessarily = {"mistranslation-abstract-complete01",
                "mistranslation-description-complete01",
                "mistranslation-claims-complete01", 
                "mistranslation-drawing-complete01", 
                "mistranslation-description-complete03", 
                "mistranslation-drawing-complete03",
                "mistranslation-sequence"};
            // Corrected-and-amended attachments without underline marks. Any one of these is
            // enough on its own to satisfy the rule.
            string [] arrNecessarily = {"correction-without-line-abstract-complete01", 
            "correction-without-line-description-complete01", 
            "correction-without-line-claims-complete01",
            "correction-without-line-drawing-complete01", 
            "correction-without-line-description-complete03",
            "correction-without-line-drawing-complete03",
            "mistranslation-amendment-sequence"};
            string[] arrStringCheckList = checkList.ToArray();
            IEnumerable<string> ArrIntersect = arrStringCheckList.Intersect(arrOnlyOne);
            IEnumerable<string> ArrIntersect2 = arrStringCheckList.Intersect(arrIsNtnecessarily);
            IEnumerable<string> ArrIntersect3 = arrStringCheckList.Intersect(arrNecessarily);
            // The combination passes if any item from arrNecessarily is ticked, or if at least one
            // item from arrOnlyOne and one from arrIsNtnecessarily are ticked. For example,
            // ticking only drawing-complete01 fails, while adding
            // mistranslation-drawing-complete01 makes it pass.
            if (ArrIntersect3.Count() < 1)
            {
                if(ArrIntersect.Count()<1 || ArrIntersect2.Count()<1)
                { 
              // The error code is always ER10030023. Only the message text changes: a reexam root
              // element is tested first, then a with-pph-amendment element, and otherwise the
              // plain amendment wording is used.
              if (m_Doc.SelectNodes("/reexam").Count > 0)
              {
                   raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030023",
               new string[] { "【一併申請修正】、【一併申請誤譯訂正】",
               "【訂正後修正無劃線之發明摘要】、【訂正後修正無劃線之發明說明書】、【訂正後修正無劃線之發明申請專利範圍】、【訂正後修正無劃線之發明圖式】、【訂正後修正無劃線之序列表】、【訂正後修正無劃線之設計說明書】、【訂正後修正無劃線之設計圖式】至少一種，或附送【修正後之發明摘要】、【修正後之發明說明書】、【修正後之發明申請專利範圍】、【修正後之發明圖式】、【修正後之設計說明書】、【修正後之設計圖式】、【修正後之序列表】及【訂正後無劃線之發明摘要】、【訂正後無劃線之發明說明書】、【訂正後無劃線之發明申請專利範圍】、【訂正後無劃線之發明圖式】、【訂正後無劃線之設計說明書】、【訂正後無劃線之設計圖式】、【訂正後無劃線之序列表】" }));
              }
              else if (m_Doc.SelectNodes("//with-pph-amendment").Count > 0)
              {
                   raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030023",
               new string[] { "【一併申請PPH修正】、【一併申請誤譯訂正】",
               "【訂正後修正無劃線之發明摘要】、【訂正後修正無劃線之發明說明書】、【訂正後修正無劃線之發明申請專利範圍】、【訂正後修正無劃線之發明圖式】、【訂正後修正無劃線之序列表】至少一種，或附送【修正後之發明摘要】、【修正後之發明說明書】、【修正後之發明申請專利範圍】、【修正後之發明圖式】、【修正後之序列表】及【訂正後無劃線之發明摘要】、【訂正後無劃線之發明說明書】、【訂正後無劃線之發明申請專利範圍】、【訂正後無劃線之發明圖式】、【訂正後無劃線之序列表】" }));
              }
              else
              {
                  raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030023",
              new string[] { "【一併申請修正】、【一併申請誤譯訂正】",
              "【訂正後修正無劃線之發明摘要】、【訂正後修正無劃線之發明說明書】、【訂正後修正無劃線之發明申請專利範圍】、【訂正後修正無劃線之發明圖式】、【訂正後修正無劃線之序列表】至少一種，或附送【修正後之發明摘要】、【修正後之發明說明書】、【修正後之發明申請專利範圍】、【修正後之發明圖式】、【修正後之序列表】及【訂正後無劃線之發明摘要】、【訂正後無劃線之發明說明書】、【訂正後無劃線之發明申請專利範圍】、【訂正後無劃線之發明圖式】、【訂正後無劃線之序列表】" }));
              }
              }
            }
        }


        /// <summary>
        /// Requires a reason element when the option value read for reduction-annual is exactly
        /// 中小企業. Any other value, including the empty default passed to XMLUtil.GetOptionValue,
        /// skips the check.
        /// </summary>
        private void VoildReason()
        {
            if (System.Convert.ToString(XMLUtil.GetOptionValue(m_Doc, "//reduction-annual", "")) == "中小企業"
            && m_Doc.SelectNodes("//reason").Count < 1)
            {
                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030070"
                    , new string[] { }));
            }
        }

        /// <summary>
        /// Checks that type-of-mark exists, that each divisions entry has the children its mark
        /// type needs, and that mark-representation-type exists.
        /// </summary>
        private void ValidT0301Required()
        {
            if (m_Doc.SelectSingleNode("//type-of-mark") == null)
            {
                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030077"
                    , new string[] { }));
                // Returning here means a missing type-of-mark produces only ER10030077. The
                // division checks and the mark-representation-type check below are skipped.
                return;
            }

            // Only the first type-of-mark is read, and its text must match a case label exactly.
            // Any other text skips the division checks and goes straight to the
            // mark-representation-type check.
            switch (m_Doc.SelectSingleNode("//type-of-mark").InnerText)
            {
                case "商標":
                case "團體商標":
                    foreach (XmlNode node1 in m_Doc.SelectNodes("//divisions"))
                    {
                        // Each missing child reports its own ER10030078, so a single division with
                        // no sequence, classnumber or items produces three errors.
                        if (node1.SelectNodes("./sequence").Count < 1)
                        {
                            raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030078"
                                , new string[] { "分割序號" }));
                        }
                        if (node1.SelectNodes("./classnumber").Count < 1)
                        {
                            raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030078"
                                , new string[] { "類別" }));
                        }
                        if (node1.SelectNodes("./items").Count < 1)
                        {
                            raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030078"
                                , new string[] { "商品服務名稱" }));
                        }
                    }
                    break;
                // Certification marks need a sequence and a divisions-dtext in each division, and
                // no classnumber or items.
                case "證明標章":
                    foreach (XmlNode node1 in m_Doc.SelectNodes("//divisions"))
                    {
                        if (node1.SelectNodes("./sequence").Count < 1)
                        {
                            raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030078"
                                , new string[] { "分割序號" }));
                        }
                        if (node1.SelectNodes("./divisions-dtext").Count < 1)
                        {
                            raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030078"
                                , new string[] { "證明標的及內容" }));
                        }
                    }
                    break;
            }
            if (m_Doc.SelectSingleNode("//mark-representation-type") == null)
            {
                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030079"
                    , new string[] { }));
            }
        }

        /// <summary>
        /// Reports which division numbers from 1 to package-num have no matching sequence element
        /// anywhere in the document. They are listed in a single ER10030141 message.
        /// </summary>
        private void ValidSplitNoTNo()
        {
            // A package-num element must exist and every sequence text must be an integer, because
            // SelectSingleNode returns null for a missing node and Convert.ToInt32 throws on
            // non-numeric text.
            int packnum = System.Convert.ToInt32(m_Doc.SelectSingleNode("//package-num").InnerText);
            int pacnum = m_Doc.SelectNodes("//divisions").Count;
            bool flag = false;
            string resulta = "";
            // With a package-num of 0 or less the loop does not run and nothing is reported.
            // Sequence numbers above package-num, and duplicate numbers, are not reported either.
            for (int x = 1; x < packnum + 1; x++)
            {
                // Every sequence element is scanned again for each x. flag is reset after each x,
                // so a match only counts for the current number.
                foreach (XmlNode node1 in m_Doc.SelectNodes("//sequence"))
                {
                    int new1 = System.Convert.ToInt32(node1.InnerText);
                    string order = node1.InnerText;
                    if (new1 == x)
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag == false)
                {
                    if (resulta != "")
                    {
                        resulta = resulta + "、" + x;
                    }
                    else
                    {
                        resulta = System.Convert.ToString(x);
                    }
                }
                flag = false;
            }
            // For example, with package-num 4 and sequences 1 and 3, the loop builds resulta as
            // "2", then "2、4", and that string is the message argument.
            if (resulta != "")
            {
                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030141"
                   , new string[] { resulta }));
            }
        }

        /// <summary>
        /// Compares document-wide element counts for the three listed mark types, choosing the pair
        /// of counts by the caller's name. For any other mark type, or when the option is empty,
        /// nothing is checked.
        /// </summary>
        private void ValidT0401Required(string name)
        {
            switch (XMLUtil.GetOptionValue(m_Doc, "//type-of-mark", ""))
            {
                case "商標":
                case "商標(92年修正前服務標章)":
                case "團體商標":
                    // For this name, every classnumber needs a plan-reduction and every
                    // af-classnumber needs an after-reduction. The counts are compared across the
                    // whole document, not per class, so two missing in one place and two extra
                    // elsewhere would still balance.
                    if (name.Equals("商品或服務名稱"))
                    {
                        if (m_Doc.SelectNodes("//plan-reduction").Count !=
                            m_Doc.SelectNodes("//classnumber").Count)
                        {
                            raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030126"
                                , new string[] { name }));
                        }
                        if (m_Doc.SelectNodes("//after-reduction").Count !=
                            m_Doc.SelectNodes("//af-classnumber").Count)
                        {
                            raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030127"
                                , new string[] { name }));
                        }
                    }
                    else if (name.Equals("延展商標權範圍及內容"))
                    {
                        // Both remaining names compare items against classnumber. They differ only
                        // in the error code, ER10030128 or ER10030129.
                        if (m_Doc.SelectNodes("//items").Count !=
                          m_Doc.SelectNodes("//classnumber").Count)
                        {
                            raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030128"
                                , new string[] { name }));
                        }
                    }
                    else
                    {
                        if (m_Doc.SelectNodes("//items").Count !=
                           m_Doc.SelectNodes("//classnumber").Count)
                        {
                            raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030129"
                                , new string[] { name }));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Each listed element must hold between 1 and 5000 characters of InnerText, counting text
        /// in child elements. Each failing node raises its own ER10030125, so the same message can
        /// repeat.
        /// </summary>
        private void ValidCancelItem()
        {
            foreach (XmlNode node1 in m_Doc.SelectNodes("//chinese"))
            {
                if (node1.InnerText.Length > 5000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030125"
                        , new string[] { "【中文】" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//english"))
            {
                if (node1.InnerText.Length > 5000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030125"
                        , new string[] { "【英文】" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//japanese"))
            {
                if (node1.InnerText.Length > 5000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030125"
                        , new string[] { "【日文】" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//drawing"))
            {
                if (node1.InnerText.Length > 5000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030125"
                        , new string[] { "【圖形】" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//other-cancel"))
            {
                if (node1.InnerText.Length > 5000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030125"
                        , new string[] { "【其他】" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//majorlaw"))
            {
                if (node1.InnerText.Length > 5000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030125"
                        , new string[] { "【主張條款】" }));
                }
            }
            // ValidObj runs at the end, so calling this method also applies the same length limits
            // to assessment, objection and cancel.
            ValidObj();
        }

        /// <summary>
        /// Applies the same 1 to 5000 character rule as ValidCancelItem, one ER10030125 per failing
        /// node. It is also called from the end of ValidCancelItem.
        /// </summary>
        private void ValidObj()
        {
            foreach (XmlNode node1 in m_Doc.SelectNodes("//assessment"))
            {
                if (node1.InnerText.Length > 5000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030125"
                        , new string[] { "【據以評定商標或標章】" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//objection"))
            {
                if (node1.InnerText.Length > 5000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030125"
                        , new string[] { "【據以異議商標或標章】" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//cancel"))
            {
                if (node1.InnerText.Length > 5000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030125"
                        , new string[] { "【據以廢止商標或標章】" }));
                }
            }
        }

        /// <summary>
        /// Checks mark text fields against per-field length limits, each reported with ER10030080
        /// and the limit as the second argument. For trademark forms it then checks that the
        /// recognizance elements match the kind of agent.
        /// </summary>
        private void ValidMark()
        {
            foreach (XmlNode node1 in m_Doc.SelectNodes("//denomination"))
            {
                if (node1.InnerText.Length > 5000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "商標或標章名稱", "5000" }));
                }
            }
            foreach (XmlNode node1 in m_Doc.SelectNodes("//change-denomination"))
            {
                if (node1.InnerText.Length > 5000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "變更商標或標章名稱", "5000" }));
                }
            }
            foreach (XmlNode node1 in m_Doc.SelectNodes("//tw-literal-element"))
            {
                if (node1.InnerText.Length > 100 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "中文", "100" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//text"))
            {
                if (node1.InnerText.Length > 100 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "內容", "100" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//translation"))
            {
                if (node1.InnerText.Length > 100 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "中文字義", "100" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//figure"))
            {
                if (node1.InnerText.Length > 100 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "圖形", "100" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//sign"))
            {
                if (node1.InnerText.Length > 100 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "記號", "100" }));
                }
            }

            // This is the only field here with no lower bound, so an empty cl-mark-representation
            // passes.
            foreach (XmlNode node1 in m_Doc.SelectNodes("//cl-mark-representation"))
            {
                if (node1.InnerText.Length > 100)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "商標或標章圖樣", "100" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//disclaimer"))
            {
                if (node1.InnerText.Length > 100 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "聲明不專用", "100" }));
                }
            }
            foreach (XmlNode node1 in m_Doc.SelectNodes("//description"))
            {
                if (node1.InnerText.Length > 1000 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "描述內容", "1000" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//object-dtext"))
            {
                if (node1.InnerText.Length > 250 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "證明內容", "250" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//content-membership-mark"))
            {
                if (node1.InnerText.Length > 40 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "團體標章表彰之內容", "40" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//divisions-dtext"))
            {
                if (node1.InnerText.Length > 250 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "證明標的及內容", "250" }));
                }
            }

            foreach (XmlNode node1 in m_Doc.SelectNodes("//wdtext"))
            {
                if (node1.InnerText.Length > 250 || node1.InnerText.Length < 1)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030080"
                        , new string[] { "其他聲明事項", "250" }));
                }
            }
            // The recognizance checks run only when the static FormCode starts with "T".
            // Substring(0, 1) requires FormCode to be at least one character long.
            if (ConvertParser.ConvertHTML2PDF.FormCode.Substring(0, 1) == "T")
            {

                // 比對如果是簡便授權一定要押證號碼2 有被授權押證號碼8 要有
                if (m_Doc.SelectNodes("//simpleagent").Count > 0)
                {
                    // One of the two recognizance elements is enough. The error appears only when
                    // both are missing.
                    if (m_Doc.SelectNodes("//recognizance2").Count == 0 &&
                         m_Doc.SelectNodes("//recognizance8").Count == 0)
                    {
                        raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030081"
                            , new string[] { }));
                    }
                }
                else//如果是委任的話押證號碼1 有被授權押證號碼7 要有
                {
                    // This branch raises the same ER10030082 that simpleagentAuthorized uses.
                    if (m_Doc.SelectNodes("//recognizance1").Count == 0 &&
                         m_Doc.SelectNodes("//recognizance7").Count == 0)
                    {
                        raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030082"
                            , new string[] { }));
                    }
                }
            }
        }


        /// <summary>
        /// Checks the recognizance elements for a simple authorization, choosing the authorizing or
        /// authorized side from the start of type-of-apply.
        /// </summary>
        private void simpleagentAuthorized()
        {

            // IndexOf with startIndex 0 and count 2 searches only the first two characters, so it
            // matches only text that starts with 授權. For example, 被授權人 fails this test because 授權
            // sits at positions 1 and 2, and it then matches 被授 in the else-if. Text shorter than
            // two characters makes this IndexOf call throw.
            if (m_Doc.SelectSingleNode("//type-of-apply").InnerText.IndexOf("授權", 0, 2) > -1)
            { //授權人
                if (m_Doc.SelectNodes("//simpleauthorized").Count > 0 &&
                     m_Doc.SelectNodes("//simpleagent-authorized").Count == 0 &&
                     m_Doc.SelectNodes("//recognizance1").Count == 0 &&
                     m_Doc.SelectNodes("//recognizance7").Count == 0
                             )
                {
                   
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030082"
                        , new string[] { }));
                }

            }
            else if (m_Doc.SelectSingleNode("//type-of-apply").InnerText.IndexOf("被授", 0, 2) > -1)
            { //被授權人
                // The error needs all four conditions: a simpletoauthorized element, no
                // simpleagent-toauthorized, and neither recognizance1 nor recognizance7.
                if (m_Doc.SelectNodes("//simpletoauthorized").Count > 0 &&
               m_Doc.SelectNodes("//simpleagent-toauthorized").Count == 0 &&
                m_Doc.SelectNodes("//recognizance1").Count == 0 &&
                m_Doc.SelectNodes("//recognizance7").Count == 0)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030082"
                        , new string[] { }));
                }
            }
        }

        /// <summary>
        /// On forms without any of the three excluded application roots, a goods list with a first
        /// classnumber of NA or 後補 is reported. ValidGoodItems runs in every case afterwards.
        /// </summary>
        private void ValidGoods()
        {
            if (m_Doc.SelectNodes("//scale-trademark-application").Count <= 0
                && m_Doc.SelectNodes("//authorize-trademark-application").Count <= 0
                && m_Doc.SelectNodes("//reauthorize-trademark-application").Count <= 0
                && m_Doc.SelectNodes("//goodsandservicelist").Count > 0
                && m_Doc.SelectNodes("//classnumber").Count > 0)
            {
                // Only the first classnumber in document order is tested. Later classes with NA
                // are not caught here.
                if (m_Doc.SelectSingleNode("//classnumber").InnerText.Equals("NA") ||
                    m_Doc.SelectSingleNode("//classnumber").InnerText.Equals("後補")
                )
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030132"
                            , new string[] { }));
                }
            }
            ValidGoodItems();
        }
        /// <summary>
        /// Splits each goods item's text on full-width semicolons. It reports ER10030133 for every
        /// segment that is empty or made only of ASCII or full-width digits.
        /// </summary>
        private void ValidGoodItems()
        {
            string[] temp;
            Regex r;
            if (m_Doc.SelectNodes("//goodsandservicelist/items").Count > 0)
            {
                foreach (XmlNode node1 in m_Doc.SelectNodes("//goodsandservicelist/items"))
                {
                    // This rewrites the items inside m_Doc itself, so every later check and the
                    // printed output see full-width "；" and no "。". The replace runs on InnerXml and
                    // keeps the ";" that ends an entity reference such as &amp;.
                    node1.InnerXml = Regex.Replace(node1.InnerXml, @"(?<!&#?[0-9A-Za-z]+);", "；");
                    node1.InnerXml = node1.InnerXml.Replace("。", "");
                    // The split runs on InnerXml, so markup or entity text inside the item becomes
                    // part of the segments that are tested.
                    temp = node1.InnerXml.Split('；');
                    // The character class matches any character that is not a digit. A segment
                    // with no such character, meaning empty or all digits, therefore fails.
                    r = new System.Text.RegularExpressions.Regex(@"[^１２３４５６７８９０1234567890]");
                    foreach (string str in temp)
                    {
                        // For example, "書籍；12" splits into "書籍" and "12", and "12" is reported.
                        // "書籍；" ends with an empty segment, which is reported too.
                        if (!r.IsMatch(str))
                        {
                            raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030133"
                            , new string[] { }));
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Overload taking the application name used in the message. It reports ER10030131 when
        /// allgoods is 否 and the first classnumber is not NA.
        /// </summary>
        private void ValidGoods(string appName)
        {
            // The "//allgoods" path is absolute, so starting from DocumentElement still searches
            // the whole document. When allgoods exists, a classnumber is assumed to exist as well,
            // because SelectSingleNode would return null otherwise.
            if (m_Doc.SelectNodes("//goodsandservicelist/allgoods").Count > 0 &&
                    m_Doc.DocumentElement.SelectSingleNode("//allgoods").InnerText.Equals("否") &&
                    !m_Doc.SelectSingleNode("//classnumber").InnerText.Equals("NA")
                )
            {

                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030131"
                        , new string[] { appName }));
            }
        }
        /// <summary>
        /// Like the check in ValidGoods(), but with no form-type conditions and error ER10030015.
        /// Only the first classnumber is examined.
        /// </summary>
        private void ValidClassNumber()
        {
            if (m_Doc.SelectNodes("//classnumber").Count > 0)
            {
                if (m_Doc.SelectSingleNode("//classnumber").InnerText.Equals("NA") ||
                    m_Doc.SelectSingleNode("//classnumber").InnerText.Equals("後補")
                )
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030015"
                            , new string[] { }));
                }
            }
        }


        #region ValidChangeInfo


        /// <summary>
        /// Every change-agent marked 新增 or 變更 requires a simpleagent somewhere in the document. The
        /// error is raised once for each such change-agent.
        /// </summary>
        private void ValidChangeAgent()
        {
            foreach (XmlNode node1 in m_Doc.SelectNodes("//change-item/change-agent"))
            {
                if (node1.InnerText.Equals("新增") || node1.InnerText.Equals("變更"))
                {
                    if (m_Doc.SelectNodes("//simpleagent").Count < 1)
                    {
                        raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030091"
                            , new string[] { }));
                    }
                }
            }
        }

        private void ValidCallawayReason()
        {
            //撤回原因 is equa 其他 and callaway-other-reason is null
            foreach (XmlNode node1 in m_Doc.SelectNodes("//callaway-reason"))
            {
                if (node1.InnerText.Equals("其他"))
                {
                    // The other-reason element is looked up across the whole document, not inside
                    // this callaway-reason node.
                    if (m_Doc.SelectNodes("//callaway-other-reason").Count < 1)
                    {
                        raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030092"
                            , new string[] { }));
                    }
                }
            }
        }
        #endregion

        #region ValidPriorityRelation

        /// <summary>
        /// The design-form version of VoildAccessCode. It treats only na differently, and it
        /// applies only the JP access-code rules, using the design message codes ER10030028.
        /// </summary>
        private void validDesignAccessCode()
        {
            string country;
            foreach (XmlNode node in m_Doc.SelectNodes("//priority-claim"))
            {
                country = XMLUtil.GetOptionValue(node, "./pcountry", "");
                // The NA and 後補 test only decides whether the country and IP-type checks run. The
                // JP access-code check below runs for every claim.
                if (!country.ToString().Equals("NA")
                 && !country.ToString().Equals("後補"))
                {
                    // InnerText joins the text of all children, so 日本 or 南韓 entered in any child
                    // of the claim, not only in pcountry, selects the IP-type branch.
                    if (node.InnerText.IndexOf("JP日本") == -1 &&
                     node.InnerText.IndexOf("KR南韓") == -1)
                    {
                        ValidDesignCountry(node);
                    }
                    else
                    {
                        ValidIPType(node, country.ToString());
                    }
                }
                // This only acts when pcountry is exactly JP日本. Korean claims get no access-code
                // check in this design variant.
                ValidAccessCodeANDIpTypebyDesign(country.ToString(), node);
            }
        }

        /// <summary>
        /// For a country other than JP or KR, access-code and ip-type must be absent or hold NA or
        /// 後補. Each field that breaks this rule reports ER10030028 once.
        /// </summary>
        private void ValidDesignCountry(XmlNode node)
        {
            if (node.SelectNodes("./access-code").Count > 0
              && !node.SelectSingleNode("./access-code").InnerText.Equals("NA")
              && !node.SelectSingleNode("./access-code").InnerText.Equals("後補"))
            {
                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030028"
                    , new string[] { "存取碼" }));
            }
            if (node.SelectNodes("./ip-type").Count > 0
              && !node.SelectSingleNode("./ip-type").InnerText.Equals("NA")
              && !node.SelectSingleNode("./ip-type").InnerText.Equals("後補"))
            {
                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030028"
                    , new string[] { "專利類別" }));
            }


        }

        /// <summary>
        /// For each priority claim, either forbids or validates ip-type depending on whether the
        /// claim mentions JP or KR. It then applies the JP or KR access-code rules.
        /// </summary>
        private void VoildAccessCode()
        {
            string country;
            foreach (XmlNode node in m_Doc.SelectNodes("//priority-claim"))
            {
                country = XMLUtil.GetOptionValue(node, "./pcountry", "");
                // Unlike the design variant, lowercase na is also treated as an empty country
                // here.
                if (!country.ToString().Equals("NA")
                 && !country.ToString().Equals("後補")
                 && !country.ToString().Equals("na"))
                {
                    if (node.InnerText.IndexOf("JP日本") == -1 &&
                     node.InnerText.IndexOf("KR南韓") == -1)
                    {
                        ValidCountry(node);
                    }
                    else
                    {
                        ValidIPType(node, country.ToString());
                    }
                }
                // Runs even when the country is NA or 後補. Those values never equal JP日本 or KR南韓,
                // so nothing happens for them.
                ValidAccessCodeANDIpType(country.ToString(), node);
            }
        }

        /// <summary>
        /// Same rule as ValidDesignCountry but with error ER10030008, used for non-design forms.
        /// </summary>
        private void ValidCountry(XmlNode node)
        {
            if (node.SelectNodes("./access-code").Count > 0
              && !node.SelectSingleNode("./access-code").InnerText.Equals("NA")
              && !node.SelectSingleNode("./access-code").InnerText.Equals("後補"))
            {
                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030008"
                    , new string[] { "【存取碼】" }));
            }
            if (node.SelectNodes("./ip-type").Count > 0
              && !node.SelectSingleNode("./ip-type").InnerText.Equals("NA")
              && !node.SelectSingleNode("./ip-type").InnerText.Equals("後補"))
            {
                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030008"
                    , new string[] { "【專利類別】" }));
            }
        }

        /// <summary>
        /// The first ip-type must be NA, 後補, 發明, 新型 or 設計, or ER10030009 is reported. A claim with
        /// no ip-type passes.
        /// </summary>
        private void ValidIPType(XmlNode node, string country)
        {
            if (node.SelectNodes("./ip-type").Count > 0)
            {
                XmlNodeList IPType = node.SelectNodes("./ip-type");
                string iptype = IPType.Item(0).InnerText;
                if (!iptype.Equals("NA")
                  && !iptype.Equals("後補")
                  && !iptype.Equals("發明")
                  && !iptype.Equals("新型")
                  && !iptype.Equals("設計"))
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030009"
                        , new string[] { }));
                }
            }
        }

        /// <summary>
        /// JP claims must have as many access-code elements as ip-type elements. KR claims must
        /// have an access-code. ValidAccessCode runs only when the elements it indexes exist.
        /// </summary>
        private void ValidAccessCodeANDIpType(string country, XmlNode node)
        {

            if (country == "JP日本")
            {
                // For example, one access-code with no ip-type gives counts of 1 and 0 and reports
                // ER10030010. Having neither element passes.
                if (node.SelectNodes("./access-code").Count != node.SelectNodes("./ip-type").Count)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030010"
                            , new string[] { }));
                }

                // Both elements are required here because ValidAccessCode reads Item(0) of each
                // for JP.
                if (node.SelectNodes("./access-code").Count > 0
                  && node.SelectNodes("./pdoc-number").Count > 0)
                {
                    ValidAccessCode(country, node);
                }

            }
            // The else branch guarantees ValidAccessCode finds at least one access-code for KR.
            if (country == "KR南韓")
            {
                if (node.SelectNodes("./access-code").Count == 0)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030011"
                            , new string[] { }));
                }
                else
                {
                    ValidAccessCode(country, node);
                }
            }
        }

        /// <summary>
        /// JP-only version of ValidAccessCodeANDIpType, with the same count rule and the same guard
        /// before ValidAccessCode.
        /// </summary>
        private void ValidAccessCodeANDIpTypebyDesign(string country, XmlNode node)
        {

            if (country == "JP日本")
            {
                if (node.SelectNodes("./access-code").Count != node.SelectNodes("./ip-type").Count)
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030010"
                            , new string[] { }));
                }

                if (node.SelectNodes("./access-code").Count > 0
                  && node.SelectNodes("./pdoc-number").Count > 0)
                {
                    ValidAccessCode(country, node);
                }

            }
        }

        /// <summary>
        /// Checks the format of the first access-code, and for JP also the first pdoc-number. It
        /// assumes the callers have confirmed these elements exist.
        /// </summary>
        private void ValidAccessCode(string country, XmlNode node)
        {
            if (country == "JP日本")
            {
                // A JP access code must be exactly four hexadecimal characters in either case,
                // unless it is NA or 後補. For example, 1A2f passes and 12G4 reports ER10030012.
                if (!node.SelectNodes("./access-code").Item(0).InnerText.Equals("NA")
                   && !node.SelectNodes("./access-code").Item(0).InnerText.Equals("後補")
                  && !Regex.IsMatch(node.SelectNodes("./access-code").Item(0).InnerText, @"^[a-fA-F0-9]{4}$"))
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030012"
                            , new string[] { }));
                }
                // The document number must be four digits, a hyphen and six digits, such as
                // 1234-567890, unless it is NA or 後補.
                if (!node.SelectNodes("./pdoc-number").Item(0).InnerText.Equals("NA")
                  && !node.SelectNodes("./pdoc-number").Item(0).InnerText.Equals("後補")
                  && !Regex.IsMatch(node.SelectNodes("./pdoc-number").Item(0).InnerText, @"^[0-9]{4}-[0-9]{6}$"))
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030013"
                            , new string[] { }));
                }

            }
            if (country == "KR南韓")
            {
                // A KR access code must be exactly 交換 or 不交換. NA and 後補 are not accepted here.
                if (!node.SelectNodes("./access-code").Item(0).InnerText.Equals("交換")
                  && !node.SelectNodes("./access-code").Item(0).InnerText.Equals("不交換"))
                {
                    raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030014"
                             , new string[] { }));
                }

            }
        }

        /// <summary>
        /// Requires all foreign-applications that name a real country to name the same one,
        /// reporting ER10030025 at most once.
        /// </summary>
        private void VoildCountry()
        {
            string country = "";
            int message = 0;
            string newCountry;
            foreach (XmlNode node in m_Doc.SelectNodes("//foreign-applications"))
            {
                newCountry = XMLUtil.GetOptionValue(node, "./country", "");
                if (!newCountry.ToString().Equals("NA") && !newCountry.ToString().Equals("後補") && !newCountry.ToString().Equals("na"))
                {
                    if (country != "" && newCountry != country)
                    {
                        // message caps the report at one. For example, with countries US, NA, JP
                        // and KR, the mismatch is found at JP, and KR adds nothing.
                        if (message <= 0)
                        {
                            raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030025"
                                    , new string[] { }));
                            message++;
                        }
                    }
                    // country keeps the last real country, so NA and 後補 entries are passed over.
                    country = newCountry;
                }
            }
        }
        #endregion



        /// <summary>
        /// Checks that exactly one kind of priority document is supplied, unless the case-code is
        /// the one exempted for that kind. It also checks that request-num appears if and only if
        /// an application-paper exists.
        /// </summary>
        private void VoildPriority()
        {
            // This test requires exactly one application-paper. Two papers with nothing else skip
            // this error.
            if (m_Doc.SelectNodes("//application-paper").Count == 1
             && m_Doc.SelectNodes("//application-access-code").Count < 1
             && m_Doc.SelectNodes("//elec-swap").Count < 1
             && XMLUtil.GetOptionValue(m_Doc, "//case-code", "") != "22304")
            {
                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030071"
                    , new string[] { }));
            }
            if (m_Doc.SelectNodes("//application-access-code").Count == 1
             && m_Doc.SelectNodes("//application-paper").Count < 1
              && m_Doc.SelectNodes("//elec-swap").Count < 1
             && XMLUtil.GetOptionValue(m_Doc, "//case-code", "") != "22322")
            {

                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030072"
                    , new string[] { }));
            }
            if (m_Doc.SelectNodes("//elec-swap").Count > 0
               && m_Doc.SelectNodes("//application-paper").Count < 1
               && m_Doc.SelectNodes("//application-access-code").Count < 1
               && XMLUtil.GetOptionValue(m_Doc, "//case-code", "") != "22324")
            {

                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030073"
                    , new string[] { }));
            }


            // The two branches are mutually exclusive: a paper without request-num reports
            // ER10030075, and request-num without a paper reports ER10030076.
            if (m_Doc.SelectNodes("//application-paper").Count > 0 && m_Doc.SelectNodes("//request-num").Count < 1)
            {
                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030075"
                    , new string[] { }));
            }
            else if (m_Doc.SelectNodes("//application-paper").Count == 0 && m_Doc.SelectNodes("//request-num").Count > 0)
            {
                raiseValidErrorCollect(DalvaTec.Service.UserMessageHandler.getUserMessageERROR("ER10030076"
                    , new string[] { }));
            }
        }

    }
}
