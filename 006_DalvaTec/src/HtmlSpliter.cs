/*
 * Splits one HTML file into several HTML files, one for each SplitWord, keeping the body content
 * between a start-word text node and an optional end-word text node. Every entry point loads the
 * file with the encoding reported by CharacterUtil.GetEncodeType. It then runs the markup through
 * ProcessHTMLKeyWordTag and reloads the result, so bracketed keywords are searchable as single
 * text runs. SplitWordValidator and the first half of DoWordSplitAndValidator check that each
 * start word and each non-empty end word appears in exactly one text node. For each keyword the
 * split code reloads the same processed string, removes elements outside the range, may cut a
 * short trailing fragment after the last <br>, and saves the document as "<source
 * name>_<FileName>.htm". DoWordSplit reads its keywords from a mapping XmlDocument, and DoSplit
 * splits without validating.
 */
using HtmlAgilityPack;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using DalvaTec.Util;

namespace DalvaTec
{
    /// <summary>
    /// Holds no state: every method builds its own HtmlDocument, so the methods can be called in
    /// any order and independently of each other.
    /// </summary>
    public static class HtmlSpliter
    {
        /// <summary>
        /// Returns a CRLF-separated list of problems, or an empty string when every start word and
        /// every non-empty end word is found in exactly one text node. A missing word gives "必填項目"
        /// plus the word, and a word found in two or more text nodes gives "必須唯一" plus the word.
        /// Example: StartWord "【發明名稱】" found in 2 text nodes yields "必須唯一【發明名稱】\r\n".
        /// </summary>
        public static string SplitWordValidator(string htmlPath, SplitWord[] splitWords)
        {
            string message = "";
            HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
            System.Text.Encoding filecode = DalvaTec.Util.CharacterUtil.GetEncodeType(htmlPath);
            document.Load(htmlPath, filecode);
            // Removing tags between 【 and 】 turns a bracketed keyword whose characters were
            // separated by markup into one text run that the contains() queries below can match.
            string html = ProcessHTMLKeyWordTag(document.DocumentNode.OuterHtml);
            document.LoadHtml(html);

            // The body is looked up once and reused for every word; when it is missing, GetBody
            // throws on the first word.
            HtmlNode body = document.DocumentNode.SelectSingleNode("//body");
           
            // Messages are deduplicated with Contains, so two SplitWords sharing a start word
            // produce that word's message only once.
            ArrayList array = new ArrayList();
            foreach (SplitWord word in splitWords)
            {
                HtmlNode beginNode = GetBody(body, word);
                // end is null both when EndWord is empty and when no text node contains it; the
                // end-word checks below tell these cases apart with IsNullOrEmpty.
                HtmlNode end = string.IsNullOrEmpty(word.EndWord) ? null : body.SelectSingleNode(".//text()[contains(.,'" + word.EndWord + "')]");

                // 開始
                if (beginNode == null)
                {
                    if (!array.Contains("必填項目" + word.StartWord))
                        array.Add("必填項目" + word.StartWord);
                }
                else
                {
                    // Counts matching text nodes, not occurrences: a word that appears twice
                    // inside one text node still counts as 1.
                    int beginCounts = body.SelectNodes(".//text()[contains(.,'" + word.StartWord + "')]").Count;
                    if (beginCounts > 1)
                    {
                        if (!array.Contains("必須唯一" + word.StartWord))
                            array.Add("必須唯一" + word.StartWord);
                    }
                }

                // 結束
                if (end == null && !string.IsNullOrEmpty(word.EndWord))
                {
                    if (!array.Contains("必填項目" + word.EndWord))
                        array.Add("必填項目" + word.EndWord);
                }
                else
                {
                    int endCounts = body.SelectNodes(".//text()[contains(.,'" + word.EndWord + "')]").Count;
                    // Duplicate end words are reported only when an EndWord is set.
                    if (endCounts > 1 && !string.IsNullOrEmpty(word.EndWord))
                    {
                        if (!array.Contains("必須唯一" + word.EndWord))
                            array.Add("必須唯一" + word.EndWord);
                    }
                }
            }

            // Each message gets its own CRLF line, including a trailing CRLF after the last one.
            foreach (string msg in array)
            {
                message = message + msg + "\r\n";
            }

            return message;
        }

