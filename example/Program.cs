/*
 * Downloads the URL in args[0] to the path in args[1], printing progress to the console, and keeps
 * a message loop running until the completion handler ends it.
 */
using System;
using System.Windows.Forms;
using BRIROVIA.Install;

class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        ucClient uc = new ucClient();
        AsynDownloadManager dm = new AsynDownloadManager();
        dm.DownloadProgressChanged += (s, e) => Console.WriteLine("{0}% {1}/{2} bytes", e.ProgressPercentage, e.BytesReceived, e.TotalBytesToReceive);
        dm.DownloadFileCompleted += (s, e) =>
        {
            Console.WriteLine(e.Error != null ? "Error: " + e.Error.Message : "Saved " + args[1]);
            // Ends the loop started by Application.Run below, so the process exits only after the
            // download finishes or fails.
            Application.ExitThread();
        };
        dm.DownloadFile(uc, args[0], args[1]);
        Application.Run();
    }
}
