/*
 * Base control for one file transfer item in a chat: it ties a file-transfer object to a chat
 * session and turns that transfer's background events into UI-thread updates. A derived class
 * supplies the transfer by overriding FileTransfer, which is null here, and then OnLoad subscribes
 * to its error, progress and completion events, and Dispose unsubscribes. Completion or error both
 * end in EndProcess, which runs at most once per control. It hands the final file message to the
 * session's message view and raises OnRiseTransferFileEvent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using agsXMPP;

using AlvaLix.Common;

using AlvaLix.Entities;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Services.FileTransfer;

namespace AlvaLix.Tools.IM.Control
{
	[ToolboxItem(false)]
	public class FileControlBase : UserControl
	{
		protected Image image;
		IChatSession chatSession;
		string fileFullName;

		/// <summary>
		/// 点击传送文件时，激发“传送文件”的事件
		/// </summary>
		public event EventHandler<FileTransferEventArgs> OnRiseTransferFileEvent;
		/// <summary>
		/// Always passes this control as the sender, whatever sender argument is given.
		/// </summary>
		protected void RiseTransferFileEvent(object sender, FileTransferEventArgs e)
		{
			if (OnRiseTransferFileEvent != null)
				OnRiseTransferFileEvent(this, e);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual FileTransferBase FileTransfer
		{
			// Null in the base class, so OnLoad skips event wiring and Connected is false unless a
			// derived class overrides this.
			get { return null; }
		}

		public IChatSession ChatSession
		{
			get { return chatSession; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string FileFullName
		{
			get { return fileFullName; }
			set { fileFullName = value; }
		}

		/// <summary>
		/// 获取文件标识
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Sid
		{
			get { return FileTransfer.Sid; }
		}

		public bool Connected
		{
			get
			{
				// The null check short-circuits, so Socks5Socket is only read when a transfer
				// exists.
				return (FileTransfer != null && FileTransfer.Socks5Socket.Connected);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (FileTransfer == null)
				return;

			// Wired in OnLoad rather than the constructor because the overridden FileTransfer is
			// only consulted once the control loads.
			FileTransfer.ErrorOccured += new HandleError(FileTransfer_Error);
			FileTransfer.ProgressChanged += new HandleProgressChanged(FileTransfer_ProgressChanged);
			FileTransfer.TransferCompleted += new EventHandler(FileTransfer_TransferCompleted);

			SetMessageForwarder();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && FileTransfer != null)
			{
				// Removing a newly created delegate works because delegates compare equal when
				// they target the same method on the same instance.
				FileTransfer.ErrorOccured -= new HandleError(FileTransfer_Error);
				FileTransfer.ProgressChanged -= new HandleProgressChanged(FileTransfer_ProgressChanged);
				FileTransfer.TransferCompleted -= new EventHandler(FileTransfer_TransferCompleted);
			}

			base.Dispose(disposing);
		}

		#region 为了滚动Panel必须设置消息转发，故加上

		/// <summary>
		/// Forwards mouse-wheel messages from this control and from each direct child; controls
		/// nested deeper are not covered.
		/// </summary>
		private void SetMessageForwarder()
		{
			MessageForwarder mf = new MessageForwarder(this, (int)WinMessage.WM_MOUSEWHEEL);

			foreach (System.Windows.Forms.Control ctr in Controls)
			{
				mf = new MessageForwarder(ctr, (int)WinMessage.WM_MOUSEWHEEL);
			}
		}
		#endregion

		private void FileTransfer_TransferCompleted(object sender, System.EventArgs e)
		{
			if (InvokeRequired)
			{
				// Transfer events can arrive on a worker thread, so the handler re-queues itself
				// onto the UI thread before touching controls.
				BeginInvoke(new EventHandler(FileTransfer_TransferCompleted), sender, e);
				return;
			}

			EndProcess(FileTransferStatus.Completed);
		}

		private void FileTransfer_ProgressChanged(FileTransferBase sender, int percent, long fileSize, string rate, long transmittedSize)
		{
			// Always posts through BeginInvoke, even on the UI thread, so UpdateProgress runs
			// later on the UI thread.
			BeginInvoke(new HandleProgressChanged(UpdateProgress), sender, percent, fileSize, rate, transmittedSize);
		}

		/// <summary>
		/// Empty hook; derived controls override it to show percent, rate and transferred byte
		/// counts.
		/// </summary>
		protected virtual void UpdateProgress(object sender, int percent, long fileSize, string rate, long transmittedSize)
		{

		}

		private void FileTransfer_Error(FileTransferBase sender, FileTransferStatus status)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new HandleError(FileTransfer_Error), sender, status);
				return;
			}

			EndProcess(status);
		}

		/// <summary>
		/// Latch so a transfer ends once; for example, a completion arriving after an error is
		/// ignored.
		/// </summary>
		bool processEnd = false;
		/// <summary>
		/// 文件处理中止
		/// </summary>
		/// <param name="status"></param>
		protected virtual void EndProcess(FileTransferStatus status)
		{
			if (processEnd)
				return;

			// Stamps the final status and the session's bare JID onto the message before it is
			// handed on, so the view and listeners see the end state.
			FileTransfer.FileMessage.Status = status;
			FileTransfer.FileMessage.FromBareStr = ChatSession.Jid.Bare;
			ChatSession.MessageTaskView.ProcessMessage(FileTransfer.FileMessage);
			RiseTransferFileEvent(this, new FileTransferEventArgs(FileTransfer.FileMessage));
			// Set only after every step has run, so an exception above leaves the latch open.
			processEnd = true;
		}


		/// <summary>
		/// 取消点击Ａｖａｔａｒ时，传递文件的事件
		/// </summary>
		public virtual void CancelTansferFile()
		{
		}

		protected FileControlBase()
		{
		}

		public FileControlBase(IChatSession chatSession, Image image)
		{
			// The session is fixed here; the parameterless constructor leaves it null.
			this.chatSession = chatSession;
			this.image = image;
		}
	}
}
