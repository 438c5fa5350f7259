/*
 * Builds and maintains the keyword-picking tree for the auto-bid control, plus the grid that lists
 * the current task's words. ResetAddingTreeData loads the account, its plans, units and monitor
 * folders on a background thread into a per-account node cache, then binds the result to
 * treeListAddingWord. Checking or unchecking a node adds or removes the matching keywords from the
 * current task. ResetVALNOTRANodeCheckState and ResetFolderNodeCheckState recompute every check
 * box from the task's word counts and wordSource. ResetAutoBidWordsData loads the task's words the
 * same way, waits until IsResetingAddingTree clears, then binds the grid and refreshes the tree's
 * check state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using VALNOTRA.API.Service;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Baidu.Medical.UI.Forms;
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using VALNOTRA.CrawlerEngine.Service;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Medical.Material;
using VALNOTRA.Baidu.Medical.UI.Properties;
using VALNOTRA.Common;
using System.Xml.Serialization;
using VALNOTRA.AutoBid.Engine;
using VALNOTRA.Medical.Model;
using VALNOTRA.Internal.Permission;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    public partial class AutoBidControl : XtraUserControl
    {
        /// <summary>
        /// Rebuilds the tree for CurrentAccount, doing nothing when the account is unchanged unless
        /// isForeRefresh is true. The refresh button passes true, which also skips the per-account
        /// cache and reloads from LocalDataBLL.
        /// </summary>
        public void ResetAddingTreeData(bool isForeRefresh = false)
        {
            // Comparing against lastTreeAccountId is what lets repeated calls for the same account
            // skip a reload.
            if (!isForeRefresh && CurrentAccount.ID == lastTreeAccountId) { return; }

            this.lastTreeAccountId = CurrentAccount.ID;
            // Only one tree load should run at a time; a cancelled load's completion callback sees
            // IsCancelled and leaves the tree alone.
            if (accountTreeThread != null && accountTreeThread.Status == CustomThreadStatus.Started)
            {
                accountTreeThread.Cancel();
            }

            // While this flag is true, the word loader in ResetAutoBidWordsData sleeps. It is
            // cleared only in the completion branch that applies the result.
            IsResetingAddingTree = true;
            // Each account gets its own cached node list, created once and refilled by every full
            // load of that account.
            if (!dicAddingTreeSourse.ContainsKey(lastTreeAccountId))
            {
                dicAddingTreeSourse.Add(lastTreeAccountId, new List<CustomAddingTreeNode>());
            }

            // The grid's bound list is emptied here, and the new content is copied into it when
            // the load completes.
            this.accountTreeSource.Clear();
#pragma warning disable
            // Locals are captured so the background work and the completion callback see this
            // call's account even if CurrentAccount or lastTreeAccountId change meanwhile.
            var currentAccountId = lastTreeAccountId;
            var currentAccount = CurrentAccount;
            var cachedNodes = dicAddingTreeSourse[currentAccountId];
            // Nodes are built in a list owned by this load and are copied into the bound list on
            // completion.
            var loadedNodes = new List<CustomAddingTreeNode>();
            this.accountTreeThread = 
                CustomThread.Start(
                "load account tree",
                ()=> 
                {
                    // The cached list is shared by every load of the same account, so it is only
                    // read or replaced under its own lock.
                    lock (cachedNodes)
                    {
                        // A cached load copies the nodes and skips every LocalDataBLL query. An
                        // account that produced no nodes leaves the cache empty, so it is queried
                        // again next time.
                        if (!isForeRefresh && cachedNodes.Any())
                        {
                            loadedNodes.AddRange(cachedNodes);
                            return;
                        }
                    }

                    // The account node is added only when the account has at least one plan, so an
                    // account with no plans shows only the monitor-folder branch, if any.
                    var Planlist = LocalDataBLL.Default.GetAllPlan(currentAccountId);
                    if (Planlist != null && Planlist.Any())
                    {
                        loadedNodes.Add(new CustomAddingTreeNode(currentAccount,0));
                        foreach (var plan in Planlist)
                        {
                            // Plan status codes: Paused and any unlisted status give 1; Deleted,
                            // Locked and Other give 2.
                            var status = 1;
                            switch (plan.MedicalStatus)
                            {
                                case MedicalPlanStatus.Paused:
                                    status = 1;
                                    break;
                                case MedicalPlanStatus.Deleted:
                                case MedicalPlanStatus.Locked:
                                case MedicalPlanStatus.Other:
                                    status = 2;
                                    break;
                            }

                            loadedNodes.Add(new CustomAddingTreeNode(plan, status));
                        }

                        // Units and their keyword counts are fetched only when plans exist, and
                        // the count map is fetched whether or not any units come back.
                        var unitList = LocalDataBLL.Default.GetAllUnit(currentAccountId);
                        var dicWordsCount = LocalDataBLL.Default.GetUnitKeywordCount(currentAccountId);
                        if (unitList != null && unitList.Any())
                        {
                            foreach (var unit in unitList)
                            {
                                // Unit status codes: Paused gives 2, Deleted, Locked and Other
                                // give 3, and any unlisted status keeps 1.
                                var unitStatus = 1;
                                switch (unit.MedicalStatus)
                                {
                                    case MedicalUnitStatus.Paused:
                                        unitStatus = 2;
                                        break;
                                    case MedicalUnitStatus.Deleted:
                                    case MedicalUnitStatus.Locked:
                                        unitStatus = 3;
                                        break;
                                    case MedicalUnitStatus.Other:
                                        unitStatus = 3;
                                        break;
                                }
                                var unitNode = new CustomAddingTreeNode(unit, unitStatus);
                                // A unit with no entry in the count map keeps the WordsCount it
                                // was built with. ResetVALNOTRANodeCheckState treats a count of 0 as
                                // unchecked.
                                if (dicWordsCount != null && dicWordsCount.ContainsKey(unit.ID))
                                {
                                    unitNode.WordsCount = dicWordsCount[unit.ID];
                                }
                                loadedNodes.Add(unitNode);
                            }
                        }

                    }

                    // The root's Id is the negated account ID, so for account 42 it is -42. It is
                    // created even when there are no folders but added to the tree only if folders
                    // exist.
                    var monitorRoot = new VALNOTRAMonitorFolderRoot();
                    monitorRoot.Id = -currentAccountId;
                    monitorRoot.Name = "监控文件夹";

                    var lstMonitorFolder = LocalDataBLL.Default.GetMonitorFolders(currentAccountId);
                    if (lstMonitorFolder != null && lstMonitorFolder.Any())
                    {
                        CustomAddingTreeNode monitorRootNode = new CustomAddingTreeNode(monitorRoot, 0, 5);
                        loadedNodes.Add(monitorRootNode);
                        foreach (var monitorfolder in lstMonitorFolder)
                        {
                            // Each folder node is given the root node's ID as its second argument,
                            // placing it under the monitor-folder root.
                            loadedNodes.Add(new CustomAddingTreeNode(monitorfolder, monitorRootNode.ID, 6));
                        }
                    }

                    // The cache is replaced, not appended to, so a forced reload drops nodes that
                    // no longer exist in local data.
                    lock (cachedNodes)
                    {
                        cachedNodes.Clear();
                        cachedNodes.AddRange(loadedNodes);
                    }

            }, arg => 
                {
                    // A result is applied only if the load was not cancelled and the user has not
                    // switched to another account since it started. Otherwise the bound list stays
                    // empty from the Clear above.
                    if (!arg.IsCancelled && currentAccountId == lastTreeAccountId)
                    {
                        if (arg.Exception == null)
                        {
                            // Cleared again because a cancelled or stale load may have run between
                            // this load's start and its end.
                            this.accountTreeSource.Clear();
                            this.accountTreeSource.AddRange(loadedNodes);
                            treeListAddingWord.DataSource = this.accountTreeSource;
                            treeListAddingWord.RefreshDataSource();
                            // Only top-level nodes are expanded; their children keep the tree's
                            // default expansion.
                            foreach (TreeListNode node in treeListAddingWord.Nodes)
                            {
                                node.Expanded = true;
                            }
                        }
                        else
                        {
                            LogHandlerService.DefaultLogger.WriteLog(arg.Exception);
                        }
                        IsResetingAddingTree = false;
                    }
                });
#pragma warning restore
        }

        /// <summary>
        /// Recomputes every check box from the task's current words. Each top-level node is routed
        /// to a recomputation method by isVALNOTRAObject.
        /// </summary>
        void RefreshAddingTreeNodeCheckState()
        {
            CustomAddingTreeNode node;
            // Top-level nodes are either the account (VALNOTRA object) or the monitor-folder root. Each
            // kind is recomputed by its own rules.
            foreach (TreeListNode planNode in treeListAddingWord.Nodes)
            {
                node = treeListAddingWord.GetDataRecordByNode(planNode) as CustomAddingTreeNode;
                if (node.isVALNOTRAObject)
                {
                    ResetVALNOTRANodeCheckState(planNode);
                }
                else
                {
                    ResetFolderNodeCheckState(planNode);
                }
            }
        }

        /// <summary>
        /// Derives check states bottom-up: unit from word counts, plan from its units, account from
        /// its plans. A unit compares GetWordCountGroups()[unit ID], the task's words for that
        /// unit, with WordsCount. With WordsCount 10, a value of 4 gives Indeterminate and 10 or 12
        /// gives Checked. A missing entry or either value 0 gives Unchecked.
        /// </summary>
        private void ResetVALNOTRANodeCheckState(TreeListNode accountNode)
        {
            var dic = GetWordCountGroups();
            int checkCount = 0;
            int unCheckCount = 0;

            foreach (TreeListNode planNode in accountNode.Nodes)
            {
                if (planNode.Nodes.Count > 0)
                {
                    int count = 0;
                    int unCount = 0;

                    CustomAddingTreeNode node;
                    foreach (TreeListNode unitNode in planNode.Nodes)
                    {
                        node = treeListAddingWord.GetDataRecordByNode(unitNode) as CustomAddingTreeNode;
                        // Indeterminate units are counted in neither tally, so any one of them
                        // stops the plan from being fully checked or fully unchecked.
                        if (dic != null && dic.ContainsKey(node.ID))
                        {
                            if (node.WordsCount == 0 || dic[node.ID] == 0)
                            {
                                unitNode.Checked = false;
                                unCount++;
                                continue;
                            }

                            if (dic[node.ID] >= node.WordsCount)
                            {
                                unitNode.Checked = true;
                                count++;
                                continue;
                            }

                            unitNode.CheckState = CheckState.Indeterminate;
                        }
                        else
                        {
                            unitNode.Checked = false;
                            unCount++;
                            continue;
                        }
                    }

                    // For a plan with three units, two checked and one unchecked, neither tally
                    // reaches 3 and the plan becomes Indeterminate. The account then cannot reach
                    // either tally either.
                    if (count == planNode.Nodes.Count)
                    {
                        planNode.Checked = true;
                        checkCount++;
                        continue;
                    }
                    if (unCount == planNode.Nodes.Count)
                    {
                        planNode.Checked = false;
                        unCheckCount++;
                        continue;
                    }
                    planNode.CheckState = CheckState.Indeterminate;
                }
                else
                {
                    // A plan with no unit rows is treated as unchecked.
                    planNode.Checked = false;
                    unCheckCount++;
                }
            }

            // An account with no plan rows is always unchecked.
            if (accountNode.Nodes.Count == 0)
            {
                accountNode.Checked = false;
                return;
            }
            if (checkCount == accountNode.Nodes.Count)
            {
                accountNode.Checked = true;
                return;
            }
            if (unCheckCount == accountNode.Nodes.Count)
            {
                accountNode.Checked = false;
                return;
            }
            accountNode.CheckState = CheckState.Indeterminate;
        }

        /// <summary>
        /// Recomputes monitor folders by checking each of a folder's keyword IDs against
        /// wordSource, the task's loaded word list. For IDs [1, 2, 3] with only 1 and 3 in
        /// wordSource, checks is 2 and unChecks is 1, so the folder is Indeterminate. The root is
        /// then derived from its folders the same way as an account node.
        /// </summary>
        void ResetFolderNodeCheckState(TreeListNode folderRootNode)
        {
            var dic = GetWordCountGroups();
            int checkCount = 0, unCheckCount = 0;

            foreach (TreeListNode folder in folderRootNode.Nodes)
            {
                var folderNode = treeListAddingWord.GetDataRecordByNode(folder) as CustomAddingTreeNode;
                // Children whose record is a plan-tree object are skipped and counted in neither
                // tally.
                if (!folderNode.isVALNOTRAObject)
                {
                    int checks = 0, unChecks = 0;
                    // A folder with null or empty KeywordIds goes to the unchecked branch below.
                    int count = folderNode.MonitorFolder.KeywordIds == null ? 0 : folderNode.MonitorFolder.KeywordIds.Count();
                    if (count > 0)
                    {
                        foreach (var id in folderNode.MonitorFolder.KeywordIds)
                        {
                            // Each ID is searched linearly in wordSource, and a duplicate ID is
                            // counted once per occurrence, matching count.
                            if (wordSource.Any(w => w.KeywordId == id))
                            {
                                checks++;
                            }
                            else
                            {
                                unChecks++;
                            }
                        }

                        if (checks == count)
                        {
                            folder.Checked = true;
                            checkCount++;
                        }
                        else if (unChecks == count)
                        {
                            folder.Checked = false;
                            unCheckCount++;
                        }
                        else
                        {
                            folder.CheckState = CheckState.Indeterminate;
                        }
                    }
                    else
                    {
                        folder.Checked = false;
                        unCheckCount++;
                    }
                }
            }

            if (folderRootNode.Nodes.Count == 0)
            {
                folderRootNode.Checked = false;
                return;
            }
            if (checkCount == folderRootNode.Nodes.Count)
            {
                folderRootNode.Checked = true;
                return;
            }
            if (unCheckCount == folderRootNode.Nodes.Count)
            {
                folderRootNode.Checked = false;
                return;
            }
            folderRootNode.CheckState = CheckState.Indeterminate;
        }

        /// <summary>
        /// Responds to a check-box change that BeforeCheckNode has already reduced to Checked or
        /// Unchecked. Unchecking removes the node's words, pushes Unchecked down to descendants and
        /// up to ancestors, then recomputes the other kind of top-level branch, since it reflects
        /// the same task word list.
        /// </summary>
        private void treeListAccount_AfterCheckNode(object sender, NodeEventArgs e)
        {
            bool result = true;
            if (e.Node.CheckState == CheckState.Unchecked)
            {
                // Words are removed before the check states are changed.
                RemoveWordsFromAccountTree(e.Node);
                SetCheckedChildNodes(e.Node, e.Node.CheckState);
                SetCheckedParentNodes(e.Node, e.Node.CheckState);
                var tla = treeListAddingWord.GetDataRecordByNode(e.Node) as CustomAddingTreeNode;
                foreach (TreeListNode plan in treeListAddingWord.Nodes)
                {
                    var dtla = treeListAddingWord.GetDataRecordByNode(plan) as CustomAddingTreeNode;
                    if (tla.isVALNOTRAObject != dtla.isVALNOTRAObject)
                    {
                        if (dtla.isVALNOTRAObject)
                        {
                            ResetVALNOTRANodeCheckState(plan);
                        }
                        else
                        {
                            ResetFolderNodeCheckState(plan);
                        }
                    }
                }
            }
            else
            {
                // When AddWordsToTask reports failure, the box is restored to the state captured
                // in BeforeCheckNode, so the tree keeps matching the task.
                result = AddWordsFromAccountTree(e.Node);
                if (!result)
                {
                    e.Node.CheckState = previousCheckState;
                }
            }
        }

        /// <summary>
        /// Turns the tri-state box into a two-way toggle: Checked goes to Unchecked, and Unchecked
        /// or Indeterminate goes to Checked. The old state is stored so AfterCheckNode can roll
        /// back.
        /// </summary>
        private void treeListAccount_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            var node = treeListAddingWord.GetDataRecordByNode(e.Node) as CustomAddingTreeNode;
            previousCheckState = e.PrevState;
            e.State = e.PrevState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
        }


        /// <summary>
        /// Recursively sets the state on descendants. Only a child whose state differs is changed
        /// and descended into, so the subtree of a child already at the target state is left as it
        /// is.
        /// </summary>
        void SetCheckedChildNodes(TreeListNode node, CheckState check)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (node.Nodes[i].CheckState != check)
                {
                    node.Nodes[i].CheckState = check;
                    SetCheckedChildNodes(node.Nodes[i], check);
                }

            }
        }

        /// <summary>
        /// Walks up to the root. A parent becomes Indeterminate if any of its children differ from
        /// check, otherwise it takes check. Every level compares against the same check value. With
        /// siblings A Unchecked and B Checked and check Unchecked, the parent becomes
        /// Indeterminate, and so does the grandparent, since that Indeterminate child differs from
        /// Unchecked.
        /// </summary>
        void SetCheckedParentNodes(TreeListNode node, CheckState check)
        {
            if (node.ParentNode != null)
            {
                bool b = false;
                for (int i = 0; i < node.ParentNode.Nodes.Count; i++)
                {
                    CheckState cs = node.ParentNode.Nodes[i].CheckState;
                    if (!check.Equals(cs))
                    {
                        b = !b;
                        break;
                    }
                }
                node.ParentNode.CheckState = b ? CheckState.Indeterminate : check;
                SetCheckedParentNodes(node.ParentNode, check);
            }
        }

        /// <summary>
        /// Chooses the keyword query from the node kind and passes the result to AddWordsToTask
        /// with its second argument true. A plan or unit filters by its own ID, the account node
        /// fetches every keyword of CurrentAccount, and a folder uses its KeywordIds. When no IDs
        /// are found, wordList stays null and is still passed on.
        /// </summary>
        private bool AddWordsFromAccountTree(TreeListNode node)
        {
            var n = treeListAddingWord.GetDataRecordByNode(node) as CustomAddingTreeNode;
            List<VALNOTRAWordData> wordList = null;
            if (n.isVALNOTRAObject && n.VALNOTRAObject is VALNOTRAPlanData)
            {
                wordList =
                        LocalDataBLL.Default.GetKeywordByCondition(CurrentAccount.ID, new List<long>() { n.ID }, null);
            }
            else if (n.isVALNOTRAObject && n.VALNOTRAObject is VALNOTRAUnitData)
            {
                wordList =
                    LocalDataBLL.Default.GetKeywordByCondition(CurrentAccount.ID, null, new List<long>() { n.ID });
            }
            else if (n.isVALNOTRAObject && n.VALNOTRAObject is VALNOTRAAccountData)
            {
                wordList =
                    LocalDataBLL.Default.GetKeywordByCondition(CurrentAccount.ID, null, null);
            }
            else if (!n.isVALNOTRAObject && !(n.MonitorFolder is VALNOTRAMonitorFolderRoot))
            {
                List<long> ids = new List<long>();
                if (n.MonitorFolder.KeywordIds != null && n.MonitorFolder.KeywordIds.Any())
                {
                    ids.AddRange(n.MonitorFolder.KeywordIds);
                }

                if (ids.Any())
                {
                    wordList =
                        LocalDataBLL.Default.GetKeywordByCondition(CurrentAccount.ID, ids);
                }
            }
            else if (!n.isVALNOTRAObject && n.MonitorFolder is VALNOTRAMonitorFolderRoot)
            {
                // The folder root gathers the keyword IDs of all child folders. An ID listed in
                // two folders is added twice before the query.
                List<long> ids = new List<long>();
                CustomAddingTreeNode folderNode;
                foreach (TreeListNode f in node.Nodes)
                {
                    folderNode = treeListAddingWord.GetDataRecordByNode(f) as CustomAddingTreeNode;
                    if (folderNode != null && folderNode.MonitorFolder.KeywordIds != null &&
                        folderNode.MonitorFolder.KeywordIds.Any())
                    {
                        ids.AddRange(folderNode.MonitorFolder.KeywordIds);
                    }
                }
                if (ids.Any())
                {
                    wordList=
                        LocalDataBLL.Default.GetKeywordByCondition(CurrentAccount.ID, ids);
                }
            }

            return AddWordsToTask(wordList, true);
        }

        /// <summary>
        /// Selects keywords the same way as AddWordsFromAccountTree. Unlike adding,
        /// RemoveWordsFromTask is called only when the query returns at least one word.
        /// </summary>
        private void RemoveWordsFromAccountTree(TreeListNode node)
        {
            var n = treeListAddingWord.GetDataRecordByNode(node) as CustomAddingTreeNode;
            List<VALNOTRAWordData> wordList = null;
            if (n.isVALNOTRAObject && n.VALNOTRAObject is VALNOTRAPlanData)
            {
                wordList =
                        LocalDataBLL.Default.GetKeywordByCondition(CurrentAccount.ID, new List<long>() { n.ID }, null);
            }
            else if (n.isVALNOTRAObject && n.VALNOTRAObject is VALNOTRAUnitData)
            {
                wordList =
                    LocalDataBLL.Default.GetKeywordByCondition(CurrentAccount.ID, null, new List<long>() { n.ID });
            }
            else if (n.isVALNOTRAObject && n.VALNOTRAObject is VALNOTRAAccountData)
            {
                wordList =
                    LocalDataBLL.Default.GetKeywordByCondition(CurrentAccount.ID, null, null);
            }
            else if (!n.isVALNOTRAObject && !(n.MonitorFolder is VALNOTRAMonitorFolderRoot))
            {
                List<long> ids = new List<long>();
                if (n.MonitorFolder.KeywordIds != null && n.MonitorFolder.KeywordIds.Any())
                {
                    ids.AddRange(n.MonitorFolder.KeywordIds);
                }

                if (ids.Any())
                {
                    wordList =
                        LocalDataBLL.Default.GetKeywordByCondition(CurrentAccount.ID, ids);
                }
            }
            else if (!n.isVALNOTRAObject && n.MonitorFolder is VALNOTRAMonitorFolderRoot)
            {
                List<long> ids = new List<long>();
                CustomAddingTreeNode folderNode;
                foreach (TreeListNode f in node.Nodes)
                {
                    folderNode = treeListAddingWord.GetDataRecordByNode(f) as CustomAddingTreeNode;
                    if (folderNode != null && folderNode.MonitorFolder.KeywordIds != null &&
                        folderNode.MonitorFolder.KeywordIds.Any())
                    {
                        ids.AddRange(folderNode.MonitorFolder.KeywordIds);
                    }
                }
                if (ids.Any())
                {
                    wordList =
                        LocalDataBLL.Default.GetKeywordByCondition(CurrentAccount.ID, ids);
                }
            }

            if (wordList != null && wordList.Any())
            {
                RemoveWordsFromTask(wordList, true);
            }
        }

        #region treeAccount

        private void buttonRefreshAccountTree_Click(object sender, EventArgs e)
        {
            ResetAddingTreeData(true);
        }


        /// <summary>
        /// Opens the search-and-add dialog modally. The using block disposes it once ShowDialog
        /// returns.
        /// </summary>
        private void buttonSearchAddWords_Click(object sender, EventArgs e)
        {
            using (AddingWordsForm addingForm = new AddingWordsForm(CurrentAccount))
            {
                addingForm.FormClosing += addingForm_FormClosing;
                addingForm.ShowDialog(this);
            }
        }

        void addingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            AddingWordsForm form = sender as AddingWordsForm;
            // Setting e.Cancel when AddWordsToTask fails keeps the dialog open, so the user's
            // selection is not lost. Closing with any result other than OK, or with no words
            // chosen, adds nothing.
            if (form.DialogResult == DialogResult.OK && form.WordsToAdd.Any())
            {
                var boolen = AddWordsToTask(form.WordsToAdd, false);
                if (!boolen) e.Cancel = true;
            }
        }

        private void labelHideAccountTree_Click(object sender, EventArgs e)
        {
            this.splitContainerAccount.Collapsed = true;
        }

        private void treeListAddingWord_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Flags every record whose Name contains the text, ignoring case, and redraws.
        /// CustomDrawNodeCell then paints flagged nodes red. An empty search string matches every
        /// name.
        /// </summary>
        private void searchTextBoxAddWords_SearchButtonClicked(string obj)
        {
            if (treeListAddingWord.Nodes.Count > 0)
            {
                // Iterates the bound records rather than the visible nodes, so matches inside
                // collapsed branches are flagged too.
                foreach (var record in this.treeListAddingWord.DataSource as IList<CustomAddingTreeNode>)
                {
                    if (record.Name.ToLower().Contains(obj.ToLower()))
                    {
                        record.IsSearchedByText = true;
                    }
                    else
                    {
                        record.IsSearchedByText = false;
                    }
                }
                treeListAddingWord.RefreshDataSource();
            }
        }

        /// <summary>
        /// Clears every flag so all nodes draw black again.
        /// </summary>
        private void searchTextBoxAddWords_ClearButtonClicked()
        {
            if (treeListAddingWord.Nodes.Count > 0)
            {
                foreach (var record in this.treeListAddingWord.DataSource as IList<CustomAddingTreeNode>)
                {
                    record.IsSearchedByText = false;
                }
                treeListAddingWord.RefreshDataSource();
            }
        }

        private void treeListAddingWord_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            var data = treeListAddingWord.GetDataRecordByNode(e.Node) as CustomAddingTreeNode;
            if (data != null)
            {
                if (data.IsSearchedByText)
                {
                    e.Appearance.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    e.Appearance.ForeColor = System.Drawing.Color.Black;
                }
            }
        }

        public void RefreshTaskTree()
        {
            this.treeListTask.Refresh();
        }

        #region Words

        private void RefreshWordInfoBarControl(AutoBidTask currentTask)
        {
        }

        /// <summary>
        /// The focused grid row, or null when no row is focused or the row is not an
        /// AutoBidKeyword.
        /// </summary>
        VALNOTRA.Internal.Common.KeywordModel.AutoBidKeyword CurrentWord
        {
            get
            {
                var model = this.gridViewWords.GetFocusedRow() as AutoBidKeyword;
                return model;
            }
        }

        /// <summary>
        /// Reloads the word grid for CurrentTask on a background thread and returns at once when
        /// there is no task. lastTask identifies the latest request, so a slower earlier load
        /// cannot overwrite a newer one.
        /// </summary>
        private void ResetAutoBidWordsData()
        {
            if (this.CurrentTask == null) { return; }
            this.lastTask = this.CurrentTask;

            if (wordThread != null && wordThread.Status == CustomThreadStatus.Started)
                wordThread.Cancel();
            // The grid's list is emptied and the loading indicator shown before the new words
            // arrive.
            wordSource.Clear();
            wordLoading.ShowLoading();

            var currentTask = lastTask;

            this.wordThread = CustomThread.Start("load task's words", () =>
            {
                // Words come from AutoBidWordCacheManager when cached for the task ID. Otherwise
                // they are loaded through TaskBll and stored there, so the next switch to this
                // task skips the query.
                var words = AutoBidWordCacheManager.GetTaskWords(currentTask.Id);
                if (words == null)
                {
                    words = TaskBll.Instance.GetTaskKeyword(currentTask, CurrentAccount.ID).ToList();
                    AutoBidWordCacheManager.SetTaskWords(currentTask.Id, words);
                }

                // Waits, polling every 3000 ms, until the adding tree has finished loading.
                // RefreshAfterWordChanged then recomputes check states against nodes that are
                // already bound.
                while (IsResetingAddingTree)
                {
                    Thread.Sleep(3000);
                }
            }, (CustomThreadResult arg) =>
            {
                // Stale or cancelled loads change nothing, including the loading indicator, which
                // the newer load's callback hides.
                if (!arg.IsCancelled && currentTask != null && currentTask.Id == lastTask.Id)
                {
                    if (arg.Exception == null)
                    {
                        // The words are re-read from the cache by task ID rather than carried out
                        // of the background delegate.
                        var loadedWords = AutoBidWordCacheManager.GetTaskWords(currentTask.Id);
                        wordSource.Clear();
                        if (loadedWords != null && loadedWords.Any())
                            wordSource.AddRange(loadedWords);
                        gridControlWords.DataSource = wordSource;
                        gridControlWords.RefreshDataSource();
                        if (wordSource.Any())
                        {
                            // Scrolls the grid back to the first row when the new task has any
                            // words.
                            gridViewWords.TopRowIndex = 0;
                        }

                        RefreshAfterWordChanged(currentTask, true);
                    }
                    else
                    {
                        LogHandlerService.DefaultLogger.WriteLog(arg.Exception);
                    }
                    wordLoading.HideLoading();
                }
            });
        }

        /// <summary>
        /// Runs the refreshes that follow any change to the task's words, in this order. Passing
        /// false skips the tree's check-state recomputation; the other refreshes always run.
        /// </summary>
        private void RefreshAfterWordChanged(AutoBidTask task, bool IsRefreshAddingTree = true)
        {
            if (IsRefreshAddingTree)
            {
                RefreshAddingTreeNodeCheckState();
            }
            RefreshWordInfoBarControl(task);
            RefreshSelectionCount();
            RefreshOperationButton(task);
            RefreshBannedWords(task, false);
            RefreshDuplicatedWords(task);
        }
        #endregion
    }
}