        /// <summary>
        /// Returns the first text node under body whose text contains StartWord, or null when there
        /// is none. A null body raises MyException, which aborts the whole validation.
        /// </summary>
        private static HtmlNode GetBody(HtmlNode body, SplitWord keyWord)
        {
            if (body != null)
            {
                HtmlNode node = body.SelectSingleNode(".//text()[contains(.,'" + keyWord.StartWord + "')]");
                return node;
            }

            throw new DalvaTec.Html2Pdf.MainForm.MyException("Error_");
        }

        /// <summary>
        /// DoWordSplitAndValidator
        /// </summary>
        /// <param name="htmlPath">html文件路径</param>
        /// <param name="keyWordArray">關鍵字分割列表</param>
        public static string[] DoWordSplitAndValidator(string htmlPath, SplitWord[] keyWordArray, string filePath)
        {
            // Validates every keyword first and throws a single Exception listing all problems, so
            // either no file is written or the split runs for all keywords. When validation
            // passes, it returns the saved file paths in keyword order.
            HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
            System.Text.Encoding filecode = DalvaTec.Util.CharacterUtil.GetEncodeType(htmlPath);
            document.Load(htmlPath, filecode);

            string html = ProcessHTMLKeyWordTag(document.DocumentNode.OuterHtml);
            document.LoadHtml(html);

            {
                HtmlNode body = document.DocumentNode.SelectSingleNode("//body");
                //验证
                int startCount, endCount;
                // This list is used twice: first for error lines (each failing keyword's FileName
                // followed by its messages), then for the saved paths. The split phase is reached
                // only when it is still empty.
                ArrayList fileNameList = new ArrayList();
                foreach (SplitWord keyWord in keyWordArray)
                {
                    // SelectNodes returns null rather than an empty collection when nothing
                    // matches, which is why the counts below are guarded.
                    HtmlNodeCollection startNodes = body.SelectNodes(string.Format(".//text()[contains(.,'{0}')]", keyWord.StartWord));
                    // For an empty EndWord, contains(.,'') matches every text node, but that count
                    // is ignored because the end checks run only when EndWord is set.
                    HtmlNodeCollection endNodes = body.SelectNodes(string.Format(".//text()[contains(.,'{0}')]", keyWord.EndWord));
                    startCount = startNodes == null ? 0 : startNodes.Count;
                    endCount = endNodes == null ? 0 : endNodes.Count;

                    //keyWord.FileName 不能出现重复
                    if (startCount.Equals(0))
                    {
                        // FileName is written before its message so the error text is grouped by
                        // output file. Contains keeps FileName from repeating when both the start
                        // and end words fail, e.g. "abstract", "必填項目<start>", "必須唯一<end>".
                        if (!fileNameList.Contains(string.Format("{0}", keyWord.FileName)))
                        {
                            fileNameList.Add(string.Format("{0}", keyWord.FileName));
                        }
                        if (!fileNameList.Contains(string.Format("{0}{1}","必填項目", keyWord.StartWord)))
                        {
                            fileNameList.Add(string.Format("{0}{1}", "必填項目", keyWord.StartWord));
                        }
                    }
                    else if (startCount > 1)
                    {
                        if (!fileNameList.Contains(string.Format("{0}", keyWord.FileName)))
                        {
                            fileNameList.Add(string.Format("{0}", keyWord.FileName));
                        }
                        if (!fileNameList.Contains(string.Format("{0}{1}","必須唯一", keyWord.StartWord)))
                        {
                            fileNameList.Add(string.Format("{0}{1}", "必須唯一", keyWord.StartWord));
                        }
                    }

                    // An empty EndWord means the section runs to the end of the body, so there is
                    // nothing to check.
                    if (!string.IsNullOrEmpty(keyWord.EndWord))
                    {
                        if (endCount.Equals(0))
                        {
                            if (!fileNameList.Contains(string.Format("{0}", keyWord.FileName)))
                            {
                                fileNameList.Add(string.Format("{0}", keyWord.FileName));
                            }
                            if (!fileNameList.Contains(string.Format("{0}{1}","必填項目", keyWord.EndWord)))
                            {
                                fileNameList.Add(string.Format("{0}{1}", "必填項目", keyWord.EndWord));
                            }
                        }
                        else if (endCount > 1)
                        {
                            if (!fileNameList.Contains(string.Format("{0}", keyWord.FileName)))
                            {
                                fileNameList.Add(string.Format("{0}", keyWord.FileName));
                            }
                            if (!fileNameList.Contains(string.Format("{0}{1}","必須唯一", keyWord.EndWord)))
                            {
                                fileNameList.Add(string.Format("{0}{1}", "必須唯一", keyWord.EndWord));
                            }
                        }
                    }
                }
                //多個不符問題一次匯出
                StringBuilder strBuilder = new StringBuilder();
                foreach (string fileName in fileNameList)
                {
                    strBuilder.AppendLine(fileName);
                }
                // AppendLine always adds characters, so any collected entry makes the length
                // positive and triggers the throw.
                if (strBuilder.Length > 0)
                {
                    throw new Exception(strBuilder.ToString());
                }

                //已分割文件·列表
                foreach (SplitWord keyWord in keyWordArray)
                {
                    //每次分割都要重新讀取·保證·不會反覆分割
                    document.LoadHtml(html);
                    // The previous keyword removed nodes from this same document. Reloading the
                    // processed string restores the full body; without it, later keywords would
                    // search a truncated body.
                    body = document.DocumentNode.SelectSingleNode("//body");

                    //實際開始節點是在開始節點的父級節點·內
                    HtmlNode begin = body.SelectSingleNode(string.Format(".//text()[contains(.,'{0}')]", keyWord.StartWord));

                    if (begin != null)
                    {
                        // Looked up only after begin is known to exist; stays null when EndWord is
                        // empty.
                        HtmlNode end = string.IsNullOrEmpty(keyWord.EndWord) ? null : body.SelectSingleNode(string.Format(".//text()[contains(.,'{0}')]", keyWord.EndWord));
                        bool isNeedRemoveNode = true;
                        //這里選擇*,是爲了將節點爲空的部分去掉·避免生成的html過大
                        HtmlNodeCollection list = body.SelectNodes(".//*");
                        // Rules are tried in order for each element. Keep it if its XPath is a
                        // substring of begin's XPath, e.g. "/html[1]/body[1]/p[3]" inside
                        // "/html[1]/body[1]/p[3]/span[1]/#text[1]". Otherwise remove it if its
                        // text starts with the end text. Otherwise keep it if its StreamPosition
                        // is strictly between begin and end (begin 500, end 2000: 800 kept, 2100
                        // removed), or, with no end, if it comes after begin. Anything else is
                        // removed, and removing an element takes its children with it.
                        foreach (HtmlNode item in list)
                        {
                            // Checked first so that the ancestors of the start text, which begin
                            // before it in the stream, are never removed.
                            if (begin != null && (begin.XPath.IndexOf(item.XPath) > -1)) // 如果是父級節點·就不刪除
                            {
                                isNeedRemoveNode = false;
                            }
                            else if (end != null && item.InnerText.StartsWith(end.InnerText))  // 如果開始·結束點·在同一個節點上
                            {
                                isNeedRemoveNode = true;
                            }
                            else if (end != null && end.StreamPosition > item.StreamPosition && begin.StreamPosition < item.StreamPosition)
                            {
                                isNeedRemoveNode = false;
                            }
                            else if (end == null && begin.StreamPosition < item.StreamPosition)
                            {
                                isNeedRemoveNode = false;
                            }
                            else
                            {
                                isNeedRemoveNode = true;
                            }
                            if (isNeedRemoveNode)
                            {
                                item.Remove();
                            }
                        }

                        //章節名稱部分之前·有部分段落不應該存在的部分·要刪除掉×  
                        //>【0028】  
                        //>【0029】 <span style='font-family:"微軟正黑體"'>本發明之機殼</span>  
                        //>【0030】 <span style='font-family:"華康魏碑體Std W12"'>為解決傳統USB公母</span>  
                        //>【0031】  
                        //直接find【章節名稱】
                        //1.body.InnerHtml 最後一個需要保留的 【br
                        char[] temp = body.InnerHtml.ToCharArray();
                        // s is the index of the last "<br" in the remaining body, or -1. The loop
                        // below gathers the text that lies outside tags from there to the end; for
                        // "<br>abc" it collects "abc".
                        int s = body.InnerHtml.LastIndexOf("<br", temp.Length);
                        int indexend = body.InnerHtml.IndexOf(">", s + 1);
                        string trimValue = "";
                       
                        bool tagFlag = false;
                        for (int j = s; j < temp.Length; j++)
                        {
                            // With no <br>, s is -1 and this break ends the loop at once, leaving
                            // trimValue empty.
                            if (j == -1)
                                break;
                            if (temp[j].Equals('<'))
                                tagFlag = false;
                            if (tagFlag)
                                trimValue += temp[j];
                            if (temp[j].Equals('>'))
                                tagFlag = true;
                        }
                        //可能是【0001】
                        //<br width=10 length=10></br><br width=10 length=10></br>【pic-mark5* xml#figure5】"<p align="justify"><span style='width:100%'><img alt="00000006" src="files/image_001.jpg" width="462" height="599"></span></p>"</p>【0011】 如果不是圖片，這里會發生問題
                        //因此加imagedate的判斷，和長度的判斷；
                        //目標是去掉圖片前面的目標就是說這個內容是  <br width=10 length=10></br>【pic-mark5* xml#figure5】  
                        //這裡可能有一部分不只排除的問題是  【】 符號
                        if (s > 0 && body.InnerHtml.Substring(s).IndexOf("imagedata") < 0 && trimValue.Trim().Length < 7
                            && s != -1 && trimValue.IndexOf("【") < 0 && trimValue.IndexOf("】") < 0)
                        {
                            // Cuts everything from the last <br> when that <br> is not at index 0,
                            // no "imagedata" follows it, and its trailing text is under 7
                            // characters after trimming and has no 【 or 】. "<br>abc" (length 3) is
                            // cut; "<br>【0031】" is kept.
                            body.InnerHtml = body.InnerHtml.Remove(s);
                        }
                        // Trims only CR and LF characters, and only at both ends of the body HTML.
                        body.InnerHtml = body.InnerHtml.Trim(("\r\n").ToCharArray());
                        // Takes the path up to the last ".htm" (case-insensitive) and appends "_",
                        // FileName and ".htm", so "spec.HTML" with FileName "abstract" gives
                        // "spec_abstract.htm". A path without ".htm" makes LastIndexOf return -1
                        // and Substring throw.
                        string fileName = htmlPath.Substring(0, htmlPath.ToLower().LastIndexOf(".htm")) + "_" + keyWord.FileName + ".htm";
                        // Saves the whole document, head included, so each piece keeps the
                        // source's head markup.
                        document.Save(fileName);
                        //文件列表·一定要保存,否則相對路徑會出錯
                        fileNameList.Add(fileName);
                    }
                }
                // Because validation guarantees each start word exists, the list holds one path
                // for every keyword.
                return (string[])fileNameList.ToArray(System.Type.GetType("System.String"));
            }

        }

