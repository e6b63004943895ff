/*
 * Runs a single message-history window. A tab row picks chat, SMS or call records, the left tree
 * lists the categories and contacts for that kind, and the right panel holds the matching records
 * control. Each tab rebuilds the tree and swaps the control in, and selecting a tree node binds
 * that control to the node's key. Selection made before the window has a handle is deferred to
 * OnLoad.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common.Nodes;
using AlvaLix.Common.Trees;
using AlvaLix.Entities;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Services;
using AlvaLix.Skin;

namespace AlvaLix.Tools.History
{
    /// <summary>
    /// 消息管理器：左侧按类别和联系人筛选，右侧显示聊天、短信或通话记录
    /// </summary>
    public class MessageManageForm : NormalFormBase
    {
        private static MessageManageForm instance;

        public static MessageManageForm Instance
        {
            get
            {
                // A closed form is disposed, so the next access builds a new one.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new MessageManageForm();
                }
                return instance;
            }
        }

        private readonly MsgManageTypeTreeView typeTree = new MsgManageTypeTreeView();
        private readonly Panel contentPanel = new Panel();

        private MessageManageForm()
        {
            Text = "消息管理器";
            ClientSize = new Size(820, 540);
            MinimumSize = new Size(600, 400);
            // The top padding of 32 keeps docked controls below the painted title.
            Padding = new Padding(6, 32, 6, 6);
            StartPosition = FormStartPosition.CenterScreen;
            FlowLayoutPanel tabs = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32, BackColor = Color.Transparent };
            tabs.Controls.Add(TabButton("聊天记录", delegate { GetImMessage(); }));
            tabs.Controls.Add(TabButton("短信记录", delegate { GetSmsMessage(); }));
            tabs.Controls.Add(TabButton("通话记录", delegate { GetVoipMessage(); }));
            typeTree.Dock = DockStyle.Left;
            typeTree.Width = 200;
            typeTree.AfterSelect += typeTree_AfterSelect;
            contentPanel.Dock = DockStyle.Fill;
            // The fill panel is added first and the tab row last, and docking starts from the
            // last-added control. So the tabs span the full width, the tree takes the left side
            // below them, and the content panel fills the rest.
            Controls.Add(contentPanel);
            Controls.Add(typeTree);
            Controls.Add(tabs);
            // Chat records are the initial view.
            GetImMessage();
        }

        private static Button TabButton(string text, EventHandler click)
        {
            Button button = new Skin.ButtonBase { Text = text, Size = new Size(90, 25) };
            button.Click += click;
            return button;
        }

        public void GetImMessage()
        {
            typeTree.BuildIMTree();
            typeTree.BuildDepartmentAndEmpTree(ManagerFacade.StructureManager.GetRootDepartments(), HistoryEnum.HistoryType.IM);
            typeTree.BuildFriendTree(HistoryEnum.HistoryType.IM);
            typeTree.BuildWorkGroupTree(HistoryEnum.HistoryType.IM);
            ShowRecords(ImManageControl.Instance);
        }

        public void GetSmsMessage()
        {
            typeTree.BuildSmsTree();
            ShowRecords(SmsManageControl.Instance);
        }

        public void GetVoipMessage()
        {
            typeTree.BuildCallDataTree();
            ShowRecords(CallManageControl.Instance);
        }

        /// <summary>
        /// 显示记录控件并选中第一个分类（全部记录）；窗口显示之前选中推迟到 OnLoad
        /// </summary>
        private void ShowRecords(Control control)
        {
            BuildControlToPanel(control);
            // Clearing first makes the later selection of the first node a change, so AfterSelect
            // runs and binds the records.
            typeTree.SelectedNode = null;
            if (IsHandleCreated)
            {
                SelectFirstNode();
            }
        }

        private void SelectFirstNode()
        {
            typeTree.SelectedNode = typeTree.Nodes.Count > 0 ? typeTree.Nodes[0] : null;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SelectFirstNode();
        }

        public void BuildControlToPanel(Control control)
        {
            // Only one records control is shown at a time; the shared Instance controls are
            // removed from the panel, not disposed.
            contentPanel.Controls.Clear();
            control.Dock = DockStyle.Fill;
            contentPanel.Controls.Add(control);
        }

        private void typeTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            MessageManageTypeNode node = e.Node as MessageManageTypeNode;
            // 记录控件在窗口的线程上显示，所以窗口显示之后才读记录
            if (node == null || !IsHandleCreated)
            {
                return;
            }
            switch (node.HistoryType)
            {
                case HistoryEnum.HistoryType.SMS:
                    BuildControlToPanel(SmsManageControl.Instance);
                    // For SMS and call nodes, the key is cast to the enum that the records control
                    // filters by.
                    SmsManageControl.Instance.BindDataToList((HistoryEnum.SMSType)node.Key);
                    break;
                case HistoryEnum.HistoryType.VOIP:
                    BuildControlToPanel(CallManageControl.Instance);
                    CallManageControl.Instance.BindDataToList((CallType)node.Key);
                    break;
                case HistoryEnum.HistoryType.IM:
                    // 分类结点的键是会话场景；部门、同事/好友、工作组结点的键是 Bare JID，类别记在 Tag
                    string bare = node.Key as string;
                    if (!(node.Key is ChatScene) && bare == null)
                    {
                        return;
                    }
                    // For example, a node keyed by a bare JID with Tag DEPARTMENT maps to
                    // DepartmentGroup, while a node with no matching Tag is treated as a
                    // one-to-one contact.
                    ChatScene scene = node.Key is ChatScene ? (ChatScene)node.Key
                        : Equals(node.Tag, HistoryEnum.IMType.DEPARTMENT) ? ChatScene.DepartmentGroup
                        : Equals(node.Tag, HistoryEnum.IMType.WORKGROUP) ? ChatScene.WorkGroup : ChatScene.OneToOne;
                    bool oneToOne = scene == ChatScene.OneToOne;
                    BuildControlToPanel(ImManageControl.Instance);
                    // A one-to-one chat passes the bare JID as the second argument and a group
                    // scene passes it as the third; a node keyed by a ChatScene has no bare JID,
                    // so both are null.
                    ImManageControl.Instance.BindDataToList(scene, oneToOne ? bare : null, oneToOne ? null : bare, null, string.Empty, string.Empty, string.Empty);
                    break;
            }
        }
    }
}
