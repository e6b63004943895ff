/*
 * Models a department node in an organisation tree: it holds server fields, a parent link, and
 * lists of child departments and colleagues, and it holds chat messages until a message view is
 * attached. Children are sorted by SeqNo whenever the list is read. Visibility combines the node's
 * own access flag with its ancestors' and descendants' flags. The area code is inherited from the
 * nearest ancestor that has one. A static dictionary keyed by id is exposed for callers to share
 * departments.
 */
using System;
using System.Collections.Generic;
using AlvaLix.Entities.Tools.IM;
using agsXMPP;
using AlvaLix.Xmpp.Protocol.Iq.Structure;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// Orders departments by SeqNo ascending, so SeqNo 2 sorts before 5; when either argument is
    /// null it returns -1.
    /// </summary>
    public class DepartmentComparer : IComparer<IDepartment>
    {

        public int Compare(IDepartment x, IDepartment y)
        {
            if (x != null && y != null)
            {
                return x.SeqNo.CompareTo(y.SeqNo);
            }
            return -1;
        }
    }

    public class Department : IDepartment, IChatGroup
    {
        private long id;
        private IComparer<IDepartment> comparer;
        private Jid jid;
        private IDepartment parent;
        private IList<IColleague> employees;
        private IList<IDepartment> children;
        private DepartmentUnreadMessageQueue unreadMessageQueue;
        /// <summary>
        /// Static and shared by every Department; nothing in this class adds to it.
        /// </summary>
        private static Dictionary<long, IDepartment> all = new Dictionary<long, IDepartment>();

        /// <summary>
        /// The jid string is assigned to a Jid field through agsXMPP's implicit string-to-Jid
        /// conversion.
        /// </summary>
        public Department(long id, string jid)
        {
            this.id = id;
            this.jid = jid;
            this.unreadMessageQueue = new DepartmentUnreadMessageQueue(this);
            this.comparer = new DepartmentComparer();
        }

        #region IComparable<IDepartment> 成员

        public IComparer<IDepartment> Comparer
        {
            get
            {
                return this.comparer;
            }
            set
            {
                this.comparer = value;
            }
        }
        #endregion

        public static Dictionary<long, IDepartment> All
        {
            get { return all; }
        }

        /// <summary>
        /// ParentId is only stored; ParentDepartment is not resolved here and stays null until a
        /// caller sets it.
        /// </summary>
        public Department(DepartmentS obj, Jid jid)
            : this(obj.Id, jid.ToString())
        {
            this.Name = obj.Name;
            this.ParentId = obj.ParentId;
            this.AllowAccess = obj.AllowAccess;
            this.Fax = obj.Fax;
            this.Coding = obj.Coding;
            this.Remark = obj.Remark;
            this.SeqNo = obj.SeqNo;
            this.AreaCode = obj.AreaCode;
        }

		public long Id
		{
			get { return this.id; }
		}

		public Jid Jid
		{
			get
			{
				return this.jid;
			}
		}

        public string Name
        {
            get;
            set;
        }

        public int SeqNo
		{
			get;
			set;
		}

		public string Remark
		{
			get;
			set;
		}

		public string Fax
		{
			get;
			set;
		}

		public IDepartment ParentDepartment
		{
			get
			{
				return this.parent;
			}
			set
			{
				this.parent = value;
			}
		}

        public string Coding
        {
            get;
            set;
        }

		public IList<IColleague> Colleagues
		{
			get
			{
				if (this.employees == null)
				{
					this.employees = new List<IColleague>();
				}
				return this.employees;
			}
			set
			{
				this.employees = value;
			}
		}

		/// <summary>
		/// The first read creates an empty list. Each later read sorts the list in place with the
		/// comparer, so setting Comparer to null leaves the stored order.
		/// </summary>
		public IList<IDepartment> Children
		{
			get
			{
				if (this.children == null)
				{
					this.children = new List<IDepartment>();
				}
                else if (this.comparer != null)
                {
                    (this.children as List<IDepartment>).Sort(this.comparer);
                }
				return this.children; 
			}
			set
			{
				this.children = value;
			}
		}

        public long ParentId { get; set; }

		public UnreadMessageQueue UnreadMessageQueue
		{
			get { return this.unreadMessageQueue; }
		}

		/// <summary>
		/// When a view is attached it handles the message at once; otherwise the message is kept in
		/// the unread queue.
		/// </summary>
		public void AppendMessage(IChatMessage message)
		{
			if (this.MessageTaskView != null)
			{
				this.MessageTaskView.ProcessMessage(message);
				return;
			}
			this.unreadMessageQueue.Enqueue(message);
		}

		public IMessageTaskView MessageTaskView
		{
			get;
			set;
		}

		/// <summary>
		/// Depth-first: this department's own colleagues come first, then each child's full list in
		/// SeqNo order. A colleague listed under two departments appears twice. Children never
		/// returns null here, because its getter creates the list.
		/// </summary>
		public IList<IColleague> GetAllColleagues()
		{
			List<IColleague> list = new List<IColleague>();
            list.AddRange(this.Colleagues);
            if (this.Children != null)
            {
                foreach (var child in this.Children)
                {
                    list.AddRange(child.GetAllColleagues());
                }
            }
            return list;
		}

		private bool allowAccess;
		public bool AllowAccess
		{
			get
			{
				return this.allowAccess;
			}
			set
			{
				this.allowAccess = value;
			}
		}

		/// <summary>
		/// Walks up the ancestors and returns true at the first one that allows access; a root
		/// returns false. For example, with A (allowed) above B (denied) above C, C checks B, then
		/// A, and gets true.
		/// </summary>
		public bool ParentVisible
		{
			get
			{
				if (this.ParentDepartment != null)
				{
					if (this.ParentDepartment.AllowAccess)
					{
						return true;
					}
					return this.ParentDepartment.ParentVisible;
				}
				return false;
			}
		}

        /// <summary>
        /// A department that allows access is visible. Otherwise it is visible only when both an
        /// ancestor and a descendant allow access, so a denied node shows only as a link between
        /// accessible parts of the tree.
        /// </summary>
        public bool Visible
        {
            get
            {
                if (this.allowAccess)
                {
                    return true;
                }
                bool pVisible = this.ParentVisible;
                bool cVisible = this.ChildrenVisible;
                if(pVisible == false)
                {
                    return false;
                }
                if (cVisible == false)
                {
                    return false;
                }
                return true;
            }
        }

		/// <summary>
		/// Searches the subtree and stops at the first child that allows access or has such a
		/// descendant; a leaf returns false.
		/// </summary>
		public bool ChildrenVisible
		{
			get
			{
                if (this.Children == null || this.Children.Count <= 0)
                {
                    return false;
                }
                foreach (var child in this.Children)
                {
                    if (child.AllowAccess || child.ChildrenVisible)
                    {
                        return true;
                    }
                }
                return false;
			}
		}

		#region IChatUser 成员

		public override string ToString()
		{
			return this.Name;
		}

		#endregion

        #region U_IRow 成员

        /// <summary>
        /// Keyed by the Jid text, unlike contacts, which use the numeric Id.
        /// </summary>
        public string FormId
        {
            get { return this.Jid.ToString(); }
        }

        #endregion

        #region U_HasArea 成员

        private string areaCode;

        /// <summary>
        /// A null or empty own code falls back to the parent's, and so on up the tree. For example,
        /// a child with "" under a parent with "010" returns "010". If no ancestor has a code, the
        /// result is null.
        /// </summary>
        public string AreaCode
        {
            get
            {
                if (!string.IsNullOrEmpty(this.areaCode))
                {
                    return this.areaCode;
                }
                if (this.ParentDepartment != null)
                {
                    return this.ParentDepartment.AreaCode;
                }
                return null;
            }
            set
            {
                this.areaCode = value;
            }
        }

        #endregion

        #region 聊天接口成员

        public string ChatterName
        {
            get { return Name; }
        }

        #endregion

    }
}
