/*
 * Keeps a single shared linked list of notifiable items and raises events when an item is put at
 * the front, removed, or marked as updated. TotalNotifyCount adds the count of
 * UnreadMessageQueue.All to a separately set untreated count. The private constructor subscribes
 * to changes in that collection, so adds and deletes there raise HandleTotalNotifyCountChanged.
 * Setting UntreatedCount raises no event.
 */
using System.Collections.Generic;

namespace AlvaLix.Entities.Help
{
	public class NotifyMessageBox : LinkedList<INotifiable>
	{
		public event TotalNotifyCountChanged HandleTotalNotifyCountChanged;
		int untreatedCount;
		public int UntreatedCount
		{
			get
			{
				return untreatedCount;
			}
			set
			{
				if (untreatedCount != value)
				{
					untreatedCount = value;
				}
			}
		}
		public int TotalNotifyCount
		{
			get
			{
				return UnreadMessageQueue.All.Count + untreatedCount;
			}
		}

		public event UnreadMessageQueuesChanged AddQueue;
		public event UnreadMessageQueuesChanged RemoveQueue;
		public event UnreadMessageQueuesChanged UpdateQueue;

		private NotifyMessageBox() : base()
		{
			UnreadMessageQueue.All.ListChanged += new Impl.Base.LisChangedEventHandler<UnreadMessageQueue>(All_ListChanged);
		}

		void All_ListChanged(object sender, Impl.Base.ListChangedEventArgs<UnreadMessageQueue> e)
		{
			if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded
					||
				e.ListChangedType == System.ComponentModel.ListChangedType.ItemDeleted)
			{
				if (HandleTotalNotifyCountChanged != null)
				{
					HandleTotalNotifyCountChanged(this, TotalNotifyCount);
				}
			}
		}

		private static NotifyMessageBox instance;

		public static NotifyMessageBox Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new NotifyMessageBox();
				}
				return instance;
			}
		}

		/// <summary>
		/// This hides the base method, so a call through a LinkedList&lt;INotifiable&gt; reference
		/// does not raise AddQueue.
		/// </summary>
		public new LinkedListNode<INotifiable> AddFirst(INotifiable value)
		{
			LinkedListNode<INotifiable> node = base.AddFirst(value);
			if (AddQueue != null)
			{
				AddQueue(value);
			}
			return node;
		}

		public void Update(INotifiable value)
		{
			if (UpdateQueue != null)
			{
				UpdateQueue(value);
			}
		}

		/// <summary>
		/// RemoveQueue is raised even when the value was absent and result is false.
		/// </summary>
		public new bool Remove(INotifiable value)
		{
			bool result = base.Remove(value);
			if (RemoveQueue != null)
			{
				RemoveQueue(value);
			}
			return result;
		}
	}
}
