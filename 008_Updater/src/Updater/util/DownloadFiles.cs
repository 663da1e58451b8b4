/*
 * Downloads an update package, checks it against the server's SHA-256 hash and records progress.
 * DownLoadUpdateFile downloads through Common.MyWebClient, writes status 30 to UpdateRecord.xml
 * and compares hashes. On a mismatch it hands the same client to ReDownload for up to three more
 * attempts; a match writes status 40, and any failure ends in a MyException. logUploadVersion
 * separately reports the start or finish of an update to the server. All file locations are built
 * on the Html2Pdf environment variable.
 */
using log4net;
using System;
using System.IO;
using System.Net;
using System.Web;
using DalvaTec.VerifyTool;

namespace Updater.util
{
    public static class DownloadFiles
    {
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");
        /// <summary>
        /// The user-level value is read first, then the process value. It is joined directly to
        /// sub-paths, so it needs a trailing separator; if both are null, the paths become
        /// relative, e.g. UpdateZip.
        /// </summary>
        private static string html2Pdf = Environment.GetEnvironmentVariable("Html2Pdf", EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable("Html2Pdf");

        /// <summary>
        /// Type codes for logUploadVersion: 1 sends updateStart and 2 sends updateFinish; any other
        /// value logs a warning and sends nothing.
        /// </summary>
        private static int Type_Log_Start = 1;
        private static int Type_Log_Finish = 2;

        /// <summary>
        /// 下載updater模組
        /// Url = 下載的網址
        /// FileFullPath = 存放檔案，及檔名
        /// </summary>
        public static void DownLoadUpdateFile(string Url, string FileFullPath, string UpdateWay, string Queue_No)
        {
            try
            {
                // CreatePath
                string updatePath = html2Pdf + "UpdateZip";
                // The folder is created if missing; FileFullPath is used as given and is not
                // checked to lie inside it.
                if (!Directory.Exists(updatePath))
                {
                    Directory.CreateDirectory(updatePath);
                }

                // An empty Url skips the download and returns without error or a status change; a
                // null Url throws in the Uri constructor and ends in MyException.
                if (Url != "")
                {
                    Uri uri = new Uri(Url);
                    _logger.Warn("[更新FLOW]_下載 uri:" + Url + ",  to Path:" + FileFullPath + ",  更新模組.....[開始]");

                    //==非同步下載----------
                    using (Common.MyWebClient webClient = new Common.MyWebClient())
                    {
                        // The loop waits on IsBusy until the async transfer ends, so the call
                        // blocks. A transfer error goes only to the completion event, so here it
                        // can only surface as a hash mismatch.
                        webClient.DownloadFileAsync(uri, FileFullPath, "ALL");
                        do
                        {

                        } while (webClient.IsBusy);
                        // Status 30 is written only after the transfer has finished, just before
                        // the hash check.
                        UpdateStatus("30"); //Send "檔案下載中"給時時更新檔UpdateRecord.xml.xml
                        bool bIsHash = checkHashCode(uri.ToString(), FileFullPath);
                        if (!bIsHash)
                        {
                            _logger.Warn("[更新FLOW]_首次下載，雜湊值比對錯誤。");
                            _logger.Info("==========啟動ReDownload更新檔機制==========");
                            // ReDownload returns the attempt number that succeeded (1 to 3), or 4
                            // when all three failed, so only the all-failed case exceeds 3 and
                            // throws.
                            int retryNum = ReDownload(webClient, uri, FileFullPath, Url);
                            if (retryNum > 3)
                            {
                                _logger.Error("[更新FLOW]_雜湊值比對錯誤，本次更新失敗!");
                                throw new MyException("雜湊值比對錯誤，本次更新失敗");
                            }
                        }
                        else
                        {
                            _logger.Warn("[更新FLOW]_下載 uri:" + Url + ",  to Path:" + FileFullPath + ",  更新模組.....[結束]");
                            UpdateStatus("40"); //Send "檔案下載完成"給時時更新檔UpdateRecord.xml
                        }//end of 雜湊值比對

                    }//end of Using MyWebClient

                }//end of URL is null

            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("[更新FLOW]_下載更新檔發生錯誤:{0}", ex.Message));
                // Every exception, including the MyException thrown above, is logged and rethrown
                // as a new MyException with the hash-mismatch message, so callers see one
                // exception type whatever went wrong.
                throw new MyException("雜湊值比對錯誤，本次更新失敗");
            }
        }//end of 下載HTML2PDF updater


