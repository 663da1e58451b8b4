/*
 * Cross-checks one parsed application document, held in m_Doc, for sections, forms and
 * declarations that must or must not appear together, and for application numbers that must agree
 * with the patent type and with each other. Each query uses a leading //, so it matches the named
 * element anywhere in the document, at any depth. Problems are passed to raiseValidErrorCollect as
 * a message built by UserMessageHandler.getUserMessageERROR from a code and argument strings,
 * rather than thrown; VaildSameApply is the one method that throws. The three form-pairing checks
 * read the same yes/no answers and hand their both-"是" case to ValidSupAndMisIsTrue.
 */
using System;
using System.Linq;
using System.Xml;
using DalvaTec.Service;

namespace DalvaTec.Validator
{
    public partial class Validator_XMLRelation
    {
        /// <summary>
        /// xml格式內容和申請書類有關聯的檢查
        /// </summary>
        private void ValidSpec(string name)
        {
            // Section checks apply only when the document has neither a foreign-specification nor
            // a simplified-specification node; with either present, every branch is skipped and
            // nothing is reported. Within a branch each missing section is reported separately.
            // For example, name "發明" with only abstract01 present gives two ER10030007 reports,
            // one with the description label and one with the claims label. A name matching none
            // of the four literals reports nothing, and a null name throws NullReferenceException
            // at name.Equals.
            if (name.Equals("發明") && m_Doc.SelectNodes("//foreign-specification").Count < 1 && m_Doc.SelectNodes("//simplified-specification").Count < 1)
            {
                if (m_Doc.SelectNodes("//abstract01").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030007", new[] { "【發明摘要】" }));
                }

                if (m_Doc.SelectNodes("//description01").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030007", new[] { "【發明說明書】" }));
                }

                if (m_Doc.SelectNodes("//claims01").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030007", new[] { "【發明申請專利範圍】" }));
                    return;
                }
                return;
            }

            // Same pattern for "新型", which also requires drawing02, so this branch can give up to
            // four reports in one call.
            if (name.Equals("新型") && m_Doc.SelectNodes("//foreign-specification").Count < 1 && m_Doc.SelectNodes("//simplified-specification").Count < 1)
            {
                if (m_Doc.SelectNodes("//abstract02").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030007", new[] { "【新型摘要】" }));
                }

                if (m_Doc.SelectNodes("//description02").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030007", new[] { "【新型說明書】" }));
                }

                if (m_Doc.SelectNodes("//claims02").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030007", new[] { "【新型申請專利範圍】" }));
                }

                if (m_Doc.SelectNodes("//drawing02").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030007", new[] { "【新型圖式】" }));
                    return;
                }
                return;
            }

            // For "設計" no abstract or claims node is required; only description03 and drawing03
            // are checked.
            if (name.Equals("設計") && m_Doc.SelectNodes("//foreign-specification").Count < 1 && m_Doc.SelectNodes("//simplified-specification").Count < 1)
            {
                if (m_Doc.SelectNodes("//description03").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030007", new[] { "【設計說明書】" }));
                }

                if (m_Doc.SelectNodes("//drawing03").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030007", new[] { "【設計圖式】" }));
                    return;
                }
                return;
            }

            // The "衍生設計" branch checks description04 and drawing04, and either or both can be
            // reported.
            if (name.Equals("衍生設計") && m_Doc.SelectNodes("//foreign-specification").Count < 1 && m_Doc.SelectNodes("//simplified-specification").Count < 1)
            {
                if (m_Doc.SelectNodes("//description04").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030007", new[] { "【衍生設計說明書】" }));
                }

                if (m_Doc.SelectNodes("//drawing04").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030007", new[] { "【衍生設計圖式】" }));
                }
            }
        }

        /// <summary>
        /// Enforces how the conform-declaration answer relates to declaration-public, cdate and
        /// public-reason. Only the first conform-declaration node's text is read, and it is
        /// compared exactly. Any text other than "否" or "是", including text with surrounding
        /// whitespace, passes with no report, as does a document without the node.
        /// </summary>
        private void ValidDecl()
        {
            if (m_Doc.SelectNodes("//conform-declaration").Count > 0)
            {
                // A "否" answer forbids declaration-public, and its presence gives ER10030016 with
                // "否" and "不可填寫" as arguments.
                if (m_Doc.SelectSingleNode("//conform-declaration").InnerText.Equals("否"))
                {
                    if (m_Doc.SelectNodes("//declaration-public").Count > 0)
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030016",
                                                                new[] { "否", "不可填寫", "" }));
                        return;
                    }
                    return;
                }

