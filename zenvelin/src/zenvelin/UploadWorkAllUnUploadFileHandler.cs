/*
 * Callback signature for uploading all pending files, with tips shown by default.
 */
using ZenveLin.NetDetect.Core;
using TreeViewExtend;
namespace zenvelin
{
    public delegate void UploadWorkAllUnUploadFile(bool istips = true);
}