        //重DownloadFiles 1.0
        private static int ReDownload(Common.MyWebClient webClient, Uri uri, string FileFullPath, string Url)
        {
            // Declared outside the loop so its final value can be returned: a break on attempt 2
            // returns 2, while three failures leave it at 4 after the last increment.
            int loopNum;
            bool bIsHash = false; //若比對成功 breaK While()
            for (loopNum = 1; loopNum < 4; loopNum++)
            {
                try
                {

                    // Reuses the caller's client and overwrites FileFullPath on each attempt.
                    webClient.DownloadFileAsync(uri, FileFullPath, "ALL");
                    do
                    {

                    } while (webClient.IsBusy);
                    bIsHash = checkHashCode(uri.ToString(), FileFullPath);
                    if (bIsHash)
                    {
                        _logger.Warn("[更新FLOW]_下載 uri:" + Url + ",  to Path:" + FileFullPath + ",  更新模組.....[結束]");
                        UpdateStatus("40"); //Send "檔案下載完成"給時時更新檔UpdateRecord.xml
                        break;
                    }
                    else
                    {
                        _logger.Error(string.Format("[更新FLOW]_第{0}次====>雜湊值比對錯誤，本次更新失敗!", loopNum));
                        continue;
                    }

                }
                catch (Exception ex)
                {
                    // An exception counts as a failed attempt, and the loop moves on to the next
                    // one.
                    _logger.Info(string.Format("===[更新FLOW]_錯誤訊息:" + ex.ToString() + "。「第{0}次retry 」===", loopNum));
                }
            }
            return loopNum;
        }

        /// <summary>
        /// Returns true only when the server's hash text equals the local SHA-256 hex exactly; any
        /// exception gives false.
        /// </summary>
        private static bool checkHashCode(string sURI, string sPath)
        {
            bool result = true;
            try
            {
                String serverHashCode = Common.GetServerFileHashCode(sURI);
                String clientHashCode = Common.GetClientFileHashCode(sPath);
                _logger.Info(string.Format("雜湊值比對 serverHashCode={0},clientHashCode={1}", serverHashCode, clientHashCode));
                if (!clientHashCode.Equals(serverHashCode))
                {
                    _logger.Warn(string.Format("雜湊值比對錯誤，本次更新失敗!uri={0},filePath={1}", sURI, sPath));
                    _logger.Warn(string.Format("serverHashCode={0},clientHashCode={1}", serverHashCode, clientHashCode));
                    result = false;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("雜湊值比對錯誤!uri={0},filePath={1}", sURI, sPath));
                _logger.Error(string.Format("雜湊值比對錯誤!ex={0}", ex.StackTrace));
                result = false;
            }
            return result;
        }





        /// <summary>
        /// Sends an updateStart or updateFinish record for HTML2PDF with identifyId to the
        /// version-log servlet, then logs whether the reply was success; errors are logged, never
        /// thrown.
        /// </summary>
        public static void logUploadVersion(int type, string identifyId, string UpdateWay)
        {
            string url = DalvaTec.Util.Config.ServerUrl("https://portal.example/S045/UpdateVersionLogServlet");

            string callUrl = "";
            string typeText = ""; //作業描述
            string byhand = ""; //手動或自動更新
            string appName = "HTML2PDF";
            _logger.Info("版本下載紀錄");
            // Any UpdateWay other than UpdateByAuto, including null, is reported as byhand=TRUE.
            if (UpdateWay != "UpdateByAuto")
                byhand = "TRUE";
            else
                byhand = "FALSE";

            if (type == Type_Log_Start)
            {
                callUrl = string.Format("{0}?func=updateStart&appname={1}&byhand={2}&identifyId={3}", url, appName, byhand, identifyId);
                typeText = "準備版本下載";
            }
            else if (type == Type_Log_Finish)
            {
                callUrl = string.Format("{0}?func=updateFinish&appname={1}&byhand={2}&identifyId={3}", url, appName, byhand, identifyId);
                typeText = "完成版本下載";
            }
            else
            {
                _logger.Warn("執行作業指定錯誤，未執行版本下載紀錄! 指定的作業類別為 = " + type);
                return;
            }

            string msg = callServlet(callUrl);
            // When the call fails, callServlet returns an empty string, which lands in the failure
            // branch.
            if (msg.Equals("success"))
            {
                _logger.Info(string.Format("紀錄{0}成功! 識別碼:{1}, 回傳值: {2}", typeText, identifyId, msg));
            }
            else
            {
                _logger.Warn(string.Format("紀錄{0}失敗! 識別碼:{1}, 回傳值: {2}", typeText, identifyId, msg));
            }

        }



        /// <summary>
        /// Uses a plain WebClient, so the proxy settings and timeout of Common.MyWebClient do not
        /// apply; a failed request is logged and returns an empty string.
        /// </summary>
        private static string callServlet(string url)
        {
            string rtn = "";

            using (WebClient client = new WebClient())
            {
                try
                {
                    rtn = client.DownloadString(url);
                }
                catch (Exception ex)
                {
                    _logger.Error("無法連線至Servlet " + ex.StackTrace);
                }
            }
            return rtn;
        }

        /// <summary>
        /// Replaces the whole of UpdateRecord.xml with the status wrapped in UPDATE and FLOW
        /// elements, so only the latest status is kept.
        /// </summary>
        public static void UpdateStatus(string Status)
        {
            //紀錄更新流程，供累積更新、其他 client 端相關進度... 判斷
            string recordStatus = @"<UPDATE><FLOW>" + Status + @"</FLOW></UPDATE>";
            // The Config folder under the Html2Pdf path must already exist; WriteAllText does not
            // create folders and throws if it is missing.
            File.WriteAllText(html2Pdf + "Config\\UpdateRecord.xml", recordStatus);
            _logger.Info(string.Format("[更新FLOW]_更新狀態紀錄UpdateStatus=「{0}」", Status));
        }

    }//end of class DownloadFiles

}//end of namespace updater.util
