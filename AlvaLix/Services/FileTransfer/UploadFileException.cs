/*
 * Exception for a failure to fetch an offline file or image, with a fixed message.
 */
using System;

namespace AlvaLix.Services.FileTransfer
{
    public class UploadFileException:ApplicationException
    {
        public UploadFileException()
            : base("获取离线文件或图片失败！")
        { }
    }
}