        /// <summary>
        /// Builds SplitWords from the cutfile children of qxpath (resolved relative to the mapping
        /// document's root), reading their start, end and filename attributes. It then splits
        /// exactly as DoWordSplitAndValidator does, but without validation or a return value.
        /// Keywords whose start word is absent produce no file.
        /// </summary>
        public static void DoWordSplit(string htmlPath, string qxpath, XmlDocument mappingDoc)
        {
            SplitWord[] keyWordArray = null;
            XmlNodeList nodes = mappingDoc.DocumentElement.SelectNodes(String.Format("{0}/cutfile", qxpath));
            ArrayList wordList = new ArrayList();
            SplitWord word;
            foreach (XmlNode node in nodes)
            {
                word = new SplitWord();
                // A cutfile element lacking any of these attributes makes the indexer return null
                // and the InnerText access throw.
                word.StartWord = node.Attributes["start"].InnerText;
                word.EndWord = node.Attributes["end"].InnerText;
                word.FileName = node.Attributes["filename"].InnerText;

                wordList.Add(word);
            }
            // The type is resolved by name so ToArray returns a typed SplitWord[] that can be cast
            // directly.
            keyWordArray = (SplitWord[])wordList.ToArray(System.Type.GetType("DalvaTec.SplitWord"));


            {
                HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
                {
                    System.Text.Encoding filecode = DalvaTec.Util.CharacterUtil.GetEncodeType(htmlPath);
                    document.Load(htmlPath, filecode);
                    {
                        string html = ProcessHTMLKeyWordTag(document.DocumentNode.OuterHtml);

                        document.LoadHtml(html);
                        {
                            HtmlNode body = document.DocumentNode.SelectSingleNode("//body");
                            //已分割文件·列表
                            foreach (SplitWord keyWord in keyWordArray)
                            {
                                //每次分割都要重新讀取·保證·不會反覆分割
                                document.LoadHtml(html);
                                // Reloaded for the same reason as in DoWordSplitAndValidator: the
                                // previous keyword's removals must not carry over.
                                body = document.DocumentNode.SelectSingleNode("//body");

                                //實際開始節點是在開始節點的父級節點·內
                                HtmlNode begin = body.SelectSingleNode(string.Format(".//text()[contains(.,'{0}')]", keyWord.StartWord));
                                HtmlNode end = string.IsNullOrEmpty(keyWord.EndWord) ? null : body.SelectSingleNode(string.Format(".//text()[contains(.,'{0}')]", keyWord.EndWord));

                                if (begin != null)
                                {
                                    //這里選擇*,是爲了將節點爲空的部分去掉·避免生成的html過大
                                    HtmlNodeCollection list = body.SelectNodes(".//*");
                                    bool isNeedRemoveNode = true;
                                    // Same ordered keep/remove rules as in
                                    // DoWordSplitAndValidator.
                                    foreach (HtmlNode item in list)
                                    {
                                        if (begin != null && (begin.XPath.IndexOf(item.XPath) > -1)) // 如果是父級節點·就不刪除
                                        {
                                            isNeedRemoveNode = false;
                                        }
                                        else if (end != null && item.InnerText.StartsWith(end.InnerText))  // 如果開始·結束點·在同一個節點上
                                        {
                                            isNeedRemoveNode = true;
                                        }
                                        else if (end != null && end.StreamPosition > item.StreamPosition && begin.StreamPosition < item.StreamPosition)
                                        {
                                            isNeedRemoveNode = false;
                                        }
                                        else if (end == null && begin.StreamPosition < item.StreamPosition)
                                        {
                                            isNeedRemoveNode = false;
                                        }
                                        else
                                        {
                                            isNeedRemoveNode = true;
                                        }
                                        if (isNeedRemoveNode)
                                        {
                                            item.Remove();
                                        }
                                    }

                                    //章節名稱部分之前·有部分段落不應該存在的部分·要刪除掉×  
                                    //>【0028】  
                                    //>【0029】 <span style='font-family:"微軟正黑體"'>本發明之機殼</span>  
                                    //>【0030】 <span style='font-family:"華康魏碑體Std W12"'>為解決傳統USB公母</span>  
                                    //>【0031】  
                                    //直接find【章節名稱】
                                    //1.body.InnerHtml 最後一個需要保留的 【br
                                    char[] temp = body.InnerHtml.ToCharArray();
                                    // Same trailing-fragment trimming as in
                                    // DoWordSplitAndValidator.
                                    int s = body.InnerHtml.LastIndexOf("<br", temp.Length);
                                    int indexend = body.InnerHtml.IndexOf(">", s + 1);
                                    string trimValue = "";
                                    
                                    bool tagFlag = false;
                                    for (int j = s; j < temp.Length; j++)
                                    {
                                        if (j == -1)
                                            break;
                                        if (temp[j].Equals('<'))
                                            tagFlag = false;
                                        if (tagFlag)
                                            trimValue += temp[j];
                                        if (temp[j].Equals('>'))
                                            tagFlag = true;
                                    }
                                    //可能是【0001】
                                    if (s > 0 && body.InnerHtml.Substring(s).IndexOf("imagedata") < 0 && trimValue.Trim().Length < 7
                                        //為了排除掉圖片前的標簽
                                        && s != -1 && trimValue.IndexOf("【") < 0 && trimValue.IndexOf("】") < 0)
                                    {
                                        body.InnerHtml = body.InnerHtml.Remove(s);
                                    }
                                    body.InnerHtml = body.InnerHtml.Trim(("\r\n").ToCharArray());
                                    string fileName = htmlPath.Substring(0, htmlPath.ToLower().LastIndexOf(".htm")) + "_" + keyWord.FileName + ".htm";
                                    // Deletes any earlier output first, so the saved file holds
                                    // only this run's result.
                                    if (System.IO.File.Exists(fileName))
                                    {
                                        System.IO.File.Delete(fileName);
                                    }
                                    document.Save(fileName);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits without validating. A keyword whose start word is missing is skipped silently, so
        /// the returned array can be shorter than keyWordArray. Paths are returned in keyword
        /// order.
        /// </summary>
        public static string[] DoSplit(string htmlPath, SplitWord[] keyWordArray, string filePath)
        {
            ArrayList fileNameList = new ArrayList();
            HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
            System.Text.Encoding filecode = DalvaTec.Util.CharacterUtil.GetEncodeType(htmlPath);
            document.Load(htmlPath, filecode);

            string html = ProcessHTMLKeyWordTag(document.DocumentNode.OuterHtml);
            document.LoadHtml(html);

            //已分割文件·列表
            foreach (SplitWord keyWord in keyWordArray)
            {
                //每次分割都要重新讀取·保證·不會反覆分割
                document.LoadHtml(html);
                // Each keyword starts from a fresh parse of the processed string, so removals from
                // earlier keywords do not affect it.
                HtmlNode body = document.DocumentNode.SelectSingleNode("//body");

                //實際開始節點是在開始節點的父級節點·內
                HtmlNode begin = body.SelectSingleNode(".//text()[contains(.,'" + keyWord.StartWord + "')]");
                HtmlNode end = string.IsNullOrEmpty(keyWord.EndWord) ? null : body.SelectSingleNode(".//text()[contains(.,'" + keyWord.EndWord + "')]");

                if (begin != null)
                {
                    //這里選擇*,是爲了將節點爲空的部分去掉·避免生成的html過大
                    HtmlNodeCollection list = body.SelectNodes(".//*");
                    bool isNeedRemoveNode = true;
                    // Same ordered keep/remove rules as in DoWordSplitAndValidator.
                    foreach (HtmlNode item in list)
                    {
                        if (begin != null && (begin.XPath.IndexOf(item.XPath) > -1)) // 如果是父級節點·就不刪除
                        {
                            isNeedRemoveNode = false;
                        }
                        else if (end != null && item.InnerText.StartsWith(end.InnerText))  // 如果開始·結束點·在同一個節點上
                        {
                            isNeedRemoveNode = true;
                        }
                        else if (end != null && end.StreamPosition > item.StreamPosition && begin.StreamPosition < item.StreamPosition)
                        {
                            isNeedRemoveNode = false;
                        }
                        else if (end == null && begin.StreamPosition < item.StreamPosition)
                        {
                            isNeedRemoveNode = false;
                        }
                        else
                        {
                            isNeedRemoveNode = true;
                        }
                        if (isNeedRemoveNode)
                        {
                            item.Remove();
                        }
                    }

                    //章節名稱部分之前·有部分段落不應該存在的部分·要刪除掉×  
                    //>【0028】  
                    //>【0029】 <span style='font-family:"微軟正黑體"'>本發明之機殼</span>  
                    //>【0030】 <span style='font-family:"華康魏碑體Std W12"'>為解決傳統USB公母</span>  
                    //>【0031】  
                    //直接find【章節名稱】
                    //1.body.InnerHtml 最後一個需要保留的 【br
                    char[] temp = body.InnerHtml.ToCharArray();
                    int s = body.InnerHtml.LastIndexOf("<br", temp.Length);
                    int indexend = body.InnerHtml.IndexOf(">", s + 1);
                    string trimValue = "";
                   
                    bool tagFlag = false;
                    for (int j = s; j < temp.Length; j++)
                    {
                        if (j == -1)
                            break;
                        if (temp[j].Equals('<'))
                            tagFlag = false;
                        if (tagFlag)
                            trimValue += temp[j];
                        if (temp[j].Equals('>'))
                            tagFlag = true;
                    }
                    //可能是【0001】
                    if (s > 0 && body.InnerHtml.Substring(s).IndexOf("imagedata") < 0 && trimValue.Trim().Length < 7
                        && s != -1 && trimValue.IndexOf("【") < 0 && trimValue.IndexOf("】") < 0)
                    {
                        body.InnerHtml = body.InnerHtml.Remove(s);
                    }
                    // Trimming the start and the end separately has the same effect as a single
                    // Trim of CR and LF.
                    body.InnerHtml = body.InnerHtml.TrimStart(("\r\n").ToCharArray());
                    body.InnerHtml = body.InnerHtml.TrimEnd(("\r\n").ToCharArray());

                    string file = htmlPath.Substring(0, htmlPath.ToLower().LastIndexOf(".htm")) + "_" + keyWord.FileName + ".htm";
                    document.Save(file);

                    //文件列表·一定要保存,否則相對路徑會出錯
                    fileNameList.Add(file);
                }
            }

            return (string[])fileNameList.ToArray(System.Type.GetType("System.String"));
        }

        /// <summary>
        /// 處理【】括號
        /// </summary>
        private static string ProcessHTMLKeyWordTag(string html)
        {
            // Copies everything through "</head>" unchanged. After that, characters between 【 and
            // 】 are kept but tags there are dropped: "【00<span>01</span>】" becomes "【0001】". A
            // literal < or > inside the brackets is also dropped, and an unmatched 【 strips tags
            // up to the end of the document.
            char startCharacter = '【';//12304 3010
            char tagCharacter = '】';// 12305 3011
            StringBuilder strbuilder = new StringBuilder();
            bool Flag = false;
            bool TagFlag = false;

            string splitWord = @"</head>";
            // The 7 is the length of "</head>", which puts the closing tag in the untouched
            // prefix. Without "</head>", IndexOf gives -1, so only the first 6 characters are
            // copied as-is.
            int start_index = html.IndexOf(splitWord) + 7;
            strbuilder.Append(html.Substring(0, start_index));
            html = html.Substring(start_index);

            char[] temp = html.ToCharArray();
            foreach (char ch in temp)
            {
                // 】 resets Flag before the check below, so the closing bracket itself is appended
                // through the else branch.
                if (ch.Equals(startCharacter))
                    Flag = true;
                else if (ch.Equals(tagCharacter))
                    Flag = false;

                if (Flag)         //直接將【】括號內的部分進行HTML的刪除處理
                {
                    if (ch.Equals('<'))
                        TagFlag = true;
                    else if (ch.Equals('>'))
                        TagFlag = false;

                    // Characters inside a tag, and the angle brackets themselves, are dropped
                    // while inside 【】.
                    if (!TagFlag && !ch.Equals('<') && !ch.Equals('>')) //加入除了【】括號之外的字元
                    {
                        strbuilder.Append(ch);
                    }
                }
                else
                {
                    strbuilder.Append(ch);
                }
            }
            return strbuilder.ToString();
        }
    }
}
