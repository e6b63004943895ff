/*
 * Reports a file over the allowed size. The limit given at construction is passed through
 * StringUtils.HRSize into the MSG255 resource template each time Message is read.
 */
using AlvaLix.Util;
namespace AlvaLix.Services.FileTransfer
{
    using System;

    
    /// <summary>
    /// 文件过大异常定义
    /// </summary>
    public class FileSizeOutOfRangeException : ApplicationException
    {
        private long maxFileSize;

        public FileSizeOutOfRangeException(long maxFileSize)
        {
            this.maxFileSize = maxFileSize;
        }

        public override string Message
        {
            get
            {
                string msg = string.Format(Resource.Properties.Resources.MSG255, StringUtils.HRSize(maxFileSize));
                return msg;
            }
        }
    }
}
