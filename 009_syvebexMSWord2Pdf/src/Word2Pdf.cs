/*
 * Each Word operation creates its own Word application and opens the file read-only with no
 * window. In a finally block it then always closes the document unsaved and quits Word, whether
 * the work succeeded or threw. The keyword, directory copy and PDF methods only pass their calls
 * on to ConvertPanel and MainProgram.
 */
using DalvaTec.UI;
using log4net;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;

namespace syvebex.MSWord2Pdf
{
    /// <summary>
    /// MainProgram.Run的Word作業：讀取文件全文、另存為HTML、取得【】關鍵字、將各分割檔另存為PDF
    /// </summary>
    internal class Word2Pdf
    {
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");

        /// <summary>
        /// 取得文件全文
        /// </summary>
        public string GetDocAllTxt(string srcPath)
        {
            Application mywordApp = new ApplicationClass();
            Document myWord = null;
            try
            {
                // Marking the Normal template as saved keeps Quit from asking to save it.
                mywordApp.NormalTemplate.Saved = true;
                // The positional arguments turn off conversion confirmation and open the file
                // read-only.
                myWord = mywordApp.Documents.Open(srcPath, false, true, Visible: false);
                return myWord.Content.Text;
            }
            finally
            {
                // GetDocAllTxt has no catch, so an open failure reaches the caller after Word has
                // quit.
                Close(mywordApp, myWord);
            }
        }

        /// <summary>
        /// 將Word另存成html檔案(同ConvertHTML2PDF_Big.pro_02_SaveFile2TempAsHTML)
        /// </summary>
        public bool SaveDocAsHTML(string srcPath, string htmlPath)
        {
            Application mywordApp = new ApplicationClass();
            Document myWord = null;
            try
            {
                mywordApp.NormalTemplate.Saved = true;
                myWord = mywordApp.Documents.Open(srcPath, false, true, Visible: false);
                // The HTML written next is encoded as UTF-16 little-endian.
                myWord.SaveEncoding = Microsoft.Office.Core.MsoEncoding.msoEncodingUnicodeLittleEndian;
                myWord.SaveAs(htmlPath, WdSaveFormat.wdFormatHTML);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error($"另存HTML失敗 {ex.Message} \n ---- {ex.StackTrace}");
                // The caller learns of the failure only through false and the log.
                return false;
            }
            finally
            {
                Close(mywordApp, myWord);
            }
        }

        public List<string> getKeyWords(string allTxt) => ConvertPanel.getKeyWords(allTxt);

        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs) => MainProgram.DirectoryCopy(sourceDirName, destDirName, copySubDirs);

        public bool SaveHTML2PDF(string filePath) => MainProgram.HTML2PDF(filePath);

        private static void Close(Application mywordApp, Document myWord)
        {
            object saveOption = WdSaveOptions.wdDoNotSaveChanges;
            object objNull = System.Reflection.Missing.Value;
            // myWord is null when Open failed, so only the application is quit then; changes are
            // never saved.
            myWord?.Close(ref saveOption, ref objNull, ref objNull);
            mywordApp.Quit(ref saveOption, ref objNull, ref objNull);
        }
    }
}
