/*
 * Owner-drawn tree view that paints each node's background, text and icon itself, and picks the
 * icons from one embedded image list by key. Expansion state drives folder-style icons: a single
 * left click toggles group nodes, OnBeforeCollapse vetoes collapses of fixed nodes and of any node
 * other than the one being clicked, and the After handlers swap the expand and collapse icons.
 * Contact icons come from a key built from sex and online status. During painting a hot node
 * raises TreeNodeOnHotChanged for hover behaviour in derived trees, and a mouse press selects the
 * node and triggers context-menu building.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using System.Resources;
using AlvaLix.Enums;
using AlvaLix.Entities;
using AlvaLix.ControlLib.Common.Trees;
using AlvaLix.Common.Nodes;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.Util;
using AlvaLix.Entities.Help;


namespace AlvaLix.Common.Trees
{
    /// <summary>
    /// Base class for the application's trees; derived classes can override BuildContextMenu,
    /// DrawNodeImage and NodeTextLeftLocation to change menus and layout.
    /// </summary>
    public class TreeViewBase : TreeView
    {

        /// <summary>
        /// Designer container that imageList1 is created in.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Icon source for every node, with its keys assigned in InitializeComponent; lookups go
        /// through IndexOfKey, which gives -1 for a missing key, or the string indexer, which gives
        /// null.
        /// </summary>
        private ImageList imageList1;
        /// <summary>
        /// Invoked with the newly selected node on every mouse press that hits a node, before any
        /// right-button menu is built; when it is null no callback runs.
        /// </summary>
        public BuildContextMenuHandler buildContextMenuHandler;

        /// <summary>
        /// Raised from the draw handler each time a hot-tracked node is painted, with that node as
        /// sender, so it can fire many times for the same node as repaints happen.
        /// </summary>
        public delegate void TreeNodeOnHotChangedEventHandler(object sender, EventArgs e);
        private TreeNodeOnHotChangedEventHandler treeNodeOnHotChanged;
        public event TreeNodeOnHotChangedEventHandler TreeNodeOnHotChanged
        {
            // Adds the handler without a lock: the combined delegate is stored only if the field
            // still holds the value that was read, otherwise the loop retries with the newer
            // value, so concurrent subscriptions are not lost.
            add
            {
                TreeNodeOnHotChangedEventHandler TreeNodeOnHotChangedEventHandler = this.treeNodeOnHotChanged;
                TreeNodeOnHotChangedEventHandler TreeNodeOnHotChangedEventHandler2;
                do
                {
                    TreeNodeOnHotChangedEventHandler2 = TreeNodeOnHotChangedEventHandler;
                    TreeNodeOnHotChangedEventHandler += value;
                    TreeNodeOnHotChangedEventHandler = System.Threading.Interlocked.CompareExchange<TreeNodeOnHotChangedEventHandler>(ref this.treeNodeOnHotChanged, TreeNodeOnHotChangedEventHandler, TreeNodeOnHotChangedEventHandler2);
                }
                while (!object.ReferenceEquals(TreeNodeOnHotChangedEventHandler, TreeNodeOnHotChangedEventHandler2));
            }
            // Same compare-and-swap retry as add, but removing the handler.
            remove
            {
                TreeNodeOnHotChangedEventHandler TreeNodeOnHotChangedEventHandler = this.treeNodeOnHotChanged;
                TreeNodeOnHotChangedEventHandler TreeNodeOnHotChangedEventHandler2;
                do
                {
                    TreeNodeOnHotChangedEventHandler2 = TreeNodeOnHotChangedEventHandler;
                    TreeNodeOnHotChangedEventHandler -= value;
                    TreeNodeOnHotChangedEventHandler = System.Threading.Interlocked.CompareExchange<TreeNodeOnHotChangedEventHandler>(ref this.treeNodeOnHotChanged, TreeNodeOnHotChangedEventHandler, TreeNodeOnHotChangedEventHandler2);
                }
                while (!object.ReferenceEquals(TreeNodeOnHotChangedEventHandler, TreeNodeOnHotChangedEventHandler2));
            }
        }

        #region 树节点颜色定义
        /// <summary>
        /// Background of a selected node, also used when a selected node is hot.
        /// </summary>
        private readonly Color NODE_SELECTED_COLOR = Color.FromArgb(252, 235, 169);
        /// <summary>
        /// Background of a hot node that is not selected.
        /// </summary>
        private readonly Color NODE_ON_COLOR = Color.FromArgb(195, 226, 248);
        private readonly Color NODE_NORMAL_COLOR = Color.White;

        private readonly Color NODE_SELECTED_BORDER_COLOR = Color.FromArgb(254, 212, 91);
        private readonly Color NODE_ON_BORDER_COLOR = Color.FromArgb(179, 215, 241);
        #endregion
        /// <summary>
        /// Designer setup runs first so the image list and OwnerDrawText mode exist before the
        /// styles are applied; double buffering plus painting everything in WM_PAINT reduces
        /// flicker from the custom node drawing.
        /// </summary>
        public TreeViewBase()
            : base()
        {

            this.InitializeComponent();
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer |   //双缓冲
                ControlStyles.AllPaintingInWmPaint,                   //禁止重绘背景
                true);
        }


        /// <summary>
        /// Runs only after the node has actually collapsed; the collapsed icon is set for both the
        /// normal and the selected state so that selecting the node does not show another image.
        /// </summary>
        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            // The && chain binds first, so a ContactType tag qualifies a node even if it is a
            // fixed node or not a TreeNodeBase.
            if (e.Node is TreeNodeBase && (e.Node as TreeNodeBase).IsGroupNode && !(e.Node is IFixedNode)
                || e.Node.Tag is ContactType)
            {
                int index = GetImageIndex("treeNodeCollapse");
                e.Node.SelectedImageIndex = index;
                e.Node.ImageIndex = index;

            }
        }

        /// <summary>
        /// Mirror of OnAfterCollapse that sets the expanded icon.
        /// </summary>
        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            if (e.Node is TreeNodeBase && (e.Node as TreeNodeBase).IsGroupNode && !(e.Node is IFixedNode)
                || e.Node.Tag is ContactType)
            {
                int index = GetImageIndex("treeNodeExpand");
                e.Node.SelectedImageIndex = index;
                e.Node.ImageIndex = index;
            }
        }
        //以此来控制treenode第二次单击无响应问题
        private TreeNode temNode = null;//存储展开时被单击节点
        /// <summary>
        /// A single left click on a group node or a ContactType-tagged node toggles it. temNode
        /// holds the clicked node only while Collapse runs, so OnBeforeCollapse can tell this
        /// click-driven collapse apart from collapses of other nodes; every other path clears it so
        /// no stale node blocks later collapses.
        /// </summary>
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                if ((e.Node is TreeNodeBase && (e.Node as TreeNodeBase).IsGroupNode)
                    || e.Node.Tag is ContactType)
                {
                    if (e.Node.IsExpanded)
                    {
                        // Set before collapsing; while it is set, OnBeforeCollapse cancels any
                        // collapse of a different node.
                        temNode = e.Node;
                        e.Node.Collapse();
                        temNode = null;
                    }
                    else
                    {
                        temNode = null;
                        e.Node.Expand();
                    } 
                }
                else
                {
                    temNode = null;
                }
            }
            else
            {
                temNode = null;
            }
            //任何右键操作隐藏同事名片
            if (e.Button == MouseButtons.Right && e.Clicks == 1)
            {
                // A single right click on a colleague node hides the shared ContactPersonCardForm
                // instance.
                if (e.Node is ColleagueNode)
                {
                    ContactPerson.ContactPersonCardForm.Instance.Hide();
                }
            }

        }
        /// <summary>
        /// Fixed nodes can never collapse. Cancel is set before base raises BeforeCollapse so
        /// subscribers see it, while the temNode check runs after base so it overrides any handler
        /// that cleared Cancel during a click-driven collapse.
        /// </summary>
        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            //跳过基本组节点的切换
            if (e.Node is IFixedNode)
            {
                e.Cancel = true;
            }
            base.OnBeforeCollapse(e);
            //是否响应单击的判断
            if (this.temNode != null && e.Node != this.temNode)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Chooses an icon index by node type, and the first matching check wins. Container nodes
        /// follow their expanded state, contact nodes go through GetContactNodeImage, and an
        /// unrecognised node gets 0. IndexOfKey ignores case, so "company" finds the "Company" key;
        /// a missing key gives -1.
        /// </summary>
        public int GetImageIndex(TreeNode node)
        {
            if (node is DepartmentRootNode)
            {//公司根节点 
                return imageList1.Images.IndexOfKey("company");
            }
            if (node is DepartmentFixedNode)
            {//公司虚拟节点
                return imageList1.Images.IndexOfKey("departNodeCtrl");
            }
            if (node is ChatterNode)
            {//会话节点
                var temp = node as ChatterNode;
                return GetContactNodeImage(temp.ChatterWrapper);
            }
            if (node is MessageManageTypeNode)
            {//信息管理
                var temp = node as MessageManageTypeNode;
                if (temp.IsExpanded == false)
                    return imageList1.Images.IndexOfKey("treeNodeCollapse");
                else
                    return imageList1.Images.IndexOfKey("treeNodeExpand");
            }
            if (node is WorkGroupTypeNode)
            {
                WorkGroupTypeNode n = node as WorkGroupTypeNode;
                if (n.IsExpanded == false)
                    return imageList1.Images.IndexOfKey("treeNodeCollapse");
                else
                    return imageList1.Images.IndexOfKey("treeNodeExpand");
            }
            if (node is DepartmentNode)
            {
                if (node.IsExpanded == false)
                    return imageList1.Images.IndexOfKey("treeNodeCollapse");

                return imageList1.Images.IndexOfKey("treeNodeExpand");
            }
            if (node is FrequentContactNode)
            {//常用联系人节点
                FrequentContactNode temp = node as FrequentContactNode;
                return GetContactNodeImage(temp.FrequentContact.ContactObject);
            }
            if (node is RecentContactNode)
            {//最近联系人节点
                RecentContactNode temp = node as RecentContactNode;
                return GetContactNodeImage(temp.RecentContact.ContactObject);
            }
            if (node is PrivateContactNode)
            {//私人联系人节点
                PrivateContactNode temp = node as PrivateContactNode;
                return GetContactNodeImage(temp.PrivateContact);

            }
            if (node is PublicContactNode)
            {//公共联系人节点
                PublicContactNode temp = node as PublicContactNode;
                return GetContactNodeImage(temp.PublicContact);
            }
            if (node is CompanyNode) {
                return imageList1.Images.IndexOfKey("contact_company");
            }
            if (node is WorkGroupNode)
            {
                return imageList1.Images.IndexOfKey("workgroup");
            }
            return 0;
        }
        /// <summary>
        /// 根据图片编码获取图片索引
        /// </summary>
        /// <param name="imgKey"></param>
        /// <returns></returns>
        protected int GetImageIndex(string imgKey)
        {
            // Returns -1 when no image has that key.
            return imageList1.Images.IndexOfKey(imgKey);
        }

        protected Image GetImage(string imgKey)
        {
            // Returns null when the key is absent.
            return imageList1.Images[imgKey];
        }
        /// <summary>
        /// 获取图标表示联系人图标
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        protected int GetContactNodeImage(IContactObject contact)
        {
            // Chatter wrappers, colleagues and friends get a sex-plus-status icon, private and
            // public contacts get a sex-only icon, and any other contact gets 0. A wrapper whose
            // Chatter is null falls back to its own Sex and the offline icon.
            if (contact is IChatterWrapper)
            {
                IChatterWrapper temp = contact as IChatterWrapper;
                if (temp.Chatter == null)
                    return GetContactNodeImage(temp.Sex, OnlineStatus.Offline);
                return GetContactNodeImage(temp.Chatter.Sex, temp.Chatter.OnlineState);
            }
            else if (contact is IColleague)
            {
                IColleague temp = contact as IColleague;
                // Colleagues and friends take sex from themselves but online state from their
                // Chatter.
                if (temp != null)
                    return GetContactNodeImage(temp.Sex, temp.Chatter.OnlineState);
            }
            else if (contact is IFriend)
            {
                IFriend temp = contact as IFriend;
                if (temp != null)
                    return GetContactNodeImage(temp.Sex, temp.Chatter.OnlineState);
            }
            else if (contact is IPrivateContact)
            {
                IPrivateContact temp = contact as IPrivateContact;
                return GetContactNodeImage(temp.Sex);
            }
            else if (contact is IPublicContact)
            {
                IPublicContact temp = contact as IPublicContact;
                return GetContactNodeImage(temp.Sex);
            }
            return 0;
        }
        /// <summary>
        /// 根据性别图片和在线状态获取节点索引
        /// </summary>
        /// <param name="sex"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        protected int GetContactNodeImage(Sex? sex, OnlineStatus? status)
        {
            // The key is a sex word followed by a status word: Female with Busy gives
            // "femaleBusy", index 31 in the designer list, and Male with a null status gives
            // "MaleOnline", which matches "maleOnline" because lookups ignore case. A null sex
            // leaves only the status word, and a status outside the four cases leaves only the sex
            // word.
            string key1 = string.Empty;
            int returnValue = 0;
            if (sex.HasValue)
            {
                key1 = (sex.Value == Sex.Male) ? "Male" : "female";
            }
            if (status.HasValue)
            {
                switch (status.Value)
                {
                    case OnlineStatus.Online:
                        key1 += "Online";
                        break;
                    case OnlineStatus.Busy:
                        key1 += "Busy";
                        break;
                    case OnlineStatus.Left:
                        key1 += "Left";
                        break;
                    case OnlineStatus.Offline:
                        key1 += "Offline";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                key1 += "Online";
            }
            returnValue = this.imageList1.Images.IndexOfKey(key1);
            return returnValue;

        }
        /// <summary>
        /// 根据性别获取联系人节点图标索引
        /// </summary>
        /// <param name="sex"></param>
        /// <returns></returns>
        private int GetContactNodeImage(Sex? sex)
        {
            // Sex-only icon: Male gives "contact_male" and any other Sex value gives
            // "contact_female".
            string key1 = string.Empty;
            int returnValue = 0;
            if (sex.HasValue)
            {
                key1 = (sex.Value == Sex.Male) ? "contact_male" : "contact_female";

            }
            returnValue = this.imageList1.Images.IndexOfKey(key1);
            return returnValue;

        }
        /// <summary>
        /// 构建右键菜单
        /// </summary>
        protected virtual void BuildContextMenu()
        {

        }
        /// <summary>
        /// 鼠标左键时选中节点
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Whatever node is under the pointer becomes selected for any mouse button, so a right
            // click also moves the selection before the callback and BuildContextMenu run. A press
            // on empty space returns early without calling base.
            TreeNode selectNode = HitTest(e.X, e.Y).Node;

            if (selectNode == null)
            {
                return;
            }
            this.SelectedNode = selectNode;
            if (buildContextMenuHandler != null)
            {
                buildContextMenuHandler(this.SelectedNode);
            }
            if (e.Button == MouseButtons.Right)
            {
                this.BuildContextMenu();

            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// DrawNode handler for OwnerDrawText mode that paints the background and text and then the
        /// icon of each visible node. Hot nodes also raise TreeNodeOnHotChanged on every paint. Any
        /// drawing exception is logged and shown in an error box rather than propagating out of the
        /// paint.
        /// </summary>
        private void TreeViewBase_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                if (!e.Node.IsVisible)
                {
                    return;
                }
                if ((e.State & TreeNodeStates.Hot) != 0)
                {
                    DrawNodeText(e.Node, e.Graphics, e.Bounds, true, (e.State & TreeNodeStates.Selected) != 0);
                    DrawNodeImage(e.Node, e.Graphics);
                    if (treeNodeOnHotChanged != null)
                    {
                        treeNodeOnHotChanged(e.Node, new EventArgs());
                    }
                }
                else
                {
                    DrawNodeText(e.Node, e.Graphics, e.Bounds, false, (e.State & TreeNodeStates.Selected) != 0);
                    DrawNodeImage(e.Node, e.Graphics);
                }
            }
            catch (Exception ex)
            {
                LogManager.AddError(ex.Message, ex);
                MessageBoxHelper.ShowError(null, ex.Message);
            }

        }
        private void DrawNodeText(TreeNode node, Graphics g, Rectangle nodeRec, bool isHot, bool isSelected)
        {
            // Falls back to the control's font when the node has none of its own.
            Font font = node.NodeFont;
            if (font == null)
            {
                font = this.Font;
            }
            string text = node.Text;
            SizeF textSize = g.MeasureString(text, font);
            // Centres the measured text in the row and adds 1 pixel; for example Y 40, height 20
            // and text height 15 give 40 + 2.5 + 1 = 43.5.
            float nodeTextThrottle = ((float)nodeRec.Y + ((float)(nodeRec.Height - textSize.Height) / 2F)) + 1;
            float nodeTextLeft = this.NodeTextLeftLocation(node);
            SolidBrush newNodeBg;
            Brush nodeTextBrush = new SolidBrush(Color.Black);
            // The selected colour beats the hover colour; only nodes that are neither hot nor
            // selected get white.
            if (isHot)//画浅蓝色背景
            {
                if (isSelected)
                {
                    newNodeBg = new SolidBrush(this.NODE_SELECTED_COLOR);
                }
                else
                {
                    newNodeBg = new SolidBrush(this.NODE_ON_COLOR);
                }
            }
            else if (isSelected)//画选中色
            {
                newNodeBg = new SolidBrush(this.NODE_SELECTED_COLOR);
            }
            else //白色
            {
                newNodeBg = new SolidBrush(this.NODE_NORMAL_COLOR);
            }

            // Stretches the fill from x 0 across the full control width so the highlight covers
            // the whole row, not just the text box.
            if (nodeRec.X > 0)
            {
                nodeRec = new Rectangle(0, nodeRec.Y, node.TreeView.Width, nodeRec.Height);
            }
            g.FillRectangle(newNodeBg, nodeRec);

            // Text that contains the splitter is drawn in two colours: the part before it in
            // black, and the splitter plus the rest in gray.
            if (text.Contains(TreeConst.NODE_TEXT_SPLITER))
            {
                int pos = text.IndexOf(TreeConst.NODE_TEXT_SPLITER);
                string prefixtext = text.Substring(0, pos);
                string suffixtext = text.Substring(pos);
                g.DrawString(prefixtext, font, nodeTextBrush, new PointF(nodeTextLeft, nodeTextThrottle));
                // The gray part is placed so that it ends where the full measured text ends: left
                // plus full width minus suffix width, for example 10 + 100 - 30 = 80.
                nodeTextLeft = nodeTextLeft + textSize.Width - g.MeasureString(suffixtext, font).Width;
                SolidBrush myBrush = new SolidBrush(Color.Gray);
                try
                {
                    g.DrawString(suffixtext, font, myBrush, new PointF(nodeTextLeft, nodeTextThrottle));
                }
                finally
                {
                    if (myBrush != null)
                        myBrush.Dispose();
                }
            }
            else
            {
                g.DrawString(text, font, nodeTextBrush, new PointF(nodeTextLeft, nodeTextThrottle));
            }
            nodeTextBrush.Dispose();
            newNodeBg.Dispose();
        }

        /// <summary>
        /// The icon goes left of the text bounds with a 3 pixel gap and is centred vertically; an
        /// ImageIndex of 0 or below draws image 0. With CheckBoxes on, the check image from
        /// imageList1 is drawn further left, past a slot as wide as the image list's images and a 2
        /// pixel gap.
        /// </summary>
        protected virtual void DrawNodeImage(TreeNode node, Graphics g)
        {

            if (this.ImageList != null)
            {
                System.Drawing.Rectangle nodeRec = node.Bounds;
                Size imageSize = this.ImageList.ImageSize;
                g.DrawImage(this.ImageList.Images[((node.ImageIndex > 0) ? node.ImageIndex : 0)], (float)(nodeRec.X - imageSize.Width - 3), nodeRec.Y + ((nodeRec.Height - imageSize.Height) / 2F));
            }
            if (this.CheckBoxes)
            {
                System.Drawing.Image checkImg = node.Checked ? this.GetImage("checkBox") : this.GetImage("uncheckBox");   
                    int left = node.Bounds.X - this.ImageList.ImageSize.Width - 2 - checkImg.Width;
                    int top = node.Bounds.Y + ((node.Bounds.Height - checkImg.Height) / 2) - 1;          
                    g.DrawImage(checkImg, left, top);   
            }
        }
        /// <summary>
        /// Text start used by DrawNodeText; the default is the node's own bounds, and derived trees
        /// can shift it.
        /// </summary>
        protected virtual float NodeTextLeftLocation(TreeNode node)
        {
            return node.Bounds.X;
        }
        /// <summary>
        /// 删除一个无子结点的父亲结点
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="tn"></param>
        public void RemoveEmptyParentNode(TreeNode parentNode, TreeNode tn)
        {
            // Removes tn from parentNode only when tn has no children; otherwise nothing changes.
            if (tn.Nodes.Count == 0)
            {
                parentNode.Nodes.Remove(tn);
            }
        }
        /// <summary>
        /// 删除一个无子结点的父亲结点
        /// </summary>
        /// <param name="tn"></param>
        public void RemoveEmptyParentNode(TreeNode tn)
        {
            // Same rule for a top-level node, which is removed from the tree's root collection.
            if (tn.Nodes.Count == 0)
            {
                Nodes.Remove(tn);
            }
        }
        /// <summary>
        /// 计算子节点数
        /// </summary>
        /// <param name="tn"></param>
        /// <returns></returns>
        public int GetChildNodeCount(TreeNode tn)
        {
            // Sums the number in brackets in each child's text, so "Sales [12]" and "HR [3]" give
            // 15. Text without '[' throws IndexOutOfRangeException, a non-numeric value throws
            // FormatException, and a value outside the Int16 range throws OverflowException.
            int count = 0;
            foreach (TreeNode tnchild in tn.Nodes)
            {
                String s = tnchild.Text;
                count += Convert.ToInt16(s.Split('[')[1].Split(']')[0]);
            }
            return count;
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeViewBase));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "treeNodeCollapse");
            this.imageList1.Images.SetKeyName(1, "treeNodeExpand");
            this.imageList1.Images.SetKeyName(2, "closeFolder");
            this.imageList1.Images.SetKeyName(3, "openFolder");
            this.imageList1.Images.SetKeyName(4, "femaleOnline1");
            this.imageList1.Images.SetKeyName(5, "femaleBusy1");
            this.imageList1.Images.SetKeyName(6, "femaleLeft1");
            this.imageList1.Images.SetKeyName(7, "femaleOffline1");
            this.imageList1.Images.SetKeyName(8, "maleOnline1");
            this.imageList1.Images.SetKeyName(9, "maleBusy1");
            this.imageList1.Images.SetKeyName(10, "maleLeft1");
            this.imageList1.Images.SetKeyName(11, "maleOffline1");
            this.imageList1.Images.SetKeyName(12, "MsgArrival");
            this.imageList1.Images.SetKeyName(13, "addressBook");
            this.imageList1.Images.SetKeyName(14, "group");
            this.imageList1.Images.SetKeyName(15, "departNodeCtrl");
            this.imageList1.Images.SetKeyName(16, "addressBookClose");
            this.imageList1.Images.SetKeyName(17, "addressBookOpen");
            this.imageList1.Images.SetKeyName(18, "uncheckBox");
            this.imageList1.Images.SetKeyName(19, "checkBox");
            this.imageList1.Images.SetKeyName(20, "message");
            this.imageList1.Images.SetKeyName(21, "contact");
            this.imageList1.Images.SetKeyName(22, "contact_female");
            this.imageList1.Images.SetKeyName(23, "contact_male");
            this.imageList1.Images.SetKeyName(24, "contact_company");
            this.imageList1.Images.SetKeyName(25, "maleLeft");
            this.imageList1.Images.SetKeyName(26, "maleOnline");
            this.imageList1.Images.SetKeyName(27, "maleBusy");
            this.imageList1.Images.SetKeyName(28, "maleOffline");
            this.imageList1.Images.SetKeyName(29, "femaleOffline");
            this.imageList1.Images.SetKeyName(30, "femaleOnline");
            this.imageList1.Images.SetKeyName(31, "femaleBusy");
            this.imageList1.Images.SetKeyName(32, "femaleLeft");
            this.imageList1.Images.SetKeyName(33, "workgroup");
            this.imageList1.Images.SetKeyName(34, "workgroup1");
            this.imageList1.Images.SetKeyName(35, "Company");
            // 
            // TreeViewBase
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.FullRowSelect = true;
            this.HotTracking = true;
            this.ImageIndex = 12;
            this.ImageList = this.imageList1;
            this.ItemHeight = 20;
            this.LineColor = System.Drawing.Color.Black;
            this.SelectedImageIndex = 12;
            this.ShowLines = false;
            this.ShowPlusMinus = false;
            this.ShowRootLines = false;
            this.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.TreeViewBase_DrawNode);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
