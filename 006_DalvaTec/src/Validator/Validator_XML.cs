/*
 * Checks a loaded filing document in two stages and reports problems through events. The first
 * stage streams the document through a schema-validating XmlReader, using a schema chosen from the
 * root element's local name. Every schema message passes through a filter that decides which ones
 * become ER10030140 user messages. Documents with items elements are split first, so each
 * semicolon-separated entry inside them is validated on its own. The second stage hands the same
 * File045 to Validator_XMLRelation and forwards its events, with started and ended events raised
 * around each stage, so callers subscribe before calling Valid; a malformed document stops Valid
 * with MyException.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using DalvaTec.Service;
namespace DalvaTec.Validator
{
    //XML 規則驗驗證程式對[3.xml校驗檔]進行驗證。
    public class Validator_XML
    {
        //xml validation : log4net
        private static readonly ILog _logger =
            LogManager.GetLogger("AppLogger");
        //xml validation : ValidErrorEventHandler
        public event ValidErrorEventHandler validError;
        //xml validation : ValidErrorCollect
        public event ValidErrorCollect validErrorCollect;
        //xml validation : ValidEndedEventHandler
        public event ValidEndedEventHandler validEnded;
        //xml validation : ValidStartedEventHandler
        public event ValidStartedEventHandler validStarted;
        //變數宣告
        private File045 m_File;
        /// <summary>
        /// The document that gets validated; it is serialised again each time a reader is needed.
        /// </summary>
        private XmlDocument m_Doc;
        /// <summary>
        /// Passed to Translator so raw schema messages can be turned into user-facing text.
        /// </summary>
        private string m_MappingPath;
        /// <summary>
        /// Only takes the document and mapping path from the file; nothing is validated until Valid
        /// is called.
        /// </summary>
        public Validator_XML(File045 file045)
        {
            m_File = file045;
            m_Doc = file045.m_Doc;
            m_MappingPath = file045.m_MappingPath;
        }

        public void Valid()
        {
            // These settings serve only the unsplit path; splitLongReaderValid builds an identical
            // set of its own.
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.ValidationType = ValidationType.Schema;
            // Because warnings are reported, schema warnings also reach onValidErrorCollect, which
            // never checks args.Severity, so warnings are filtered and reported the same way as
            // errors.
            readerSettings.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings;
            // Fragment conformance relaxes document-level checks such as requiring exactly one
            // root element.
            readerSettings.ConformanceLevel = ConformanceLevel.Fragment;
            readerSettings.ValidationEventHandler +=
                new ValidationEventHandler(onValidErrorCollect);
            XmlSchemaSet schemas = new XmlSchemaSet();
            // The root element's local name selects the schema; File045.XsdFull turns that name
            // into the schema URI loaded here.
            schemas.Add(null,
                File045.XsdFull(m_Doc.DocumentElement.LocalName));
            readerSettings.Schemas = schemas;
            // Any items element sends the document down the split path; that path also handles
            // af-items elements, but only items triggers it.
            if (m_Doc.SelectNodes("//items").Count > 0)
            {
                splitLongReaderValid();
            }
            else
            {
                // XmlReaderSettings validation happens while reading, so the in-memory document is
                // serialised to UTF-8 and read back through a validating reader.
                using (Stream s = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(m_Doc.OuterXml)))
                using (XmlReader r = XmlReader.Create(s, readerSettings))
                {
                    if (validStarted != null)
                    {
                        validStarted(this,
                            new Args_ValidEvent(m_File.m_TwName_short + "欄位格式驗證開始："));
                    }
                    try
                    {
                        // Reading to the end is what drives validation: with a handler attached,
                        // schema problems arrive as events and do not stop the loop, so only
                        // well-formedness errors throw XmlException.
                        while (r.Read())
                        {
                            string strName = r.Name;
                        }
                    }
                    catch (XmlException ex)
                    {
                        r.ReadString();
                        // A malformed document ends Valid here with MyException, so neither the
                        // ended events nor the relation check below run.
                        throw new Html2Pdf.MainForm.MyException(ex.Message);
                    }
                }
            }
            // The format stage's ended event fires on both the split and the unsplit path before
            // the content stage begins.
            if (validEnded != null)
            {
                validEnded(this,
                    new Args_ValidEvent(m_File.m_TwName_short + "欄位格式驗證"));
            }
            if (validStarted != null)
            {
                validStarted(this,
                    new Args_ValidEvent(m_File.m_TwName_short + "欄位內容驗證開始："));
            }
            //更改類型的改請統一編號/商標刑案號/專利號或證書號關係
            Validator_XMLRelation xmlRelation = new Validator_XMLRelation(m_File);
            // The relation checker's events are re-raised through this object's own events, so
            // subscribers of Validator_XML also receive them.
            xmlRelation.validErrorCollect
                += new ValidErrorCollect(onValidErrorCollect);
            xmlRelation.validError += new ValidErrorEventHandler(onValidError);
            xmlRelation.Valid();
            xmlRelation = null;
            if (validEnded != null)
            {
                validEnded(this,
                    new Args_ValidEvent(m_File.m_TwName_short + "欄位內容驗證"));
            }
        }
        /// <summary>
        /// Validates a document with items lists without reading their full text as one block. Each
        /// items or af-items element is cut out of a serialised copy, the remaining text is
        /// validated once, and then every entry of those lists is validated alone inside the
        /// element path built by getItemsPath.
        /// </summary>
        private void splitLongReaderValid()
        {
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.ValidationType = ValidationType.Schema;
            readerSettings.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings;
            readerSettings.ConformanceLevel = ConformanceLevel.Fragment;
            readerSettings.ValidationEventHandler +=
                new ValidationEventHandler(onValidErrorCollect);
            XmlSchemaSet schemas = new XmlSchemaSet();
            schemas.Add(null,
                File045.XsdFull(m_Doc.DocumentElement.LocalName));
            readerSettings.Schemas = schemas;
            List<string> itemsReaderValidKeys = new List<string>();
            string m_DocInnerText = m_Doc.OuterXml;
            List<string> ItemsPath = getItemsPath();
            foreach (XmlNode Item in m_Doc.SelectNodes("//items | //af-items"))
            {
                // Text longer than 15000 characters is logged and reported as ER10030153, but
                // processing continues and its entries are still validated one by one.
                if (Item.InnerText.Length > 15000)
                {
                    _logger.Error(string.Format("【商品服務名稱】超過15000字(有{0}字)", Item.InnerText.Length));
                    validErrorCollect(UserMessageHandler.getUserMessageERROR("ER10030153"));
                }
                // Entries are split on the full-width semicolon; "A；；B" gives A, an empty entry
                // and B, and a leading or trailing semicolon also yields an empty entry.
                string[] InnerKeys = Item.InnerText.Split('；');
                foreach (string InnerKey in InnerKeys)
                {
                    // InnerText is unescaped, so &, < and > are escaped again before the entry is
                    // pasted into raw XML text; & is replaced first so the entities added for <
                    // and > are not escaped twice.
                    itemsReaderValidKeys.Add(InnerKey.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"));
                }
                // Every occurrence of the element's serialised text in the copy is replaced by a
                // space, taking it out of the document-level check; m_Doc itself is left
                // unchanged.
                m_DocInnerText = m_DocInnerText.Replace(Item.OuterXml, " ");
            }
            using (Stream s = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(m_DocInnerText)))
            using (XmlReader r = XmlReader.Create(s, readerSettings))
            {
                // The format stage is announced here, after the items text has been stripped and
                // the length check has run.
                if (validStarted != null)
                {
                    validStarted(this,
                        new Args_ValidEvent(m_File.m_TwName_short + "欄位格式驗證開始："));
                }
                try
                {
                    while (r.Read()) ;
                }
                catch (XmlException ex)
                {
                    r.ReadString();
                    throw new Html2Pdf.MainForm.MyException(ex.Message);
                }

            }
            foreach (string itemsReaderValidKey in itemsReaderValidKeys)
            {
                // Each entry is read as its own small document: if the root a holds b, which holds
                // items, entry X is read as <a><b><items>X</items></b></a>. Entries taken from
                // af-items are wrapped in this same items path.
                using (Stream s = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(ItemsPath[0] + itemsReaderValidKey + ItemsPath[1])))
                using (XmlReader r = XmlReader.Create(s, readerSettings))
                {
                    try
                    {
                        while (r.Read())
                        {
                        }
                    }
                    catch (XmlException ex)
                    {
                        r.ReadString();
                        // The first malformed entry throws out of the loop, so later entries are
                        // not checked.
                        throw new Html2Pdf.MainForm.MyException(ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Filters each schema message by substrings of its raw text, then reports the translated
        /// form under ER10030140. The four checks are independent, so one message can be reported
        /// more than once. For example, a message naming 【發生日期】 that contains neither NA nor 後補
        /// passes both the second and the fourth check.
        /// </summary>
        private void onValidErrorCollect(object sender,
            ValidationEventArgs args)
        {
            // Translation only shapes the reported text; all the substring tests below still look
            // at the untranslated args.Message.
            string i_ErrMsg = Translator.Translate(
                        args.Message, m_MappingPath);

            // && binds tighter than ||, so the NA/後補 test applies only to 【申請案號】 and 【案由】, which
            // are reported unless the message contains both NA and 後補; any name in the long list
            // after them matches on its own.
            if ((args.Message.IndexOf("NA", 0) < 0 || args.Message.IndexOf("後補", 0) < 0) && (args.Message.IndexOf("【申請案號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【案由】", 0) > -1) ||
                                                                                            (args.Message.IndexOf("【原申請案號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【原設計申請案號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【商標名稱】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【申請異議的註冊號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【提出申請者】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【基本資料表】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【公開編號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【設計種類】", 0) > -1 ||
                                                                                             args.Message.IndexOf("type-of-patent", 0) > -1 ||
                                                                                             args.Message.IndexOf("【聲音檔】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【影像檔】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【商標或標章種類】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【商標或標章樣態】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【商標圖樣顏色】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【商標圖樣】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【標章圖樣】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【商標或標章圖樣】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【註冊號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【註冊申請案號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("fee-dtext", 0) > -1 ||
                                                                                             args.Message.IndexOf("【案號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【申請人類別】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【身分類別】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【身分種類】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【證明標的】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【分割件數】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【分割序號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("items", 0) > -1 ||
                                                                                             args.Message.IndexOf("【繳納期數】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【本申請案自請撤回】", 0) > -1 ||
                                                                                             args.Message.IndexOf("個視圖】", 0) > -1 ||
                                                                                             args.Message.IndexOf("個圖像】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【申請異議的註冊號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【申請評定的註冊號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【申請廢止的註冊號】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【異議標的圖樣】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【評定標的圖樣】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【廢止標的圖樣】", 0) > -1 ||
                                                                                             args.Message.IndexOf(" 【據以異議商標或標章圖樣】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【據以評定商標或標章圖樣】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【據以廢止商標或標章圖樣】", 0) > -1 ||
                                                                                             args.Message.IndexOf("【分割同時改請】", 0) > -1 ||
                                                                                             args.Message.IndexOf("with-supplement", 0) > -1 ||
                                                                                             args.Message.IndexOf("with-mistranslation", 0) > -1))
            {
                Args_ValidEvent xArgs = new Args_ValidEvent(i_ErrMsg);
                ErrorCollect("ER10030140", i_ErrMsg);

            }
            // Fields in this list are reported only when the message does not contain NA.
            if (args.Message.IndexOf("NA", 0) < 0) //設計、實驗、常見
            {
                if (args.Message.IndexOf("【發生日期】", 0) > -1 ||  //常見
                  args.Message.IndexOf("【因實驗而公開者】", 0) > -1 ||
                  args.Message.IndexOf("【因於刊物發表者】", 0) > -1 ||
                  args.Message.IndexOf("【因陳列於政府主辦或認可之展覽會者】", 0) > -1 ||
                  args.Message.IndexOf("pdate", 0) > -1 ||
                  args.Message.IndexOf("【受理國家或地區】", 0) > -1 ||
                  args.Message.IndexOf("easily-obtained", 0) > -1 ||
                  args.Message.IndexOf("cdate", 0) > -1 ||
                  args.Message.IndexOf("public-reason", 0) > -1 |
                  args.Message.IndexOf("conform-declaration", 0) > -1 ||
                  args.Message.IndexOf("invoke-priority-claim", 0) > -1 ||  //常見以上
                  args.Message.IndexOf("invoke-bio-deposit", 0) > -1 ||//實驗
                  args.Message.IndexOf("invoke-with-utility", 0) > -1 ||  //實驗
                  args.Message.IndexOf("invoke-with-invention", 0) > -1 ||  //實驗
                  args.Message.IndexOf("【變更申請人之地址】", 0) > -1 ||
                  args.Message.IndexOf("【變更申請人之代理人】", 0) > -1 ||
                  args.Message.IndexOf("【變更申請人之代表人】", 0) > -1 ||
                  args.Message.IndexOf("【變更申請人之姓名或名稱】", 0) > -1 ||
                  args.Message.IndexOf("【變更申請人之國籍】", 0) > -1 ||
                  args.Message.IndexOf("fee-name", 0) > -1 ||
                  args.Message.IndexOf("【符合年費減收資格】", 0) > -1 ||
                  args.Message.IndexOf("【申請紙本】", 0) > -1 ||
                  args.Message.IndexOf("【申請份數】", 0) > -1 ||
                  args.Message.IndexOf("【申請存取碼】", 0) > -1 ||
                  args.Message.IndexOf("【與韓國電子交換】", 0) > -1 ||
                  args.Message.IndexOf("【新型專利業經公告】", 0) > -1 ||
                  args.Message.IndexOf("【專利權已當然消滅】", 0) > -1 ||
                  args.Message.IndexOf("【專利權人申請技術報告事由】", 0) > -1 ||
                  args.Message.IndexOf("【非專利權人申請技術報告事由】", 0) > -1 ||
                  args.Message.IndexOf("【委任代理人辦理事項聲明】", 0) > -1 ||
                  args.Message.IndexOf("【延緩公告期限-月份數】", 0) > -1 ||
                  args.Message.IndexOf("【申請回復領證】", 0) > -1 ||
                  args.Message.IndexOf("【外文本種類】", 0) > -1 ||
                  args.Message.IndexOf("【優先權日】", 0) > -1 ||
                  args.Message.IndexOf("【受理國家或地區】", 0) > -1 ||
                  args.Message.IndexOf("【展覽會優先權日】", 0) > -1 ||
                  args.Message.IndexOf("【展覽會名稱】", 0) > -1 ||
                  args.Message.IndexOf("【應受送達人】", 0) > -1 ||
                  args.Message.IndexOf("【選定代表人】", 0) > -1 ||
                  args.Message.IndexOf("【專利證書號數 】", 0) > -1)
                {
                    Args_ValidEvent xArgs = new Args_ValidEvent(i_ErrMsg);
                    ErrorCollect("ER10030140", i_ErrMsg);//常見都要檢查
                }
            }
            if (args.Message.IndexOf("後補") < 0
              && args.Message.IndexOf("容後補呈", 0) > -1
              ) //申請書容後補呈，文件容後補呈
            {
                Args_ValidEvent xArgs = new Args_ValidEvent(i_ErrMsg);
                ErrorCollect("ER10030140", i_ErrMsg);
            }
            // Catch-all: reports any message that contains neither 後補 nor NA, whatever field it
            // names.
            if (args.Message.IndexOf("後補") < 0
             && args.Message.IndexOf("NA") < 0) //All，申請書及文件皆容後補呈()
            {
                Args_ValidEvent xArgs = new Args_ValidEvent(i_ErrMsg);
                ErrorCollect("ER10030140", i_ErrMsg);
            }
        }
        /// <summary>
        /// Wraps the code and the translated text into a user message; when nobody subscribes, the
        /// message is dropped.
        /// </summary>
        private void ErrorCollect(string ErrorCode, string message)
        {
            if (validErrorCollect != null)
            {
                validErrorCollect(
                    UserMessageHandler.getUserMessageERROR(ErrorCode, message)
                    );
            }
        }
        //xml validation : message hanlder
        private void onValidError(object sender, Args_ValidEvent args)
        {
            // Re-raises a relation-check error with this validator as sender and a new
            // Args_ValidEvent carrying the same text.
            if (validError != null)
            {
                validError(this, new Args_ValidEvent(
                       args.m_Message));
            }
        }
        //xml validation : message hanlder
        private void onValidErrorCollect(UserMessage Msgs)
        {
            // Passes relation-check messages through unchanged; dropped when nobody subscribes.
            if (validErrorCollect != null)
            {
                validErrorCollect(Msgs);
            }
        }
        private List<string> getItemsPath()
        {
            string pathEntryIn = "";
            string pathEntryOut = "";
            List<string> pathEntij = new List<string> { "items" };
            // Walks from the first items element up to the root, collecting ancestor names
            // innermost first. The loop stops at the root because its parent is the document node,
            // named #document. Valid calls this only after finding an items element, so the start
            // node is not null.
            for (XmlNode n = m_Doc.SelectSingleNode("//items"); n.ParentNode.Name != "#document"; n = n.ParentNode)
            {
                string j = n.ParentNode.Name;
                pathEntij.Add(j);
            }

            foreach (string d in pathEntij)
            {
                // Prepending opening tags and appending closing tags nests the innermost-first
                // names correctly: the list items, b, a gives <a><b><items> and </items></b></a>.
                // Only element names are copied, so ancestor attributes and namespace declarations
                // do not appear in the wrapper.
                pathEntryIn = "<" + d + ">" + pathEntryIn;
                pathEntryOut = pathEntryOut + "</" + d + ">";
            }
            List<string> pathEntryIni = new List<string> { pathEntryIn, pathEntryOut };
            return pathEntryIni;
        }

    }
}
