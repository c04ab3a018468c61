using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BRIROVIA.Install;
using Xunit;

public class AsynDownloadManagerTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own unique directory.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    AsyncCompletedEventArgs Download(AsynDownloadManager dm, string url, string savePath, Action whileBusy = null)
    {
        ucClient uc = new ucClient();
        AsyncCompletedEventArgs done = null;
        // Matching the sender keeps a nested download's completion from being taken for this one.
        dm.DownloadFileCompleted += (s, e) => { if (s == uc) { done = e; } };
        dm.DownloadFile(uc, url, savePath);
        if (whileBusy != null) { whileBusy(); }
        // Waits up to about 10 seconds (1000 × 10 ms); done stays null on timeout.
        for (int i = 0; i < 1000 && done == null; i++) { Application.DoEvents(); Thread.Sleep(10); }
        Assert.False(File.Exists(savePath + ".tmp"));
        return done;
    }

    [Fact]
    public void FinishedDownloadLandsAtSavePath()
    {
        byte[] bytes = new byte[5000000];
        new Random().NextBytes(bytes);
        File.WriteAllBytes(Path.Combine(dir, "source.bin"), bytes);
        string url = new Uri(Path.Combine(dir, "source.bin")).AbsoluteUri;
        string savePath = Path.Combine(dir, "setup.exe");
        // A file already at the target must be replaced.
        File.WriteAllText(savePath, "earlier download");
        AsynDownloadManager dm = new AsynDownloadManager();

        // A download started while the first runs must fail without creating setup.exe2.
        Assert.Null(Download(dm, url, savePath, () => Assert.NotNull(Download(dm, url, savePath + "2").Error)).Error);
        Assert.Equal(bytes, File.ReadAllBytes(savePath));
        Assert.False(File.Exists(savePath + "2"));
    }

    [Fact]
    public void FailedDownloadLeavesNoFile()
    {
        string savePath = Path.Combine(dir, "setup.exe");

        Assert.NotNull(Download(new AsynDownloadManager(), new Uri(Path.Combine(dir, "missing.bin")).AbsoluteUri, savePath).Error);
        Assert.IsType<UriFormatException>(Download(new AsynDownloadManager(), "http://", savePath).Error);
        Assert.False(File.Exists(savePath));
    }
}
