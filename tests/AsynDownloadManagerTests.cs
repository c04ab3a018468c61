using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BRIROVIA.Install;
using Xunit;

public class AsynDownloadManagerTests
{
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    AsyncCompletedEventArgs Download(string source, string savePath)
    {
        ucClient uc = new ucClient();
        AsynDownloadManager dm = new AsynDownloadManager();
        AsyncCompletedEventArgs done = null;
        object sender = null;
        dm.DownloadFileCompleted += (s, e) => { sender = s; done = e; };
        dm.DownloadFile(uc, new Uri(source).AbsoluteUri, savePath);
        for (int i = 0; i < 1000 && done == null; i++) { Application.DoEvents(); Thread.Sleep(10); }
        Assert.Same(uc, sender);
        Assert.False(File.Exists(savePath + ".tmp"));
        return done;
    }

    [Fact]
    public void FinishedDownloadLandsAtSavePath()
    {
        byte[] bytes = new byte[100000];
        new Random().NextBytes(bytes);
        File.WriteAllBytes(Path.Combine(dir, "source.bin"), bytes);
        string savePath = Path.Combine(dir, "setup.exe");

        Assert.Null(Download(Path.Combine(dir, "source.bin"), savePath).Error);
        Assert.Equal(bytes, File.ReadAllBytes(savePath));
    }

    [Fact]
    public void FailedDownloadLeavesNoFile()
    {
        string savePath = Path.Combine(dir, "setup.exe");

        Assert.NotNull(Download(Path.Combine(dir, "missing.bin"), savePath).Error);
        Assert.False(File.Exists(savePath));
    }
}
