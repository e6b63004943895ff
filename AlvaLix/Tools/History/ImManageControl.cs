/*
 * Shows paged chat history in a read-only rich text box, with a date picker and a page-flip bar
 * underneath. A BindDataToList overload records the scene and filter strings, asks the chat log
 * DAO for a pager, then refreshes the paging buttons and renders the current page. The page
 * buttons and the date picker move that same pager and render again. Rendering starts on a
 * delegate invoked asynchronously and is marshalled back to the UI thread, where each message is
 * appended under a date header whenever its send date changes. One shared instance is handed out
 * through Instance and released by DeleteInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using AlvaLix.Daos.Local;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.Entities;
using AlvaLix.Daos;
using AlvaLix.Common.RichTextBox;
using AlvaLix.Resource;
using AlvaLix.Services.Impl;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Tools.IM.Control;
using AlvaLix.Entities.Impl;

namespace AlvaLix.Tools.History
{
    /// <summary>
    /// 历史聊天窗口
    /// </summary>
    public partial class ImManageControl : UserControl
    {
        /// <summary>
        /// Lazily creates the shared control, and creates a fresh one if the previous one was
        /// disposed, so callers never get a disposed control from here.
        /// </summary>
        public static ImManageControl Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new ImManageControl();
                }
                return instance;
            }
        }

        /// <summary>
        /// Backing field for Instance; DeleteInstance clears it.
        /// </summary>
        private static ImManageControl instance;
        private IChatLogManager chatLogManager = LogManagerFacade.ChatLogManager;
        /// <summary>
        /// Set only by the seven-argument BindDataToList, so the page and date handlers do nothing
        /// until that has run once.
        /// </summary>
        private IPagerManager<IChatMessage> pagerManager;
        private ChatScene currentScene = ChatScene.OneToOne;

        /// <summary>
        /// Last filter values passed to the full overload; the shorter overloads reuse them for
        /// whatever arguments they do not take.
        /// </summary>
        private string currentFriendBareStr = string.Empty;
        private string currentDeptmentBareStr = string.Empty;
        private string currentSenderName = string.Empty;
        private string currentStartDate = string.Empty;
        private string currentEndDate = string.Empty;
        private string currentFindText = string.Empty;

        /// <summary>
        /// Set while SetPagerInfo assigns the date picker, so dtp_chatDate_ValueChanged can tell a
        /// programmatic change from a user pick and skip the rebind.
        /// </summary>
        private bool dateChange = false;
        /// <summary>
        /// Text offset to scroll to after rendering; -1 means scroll to the end.
        /// </summary>
        private int rtbChatHeight = -1;
        /// <summary>
        /// Send date of the last header written; null forces a header before the next message.
        /// </summary>
        private DateTime? msgSendDate = null;
        /// <summary>
        /// Created once and invoked asynchronously by AyscBindDataToRichTextBox.
        /// </summary>
        private ShowMessageHandler handler;

        /// <summary>
        /// 对话界面构造函数
        /// </summary>
        public ImManageControl()
        {
            InitializeComponent();
            // Replaces the designer's empty list with the shared large icon list, so
            // ShellImages.ImageIndex values index into it when thumbnails are drawn.
            imageList1 = ShellImages.LargeImageList;
            // Overrides the true value the designer code assigns.
            rtbChat.CanClearAll = false;
            handler = new ShowMessageHandler(BindDataToRichTextBox);
        }

        /// <summary>
        /// 显示用户历史信息
        /// </summary>
        public void BindDataToList(IChatter chatter)
        {
            if (chatter == null)
            {
                return;
            }

            // Starts a one-to-one view for the chatter and clears every other filter; sender name
            // becomes null rather than empty.
            BindDataToList(ChatScene.OneToOne, chatter.Jid.Bare, string.Empty, null, string.Empty, string.Empty, string.Empty);
        }

        public void BindDataToList(string toBareStr)
        {
            // Keeps the department, sender, date and text filters from the previous call and only
            // switches the friend and scene.
            BindDataToList(ChatScene.OneToOne, toBareStr, currentDeptmentBareStr, currentSenderName, currentStartDate, currentEndDate, currentFindText);
        }

        public void BindDataToList(ChatScene scene, string toBareStr)
        {
            BindDataToList(scene, toBareStr, currentDeptmentBareStr, currentSenderName, currentStartDate, currentEndDate, currentFindText);
        }

        public void BindDataToList(IDepartment department)
        {
            if (department == null)
            {
                return;
            }

            // Department and work group views put the JID into the department slot and leave the
            // friend empty.
            BindDataToList(ChatScene.DepartmentGroup, string.Empty, department.Jid.Bare, null, string.Empty, string.Empty, string.Empty);
        }

        public void BindDataToList(IWorkGroup workGroup)
        {
            if (workGroup == null)
            {
                return;
            }

            BindDataToList(ChatScene.WorkGroup, string.Empty, workGroup.Jid.Bare, null, string.Empty, string.Empty, string.Empty);
        }

        public void BindDataToList(ChatScene scene)
        {
            // Rebinds under a new scene with all filters from the previous call.
            BindDataToList(scene, currentFriendBareStr, currentDeptmentBareStr, currentSenderName, currentStartDate, currentEndDate, currentFindText);
        }

        public void BindDataToList(ChatScene scene, string friendBareStr, string deptmentBareStr, string senderName, string startDate, string endDate, string findText)
        {
            currentScene = scene;
            currentFriendBareStr = friendBareStr;
            currentDeptmentBareStr = deptmentBareStr;
            currentSenderName = senderName;
            currentStartDate = startDate;
            currentEndDate = endDate;
            currentFindText = findText;

            // A new pager is fetched for every filter change; paging later only moves this pager's
            // position.
            pagerManager = chatLogManager.Dao.GetPager(scene, friendBareStr, deptmentBareStr,senderName, startDate, endDate, findText);

            BindDataToList();
        }

        private void BindDataToList()
        {
            // Buttons and date picker are updated synchronously, before the page contents are
            // rendered asynchronously.
            SetPagerInfo(pagerManager.Pager);
            AyscBindDataToRichTextBox(pagerManager.GetList());
        }

        public void AyscBindDataToRichTextBox(ICollection<IChatMessage> chatMessages)
        {
            // The callback and state are null, so nothing observes when rendering finishes.
            handler.BeginInvoke(chatMessages, null, null);
        }

        /// <summary>
        /// 设置翻页信息
        /// </summary>
        /// <param name="pager"></param>
        private void SetPagerInfo(AlvaLix.Entities.Help.Pager pager)
        {
            if (pager == null)
            {
                return;
            }

            // PageSize carries the current page number, and PageSizeInfo carries the total page
            // count.
            flipPageControl1.PageSize = pager.CurrentPage;
            flipPageControl1.PageSizeInfo = pager.TotalPages.ToString();

            if (pager is AlvaLix.Entities.Help.HistoryMsgPager)
            {
                AlvaLix.Entities.Help.HistoryMsgPager historyMsgPager = pager as AlvaLix.Entities.Help.HistoryMsgPager;
                // The flag is cleared again right after the assignment, because ValueChanged does
                // not fire when the date is unchanged and the flag would otherwise linger.
                dateChange = true;
                dtp_chatDate.Value = historyMsgPager.Date;
                dateChange = false;
            }

            // Example: page 1 of 5 disables First and Back; page 5 of 5 disables Next and Last;
            // page 1 of 1 disables all four.
            if (pager.CurrentPage <= 1)
            {
                flipPageControl1.FirstPageEnable = false;
                flipPageControl1.BackPageEnable = false;
            }
            else
            {
                flipPageControl1.FirstPageEnable = true;
                flipPageControl1.BackPageEnable = true;
            }
            if (pager.CurrentPage == pager.TotalPages)
            {
                flipPageControl1.NextPageEnable = false;
                flipPageControl1.LastPageEnable = false;
            }
            else
            {
                flipPageControl1.NextPageEnable = true;
                flipPageControl1.LastPageEnable = true;
            }
        }

        /// <summary>
        /// 显示聊天框的聊天记录
        /// </summary>
        private void BindDataToRichTextBox(ICollection<IChatMessage> chatMessages)
        {
            // Called from the asynchronous delegate off the UI thread, so it re-enters itself
            // synchronously through Invoke with the same collection.
            if (rtbChat.InvokeRequired)
            {
                rtbChat.Invoke(new ShowMessageHandler(BindDataToRichTextBox), new object[] { chatMessages });
                return;
            }

            // 清除富文本框的内容
            rtbChat.Clear();
            // Resetting here guarantees the first rendered message gets a date header.
            msgSendDate = null;

            if (chatMessages == null)
            {
                return;
            }

            //获取聊天记录
            for (int i = chatMessages.Count - 1; i >= 0; i--)
            {
                // Walks the collection from its last element to its first, so the box shows
                // messages in the reverse of the pager's list order.
                DisplayMessage(chatMessages.ToList()[i]);
            }
            // Runs after all messages are appended, so it overrides any scrolling done while
            // individual messages were drawn.
            ScrollToCaret();
        }

        /// <summary>
        /// 在界面上显示消息
        /// </summary>
        public void DisplayMessage(IChatMessage message)
        {
            // Every message must be a ChatMessage, or this cast throws.
            ChatMessage msg = (ChatMessage)message;
            // Dates are compared as full DateTime values, so two send dates differing only in time
            // each get their own header.
            if (!msgSendDate.HasValue ||
                DateTime.Compare(msgSendDate.Value, msg.SendDate) != 0)
            {
                msgSendDate = msg.SendDate;

                // When the header is for the date shown in the picker, the current text length is
                // kept as the scroll target, which places that date's header at the caret after
                // rendering.
                if (msgSendDate.Value.CompareTo(dtp_chatDate.Value) == 0)
                {
                    rtbChatHeight = rtbChat.TextLength;
                }

                Color color = Color.FromArgb(53, 104, 187);
                Font font = new Font(DefaultFont.FontFamily, 10, FontStyle.Bold);

                rtbChat.SelectionColor = color;
                rtbChat.SelectionFont = font;
                // Header is a localized prefix plus the short date in bold 10-point blue, followed
                // by a separator image on its own line.
                rtbChat.AppendText(AppMessage.GetMessage(Properties.Resources.HistoryDate) + message.SendDate.ToShortDateString() + "\n");
                rtbChat.InsertImage(Properties.Resources.line);
                rtbChat.AppendText("\n");
            }

            // FileChatMessage 必须在 ChatMessage 前面，继承关系
            if (message is IFileChatMessage)
            {
                DisplayFileChatMessage(message as IFileChatMessage);
            }
            else if (message is ICustomMessage)
            {
                DisplayCustomMessage(message as ICustomMessage);
            }
            else
            {
                // In one-to-one chats the sender is FromBareStr; in other scenes ToBareStr is
                // compared against the signed-in user instead.
                string bareStr = (msg.Scene == ChatScene.OneToOne) ? msg.FromBareStr : msg.ToBareStr;

                if (bareStr.Equals(ManagerFacade.SessionManager.Myself.Jid.Bare))
                {
                    ChatRichTextBox.AppendTitleForMyself(rtbChat, message.SendTime);
                }
                else
                {
                    ChatRichTextBox.AppendMessageTitle(rtbChat, message.SenderName, message.SendTime);
                }
                rtbChat.SelectionColor = Color.Black;

                // System-scene announcements get a localized prefix and their title before the
                // body.
                if (message.Scene == ChatScene.System && message is Announcement)
                {
                    Announcement announcement = message as Announcement;
                    rtbChat.AppendTextAsRtf(AppMessage.GetMessage(Properties.Resources.HistoryTitle01) + announcement.Title + "\n");
                }

                // Plain body is used only when Rtf is null or empty; system messages get a
                // localized prefix in both branches.
                if (string.IsNullOrEmpty(message.Rtf))
                {
                    if (message.Scene == ChatScene.System)
                    {
                        rtbChat.AppendTextAsRtf(AppMessage.GetMessage(Properties.Resources.HistoryTitle02) + message.Body + "\n");
                    }
                    else
                    {
                        rtbChat.AppendTextAsRtf(message.Body + "\n");
                    }
                }
                else
                {
                    // Non-system RTF goes through AppendIncludeImageRtf, while system RTF is
                    // appended after a text prefix with AppendTextAsRtf.
                    if (message.Scene == ChatScene.System)
                    {
                        rtbChat.AppendTextAsRtf(AppMessage.GetMessage(Properties.Resources.HistoryTitle01) + message.Rtf + "\n");
                    }
                    else
                    {
                        rtbChat.AppendIncludeImageRtf(message.Rtf);
                    }
                }
            }
        }

        /// <summary>
        /// 在界面上显示文件消息
        /// </summary>
        private void DisplayFileChatMessage(IFileChatMessage fileMsg)
        {
            // Moves the caret to the end so the title is appended after the existing text.
            rtbChat.SelectionStart = rtbChat.TextLength;

            // Completed or Rejected transfers are passed to the title as true; every other status
            // is passed as false.
            bool me = (fileMsg.Status == FileTransferStatus.Completed ||
                        fileMsg.Status == FileTransferStatus.Rejected);
            ChatRichTextBox.AppendTitleAndIcon(rtbChat, me, fileMsg.SendTime);

            if (fileMsg.Rtf == null)
            {
                rtbChat.AppendRtf(ChatRichTextBox.TextChange(fileMsg.Body, rtbChat.Font, Color.Gray));
            }
            else
            {
                rtbChat.AppendRtf(fileMsg.Rtf);
            }

            // Only completed received files get the icon, name, size and link block.
            if (fileMsg.Status == FileTransferStatus.Completed
                && (fileMsg is ReceiveFileMessage))
            {
                rtbChat.AppendTextAsRtf("\n");
                // Icon is picked from the shared large list by file name, so it follows whatever
                // index ShellImages assigns to that extension.
                Image thumbnail = imageList1.Images[ShellImages.ImageIndex(fileMsg.FileName)];
                rtbChat.InsertImageUseGifBox(thumbnail, rtbChat.TextLength);

                // The temporary 8.5-point font is disposed once the gray name and size line has
                // been appended.
                using (Font f = new Font(rtbChat.Font.FontFamily, 8.5f))
                {
                    rtbChat.AppendRtf(ChatRichTextBox.TextChange(fileMsg.FileName + "(" +
                        ChatRichTextBox.FileSizeString(fileMsg.FileSize) + ")\n", f, Color.Gray));
                }
                rtbChat.InsertFileHyperLink(fileMsg.FileFullName);
            }

            rtbChat.AppendTextAsRtf("\n");
        }

        private void DisplayShareFileInfo(ICustomMessage message)
        {
            string title = string.Format("{0} 共享文件 1 个", message.SenderName);
            // Trimmed body is treated as the file name for both the icon lookup and the displayed
            // text.
            string body = message.Body.Trim();

            ChatRichTextBox.AppendGrayTitle(rtbChat, title, message.SendTime);
            rtbChat.SelectionColor = Color.Gray;
            rtbChat.AppendTextAsRtf(new string(' ', 2));
            Image thumbnail = imageList1.Images[ShellImages.ImageIndex(body)];
            rtbChat.InsertImageUseGifBox(thumbnail, rtbChat.TextLength);
            rtbChat.AppendRtf(ChatRichTextBox.TextChange(new string(' ', 2) + body + "\n", rtbChat.Font, Color.Gray));
            // Scrolls to the end after each share notice, although BindDataToRichTextBox
            // repositions the caret once all messages are drawn.
            rtbChat.SelectionStart = rtbChat.Text.Length;
            rtbChat.ScrollToCaret();
        }

        private void DisplayCustomMessage(ICustomMessage message)
        {
            // Work-group file additions get the share layout; every other custom type is shown as
            // a file transfer status line.
            if (message.CustomMessageType == CustomMsgType.WorkGroupAddFile)
            {
                DisplayShareFileInfo(message);
            }
            else
            {
                DisplayFileTransferStatusMsg(message);
            }
        }

        private void DisplayFileTransferStatusMsg(ICustomMessage message)
        {
            // Accepted or refused offline files are passed to the title as true, any other custom
            // type as false.
            bool me = (message.CustomMessageType == CustomMsgType.OfflineFileAcceptSuccess ||
                        message.CustomMessageType == CustomMsgType.OfflineFileAcceptRefused);
            ChatRichTextBox.AppendTitleAndIcon(rtbChat, me, message.SendTime);
            if (message.Rtf == null)
            {
                rtbChat.AppendRtf(ChatRichTextBox.TextChange(message.Body, rtbChat.Font, Color.Gray));
            }
            else
            {
                rtbChat.AppendRtf(message.Rtf);
            }
        }

        private void ScrollToCaret()
        {
            // With no header matching the picker date, the view scrolls to the end of the text.
            if (rtbChatHeight == -1)
            {
                rtbChat.SelectionStart = rtbChat.TextLength;
            }
            else
            {
                rtbChat.SelectionStart = rtbChatHeight;
            }
            rtbChat.ScrollToCaret();
        }

        private void tsb_fristPage_Click(object sender, EventArgs e)
        {
            // Moves the existing pager, then rebinds, which also refreshes the button states for
            // the new page.
            if (pagerManager != null)
            {
                pagerManager.Pager.First();
                BindDataToList();
            }
        }

        private void tsb_backPage_Click(object sender, EventArgs e)
        {
            if (pagerManager != null)
            {
                pagerManager.Pager.Previous();
                BindDataToList();
            }
        }

        private void tab_nextPage_Click(object sender, EventArgs e)
        {
            if (pagerManager != null)
            {
                pagerManager.Pager.Next();
                BindDataToList();
            }
        }

        private void tab_lastPage_Click(object sender, EventArgs e)
        {
            if (pagerManager != null)
            {
                pagerManager.Pager.Last();
                BindDataToList();
            }
        }

        private void dtp_chatDate_ValueChanged(object sender, EventArgs e)
        {
            // Programmatic change from SetPagerInfo: clear the flag and keep the current page
            // instead of reloading.
            if (dateChange)
            {
                dateChange = false;
                return;
            }
            if (pagerManager != null)
            {
                // Only a HistoryMsgPager takes the new date, truncated to its date part; any other
                // pager is rebound unchanged.
                AlvaLix.Entities.Help.HistoryMsgPager pager = pagerManager.Pager as AlvaLix.Entities.Help.HistoryMsgPager;
                if (pager != null)
                {
                    pager.Date = dtp_chatDate.Value.Date;
                }
                // Reuses the current pager rather than fetching a new one, so the scene and filter
                // strings stay as they were.
                BindDataToList();
            }
        }

        //关闭该窗体
        public static void DeleteInstance()
        {
            // Disposes and forgets the shared control; the next Instance access builds a new one.
            if (instance != null)
            {
                instance.Dispose();
                instance = null;
            }
        }
    }
}
