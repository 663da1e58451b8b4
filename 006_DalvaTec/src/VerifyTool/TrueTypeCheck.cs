/*
 * Finds the characters that CharacterUtil reports in an HTML file or string, then either
 * highlights them in a copy of the file for the user or replaces each one with given text. Files
 * are read and written back in the encoding CharacterUtil.GetEncodeType detects, so the output
 * keeps the input's encoding.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Web;
using System.Windows.Forms;
using DalvaTec.Util;

namespace DalvaTec.VerifyTool
{
    public class TrueTypeCheck
    {
        public bool isContainsTrueType(string strHtmlPath)
        {
            bool rslt = false;
            List<char> listRslt = CharacterUtil.CheckChineseTrueType4HtmlFile(strHtmlPath);

            if (listRslt != null && listRslt.Count > 0)
            {

                rslt = true;

                string ttcHtmlFilePath = strHtmlPath.Substring(0, strHtmlPath.ToLower().LastIndexOf(".htm")) + "TTC.htm";
                Encoding type = CharacterUtil.GetEncodeType(strHtmlPath);
                StringBuilder sb = new StringBuilder(File.ReadAllText(strHtmlPath, type));
                foreach (char c in listRslt)
                {
                    // Every occurrence of each flagged character becomes a red, size 10 font
                    // element around its HTML-encoded self.
                    sb = sb.Replace(c.ToString(), "<font color=\"Red\"  size=\"10\">" + HttpUtility.HtmlEncode(c.ToString()) + "</font>");
                }

                File.WriteAllText(ttcHtmlFilePath, sb.ToString(), type);

                MessageBox.Show("文件包含自造字元，請修正!!!", "文件包含自造字元", MessageBoxButtons.OK);
                // Once the message box is dismissed, the marked copy opens through xdg-open, with
                // the path quoted so that spaces keep it as one argument.
                Process.Start("xdg-open", "\"" + ttcHtmlFilePath + "\"");
            }

            return rslt;
        }

        public void replaceTrueType(string strHtmlPath,string replaceString)
        {
            List<char> listRslt = CharacterUtil.CheckChineseTrueType4HtmlFile(strHtmlPath);

            if (listRslt != null && listRslt.Count > 0)
            {
                Encoding type = CharacterUtil.GetEncodeType(strHtmlPath);
                StringBuilder sb = new StringBuilder(File.ReadAllText(strHtmlPath, type));

                foreach (char c in listRslt)
                {
                    // The original file is overwritten; replaceString is HTML-encoded, so any
                    // markup in it shows as text.
                    sb = sb.Replace(c.ToString(),HttpUtility.HtmlEncode(replaceString));
                }

                File.WriteAllText(strHtmlPath, sb.ToString(), type);

            }

        }

        public string replaceTrueTypeString(string xmlText, string replaceString)
        {
            StringBuilder sb = new StringBuilder(xmlText);
            List<char> listRslt = CharacterUtil.CheckChineseTrueTypeString(xmlText);

            if (listRslt != null && listRslt.Count > 0)
            {
                foreach (char c in listRslt)
                {
                    // Does the same replacement on an in-memory string; without flagged characters
                    // the input comes back unchanged.
                    sb = sb.Replace(c.ToString(), HttpUtility.HtmlEncode(replaceString));
                }
            }
            return sb.ToString();
        }
    }
}
