/*
 * Builds UserMessage objects from two key=value text files in the application base directory.
 * MessageCode.txt maps a message code to a reference id, and MessageContent.txt maps that id plus
 * a suffix (.TEXT, .COLOR, .URL, .URLTEXT) to content. Both files are re-read on every request, so
 * the static tables only hold the last load. The three public getters differ only in whether the
 * message is displayed and whether its code is shown.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using DalvaTec.Html2Pdf;

namespace DalvaTec.Service
{
    public static class UserMessageHandler
    {
        private static Hashtable msgCodeRes = null;
        private static Hashtable msgContentRes = null;

        private static string msgCodeConf = AppDomain.CurrentDomain.BaseDirectory + "MessageCode.txt";
        private static string msgContentConf = AppDomain.CurrentDomain.BaseDirectory + "MessageContent.txt";

        public static Hashtable fileToHashtable(string fileName)
        {
            // Lines starting with '#' or lacking '=' are skipped. The key is the text before the
            // first '=' and the value is the rest, both trimmed, so "A01 = x=y" gives key "A01"
            // and value "x=y". A missing file yields an empty table. A repeated key makes Add
            // throw; the catch prints the stack trace, and only the lines read before it are kept.
            Hashtable cache = new Hashtable();
            try
            {
                if (!File.Exists(fileName))
                {
                    return cache;
                }

                string[] lines = File.ReadAllLines(fileName);
                foreach (string str in lines)
                {
                    //註解不理會
                    if (!str.StartsWith("#") && str.IndexOf('=') >= 0)
                    {

                        string key = str.Substring(0, str.IndexOf('=')).Trim();
                        string resMsg = str.Substring(str.IndexOf('=') + 1).Trim();
                        if (key.Length > 0)
                        {
                            cache.Add(key, resMsg);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.Write(e.StackTrace);
            }
            return cache;
        }

        public static UserMessage getUserMessageUrl(string msgCode, params string[] param)
        {
            // Neither displayed nor showing its code; only the URL and reference fields carry
            // content.
            return getUserMessage(msgCode, false, false, param);
        }

        public static UserMessage getUserMessageINFO(string msgCode, params string[] param)
        {
            return getUserMessage(msgCode, false,true, param);
        }

        public static UserMessage getUserMessageERROR(string msgCode, params string[] param)
        {
            return getUserMessage(msgCode, true,true, param);
        }

        private static UserMessage getUserMessage(string msgCode, bool showCode, bool displayMsg, params string[] param)
        {
            Html2XmlParser html2XmlParse = new Html2XmlParser();
            msgCode = html2XmlParse.filterString(msgCode);
            // Both tables are reloaded on each call; a missing file leaves a table empty, so every
            // lookup in it returns null.
            msgCodeRes = fileToHashtable(msgCodeConf);
            msgContentRes = fileToHashtable(msgContentConf);
            string msgRefId = (string)msgCodeRes[msgCode];

            UserMessage msg = new UserMessage();
            msg.setDispalyMsg(displayMsg);
            msg.setShowMsgCode(showCode);
            msg.setShowUrl(false);
            msg.setMsgCode(msgCode);
            // An unknown code still returns a message with its code and flags but no texts, so
            // getMsgText then yields only the bracketed code.
            if (msgRefId == null || msgRefId.Length == 0)
            {
                return msg;
            }

            string txt = (string)msgContentRes[msgRefId + ".TEXT"];
            string col = (string)msgContentRes[msgRefId + ".COLOR"];
            if (txt != null)
            {
                // Placeholders such as {0} are filled from param before splitting on '|'; e.g.
                // TEXT "File {0} saved | done" with "a.pdf" gives the fragments "File a.pdf saved"
                // and "done". A literal backslash-n in the file becomes a line break.
                txt = String.Format(txt, param);
                msg.setMsgTexts(txt.Split('|').Select(s => s.Trim().Replace("\\n", "\n")).ToArray());
            }
            msg.setRefId(msgRefId);
            if (col != null)
            {
                msg.setColor(col.Split('|').Select(s => s.Trim()).ToArray());
            }


            msg.setUrl((string)msgContentRes[msgRefId + ".URL"]);
            msg.setUrlText((string)msgContentRes[msgRefId + ".URLTEXT"]);

            // The link is marked visible whenever a .URL entry exists, even if .URLTEXT is
            // missing.
            if ((string)msgContentRes[msgRefId + ".URL"] != null)
            {
                msg.setShowUrl(true);
            }
            return msg;
        }
    }
}
