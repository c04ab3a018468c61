/*
 * Downloads one file at a time into a ".tmp" file beside the target path, then replaces the target
 * with it once the download succeeds. One WebClient is created on first use, and its progress and
 * completion events are relayed through this class's events with the stored ucClient as sender.
 */
using Microsoft.VisualBasic.Devices;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace BRIROVIA.Install
{
    public class AsynDownloadManager
    {
        WebClient wc;
        ucClient ucClient;
        string saveFilePath;
        string saveFilePathTmp;

        public event System.Net.DownloadProgressChangedEventHandler DownloadProgressChanged;
        public event System.ComponentModel.AsyncCompletedEventHandler DownloadFileCompleted;

        public void DownloadFile(ucClient uc, string strFileUrl, string savePath)
        {
            if (wc == null)
            {
                wc = new WebClient();
                wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wc_DownloadProgressChanged);
                wc.DownloadFileCompleted += new AsyncCompletedEventHandler(wc_DownloadFileCompleted);
            }

            // While a download runs, the stored client and paths stay unchanged; the new request
            // then reaches a busy WebClient, and the exception it throws is reported by the catch
            // below.
            if (!wc.IsBusy)//下载中则不改目标
            {
                this.ucClient = uc;

                this.saveFilePath = savePath;
                this.saveFilePathTmp = savePath + ".tmp";
            }

            if (string.IsNullOrEmpty(strFileUrl)) { strFileUrl = "http://www"; }
            try
            {
                wc.DownloadFileAsync(new Uri(strFileUrl), saveFilePathTmp);
            }
            catch (Exception ex)
            {
                // Synchronous failures, such as a malformed URL, raise the completed event at once
                // with the given uc and the exception.
                if (DownloadFileCompleted != null) { this.DownloadFileCompleted(uc, new AsyncCompletedEventArgs(ex, false, null)); }
            }
        }

        void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (DownloadProgressChanged != null) { this.DownloadProgressChanged(this.ucClient, e); }
        }

        void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (File.Exists(saveFilePathTmp)) { File.Delete(saveFilePathTmp); }//出错则删除临时文件
            }
            else
            {
                string fileName = Path.GetFileName(saveFilePath);
                if (File.Exists(saveFilePath)) { File.Delete(saveFilePath); }//覆盖旧文件

                // RenameFile takes only a new name, so the file stays in its folder; the old
                // target is deleted first because renaming onto an existing file fails.
                new Computer().FileSystem.RenameFile(saveFilePathTmp, fileName);   //修改文件名称
            }

            if (DownloadFileCompleted != null) { this.DownloadFileCompleted(this.ucClient, e); }
        }
    }

}
