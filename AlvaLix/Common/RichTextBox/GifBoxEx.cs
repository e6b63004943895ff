/*
 * A picture box for images shown inside a message, built on GifBox, that can follow a file
 * transfer. When it is built with a FileTarget, it subscribes to that target's completion and
 * error events. On completion, if the received file exists on disk, it raises LoadCompleted with
 * the file's full path wrapped in GifBoxEventArgs, so a listener can load the picture. On error,
 * if the file exists, it shows a built-in error image instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Services.FileTransfer;
using AlvaLix.WinFormControl.Gif;
using AlvaLix.Entities;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Common.RichTextBox
{
    /// <summary>
    /// 消息中的图片
    /// 
    /// </summary>
    public class GifBoxEx : GifBox
    {
        #region Fields and indexer
        /// <summary>
        /// 图片路径。
        /// 如果 图片已经传输完，设置此属性可改变图片
        /// </summary>
        private string imagePath;
        #endregion
        #region ctor & eventhandler
        /// <summary>
        /// 实例化 GifBoxEx
        /// </summary>
        public GifBoxEx()
            : base()
        {
            // A transparent border keeps the box from drawing a visible frame around the picture
            // in the message text.
            this.BorderColor = Color.Transparent;

            //由于消息是以RTF格式发的，所以每次传入RTF文本要重绘
            //但如果控件设置了DoubleBuffered，清除重绘后，比原来RTF格式的闪烁
            //也就是说会出现背景边框多闪一下
            //由于此控件尺寸比较小，因此重绘速度比较快，不用双缓冲
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.Opaque, false);
            // UpdateStyles applies the two SetStyle changes above to the live control; without it
            // they would not take effect.
            this.UpdateStyles();

        }

        /// <summary>
        /// 实例化 GifBoxEx
        /// </summary>
        /// <param name="fileTarget">传输目标</param>
        public GifBoxEx(FileTarget fileTarget)
            : this()
        {
            // With no transfer target the box is still valid, but it never raises LoadCompleted
            // and never shows the error image.
            if (fileTarget == null)
                return;

            // Both handlers stay attached for the target's lifetime; the constructor never
            // detaches them.
            fileTarget.TransferCompleted += new EventHandler(fileTarget_TransferCompleted);
            fileTarget.ErrorOccured += new HandleError(fileTarget_Error);
        }
        #endregion
        #region Attributes
        /// <summary>
        /// 图片路径。
        /// 如果 图片已经传输完，设置此属性可改变图片
        /// </summary>
        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                // Null and empty strings are both rejected, so a successful set always leaves a
                // non-empty path.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("图片路径不能为空！");
                }
                imagePath = value;
            }
        }

        /// <summary>
        /// 能恢复原大小，就不必原大小显示
        /// </summary>
        protected override bool RestoredOriginalSize
        {
            get
            {
                // Always true for this subclass.
                return true;
            }
        }
        #endregion
        #region Methods & events
        private void fileTarget_Error(FileTransferBase sender, FileTransferStatus status)
        {
            FileTarget target = sender as FileTarget;
            // The handler acts only when the target's file is present on disk; otherwise the
            // current image is left unchanged.
            if (!System.IO.File.Exists(target.FileFullName))
                return;

            this.Image = Resources.gettingPicError;
            // Clearing Tag on the freshly assigned error image removes whatever data it carried.
            this.Image.Tag = null;
        }

        void fileTarget_TransferCompleted(object sender, EventArgs e)
        {
            FileTarget target = sender as FileTarget;
            // The same existence check as the error handler: a completed transfer with no file on
            // disk raises nothing.
            if (!System.IO.File.Exists(target.FileFullName))
                return;

            // The null check skips raising the event when nobody has subscribed.
            if (this.LoadCompleted != null)
                this.LoadCompleted(this, new GifBoxEventArgs(target.FileFullName));
        }
        /// <summary>
        /// 图片加载完事件
        /// </summary>
        public event EventHandler<GifBoxEventArgs> LoadCompleted;
        #endregion Methods & events
    }

    /// <summary>消息中图片加载完消息
    /// </summary>
    public class GifBoxEventArgs : EventArgs
    {
        /// <summary>
        /// 图片路径
        /// </summary>
        public string ImagePath
        {
            get
            {
                return imagePath;
            }
        }


        /// <summary>
        /// Starts empty, but the constructor overwrites it with whatever it is given, including
        /// null.
        /// </summary>
        private string imagePath = string.Empty;
        /// <summary>消息中图片加载完消息
        /// </summary>
        /// <param name="imagePath"></param>
        public GifBoxEventArgs(string imagePath)
        {
            this.imagePath = imagePath;
        }
    }

}
