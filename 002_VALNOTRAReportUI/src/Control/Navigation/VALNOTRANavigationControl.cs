using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.UI.Control.Navigation
{
    /// <summary>
    /// 导航栏：有效账户（其下是该账户的单账户项目）和多账户项目组成的树。
    /// 选中的节点写入 CacheManager.CurrentNode，并通过 FocusedNodeChanged 通知主窗体。
    /// </summary>
    public class VALNOTRANavigationControl : UserControl
    {
        /// <summary>
        /// 树的一行：ID/ParentID 把单账户项目挂在它的账户下，ImageIndex 取自 NavigationNode
        /// </summary>
        private class NavigationItem
        {
            public NavigationItem(NavigationNode node)
            {
                Node = node;
            }

            public NavigationNode Node { get; set; }

            /// <summary>
            /// Tree key: accounts are "A{engine}_{id}" and projects are "P{id}".
            /// </summary>
            public string ID
            {
                get { return KeyOf(Node); }
            }

            /// <summary>
            /// Accounts and multi-account projects return null and sit at the root. A
            /// single-account project returns its account's ID, which hangs it under that account.
            /// </summary>
            public string ParentID
            {
                get
                {
                    if (Node.Type == NodeType.SingleAccountProject)
                    {
                        return AccountKey(Node.Project.AccountId, Node.Project.SearchType);
                    }
                    return null;
                }
            }

            public string Name
            {
                get { return Node.Name; }
            }

            public int ImageIndex
            {
                get { return Node.ImageIndex; }
            }
        }

        private TreeList treeList;
        private TreeListColumn columnName;
        private ImageList imageList;
        /// <summary>
        /// After RefreshControl this same list object is the TreeList DataSource, so Add and
        /// RemoveAll on it show up after RefreshDataSource.
        /// </summary>
        private List<NavigationItem> items = new List<NavigationItem>();
        private bool refreshing;

        /// <summary>
        /// 选中的节点改变（没有节点时为 null）
        /// </summary>
        public event Action<NavigationNode> FocusedNodeChanged;

        public VALNOTRANavigationControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.treeList = new TreeList();
            this.columnName = new TreeListColumn();
            this.imageList = new ImageList();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList：0 其他账户，1 单账户项目，2 多账户项目，3 百度账户，4 360账户
            // 
            this.imageList.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.Images.Add(Properties.Resources.ObjectAccount_16);
            this.imageList.Images.Add(Properties.Resources.ObjectPlan_16);
            this.imageList.Images.Add(Properties.Resources.ObjectPlan_16);
            this.imageList.Images.Add(Properties.Resources.ObjectAccount_16);
            this.imageList.Images.Add(Properties.Resources.ObjectAccount_16);
            // 
            // columnName
            // 
            this.columnName.Caption = "名称";
            this.columnName.FieldName = "Name";
            this.columnName.Name = "columnName";
            this.columnName.Visible = true;
            this.columnName.VisibleIndex = 0;
            // 
            // treeList
            // 
            this.treeList.Columns.AddRange(new TreeListColumn[] { this.columnName });
            this.treeList.Dock = DockStyle.Fill;
            this.treeList.KeyFieldName = "ID";
            this.treeList.ParentFieldName = "ParentID";
            this.treeList.ImageIndexFieldName = "ImageIndex";
            this.treeList.Name = "treeList";
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.SelectImageList = this.imageList;
            this.treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
            // 
            // VALNOTRANavigationControl
            // 
            this.Controls.Add(this.treeList);
            this.Name = "VALNOTRANavigationControl";
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 按缓存重建整棵树，并通知一次当前选中的节点
        /// </summary>
        public void RefreshControl()
        {
            List<NavigationItem> list = new List<NavigationItem>();
            foreach (var account in CacheManager.ValidAccounts)
            {
                list.Add(new NavigationItem(new NavigationNode(account)));
                foreach (var project in CacheManager.GetSingleProject(account.ID, account.SeachEngineType))
                {
                    list.Add(new NavigationItem(new NavigationNode(project)));
                }
            }
            foreach (var project in CacheManager.GetMultiProject())
            {
                list.Add(new NavigationItem(new NavigationNode(project)));
            }

            // Binding a new DataSource can move the focus several times. The flag mutes those
            // events, so exactly one notification follows.
            refreshing = true;
            try
            {
                items = list;
                treeList.DataSource = items;
                treeList.ExpandAll();
            }
            finally
            {
                refreshing = false;
            }
            OnFocusedNodeChanged();
        }

        /// <summary>
        /// 加入一个账户或项目节点（单账户项目挂在它的账户下）
        /// </summary>
        public void AddNavigationObject(NavigationNode node)
        {
            items.Add(new NavigationItem(node));
            RefreshTree();
        }

        /// <summary>
        /// 删除节点；删除账户时一并删除其下的项目节点
        /// </summary>
        public void RemoveNavigationNode(NavigationNode node)
        {
            string key = KeyOf(node);
            // Matching on ParentID also removes an account's single-account projects. A project
            // key is never a ParentID, so removing a project drops only that project.
            items.RemoveAll(item => item.ID == key || item.ParentID == key);
            RefreshTree();
        }

        /// <summary>
        /// 用编辑后的项目（或账户）替换同一 ID 的节点；它是选中的节点时再通知一次（如报告随改名更新）
        /// </summary>
        public void RefreshNavigationNode(NavigationNode node)
        {
            string key = KeyOf(node);
            foreach (var item in items.Where(item => item.ID == key))
            {
                // The item objects are kept and only their Node is swapped, so the tree keeps its
                // rows for that key.
                item.Node = node;
            }
            RefreshTree();
            // Only a focused row with the same key gets this extra notice. Other focus changes
            // arrive through treeList_FocusedNodeChanged.
            NavigationItem focused = treeList.GetDataRecordByNode(treeList.FocusedNode) as NavigationItem;
            if (focused != null && focused.ID == key)
            {
                OnFocusedNodeChanged();
            }
        }

        private void RefreshTree()
        {
            treeList.RefreshDataSource();
            treeList.ExpandAll();
        }

        private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (!refreshing)
            {
                OnFocusedNodeChanged();
            }
        }

        private void OnFocusedNodeChanged()
        {
            NavigationItem item = treeList.GetDataRecordByNode(treeList.FocusedNode) as NavigationItem;
            // This is set before the event fires, so handlers can read CacheManager.CurrentNode.
            CacheManager.CurrentNode = item == null ? null : item.Node;
            if (FocusedNodeChanged != null)
            {
                FocusedNodeChanged(CacheManager.CurrentNode);
            }
        }

        private static string KeyOf(NavigationNode node)
        {
            // Every node type other than Account is keyed as a project.
            if (node.Type == NodeType.Account)
            {
                return AccountKey(node.Account.ID, node.Account.SeachEngineType);
            }
            return "P" + node.Project.Id;
        }

        private static string AccountKey(long accountId, SearchEngineType type)
        {
            // The engine is part of the key, so accounts with the same ID under different engines
            // stay apart. For example, engine value 1 and ID 12 give "A1_12".
            return string.Format("A{0}_{1}", (int)type, accountId);
        }
    }
}
