/*
 * Exception for a failed server connection while uploading a file, with a fixed message.
 */
using System;

namespace AlvaLix.Services.FileTransfer
{
    public class ConnectHostException : ApplicationException
    {
        public ConnectHostException()
            : base("上传文件时，连接服务器失败！")
        { }
    }
}
