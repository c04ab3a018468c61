/*
 * Holds one client program's download and install details as a plain data object with settable
 * properties and no behaviour of its own.
 */
namespace BRIROVIA.Install
{
    public class Client
    {
        public int Id { get; set; }

        public string SoftName { get; set; }//软件名

        public string InstallName { get; set; }//客户端exe的名字

        public string VersionName { get; set; }//版本号

        public string NasDownloadUrl { get; set; }//下载地址

        public string DownloadUrl { get; set; }

        public int iDownloadUrlFlag { get; set; } //标识服务器下载地址--0 互联网下载  2内网下载

        public string InstallLocationPath { get; set; }//安装路径

        /// <summary>
        /// A long allows byte counts beyond the roughly 2 GB limit of int.
        /// </summary>
        public long LastDownloadBytes { get; set; }//最后一次的下载字节大小

        public double LastTime { get; set; }//下载该文件的时间间隔
    }
}