                // A "是" answer splits on declaration-public. When it is present, both cdate and
                // public-reason must exist, so missing either one gives ER10030016. When it is
                // absent, having cdate or public-reason at all gives ER10030017 instead.
                if (m_Doc.SelectSingleNode("//conform-declaration").InnerText.Equals("是"))
                {
                    if (m_Doc.SelectNodes("//declaration-public").Count > 0)
                    {
                        if (m_Doc.SelectNodes("//cdate").Count < 1 || m_Doc.SelectNodes("//public-reason").Count < 1)
                        {
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030016", new[] { "是", "", "為必填" }));
                            return;
                        }
                        return;
                    }
                    // This is reached only when declaration-public is absent, because both paths
                    // of the branch above return.
                    if (m_Doc.SelectNodes("//cdate").Count > 0 || m_Doc.SelectNodes("//public-reason").Count > 0)
                    {
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030017", new string[0]));
                    }
                }
            }
        }

        /// <summary>
        /// Reports ER10030027 once for every pcountry node whose whole text is exactly "TW中華民國", so
        /// two such nodes give two reports. A document with no pcountry node reports nothing.
        /// </summary>
        private void DesignValidCountryType()
        {
            foreach (XmlNode PhaseCountry in m_Doc.SelectNodes("//pcountry"))
            {
                if (PhaseCountry.InnerText.Equals("TW中華民國"))
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030027", new string[0]));
                }
            }
        }

        /// <summary>
        /// Checks that each report-application-num starts with the document's application-num,
        /// comparing only as many characters as application-num has. The whole check is skipped
        /// when the first report-application-num node reads "NA" or "後補", even if later nodes hold
        /// other values.
        /// </summary>
        private void ValidReportdAppNum()
        {
            if (m_Doc.SelectSingleNode("//report-application-num") == null)
                return;
            if (m_Doc.SelectSingleNode("//report-application-num").InnerText == "NA" || m_Doc.SelectSingleNode("//report-application-num").InnerText == "後補")
                return;
            // application-num is fetched with "" as the fallback argument. Any length other than 9
            // or 12 makes both branches below false, so nothing is compared for any node.
            string XX1 = Service.XMLUtil.GetOptionValue(m_Doc, "//application-num", "");
            foreach (XmlNode XMLReportedApplicationNum in m_Doc.SelectNodes("//report-application-num"))
            {
                // Empty report text is skipped. Example: with XX1 "123456789", the report value
                // "123456789012" passes because only its first 9 characters are compared, while
                // "12345678" fails at i = 8 through the length guard.
                if (XX1.Length == 9 && XMLReportedApplicationNum.InnerText != "")
                {
                    for (int i = 0; i < 9; i++)
                    {
                        // The length test comes first so that a shorter report value is reported
                        // instead of throwing IndexOutOfRangeException. The break limits it to one
                        // ER10030061 per node.
                        if (i >= XMLReportedApplicationNum.InnerText.Length || XX1[i] != XMLReportedApplicationNum.InnerText[i])
                        {
                            // The second and third arguments are fixed strings passed to the
                            // message as they stand; the 12-character branch below passes a
                            // different pair.
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030061", new[] { XMLReportedApplicationNum.InnerText, "12", "9", XX1 }));
                            break;
                        }
                    }
                }
                else if (XX1.Length == 12 && XMLReportedApplicationNum.InnerText != "")
                {
                    // The same prefix comparison, run over 12 characters when application-num has
                    // exactly 12.
                    for (int i = 0; i < 12; i++)
                    {
                        if (i >= XMLReportedApplicationNum.InnerText.Length || XX1[i] != XMLReportedApplicationNum.InnerText[i])
                        {
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030061", new[] { XMLReportedApplicationNum.InnerText, "15", "12", XX1 }));
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the first certificate-num node is read. An exact "NA" gives ER10030048; any other
        /// text, or no node at all, gives nothing.
        /// </summary>
        private void ValidCertificateNum()
        {
            if (m_Doc.SelectSingleNode("//certificate-num") == null)
                return;
            if (m_Doc.SelectSingleNode("//certificate-num").InnerText.Equals("NA"))
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030048", new string[0]));
            }
        }

        /// <summary>
        /// Checks application-num against type-of-patent and against a marker character. Nothing
        /// runs when type-of-patent is absent, even though the second check doesn't read it.
        /// </summary>
        private void ValidTypeAppNum()
        {
            if (m_Doc.SelectSingleNode("//type-of-patent") == null)
                return;
            string String_APPNUM = Service.XMLUtil.GetOptionValue(m_Doc, "//application-num", "");
            // A length greater than 4 keeps index 3 in range. The fourth character must be '1' for
            // "發明", '2' for "新型" and '3' for "設計". For example, a number whose fourth character is
            // '2' gives ER10030029 under "發明" but passes under "新型". Any other type-of-patent text
            // is not checked.
            if (String_APPNUM.Length > 4)
            {
                switch (m_Doc.SelectSingleNode("//type-of-patent").InnerText)
                {
                    case "發明":
                        if (String_APPNUM[3] != '1')
                        {
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030029", new[] { String_APPNUM, "發明" }));
                        }
                        break;
                    case "新型":
                        if (String_APPNUM[3] != '2')
                        {
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030029", new[] { String_APPNUM, "新型" }));
                        }
                        break;
                    case "設計":
                        if (String_APPNUM[3] != '3')
                        {
                            raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030029", new[] { String_APPNUM, "設計" }));
                        }
                        break;
                }
            }
            // Only numbers longer than 12 characters are checked here, which also keeps index 9 in
            // range. An 'N' at that position gives ER10030030 whatever the patent type, and a
            // 12-character number is never tested.
            if (String_APPNUM.Length > 12)
            {
                switch (String_APPNUM[9])
                {
                    case 'N':
                        raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030030", new[] { String_APPNUM }));
                        break;
                }
            }
        }

        /// <summary>
        /// More than one case-code node aborts with a plain Exception carrying a fixed message, so
        /// the problem propagates to the caller instead of being collected like the others. Zero or
        /// one node passes.
        /// </summary>
        private void VaildSameApply()
        {
            if (m_Doc.SelectNodes("//case-code").Count > 1)
            {
                throw new Exception("轉檔失敗!!!\n" +
                                        "填寫錯誤項目:填寫錯誤項目!!!" + "\n" +
                                        "【案由】" + "\n" +
                                        "請移除或修正!!!");
            }
        }

        /// <summary>
        /// Valid "專利修正申請書" & Valid "專利誤譯訂正申請書"
        /// </summary>
        private void WithApplicationForSubstantiveExam()
        {
            // Checks attached forms and section nodes against the with-supplement and
            // with-mistranslation answers. Each of the four blocks below tests one exact 是/否 pair,
            // so at most one of them runs, and none runs when either answer is missing or holds
            // other text. The two checks at the end run regardless. In this first block, an
            // amendment-only request requires the amendment form.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-supplement", "") == "是" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "否")
            {
                if (m_Doc.SelectNodes("//amendment-application-form").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030020", new[] { "一併申請修正", "專利修正申請書" }));
                }

                // Because && binds tighter than ||, ER10030022 is reported when none of the five
                // grouped nodes exists, or when any single node after the group exists. Example: a
                // document holding without-line-claims-complete01 makes the group false, but if it
                // also holds claims01, that term alone makes the condition true and one report
                // follows.
                if (m_Doc.SelectNodes("//without-line-abstract-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//without-line-description-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//without-line-claims-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//drawing-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//without-line-sequence").Count < 1 ||
                    m_Doc.SelectNodes("//abstract01").Count > 0 ||
                    m_Doc.SelectNodes("//description01").Count > 0 ||
                    m_Doc.SelectNodes("//claims01").Count > 0 ||
                    m_Doc.SelectNodes("//drawing01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-abstract-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-description-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-claims-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-drawing-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-abstract-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-description-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-claims-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-drawing-complete01").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030022", new[] { "一併申請修正", "【修正後之發明摘要】或【修正後之發明說明書】或【修正後之發明申請專利範圍】或【修正後之發明圖式】或【修正後之序列表】" }));
                }
            }

            // This mirrors the block above for a mistranslation-only request. The mistranslation
            // form and at least one mistranslation-* node are required, and original, without-line
            // and correction nodes must be absent.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-supplement", "") == "否" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "是")
            {
                if (m_Doc.SelectNodes("//mistranslation-application-form").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030020", new[] { "一併申請誤譯訂正", "專利誤譯訂正申請書" }));
                }

                // Example: a document with only mistranslation-claims-complete01 passes; adding
                // drawing-complete01 reports ER10030022 through its || term.
                if (m_Doc.SelectNodes("//mistranslation-abstract-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//mistranslation-description-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//mistranslation-claims-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//mistranslation-drawing-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//mistranslation-sequence").Count < 1 ||
                    m_Doc.SelectNodes("//abstract01").Count > 0 ||
                    m_Doc.SelectNodes("//description01").Count > 0 ||
                    m_Doc.SelectNodes("//claims01").Count > 0 ||
                    m_Doc.SelectNodes("//drawing01").Count > 0 ||
                    m_Doc.SelectNodes("//without-line-abstract-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//without-line-description-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//without-line-claims-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//drawing-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-abstract-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-description-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-claims-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-drawing-complete01").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030022", new[] { "一併申請誤譯訂正", "【訂正後無劃線之發明摘要】或【訂正後無劃線之發明說明書】或【訂正後無劃線之發明申請專利範圍】或【訂正後無劃線之發明圖式】或【訂正後無劃線之序列表】" }));
                }
            }

            // When both answers are "是", all node checking is left to ValidSupAndMisIsTrue.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-supplement", "") == "是" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "是")
            {
                ValidSupAndMisIsTrue();
            }

            // With both answers "否", neither form may be attached, and each one present gives
            // ER10030021.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-supplement", "") == "否" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "否")
            {
                if (m_Doc.SelectNodes("//amendment-application-form").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030021", new[] { "一併申請修正", "專利修正申請書" }));
                }
                if (m_Doc.SelectNodes("//mistranslation-application-form").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030021", new[] { "一併申請誤譯訂正", "專利誤譯訂正申請書" }));
                }
            }

            // These last two checks ignore the other answer. In the "否"/"否" case, an attached
            // amendment form is therefore reported twice: once as ER10030021 above and once as
            // ER10030024 here.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-supplement", "") == "否" && m_Doc.SelectNodes("//amendment-application-form").Count > 0)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030024", new[] { "專利修正申請書", "一併申請修正" }));
            }

            // This is the same one-sided check for the mistranslation form, and it runs only on an
            // exact "否".
            if (XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "否" && m_Doc.SelectNodes("//mistranslation-application-form").Count > 0)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030024", new[] { "專利誤譯訂正申請書", "一併申請誤譯訂正" }));
            }

        }

        /// <summary>
        /// Valid "專利(新型)修正申請書" & Valid "專利(新型)誤譯訂正申請書"
        /// </summary>
        private void WithReExam()
        {
            // Follows the same flow as WithApplicationForSubstantiveExam, widened to design
            // sections. The amendment-only case also accepts without-line-description-complete03
            // or drawing-complete03 as its required node, and it also forbids the *-complete03
            // mistranslation and correction nodes.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-supplement", "") == "是" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "否")
            {
                if (m_Doc.SelectNodes("//amendment-application-form").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030020", new[] { "一併申請修正", "專利修正申請書" }));
                }

                // The && group now has seven alternatives, and any one of them present satisfies
                // the requirement. Each || term after the group still reports ER10030022 on its
                // own.
                if (m_Doc.SelectNodes("//without-line-abstract-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//without-line-description-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//without-line-claims-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//drawing-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//without-line-sequence").Count < 1 &&
                    m_Doc.SelectNodes("//without-line-description-complete03").Count < 1 &&
                    m_Doc.SelectNodes("//drawing-complete03").Count < 1 ||
                    m_Doc.SelectNodes("//abstract01").Count > 0 ||
                    m_Doc.SelectNodes("//description01").Count > 0 ||
                    m_Doc.SelectNodes("//claims01").Count > 0 ||
                    m_Doc.SelectNodes("//drawing01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-abstract-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-description-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-claims-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-drawing-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-abstract-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-description-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-claims-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-drawing-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-description-complete03").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-drawing-complete03").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-description-complete03").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-drawing-complete03").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030022", new[] { "一併申請修正", "【修正後之發明摘要】或【修正後之發明說明書】或【修正後之發明申請專利範圍】或【修正後之發明圖式】或【修正後之序列表】或【修正後之設計說明書】或【修正後之設計圖式】" }));
                }
            }

            // In the mistranslation-only case, mistranslation-description-complete03 or
            // mistranslation-drawing-complete03 is likewise accepted as the required node, and the
            // *03 without-line and correction nodes are forbidden.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-supplement", "") == "否" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "是")
            {
                if (m_Doc.SelectNodes("//mistranslation-application-form").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030020", new[] { "一併申請誤譯訂正", "專利誤譯訂正申請書" }));
                }

                // Example: a document with only mistranslation-drawing-complete03 passes; adding
                // drawing-complete03 reports ER10030022.
                if (m_Doc.SelectNodes("//mistranslation-abstract-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//mistranslation-description-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//mistranslation-claims-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//mistranslation-drawing-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//mistranslation-sequence").Count < 1 &&
                    m_Doc.SelectNodes("//mistranslation-description-complete03").Count < 1 &&
                    m_Doc.SelectNodes("//mistranslation-drawing-complete03").Count < 1 ||
                    m_Doc.SelectNodes("//abstract01").Count > 0 ||
                    m_Doc.SelectNodes("//description01").Count > 0 ||
                    m_Doc.SelectNodes("//claims01").Count > 0 ||
                    m_Doc.SelectNodes("//drawing01").Count > 0 ||
                    m_Doc.SelectNodes("//without-line-abstract-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//without-line-description-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//without-line-claims-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//drawing-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-abstract-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-description-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-claims-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-drawing-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//without-line-description-complete03").Count > 0 ||
                    m_Doc.SelectNodes("//drawing-complete03").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-description-complete03").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-drawing-complete03").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030022", new[] { "一併申請誤譯訂正", "【訂正後無劃線之發明摘要】或【訂正後無劃線之發明說明書】或【訂正後無劃線之發明申請專利範圍】或【訂正後無劃線之發明圖式】或【訂正後無劃線之序列表】或【訂正後無劃線之設計說明書】或【訂正後無劃線之設計圖式】" }));
                }
            }

            // The both-"是" case delegates to ValidSupAndMisIsTrue, as in the substantive-exam
            // check.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-supplement", "") == "是" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "是")
            {
                ValidSupAndMisIsTrue();
            }

            // The both-"否" case and the two checks after it behave as in
            // WithApplicationForSubstantiveExam, including the two reports for one attached form.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-supplement", "") == "否" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "否")
            {
                if (m_Doc.SelectNodes("//amendment-application-form").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030021", new[] { "一併申請修正", "專利修正申請書" }));
                }
                if (m_Doc.SelectNodes("//mistranslation-application-form").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030021", new[] { "一併申請誤譯訂正", "專利誤譯訂正申請書" }));
                }
            }

            if (XMLUtil.GetOptionValue(m_Doc, "//with-supplement", "") == "否" && m_Doc.SelectNodes("//amendment-application-form").Count > 0)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030024", new[] { "專利修正申請書", "一併申請修正" }));
            }

            if (XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "否" && m_Doc.SelectNodes("//mistranslation-application-form").Count > 0)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030024", new[] { "專利誤譯訂正申請書", "一併申請誤譯訂正" }));
            }
        }

        /// <summary>
        /// Valid "發明PPH修正" & Valid "專利誤譯訂正申請書"
        /// </summary>
        private void ValidPPHexamine()
        {
            // In this PPH variant, with-pph-amendment replaces with-supplement and
            // pph-amendment-application-form replaces the amendment form. The required and
            // forbidden section nodes in this first block match the substantive-exam check.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-pph-amendment", "") == "是" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "否")
            {
                if (m_Doc.SelectNodes("//pph-amendment-application-form").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030020", new[] { "一併申請PPH修正", "發明專利PPH修正申請書" }));
                }

                if (m_Doc.SelectNodes("//without-line-abstract-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//without-line-description-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//without-line-claims-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//drawing-complete01").Count < 1 &&
                    m_Doc.SelectNodes("//without-line-sequence").Count < 1 ||
                    m_Doc.SelectNodes("//abstract01").Count > 0 ||
                    m_Doc.SelectNodes("//description01").Count > 0 ||
                    m_Doc.SelectNodes("//claims01").Count > 0 ||
                    m_Doc.SelectNodes("//drawing01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-abstract-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-description-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-claims-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//mistranslation-drawing-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-abstract-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-description-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-claims-complete01").Count > 0 ||
                    m_Doc.SelectNodes("//correction-without-line-drawing-complete01").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030022", new[] { "一併申請PPH修正", "【修正後之發明摘要】或【修正後之發明說明書】或【修正後之發明申請專利範圍】或【修正後之發明圖式】或【修正後之序列表】" }));
                }
            }

            // Unlike the other two methods, the mistranslation-only case here does not require any
            // mistranslation-* node to be present; ValidSupFAndMisT only reports forbidden nodes
            // that exist.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-pph-amendment", "") == "否" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "是")
            {
                if (m_Doc.SelectNodes("//mistranslation-application-form").Count < 1)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030020", new[] { "一併申請誤譯訂正", "專利誤譯訂正申請書" }));
                }

                ValidSupFAndMisT();
            }

            // The both-"是" case delegates to ValidSupAndMisIsTrue.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-pph-amendment", "") == "是" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "是")
            {
                ValidSupAndMisIsTrue();
            }

            // With both answers "否", an attached PPH form gives ER10030021 here and ER10030024
            // below, so it is reported twice.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-pph-amendment", "") == "否" && XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "否")
            {
                if (m_Doc.SelectNodes("//pph-amendment-application-form").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030021", new[] { "一併申請PPH修正", "發明專利PPH修正申請書" }));
                }
                if (m_Doc.SelectNodes("//mistranslation-application-form").Count > 0)
                {
                    raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030021", new[] { "一併申請誤譯訂正", "專利誤譯訂正申請書" }));
                }
            }

            if (XMLUtil.GetOptionValue(m_Doc, "//with-pph-amendment", "") == "否" && m_Doc.SelectNodes("//pph-amendment-application-form").Count > 0)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030024", new[] { "發明專利PPH修正申請書", "一併申請PPH修正" }));
            }

            // The mistranslation form check runs on an exact "否" whatever the PPH answer is.
            if (XMLUtil.GetOptionValue(m_Doc, "//with-mistranslation", "") == "否" && m_Doc.SelectNodes("//mistranslation-application-form").Count > 0)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030024", new[] { "專利誤譯訂正申請書", "一併申請誤譯訂正" }));
            }

        }

        /// <summary>
        /// Reports one ER10030022 when any of sixteen forbidden node names exists, in four groups
        /// of four: original sections, without-line completes, corrections-* completes and
        /// correction-without-line-* completes. Because the counts are summed, two claims01 nodes
        /// plus one drawing01 give FCount 3 and still a single report; only an FCount of 0 passes.
        /// </summary>
        private void ValidSupFAndMisT()
        {
            int Count1 = m_Doc.SelectNodes("//abstract01").Count + m_Doc.SelectNodes("//description01").Count + m_Doc.SelectNodes("//claims01").Count + m_Doc.SelectNodes("//drawing01").Count;
            int Count2 = m_Doc.SelectNodes("//without-line-abstract-complete01").Count + m_Doc.SelectNodes("//without-line-description-complete01").Count + m_Doc.SelectNodes("//without-line-claims-complete01").Count + m_Doc.SelectNodes("//drawing-complete01").Count;
            int Count3 = m_Doc.SelectNodes("//corrections-abstract-complete01").Count + m_Doc.SelectNodes("//corrections-description-complete01").Count + m_Doc.SelectNodes("//corrections-claims-complete01").Count + m_Doc.SelectNodes("//corrections-drawing-complete01").Count;
            int Count4 = m_Doc.SelectNodes("//correction-without-line-abstract-complete01").Count + m_Doc.SelectNodes("//correction-without-line-description-complete01").Count + m_Doc.SelectNodes("//correction-without-line-claims-complete01").Count + m_Doc.SelectNodes("//correction-without-line-drawing-complete01").Count;
            // FCount feeds only the zero test, so the message does not say which node triggered
            // it.
            int FCount = Count1 + Count2 + Count3 + Count4;
            if (FCount > 0)
            {
                raiseValidErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030022", new[] { "一併申請誤譯訂正", "【訂正後無劃線之發明摘要】或【訂正後無劃線之發明說明書】或【訂正後無劃線之發明申請專利範圍】或【訂正後無劃線之發明圖式】或【訂正後無劃線之序列表】" }));
            }
        }
    }
}
