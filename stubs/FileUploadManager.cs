// Stand-in for the system's file-upload controls. Modify declares one of each but no code uses them,
// so they are plain controls that render nothing of their own.
using System.Web.UI.WebControls;

namespace Sys.FileUploadManager.ServerControl
{
    public class FileUploadManagerX : WebControl { }

    public class FileUploadedList : WebControl { }
}
