/*
 * An empty UserControl subclass whose instances are passed to DownloadFile.
 */
using System.Windows.Forms;

namespace BRIROVIA.Install
{
    public class ucClient : UserControl
    {
    }
}
