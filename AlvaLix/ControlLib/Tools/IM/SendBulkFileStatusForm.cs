/*
 * Queues files for sending to a chosen group of colleagues and shows each file's progress and
 * status in a single grid window. Each loaded file gets a data table row and a FileInitiator,
 * linked through fileInitiatorDic. allFileInitiators holds the queue order, and lastStartedIndex
 * marks the file the queue last started. Transfer callbacks update the row and bump the success or
 * failure counter. The counter setters then refresh the status bar and try to start the next file,
 * so the queue moves forward as each transfer ends. Toolbar actions re-send, delete or cancel the
 * checked rows, and closing the window detaches handlers and disposes every initiator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using agsXMPP;
using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Services.FileTransfer;
using AlvaLix.Skin;
using AlvaLix.Util;
using AlvaLix.WinFormControl;
using AlvaLix.WinFormControl.DataGridview;


namespace AlvaLix.ControlLib.Tools.IM
{
	public class SendBulkFileStatusForm : NarrowTopFormBase
	{
		#region 构造函数(Constructures)
		/// <summary>
		/// The order matters: CreateTable must run before BindDataTable, because BindDataTable sets
		/// the new table as the grid's DataSource.
		/// </summary>
		public SendBulkFileStatusForm()
		{
			this.InitializeComponent();

			// With auto generation off, only the designer columns appear, each bound through the
			// DataPropertyName set in BindDataTable.
			this.dgvStatus.AutoGenerateColumns = false;
			DatagridViewCheckBoxHeaderCell checkCell = new DatagridViewCheckBoxHeaderCell();
			// A click on the header checkbox passes its new checked state straight to the toolbar
			// enabling.
			checkCell.CheckBoxClicked += new Action<bool>(checkCell_CheckBoxClicked);
			this.colCheck.HeaderCell = checkCell;


			this.colleagues = new List<IColleague>();
			this.files = new List<string>();
			this.fileInitiatorDic = new Dictionary<FileInitiator, DataRow>();
			// Nothing is checked yet, so delete, cancel and re-upload start disabled.
			this.SetToolBarButtonEnable(false);
			// Shows the initial counts of zero successes and zero failures.
			this.SetStatusBarLableText();
			this.CreateTable();
			this.BindDataTable();
		}
		#endregion

		#region 属性(Properties)
		/// <summary>
		/// One shared window: a new one is made only when none exists or the last was closed and
		/// disposed.
		/// </summary>
		public static SendBulkFileStatusForm Instance
		{
			get
			{
				if (instance == null || instance.IsDisposed)
				{
					instance = new SendBulkFileStatusForm();
				}
				return instance;
			}
		}
		#endregion

		#region 方法(Methods)
		/// <summary>
		/// Sends one file: resets its row to zero progress with a sending status, then starts the
		/// upload. A file that is too large is marked as failed in its row instead of throwing.
		/// </summary>
		private void SendOfflineFile(FileInitiator fileInitiator)
		{
			try
			{
				// Deleted files are no longer in fileInitiatorDic, so they get a null row here and
				// nothing is sent.
				DataRow dataRow = this.GetDataRow(fileInitiator);
				if (dataRow is null) return;
				dataRow["Progress"] = 0;
				dataRow["StatusDesc"] = Resource.Properties.Resources.MSG336;
				// Progress, completion and errors come back through the handlers attached in
				// LoadData.
				fileInitiator.Upload(Enums.FileElementTag.Field);
			}
			catch (FileSizeOutOfRangeException ex)
			{
				// The exception text is appended to the failure message; only the row text
				// changes, and neither counter is touched here.
				this.SetDataGridViewStatus(fileInitiator, true, Resource.Properties.Resources.MSG337 + ex.Message);
			}
		}

		/// <summary>
		/// Sends the file at lastStartedIndex in the queue.
		/// </summary>
		private void SendOfflineFile()
		{
			// lastStartedIndex must be a valid queue position; with 3 loaded files it ranges from
			// 0 to 2.
			this.SendOfflineFile(this.allFileInitiators[this.lastStartedIndex]);
		}

		private void OnProgressChanged(FileTransferBase sender, int percent, long fileSize, string rate, long transmittedSize)
		{
			// Only the percent reaches the row; the rate text is passed on, but
			// SetDataGridViewProgress does not write it.
			this.SetDataGridViewProgress(sender as FileInitiator, percent, rate);
			// Progress events come in often during an upload; DoEvents lets the window repaint and
			// respond between them.
			Application.DoEvents();
		}

		private void OnTransferCompleted(object sender, EventArgs e)
		{
			FileInitiator fileInitiator = sender as FileInitiator;
			// The bar is forced to 100 whatever the last progress event reported.
			this.SetDataGridViewProgress(fileInitiator, 100, "100%");
			// IsOffline picks which of the two mode texts fills the status format.
			string statusDesc = string.Format(Resource.Properties.Resources.MSG338, fileInitiator.FileMessage.IsOffline ? Resource.Properties.Resources.MSG346 : Resource.Properties.Resources.MSG347);
			this.SetDataGridViewStatus(fileInitiator, false, statusDesc);
			// The increment goes through the SuccessCount setter, so the status bar update, the
			// next start and the completion check all run inside this lock.
			lock (this.successCountLock)
			{
				this.SuccessCount++;
			}
		}

		private void OnTransferError(FileTransferBase sender, FileTransferStatus status)
		{
			// The error text combines the transfer mode with the file message body.
			string errorMessage = string.Format(Resource.Properties.Resources.MSG339, sender.FileMessage.IsOffline ? Resource.Properties.Resources.MSG346 : Resource.Properties.Resources.MSG347, sender.FileMessage.Body);
			this.SetDataGridViewStatus(sender as FileInitiator, true, errorMessage);
			lock (this.failureCountLock)
			{
				this.FailureCount++;
			}
		}

		private void dgvStatus_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Column index -1 is the row header; it is painted with a 1-based row number, so the
			// first row shows "1".
			if (e.ColumnIndex.Equals(-1) && e.RowIndex > -1)
			{
				// The default header is painted first so the number is drawn over its normal
				// background; setting Handled stops a second default paint.
				e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
				Rectangle rect = e.CellBounds;
				// Shrinking the rectangle by 2 on each side keeps the number off the cell borders.
				rect.Inflate(-2, -2);
				TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), e.CellStyle.Font, rect, e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
				e.Handled = true;
			}
		}

		private void dgvStatus_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Clicks on the check column toggle that row; any click then rescans all rows so the
			// toolbar buttons are enabled only while at least one row is checked.
			if (e.ColumnIndex >= 0 && this.dgvStatus.Columns[e.ColumnIndex].Name == "colCheck" && e.RowIndex >= 0)
			{
				DataGridViewCheckBoxCell checkcell = (DataGridViewCheckBoxCell)this.dgvStatus.Rows[e.RowIndex].Cells[e.ColumnIndex];
				// EditMode is EditProgrammatically, so a click does not toggle the box by itself;
				// this code flips it. Convert.ToBoolean reads both a bool and the "true"/"false"
				// strings set as the column's TrueValue and FalseValue.
				bool isChecked = !Convert.ToBoolean(checkcell.Value);
				checkcell.Value = isChecked;
				// RefreshEdit makes the grid show the new checkbox value at once.
				this.dgvStatus.RefreshEdit();
			}
			bool isEnableButton = false;
			foreach (DataGridViewRow row in this.dgvStatus.Rows)
			{
				DataGridViewCheckBoxCell checkCell = (DataGridViewCheckBoxCell)row.Cells["colCheck"];
				bool isChecked = Convert.ToBoolean(checkCell.Value);
				if (isChecked)
				{
					isEnableButton = true;
					break;
				}
			}

			// Enabling depends on any checked row, so unchecking the last one disables the buttons
			// again.
			this.SetToolBarButtonEnable(isEnableButton);
		}

		private void SetDataGridViewProgress(FileInitiator fileInitiator, int percent, string text)
		{
			DataRow dataRow = this.GetDataRow(fileInitiator);
			// An unknown or deleted file makes this a no-op.
			if (dataRow is null) return;
			// Invoke marshals the row change and refresh to the UI thread, as progress may be
			// reported from a transfer thread.
			this.dgvStatus.Invoke((MethodInvoker)delegate ()
			{
				dataRow["Progress"] = percent;
				// The whole grid is repainted on each progress update.
				this.dgvStatus.Refresh();
			});
		}

		private void SetDataGridViewStatus(FileInitiator fileInitiator, bool isRaisedError, string msg)
		{
			DataRow dataRow = this.GetDataRow(fileInitiator);
			if (dataRow != null)
			{
				// Status can be set from the UI thread (size check in SendOfflineFile) or from a
				// transfer callback, so both paths are handled.
				if (this.dgvStatus.InvokeRequired)
				{
					this.dgvStatus.Invoke((MethodInvoker)delegate ()
					{
						dataRow["StatusDesc"] = msg;
						this.dgvStatus.Refresh();

					});
				}
				else
				{
					dataRow["StatusDesc"] = msg;
					this.dgvStatus.Refresh();
				}
			}
			// Pumps messages even when no row was found.
			Application.DoEvents();
		}

		private void checkCell_CheckBoxClicked(bool obj)
		{
			this.SetToolBarButtonEnable(obj);
		}

		private void ResigterFileEvents(FileInitiator fileInitiator)
		{
			// Attached once per initiator in LoadData and removed in UnResigerFileEvents when the
			// window closes.
			fileInitiator.ProgressChanged += new HandleProgressChanged(this.OnProgressChanged);
			fileInitiator.TransferCompleted += new EventHandler(this.OnTransferCompleted);
			fileInitiator.ErrorOccured += new HandleError(this.OnTransferError);
		}

		private void UnResigerFileEvents(FileInitiator fileInitiator)
		{
			// A new delegate still removes the handler, because delegate equality compares the
			// target and the method.
			fileInitiator.ProgressChanged -= new HandleProgressChanged(this.OnProgressChanged);
			fileInitiator.TransferCompleted -= new EventHandler(this.OnTransferCompleted);
			fileInitiator.ErrorOccured -= new HandleError(this.OnTransferError);
		}

		private void SetStatusBarLableText()
		{
			// The counter setters can run on a transfer thread, so the label update is marshalled
			// back to the UI thread.
			if (this.InvokeRequired)
			{
				this.Invoke((MethodInvoker)delegate
			   {
				   this.SetStatusBarLableText();
			   });
				return;
			}
			// The format takes the success count first and the failure count second.
			this.tsbStatusInfo.Text = string.Format(Resource.Properties.Resources.MSG340, this.successCount, this.FailureCount);
		}

		private void StartNextFileTransfer()
		{
			// lastStartedIndex is compared with the row count minus one, so the index and
			// allFileInitiators must stay in step with the grid rows; removing rows shifts this
			// bound.
			if (this.InvokeRequired)
			{
				this.BeginInvoke((MethodInvoker)this.StartNextFileTransfer);
				return;
			}
			// With 3 rows the queue stops once lastStartedIndex reaches 2.
			if (this.lastStartedIndex == this.dgvStatus.Rows.Count - 1) return;
			// A re-uploaded file that finishes starts nothing while the queue's own current file
			// is still being sent.
			FileTransferStatus? status = this.allFileInitiators[this.lastStartedIndex].FileMessage.Status;
			if (status == FileTransferStatus.Uploading || status == FileTransferStatus.Sending) return;
			// For example, when file 0 has left Sending, the index moves to 1 and that file is
			// sent.
			this.lastStartedIndex++;
			this.SendOfflineFile();
		}

		private void SetToolBarButtonEnable(bool isEnabled)
		{
			// All three buttons share one state, set from whether any row is checked.
			this.tsbDelete.Enabled = isEnabled;
			this.tsbCancel.Enabled = isEnabled;
			this.btnReUpload.Enabled = isEnabled;
		}

		private void CreateTable()
		{
			this.dataTable = new DataTable();
			// These column names must match the DataPropertyName strings in BindDataTable and the
			// keys used for every row write, such as "Progress" and "StatusDesc".
			DataColumn col = new DataColumn("Check", typeof(bool));
			DataColumn col1 = new DataColumn("ColleageName", typeof(string));
			DataColumn col2 = new DataColumn("FileName", typeof(string));
			DataColumn col3 = new DataColumn("FileLen", typeof(string));
			DataColumn col4 = new DataColumn("Progress", typeof(int));
			DataColumn col5 = new DataColumn("StatusDesc", typeof(string));

			this.dataTable.Columns.AddRange(new DataColumn[] { col, col1, col2, col3, col4, col5 });
		}

		private void BindDataTable()
		{
			this.colCheck.DataPropertyName = "Check";
			this.colName.DataPropertyName = "ColleageName";
			this.colFileName.DataPropertyName = "FileName";
			this.colFileLen.DataPropertyName = "FileLen";
			this.colProgress.DataPropertyName = "Progress";
			this.colStatus.DataPropertyName = "StatusDesc";

			// Rows added to the table later appear in the grid without rebinding.
			this.dgvStatus.DataSource = this.dataTable;
		}

		private void LoadData(List<IColleague> colleagues, List<string> files)
		{
			// Layout is suspended while the batch of rows is added and resumed once at the end.
			this.dgvStatus.SuspendLayout();
			// ToDictionary throws on a duplicate Jid, so the same colleague chosen twice stops the
			// load.
			Dictionary<Jid, string> toDic = colleagues.Select(c => new { Key = c.Chatter.Jid, Value = c.Name }).ToDictionary(a => a.Key, a => a.Value);
			foreach (string file in files)
			{
				// Paths that no longer exist are skipped without a row or an initiator.
				if (File.Exists(file))
				{
					FileInfo fileInfo = new FileInfo(file);
					string StatusDesc = Resource.Properties.Resources.MSG342;
					DataRow dataRow = this.dataTable.NewRow();
					dataRow["Check"] = false;
					// Every file goes to all the chosen colleagues, so each row shows the same
					// comma-separated recipient list.
					dataRow["ColleageName"] = string.Join(",", toDic.Values.ToArray());
					dataRow["FileName"] = fileInfo.Name;
					// The size is stored as display text, so this column holds strings, not
					// numbers.
					dataRow["FileLen"] = StringUtils.HRSize(fileInfo.Length);
					dataRow["Progress"] = 0;
					dataRow["StatusDesc"] = StatusDesc;
					this.dataTable.Rows.Add(dataRow);

					FileInitiator fileInitiator =
					   new FileInitiator(toDic.Keys.ToArray(), fileInfo, Guid.NewGuid().ToString());
					// Files start in the Uploading status, which tsbDelete treats as waiting to be
					// sent.
					fileInitiator.FileMessage.Status = FileTransferStatus.Uploading;
					fileInitiator.ExtentField = new agsXMPP.protocol.x.data.Field
					{
						Label = "sendmutilfiles",
						Var = "sendmutilfiles"
					};
					fileInitiator.ExtentField.AddValue("0");
					// A cancelled file then raises no cancel notice to the recipients.
					fileInitiator.NotifyWhenCancelled = false;
					this.ResigterFileEvents(fileInitiator);
					// The row reference is the only link from an initiator back to its grid line.
					this.fileInitiatorDic.Add(fileInitiator, dataRow);

				}
			}
			// The queue order is rebuilt from the dictionary keys after every load, and
			// SendOfflineFile indexes into it by lastStartedIndex.
			this.allFileInitiators = this.fileInitiatorDic.Keys.ToList();


			this.dgvStatus.ResumeLayout();
		}

		private object GetCellValue(FileInitiator fileInitiator, string columnName)
		{
			if (!this.fileInitiatorDic.ContainsKey(fileInitiator)) return null;
			DataRow row = this.fileInitiatorDic[fileInitiator];
			int index = row.Table.Columns.IndexOf(columnName);
			// A missing file gives null, but an unknown column name is a coding error and throws.
			if (index < 0) throw new ArgumentOutOfRangeException(columnName);
			return this.fileInitiatorDic[fileInitiator][columnName];
		}

		private System.Data.DataRow GetDataRow(FileInitiator fileInitiator)
		{
			// Null is the signal callers test for to skip files no longer listed.
			if (!this.fileInitiatorDic.ContainsKey(fileInitiator)) return null;
			return this.fileInitiatorDic[fileInitiator];
		}

		private List<FileInitiator> GetSelectedFileInitiators()
		{
			List<FileInitiator> fileInitiators = new List<FileInitiator>();
			// Rows are matched to initiators by reference, so the order follows the table rows;
			// this is a linear search per checked row.
			foreach (DataRow row in this.dataTable.Rows)
			{
				if (Convert.ToBoolean(row["Check"]))
				{
					foreach (var kv in this.fileInitiatorDic)
					{
						if (kv.Value == row)
						{
							fileInitiators.Add(kv.Key);
							break;
						}
					}
				}
			}
			return fileInitiators;
		}
		#endregion

		#region 事件处理函数(Eventhandlers)
		private void tsbAddNew_Click(object sender, EventArgs e)
		{
			// The dialog supplies the chosen colleagues and file paths.
			SendBulkFilesForm sendBulkFileForm = new SendBulkFilesForm();
			if (sendBulkFileForm.ShowDialog(this) == DialogResult.OK)
			{

				Application.DoEvents();
				// The count is taken before LoadData, which adds the new rows.
				bool hadFiles = this.dataTable.Rows.Count > 0;
				this.LoadData(sendBulkFileForm.Colleagues, sendBulkFileForm.Files);
				// After all earlier files finished, lastStartedIndex still points at the last
				// finished file, so it is moved onto the first newly loaded file before sending;
				// otherwise that finished file would be uploaded again.
				if (this.IsCompelted)
				{
					this.lastStartedIndex++;
					this.SendOfflineFile();
				}
				else if (!hadFiles)
				{
					// On a first load lastStartedIndex is 0, so the first new file is sent. If
					// earlier files are still in progress, new files just wait for the queue to
					// reach them.
					this.SendOfflineFile();
				}
				DatagridViewCheckBoxHeaderCell cell = this.colCheck.HeaderCell as DatagridViewCheckBoxHeaderCell;
				// Newly added rows are unchecked, so a fully checked header is shown as mixed.
				if (cell.Checked) cell.CheckBoxState = System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal;
			}
		}

		private void btnReUpload_Click(object sender, EventArgs e)
		{
			// Any answer other than No goes on with the re-upload.
			if (MessageBoxHelper.Confirm(this, Resource.Properties.Resources.MSG348) == DialogResult.No) return;
			Application.DoEvents();
			// Selected initiators come back in table row order.
			List<FileInitiator> inits = this.GetSelectedFileInitiators();
			if (inits.Count > 0)
			{
				foreach (FileInitiator fi in inits)
				{
					// Only files that ended in cancel, error, refusal, timeout or an upload
					// failure are re-sent; anything still waiting, running or finished is skipped.
					if (fi.FileMessage.Status != FileTransferStatus.CanceledBySender
						&& fi.FileMessage.Status != FileTransferStatus.Interrupted
						&& fi.FileMessage.Status != FileTransferStatus.Rejected
						&& fi.FileMessage.Status != FileTransferStatus.NotConnectToHost
						&& fi.FileMessage.Status != FileTransferStatus.Interrupted
						&& fi.FileMessage.Status != FileTransferStatus.Interrupted)
					{
						continue;
					}
					// Re-uploading a failed file takes it back out of the failure count, so the
					// total can reach the row count again when it finishes.
					lock (this.failureCountLock)
					{
						// The FailureCount setter also calls StartNextFileTransfer, which starts
						// nothing while the queue's current file is still being sent.
						this.FailureCount--;
					}
					// SendOfflineFile resets the row's progress to zero and starts the upload
					// again.
					this.SendOfflineFile(fi);
				}
				this.SetStatusBarLableText();
			}
		}

		private void tsbDelete_Click(object sender, EventArgs e)
		{
			// Any answer other than No goes on with the delete.
			if (MessageBoxHelper.Confirm(this, Resource.Properties.Resources.MSG343) == DialogResult.No) return;
			Application.DoEvents();
			List<FileInitiator> inits = this.GetSelectedFileInitiators();
			if (inits.Count > 0)
			{
				foreach (FileInitiator fi in inits)
				{
					// Only files still waiting to be sent are deleted; running or finished rows
					// stay so the counts and queue index keep matching the grid.
					if (fi.FileMessage.Status == FileTransferStatus.Uploading)
					{//准备离线发送
						DataRow row = this.GetDataRow(fi);
						// The row leaves the table first, then the file is dropped from the queue
						// and the dictionary, so GetDataRow returns null for it later.
						this.dataTable.Rows.Remove(row);
						this.allFileInitiators.Remove(fi);
						this.fileInitiatorDic.Remove(fi);
						// After disposal the initiator is no longer referenced by this form.
						fi.Dispose();
					}
				}
			}
			this.SetStatusBarLableText();
		}

		private void tsbCancel_Click(object sender, EventArgs e)
		{
			if (MessageBoxHelper.Confirm(this, Resource.Properties.Resources.MSG344) == DialogResult.No) return;
			Application.DoEvents();
			List<FileInitiator> inits = this.GetSelectedFileInitiators();
			if (inits.Count > 0)
			{
				foreach (FileInitiator fi in inits)
				{
					// Only files in the Sending status are cancelled; all others are skipped.
					if (fi.FileMessage.Status != FileTransferStatus.Sending
						&& fi.FileMessage.Status != FileTransferStatus.Sending)
					{
						continue;
					}
					// The result of the cancel reaches the row through the registered handlers.
					fi.CancelTransfer();
				}
			}
			this.SetStatusBarLableText();
		}

		private void tsbClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The base handler runs first, before the check for active uploads.
			base.OnClosing(e);
			// Closing while files are uploading asks first; Yes cancels those uploads, any other
			// answer keeps the window open.
			var fis = this.fileInitiatorDic.Keys.Where(fi => fi.FileMessage.Status == FileTransferStatus.Sending
						|| fi.FileMessage.Status == FileTransferStatus.Sending);
			// The query is lazy: Count runs it, and the foreach below runs it again over the
			// statuses current at that moment.
			if (fis.Count() > 0)
			{
				DialogResult dr = MessageBoxHelper.Confirm(this, Resource.Properties.Resources.MSG345);
				if (dr == DialogResult.Yes)
				{//取消正在发送的文件
					foreach (FileInitiator fi in fis)
					{
						fi.CancelTransfer();
					}
				}
				else
				{
					// Cancelling the close leaves the window and every transfer as they were.
					e.Cancel = true;
				}
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			// The base handler runs before the transfers are torn down.
			base.OnClosed(e);
			// Handlers are detached before disposing so late events from a transfer do not reach a
			// closed form.
			foreach (FileInitiator fileInitiator in this.fileInitiatorDic.Keys)
			{
				this.UnResigerFileEvents(fileInitiator);
				fileInitiator.Dispose();
			}
			// allFileInitiators is only set in LoadData, so it stays null if no files were ever
			// added.
			if (this.allFileInitiators != null)
				this.allFileInitiators.Clear();
			this.fileInitiatorDic.Clear();
		}

		#endregion

		#region 变量(Variables)
		/// <summary>
		/// Each counter has its own lock, so success and failure updates do not block each other.
		/// </summary>
		private readonly object successCountLock = new object();

		private readonly object failureCountLock = new object();

		/// <summary>
		/// Backing field for Instance; it holds the last window that was made.
		/// </summary>
		private static SendBulkFileStatusForm instance;

		/// <summary>
		/// The grid's data source; each of its rows is also a value in fileInitiatorDic.
		/// </summary>
		private DataTable dataTable;

		private List<IColleague> colleagues;

		private List<string> files;

		/// <summary>
		/// Maps each initiator to its grid row; callbacks use it to find the row to update.
		/// </summary>
		private Dictionary<FileInitiator, DataRow> fileInitiatorDic;

		/// <summary>
		/// Queue order used by SendOfflineFile; it is rebuilt on each load and shrinks when files
		/// are deleted.
		/// </summary>
		private List<FileInitiator> allFileInitiators;

		/// <summary>
		/// Queue position of the file last started; it begins at 0.
		/// </summary>
		private int lastStartedIndex;

		private int successCount;

		private int failureCount;

		/// <summary>
		/// Setting either counter drives the queue: it refreshes the status bar, starts the next
		/// file and recomputes IsCompelted, so every increment or decrement also advances the
		/// upload sequence.
		/// </summary>
		private int SuccessCount
		{
			get
			{
				return this.successCount;
			}
			set
			{
				// The field is set first so the status bar shows the new count.
				this.successCount = value;
				this.SetStatusBarLableText();
				this.StartNextFileTransfer();
				// Completion means every grid row has either succeeded or failed; with 3 rows, 2
				// successes and 1 failure make it true.
				this.IsCompelted = this.successCount + this.FailureCount == this.dgvStatus.Rows.Count;
			}
		}

		private int FailureCount
		{
			get
			{
				return this.failureCount;
			}
			set
			{
				this.failureCount = value;
				this.SetStatusBarLableText();
				this.StartNextFileTransfer();
				// Same steps as the SuccessCount setter.
				this.IsCompelted = this.successCount + this.FailureCount == this.dgvStatus.Rows.Count;
			}
		}

		/// <summary>
		/// Read by tsbAddNew_Click to decide whether the index must move past the last finished
		/// file.
		/// </summary>
		private bool IsCompelted { get; set; }

		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			// components is the container created in InitializeComponent.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Convert Implicit
		/// <summary>
		/// Builds the layout: the grid shows check, file name, size, recipients, progress and
		/// status columns in that order. Its cells are edited only through code, and the status
		/// label and toolbar buttons sit in the two strips around it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SendBulkFileStatusForm));
			this.panel1 = new Panel();
			this.dgvStatus = new DataGridViewEx();
			this.colCheck = new DataGridViewCheckBoxColumn();
			this.colFileName = new DataGridViewTextBoxColumn();
			this.colFileLen = new DataGridViewTextBoxColumn();
			this.colName = new DataGridViewTextBoxColumn();
			this.colProgress = new DataGridViewProgressColumn();
			this.colStatus = new DataGridViewTextBoxColumn();
			this.statusStrip1 = new ToolStrip();
			this.tsbStatusInfo = new ToolStripLabel();
			this.toolStrip1 = new ToolStrip();
			this.tsbAddNew = new ToolStripButton();
			this.btnReUpload = new ToolStripButton();
			this.tsbDelete = new ToolStripButton();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.tsbCancel = new ToolStripButton();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.tsbClose = new ToolStripButton();
			this.dataGridViewImageColumn1 = new DataGridViewImageColumn();
			this.dataGridViewProgressColumn1 = new DataGridViewProgressColumn();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvStatus)).BeginInit();
			this.statusStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)
			| AnchorStyles.Bottom);
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.dgvStatus);
			this.panel1.Controls.Add(this.statusStrip1);
			this.panel1.Controls.Add(this.toolStrip1);
			this.panel1.Location = new System.Drawing.Point(15, 44);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(657, 406);
			this.panel1.TabIndex = 43;
			// 
			// dgvStatus
			// 
			this.dgvStatus.AllowUserToAddRows = false;
			this.dgvStatus.AllowUserToResizeRows = false;
			this.dgvStatus.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgvStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dgvStatus.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(215, 233,
				244);
			dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体",
				9F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point,
				((byte)134));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor =
				 System.Drawing.Color.FromArgb(186, 216, 234);
			dataGridViewCellStyle1.SelectionForeColor =
				System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
			this.dgvStatus.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvStatus.ColumnHeadersHeight = 26;
			this.dgvStatus.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dgvStatus.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCheck,
            this.colFileName,
            this.colFileLen,
            this.colName,
            this.colProgress,
            this.colStatus});
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体",
				9F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point,
				((byte)134));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Wheat;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
			this.dgvStatus.DefaultCellStyle = dataGridViewCellStyle2;
			this.dgvStatus.Dock = DockStyle.Fill;
			this.dgvStatus.EditMode = DataGridViewEditMode.EditProgrammatically;
			this.dgvStatus.EnableHeadersVisualStyles = false;
			this.dgvStatus.GridColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.dgvStatus.Location = new System.Drawing.Point(0, 27);
			this.dgvStatus.MultiSelect = false;
			this.dgvStatus.Name = "dgvStatus";
			this.dgvStatus.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体",
				9F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point,
				((byte)134));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Wheat;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
			this.dgvStatus.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgvStatus.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dgvStatus.RowTemplate.Height = 23;
			this.dgvStatus.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvStatus.Size = new System.Drawing.Size(657, 354);
			this.dgvStatus.TabIndex = 2;
			this.dgvStatus.CellClick += new DataGridViewCellEventHandler(this.dgvStatus_CellClick);
			this.dgvStatus.CellPainting += new DataGridViewCellPaintingEventHandler(this.dgvStatus_CellPainting);
			// 
			// colCheck
			// 
			this.colCheck.FalseValue = "false";
			this.colCheck.HeaderText = "";
			this.colCheck.Name = "colCheck";
			this.colCheck.TrueValue = "true";
			this.colCheck.Width = 30;
			// 
			// colFileName
			// 
			this.colFileName.HeaderText = "文件名称";
			this.colFileName.Name = "colFileName";
			this.colFileName.ReadOnly = true;
			this.colFileName.ToolTipText = "文件名称";
			this.colFileName.Width = 152;
			// 
			// colFileLen
			// 
			dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.colFileLen.DefaultCellStyle = dataGridViewCellStyle4;
			this.colFileLen.HeaderText = "大小";
			this.colFileLen.Name = "colFileLen";
			this.colFileLen.ReadOnly = true;
			this.colFileLen.Width = 60;
			// 
			// colName
			// 
			this.colName.FillWeight = 80F;
			this.colName.HeaderText = "接收者";
			this.colName.Name = "colName";
			this.colName.ReadOnly = true;
			this.colName.Width = 150;
			// 
			// colProgress
			// 
			dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Blue;
			dataGridViewCellStyle5.NullValue = resources.GetObject("dataGridViewCellStyle3.NullValue");
			this.colProgress.DefaultCellStyle = dataGridViewCellStyle5;
			this.colProgress.HeaderText = "进度";
			this.colProgress.Name = "colProgress";
			this.colProgress.ProgressBarColor = System.Drawing.Color.YellowGreen;
			this.colProgress.ReadOnly = true;
			this.colProgress.Resizable = DataGridViewTriState.True;
			this.colProgress.SortMode = DataGridViewColumnSortMode.Automatic;
			// 
			// colStatus
			// 
			this.colStatus.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.colStatus.HeaderText = "状态描述";
			this.colStatus.Name = "colStatus";
			this.colStatus.ReadOnly = true;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Dock = DockStyle.Bottom;
			this.statusStrip1.GripStyle = ToolStripGripStyle.Hidden;
			this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsbStatusInfo});
			this.statusStrip1.Location = new System.Drawing.Point(0, 381);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(657, 25);
			this.statusStrip1.TabIndex = 1;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// tsbStatusInfo
			// 
			this.tsbStatusInfo.Alignment = ToolStripItemAlignment.Right;
			this.tsbStatusInfo.Name = "tsbStatusInfo";
			this.tsbStatusInfo.Size = new System.Drawing.Size(167, 22);
			this.tsbStatusInfo.Text = "成功接收：{0，发送失败：{1}";
			this.tsbStatusInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsbAddNew,
            this.btnReUpload,
            this.tsbDelete,
            this.toolStripSeparator3,
            this.tsbCancel,
            this.toolStripSeparator2,
            this.tsbClose});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(657, 27);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tsbAddNew
			// 
			this.tsbAddNew.Image = (System.Drawing.Image)resources.GetObject("tsbAddNew.Image");
			this.tsbAddNew.ImageScaling = ToolStripItemImageScaling.None;
			this.tsbAddNew.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAddNew.Name = "tsbAddNew";
			this.tsbAddNew.Size = new System.Drawing.Size(67, 24);
			this.tsbAddNew.Text = "新增(&A)";
			this.tsbAddNew.ToolTipText = "新增群发文件";
			this.tsbAddNew.Click += new EventHandler(this.tsbAddNew_Click);
			// 
			// btnReUpload
			// 
			this.btnReUpload.Image = (System.Drawing.Image)resources.GetObject("btnReUpload.Image");
			this.btnReUpload.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnReUpload.Name = "btnReUpload";
			this.btnReUpload.Size = new System.Drawing.Size(73, 24);
			this.btnReUpload.Text = "重新上传";
			this.btnReUpload.ToolTipText = "重新上传取消或者是上传失败的文件";
			this.btnReUpload.Click += new EventHandler(this.btnReUpload_Click);
			// 
			// tsbDelete
			// 
			this.tsbDelete.Image = (System.Drawing.Image)resources.GetObject("tsbDelete.Image");
			this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDelete.Name = "tsbDelete";
			this.tsbDelete.Size = new System.Drawing.Size(67, 24);
			this.tsbDelete.Text = "删除(&D)";
			this.tsbDelete.ToolTipText = "删除等待上传的文件";
			this.tsbDelete.Click += new EventHandler(this.tsbDelete_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
			// 
			// tsbCancel
			// 
			this.tsbCancel.Image = (System.Drawing.Image)resources.GetObject("tsbCancel.Image");
			this.tsbCancel.ImageScaling = ToolStripItemImageScaling.None;
			this.tsbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbCancel.Name = "tsbCancel";
			this.tsbCancel.Size = new System.Drawing.Size(71, 24);
			this.tsbCancel.Text = "取消(&C)";
			this.tsbCancel.ToolTipText = "取消正在上传的文件";
			this.tsbCancel.Click += new EventHandler(this.tsbCancel_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
			// 
			// tsbClose
			// 
			this.tsbClose.Alignment = ToolStripItemAlignment.Right;
			this.tsbClose.Image = (System.Drawing.Image)resources.GetObject("tsbClose.Image");
			this.tsbClose.ImageScaling = ToolStripItemImageScaling.None;
			this.tsbClose.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbClose.Name = "tsbClose";
			this.tsbClose.Size = new System.Drawing.Size(67, 24);
			this.tsbClose.Text = "关闭(&E)";
			this.tsbClose.Click += new EventHandler(this.tsbClose_Click);
			// 
			// dataGridViewImageColumn1
			// 
			this.dataGridViewImageColumn1.HeaderText = "在线";
			this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
			this.dataGridViewImageColumn1.Resizable = DataGridViewTriState.True;
			this.dataGridViewImageColumn1.SortMode = DataGridViewColumnSortMode.Automatic;
			this.dataGridViewImageColumn1.Width = 40;
			// 
			// dataGridViewProgressColumn1
			// 
			this.dataGridViewProgressColumn1.HeaderText = "进度";
			this.dataGridViewProgressColumn1.Name = "dataGridViewProgressColumn1";
			this.dataGridViewProgressColumn1.ProgressBarColor = System.Drawing.Color.YellowGreen;
			this.dataGridViewProgressColumn1.Resizable = DataGridViewTriState.True;
			this.dataGridViewProgressColumn1.SortMode = DataGridViewColumnSortMode.Automatic;
			this.dataGridViewProgressColumn1.Width = 150;
			// 
			// SendBulkFileStatusForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(687, 465);
			this.Controls.Add(this.panel1);
			this.FormSystemBtnSet = FormSystemBtn.OnlyClose;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimumSize = new System.Drawing.Size(680, 450);
			this.Name = "SendBulkFileStatusForm";
			this.Text = "群发文件状态";
			this.Controls.SetChildIndex(this.panel1, 0);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvStatus)).EndInit();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		/// <summary>
		/// The grid bound to dataTable, with numbered row headers drawn in dgvStatus_CellPainting.
		/// </summary>
		private AlvaLix.WinFormControl.DataGridViewEx dgvStatus;
		private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
		private AlvaLix.WinFormControl.DataGridview.DataGridViewProgressColumn dataGridViewProgressColumn1;
		private System.Windows.Forms.ToolStripButton tsbCancel;
		private System.Windows.Forms.ToolStripButton tsbClose;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton tsbAddNew;
		private System.Windows.Forms.ToolStripButton tsbDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colCheck;
		private System.Windows.Forms.DataGridViewTextBoxColumn colFileName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colFileLen;
		private System.Windows.Forms.DataGridViewTextBoxColumn colName;
		private AlvaLix.WinFormControl.DataGridview.DataGridViewProgressColumn colProgress;
		private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
		private System.Windows.Forms.ToolStripButton btnReUpload;
		private System.Windows.Forms.ToolStrip statusStrip1;
		private System.Windows.Forms.ToolStripLabel tsbStatusInfo;
		#endregion
	}
}
