/*
 * Offline file query payload in the bytestreams namespace. A tag names the requested operation.
 * Children are at most one SI transfer request, one data form, and any number of shared file
 * entries.
 */
using System;
using System.Collections.Generic;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.extensions.si;
using agsXMPP.protocol.x.data;
using AlvaLix.Enums;
using agsXMPP.protocol.extensions.bytestreams;

namespace AlvaLix.Xmpp.Protocol.Iq.offline
{
    public class OfflineQuery:Element
    {
        public OfflineQuery()
        {
            TagName = "query";
            Namespace = Uri.X_BYTE_STREAMS;
        }

        /// <summary>
        /// 请求操作类型
        /// </summary>
        public FileElementTag Tag
        {
            // A missing tag reads as FileElementTag.None.
            get { return this.GetAttributeEnum<FileElementTag>("tag", FileElementTag.None); }
            set { this.SetAttribute("tag", value); }
        }
        /// <summary>
        /// 文件传输请求
        /// </summary>
        public SI SI
        {
            get { return this.SelectSingleElement<SI>(); }
            set 
            {
                // Removes only existing SI children before adding, so the data form and file
                // entries stay in place.
                RemoveTag<SI>();
                AddChild(value);            
            }
        }

        /// <summary>
        /// 文件节点
        /// </summary>
        public Data Data
        {
            get { return this.SelectSingleElement<Data>(); }
            set 
            {
                RemoveTag<Data>();
                AddChild(value); 
            }
        }

        /// <summary>
        /// 离线文件列表
        /// </summary>
        public List<ShareFile> Files
        {
            get { return SelectElements<ShareFile>(); }
        }

        /// <summary>
        /// 移除离线文件表中的一项
        /// </summary>
        public void AddRemoveFile(ShareFile file)
        {
            // Appends the given file element to ChildNodes, so Files will include it from then on.
            this.ChildNodes.Add(file);
        }
    }
}
