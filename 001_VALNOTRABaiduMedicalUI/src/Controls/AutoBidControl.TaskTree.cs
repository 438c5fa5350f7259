/*
 * Keeps the left-hand task tree of the bidding panel in step with TaskBll storage and
 * AutoBidTaskCacheManager: a flat list of CustomTaskNode records, with account rows and their task
 * rows, is bound to a DevExpress TreeList. LoadAutoBidPage builds that list once from the valid
 * accounts. ResetTaskTreeData binds it and focuses a task, creating one when the tree has none.
 * Every focus change that reaches treeListTask_FocusedNodeChanged ends in RefreshAutoBid, which
 * raises TaskTreeSelectedChanged and refreshes the right-hand controls for the focused row. Many
 * methods detach that handler around data refreshes or programmatic focus, and must reattach it
 * afterwards, so that only the intended focus change refreshes the panel. Handlers here also
 * resolve a cookie, force an account's cookie on, or build an ApiTokenInfo from a cached account.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Medical.Model;


using VALNOTRA.BaiduApiRank.Service;
using VALNOTRA.Baidu.Medical.UI.Properties;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    /// <summary>
    /// 调词主面板.
    /// </summary>
    public partial class AutoBidControl : XtraUserControl
    {
        #region 首次加载数据

        /// <summary>
        /// 加载调词页面.
        /// </summary>
        public void LoadAutoBidPage()
        {
            // Nothing is loaded without valid accounts, and once IsAutoBidPageLoaded is set at the
            // end, later calls do nothing.
            if (AccountCacheManager.ValidAccounts == null || !AccountCacheManager.ValidAccounts.Any()) return;
            if (IsAutoBidPageLoaded) return;
            // The list is filled inside the runner's action and read by ResetTaskTreeData after
            // RunAction returns, so the tree gets whatever the action has added by then.
            var taskSource = new List<CustomTaskNode>();
            AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在初始化调词数据...";
            AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
            {
                foreach (var account in AccountCacheManager.ValidAccounts)
                {
                    // Each account row is added before its tasks. An account node is built with 0
                    // as its first argument, and each task node with the owning account's ID.
                    taskSource.Add(new CustomTaskNode(0, account, 0));
                    var tasks = TaskBll.Instance.GetAllTasks(account.ID);
                    if (tasks != null && tasks.Any())
                    {
                        foreach (var task in tasks)
                        {
                            // The same task object goes into the cache keyed by account ID and
                            // into the tree list, which is why RemoveAccount and RemoveTask remove
                            // from both.
                            AutoBidTaskCacheManager.AddTask(account.ID, task);
                            taskSource.Add(new CustomTaskNode(account.ID, task, 1));
                        }
                    }
                }
            });
            ResetTaskTreeData(taskSource);
            IsAutoBidPageLoaded = true;
        }

        #endregion



        #region 回调 cookie,token获取

        /// <summary>
        /// 接口处传入cookie，如果cookie失效，则重新登陆获取新的cookie.
        /// </summary>
        /// <param name="cookie"></param>
        /// <returns>有效的Cookie，如果为null,则cookie无效.</returns>
        private string GetNewCookieHandler(string cookie)
        {
            // The cookie wrapper is refreshed and then checked. If it is still invalid, the
            // failure is logged and a manual login is opened with this control as owner. The
            // wrapper's current Cookie string is returned on success, and null means no valid
            // cookie could be obtained.
            var theCookie = CookieManager.FindCookie(cookie);
            theCookie.AutoRefresh();
            var isCookieValid = theCookie.CheckCookie();

            if (!isCookieValid)
            {
                LogHandlerService.DefaultLogger.WriteLog(theCookie.Account.Name + "：竞价中cookie失效，自动登陆失败。");
                //登陆失败,打开手动认证
                isCookieValid = CookieManager.ManualLogin(theCookie, this);
            }
            if (isCookieValid)
            {
                return theCookie.Cookie;
            }
            return null;
        }

        /// <summary>
        /// 强制账户启用.
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        private bool GetCookieHandler(long accountId)
        {
            // Delegates directly to CookieManager and returns its result for the account.
            return CookieManager.ForceSetCookieEnable(accountId);
        }

        /// <summary>
        /// 创建 Token.
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        private ApiTokenInfo GetTokenHandler(long accountId)
        {
            // Every token field is copied from the cached account record, and IsAssistValid
            // mirrors the account's IsSpeedAccount flag.
            var account = AccountCacheManager.GetAccount(accountId);
            var token = new ApiTokenInfo()
                            {
                                AccountId = account.ID,
                                AccountName = account.Name,
                                Cost = account.AccountCost,
                                Password = account.Password,
                                Token = account.Token,
                                IsAssistValid = account.IsSpeedAccount
                            };
            return token;
        }

        #endregion

        #region 任务树数据源

        public void ResetTaskTreeData(List<CustomTaskNode> nodes)
        {
            // BeginUpdate and EndUpdate bracket the rebinding so the tree is rebuilt and expanded
            // as one update.
            treeListTask.BeginUpdate();

            taskTreeSource.Clear();
            taskTreeSource.AddRange(nodes);
            // The focus handler is detached while the data source is rebound, so focus moves made
            // by binding do not call RefreshAutoBid on a half-built tree. It is reattached before
            // ExpandAll.
            treeListTask.FocusedNodeChanged -= treeListTask_FocusedNodeChanged;
            treeListTask.DataSource = taskTreeSource;
            treeListTask.RefreshDataSource();
            treeListTask.FocusedNodeChanged += treeListTask_FocusedNodeChanged;
            treeListTask.ExpandAll();
            treeListTask.EndUpdate();

            //如果没有找到节点，则Fire两个事件
            var isNodeFound = SelectFirstTaskNode(true);
            // A task is created only when nothing new was focused and no account in the tree has
            // any task. CreateTask reads CurrentAccount, so a row must already be focused here.
            // Example: reloading while the first task is still focused gives false, but tasks
            // exist, so nothing is created.
            if (!isNodeFound && !GetTasksFromTaskTree(null).Any())
            {
                CreateTask(CurrentAccount.ID, true);
            }
        }
        public void AddAccount(CustomTaskNode node)
        {
            // Adds only the account row. No tasks are loaded and the cache is not touched.
            taskTreeSource.Add(node);
            treeListTask.RefreshDataSource();
        }

        /// <summary>
        /// 移除一个帐户.
        /// </summary>
        /// <param name="accountId"></param>
        public void RemoveAccount(long accountId)
        {
            // Matching rows are gathered into a separate list first, so taskTreeSource is not
            // changed while it is being enumerated.
            var nodes = new List<CustomTaskNode>();
            foreach (var node in taskTreeSource)
            {
                //如果是账户节点,判断账户节点ID是否匹配
                if (node.IsAccountNode)
                {
                    if (node.ID == accountId) nodes.Add(node);
                    continue;
                }
                //如果子节点的账户相符
                if (node.Task.AccountId == accountId)
                {
                    // A task row matches by its task's AccountId, so every task of the account is
                    // removed with the account row.
                    nodes.Add(node);
                }
            }
            //需要删除的节点
            if (nodes.Any())
            {
                //从树节点中移除
                nodes.ForEach(n =>
                                  {
                                      taskTreeSource.Remove(n);
                                      //如果是子节点,从缓存中移除.
                                      if (!n.IsAccountNode)
                                      {
                                          // Only task rows have a cache entry, so account rows are
                                          // removed from the tree list alone.
                                          AutoBidTaskCacheManager.RemoveTask(n.Task.AccountId, n.Task);
                                      }
                                  });
            }
            // The refresh keeps the focus handler attached, so a focus change caused by the
            // removal can trigger RefreshAutoBid.
            treeListTask.RefreshDataSource();
        }
        #endregion

        #region 是否在调词中

        /// <summary>
        /// 检测账户是否正在调词.
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public bool IsRunning(long accountId)
        {
            // Account rows are skipped. The first task row of the given account with status Runing
            // makes the result true, and false means none of its tasks is running.
            foreach (var node in taskTreeSource)
            {
                if (node.IsAccountNode) continue;
                if (node.Task.AccountId == accountId && node.Task.TaskStatus == Internal.Common.TaskModel.TaskStatus.Runing)
                {
                    return node.Task.TaskStatus == Internal.Common.TaskModel.TaskStatus.Runing;
                }
            }
            return false;
        }
        #endregion

        #region 调词任务树事件
        /// <summary>
        /// 选择不同的任务时,获取.
        /// </summary>
        public event Action<CustomTaskNode> TaskTreeSelectedChanged;
        /// <summary>
        /// 当前选中的任务所在的账户节点.
        /// </summary>
        public TreeListNode CurrentAccountTreeNode
        {
            get
            {
                // Requires a focused row: an account row is returned as is, and a task row yields
                // its parent, which is its account.
                if (this.CurrentTaskNode.IsAccountNode)
                {
                    return this.treeListTask.FocusedNode;
                }
                return this.treeListTask.FocusedNode.ParentNode;
            }
        }


        /// <summary>
        /// 当前的任务节点
        /// </summary>
        public CustomTaskNode CurrentTaskNode
        {
            get
            {
                // Maps the focused TreeList node back to its bound record. The as-cast gives null
                // when nothing suitable is bound there.
                var theNode = this.treeListTask.GetDataRecordByNode(treeListTask.FocusedNode) as CustomTaskNode;
                return theNode;
            }
        }

        /// <summary>
        /// 当前选中的任务是属于的账户.
        /// </summary>
        public VALNOTRAAccountData CurrentAccount
        {
            get
            {
                if (this.CurrentTaskNode.IsAccountNode)
                {
                    return this.CurrentTaskNode.Account;
                }

                // For a task row the account is read from the parent row's record, because task
                // rows carry a Task rather than an Account.
                var parentNode = treeListTask.GetDataRecordByNode(treeListTask.FocusedNode.ParentNode) as CustomTaskNode;
                return parentNode.Account;
            }
        }

        /// <summary>
        /// 当前选中的任务.
        /// </summary>
        public AutoBidTask CurrentTask
        {
            get
            {
                // Null both when nothing is focused and when an account row is focused. The button
                // and menu refreshers treat null as "no task" and disable task actions.
                if (CurrentTaskNode == null) return null;
                if (CurrentTaskNode.IsAccountNode) return null;
                return CurrentTaskNode.Task;
            }
        }

        /// <summary>
        /// 左侧列表选择不同的账号时.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeListTask_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Focus never rests on an account row. The first child task is focused silently, or,
            // if the account has no tasks, one is created silently. RefreshAutoBid then runs once
            // for the final focus. Example: clicking an account with tasks A and B moves focus to
            // A and shows A.
            var customNode = this.GetCustomNodeByTreeNode(e.Node);
            if (customNode != null && customNode.IsAccountNode)
            {
                //..选则第一个节点.
                if (e.Node.Nodes.Count > 0)
                {
                    this.SelectNode(e.Node.Nodes[0], false);
                }
                else
                {
                    this.CreateTask(customNode.Account.ID, false);
                }
            }

            RefreshAutoBid(false);
        }

        #endregion

        #region 重置调词主面板

        /// <summary>
        /// 重置调词页面.
        /// </summary>
        public void RefreshAutoBid(bool isForceRefresh = false)
        {
            // Without a focused row there is nothing to show, so subscribers and controls are left
            // as they are.
            if (treeListTask.FocusedNode == null) return;
            if (TaskTreeSelectedChanged != null)
            {
                TaskTreeSelectedChanged.Invoke(CurrentTaskNode);
            }
            // Each refresher gets the focused record's Task directly, rather than through
            // CurrentTask, which would filter out account rows.
            var task = CurrentTaskNode.Task;

            RefreshTaskTreeControl(task);
            RefreshAddingTreeControl(task);
            RefreshAutoBidWordControl(task);
            RefreshAutoBidLogControl(task);
            RefreshTaskProgressControl(task);
            // Data reloads run after all control states have been set for the same task.
            // isForceRefresh is passed only to the adding-tree reload.
            ResetAddingTreeData(isForceRefresh);
            ResetAutoBidWordsData();
        }

        /// <summary>
        /// 刷新任务树状列表.
        /// </summary>
        /// <param name="currentTask"></param>
        private void RefreshTaskTreeControl(AutoBidTask currentTask)
        {
            // Deleting and renaming are allowed only for a task that is still Waiting. With no
            // task, both buttons are disabled.
            this.buttonDeleteTask.Enabled = currentTask != null && currentTask.TaskStatus == Internal.Common.TaskModel.TaskStatus.Waiting;
            this.buttonEditTask.Enabled = currentTask != null && currentTask.TaskStatus == Internal.Common.TaskModel.TaskStatus.Waiting;
            RefreshTaskTree();
        }

        /// <summary>
        /// 创建任务.
        /// </summary>
        /// <param name="accountId">账户id.</param>
        /// <param name="isTriggerEvent">是否触发Focused事件.</param>
        private void CreateTask(long accountId, bool isTriggerEvent)
        {
            // The task returned by SaveTask is the one added to the tree and cache, so its Id is
            // what SelectTaskNode searches for.
            AutoBidTask task = GetNewInitializeTask(accountId);
            task = TaskBll.Instance.SaveTask(task);
            CustomTaskNode node = new CustomTaskNode(task.AccountId, task, 1);
            taskTreeSource.Add(node);
            AutoBidTaskCacheManager.AddTask(accountId, task);
            // The focus handler is detached while the new row is bound. With isTriggerEvent false,
            // the new task is also focused in that window, so no panel refresh happens.
            treeListTask.FocusedNodeChanged -= treeListTask_FocusedNodeChanged;
            treeListTask.RefreshDataSource();
            if (!isTriggerEvent)
            {
                SelectTaskNode(task.Id);
            }
            treeListTask.FocusedNodeChanged += treeListTask_FocusedNodeChanged;
            // Expands the account row of whatever row is focused at this point.
            this.CurrentAccountTreeNode.ExpandAll();
            if (isTriggerEvent)
            {
                // With isTriggerEvent true, focus moves only after the handler is back, so
                // RefreshAutoBid runs for the new task.
                SelectTaskNode(task.Id);
            }
        }

        /// <summary>
        /// 获得新的,有默认值的任务.
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        private AutoBidTask GetNewInitializeTask(long accountId)
        {
            // Defaults for a fresh task: Waiting status, both devices, stable speed, the current
            // region, one cycle, a 10-minute interval, left position 1 with a max bid of 50 and a
            // min price of 0.1, and empty forbidden-keyword and group-domain arrays.
            var task = new AutoBidTask
            {
                AccountId = accountId,
                Name = "竞价任务",
                BidSpeed = BidSpeed.Stable,
                RegionParentApiId = VALNOTRARegion.CurrentRegion.ApiId,
                RegionChildAjaxId = 0,
                BidDevice = BidDevice.Both,
                CreateTime = DateTime.Now,
                IsAutoBidScheduleEnabled = false,
                IsForbidKeywordFilterEnabled = false,
                IsReview = false,
                IsStopAccountException = true,
                StrategyOverlimitedPrice = StrategyOverlimitedPrice.LeftPosition,
                StrategyReachedPosition = StrategyReachedPosition.MaintainPosition,
                TaskStatus = Internal.Common.TaskModel.TaskStatus.Waiting,
                CycleTimes = 1,
                AssignedPrecision = 1,
                ForbidKeywords = new string[] { },
                IntervalMinuteTime = 10,
                IsAssignPrecisionEnable = false,
                IsMinPriceEnable = false,
                IsShowForbidKeyword = false,
                IsShowForbidKeywordRank = false,
                LeftDesiredPosition = 1,
                LeftMaxBid = 50f,
                MinPrice = 0.1f,
                ScheduleEndTime = DateTime.Now,
                ScheduleStartTime = DateTime.Now,
                TaskScheduleType = TaskScheduleType.EveryDay,
                IsGroupAutoBidEnabled = false,
                GroupBidType = GroupBidType.Unite,
                GroupDomain = new string[] { },
            };
            // Numbering starts at 1 and counts up until "竞价任务_n" matches, case-insensitively, no
            // task name already under this account. Example: with _1 and _3 present, _1 is
            // rejected and _2 is chosen.
            IEnumerable<AutoBidTask> tasks = GetTasksFromTaskTree(accountId);
            int index = 0;
            string name = string.Empty;
            do
            {
                index += 1;
                name = string.Format("竞价任务_{0}", index);
                if (tasks == null) break;
            } while (tasks != null && tasks.Any(t => t.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)));
            task.Name = name;
            return task;
        }

        /// <summary>
        /// 通过节点,获取该节树形树上此节点.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private CustomTaskNode GetCustomNodeByTreeNode(TreeListNode node)
        {
            return this.treeListTask.GetDataRecordByNode(node) as CustomTaskNode;
        }

        /// <summary>
        /// 获取当前的所有子任务.
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public List<AutoBidTask> GetTasksFromTaskTree(long? accountId = null)
        {
            List<AutoBidTask> result = new List<AutoBidTask>();
            // Top-level rows are treated as accounts and their direct children as tasks. With an
            // accountId, other accounts are skipped and the walk stops after the matching account.
            // An unknown ID gives an empty list. The list is never null.
            foreach (TreeListNode node in treeListTask.Nodes)
            {
                var theNode = treeListTask.GetDataRecordByNode(node) as CustomTaskNode;
                // An account row's ID is compared with accountId, so account rows carry the
                // account ID as their ID.
                if (accountId != null && theNode.ID != accountId) continue;
                foreach (TreeListNode subNode in node.Nodes)
                {
                    var subTheNode = treeListTask.GetDataRecordByNode(subNode) as CustomTaskNode;
                    if (subTheNode != null)
                    {
                        result.Add(subTheNode.Task);
                    }
                }
                if (accountId != null) break;
            }
            return result;
        }

        /// <summary>
        /// 移除当前选中任务.
        /// </summary>
        private void RemoveTask()
        {
            // Requires a focused task row, because CurrentTask is dereferenced. The task is
            // deleted from storage, then from the cache, then from the tree list.
            var task = CurrentTask;
            TaskBll.Instance.DelTask(task.Id, task.AccountId);
            AutoBidTaskCacheManager.RemoveTask(task.AccountId, task);
            // CurrentTaskNode is read before the refresh, while focus still points at the record
            // being removed.
            taskTreeSource.Remove(CurrentTaskNode);
            treeListTask.FocusedNodeChanged -= treeListTask_FocusedNodeChanged;
            treeListTask.RefreshDataSource();
            treeListTask.FocusedNodeChanged += treeListTask_FocusedNodeChanged;
            CustomTaskNode node = null;
            // After removal, the first remaining task of the same account is focused. If none is
            // left, a new one is created, so each account keeps at least one task.
            foreach (CustomTaskNode n in taskTreeSource)
            {
                if (n.IsAccountNode == false && n.Task.AccountId == task.AccountId)
                {
                    node = n;
                    break;
                }
            }
            if (node == null)
            {
                CreateTask(task.AccountId, true);
            }
            else
            {
                SelectTaskNode(node.Task.Id);
            }
        }

        /// <summary>
        /// 编辑当前任务.
        /// </summary>
        private void EditTask(TaskProperty property, object value)
        {
            // Writes one property of the focused task by its enum name. The value is stored as
            // given.
            TaskBll.Instance.UpdateTaskBaseProperty(CurrentTask.Id, property.ToString(), value);
        }

        /// <summary>
        /// 新建任务.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddTask_Click(object sender, EventArgs e)
        {
            CreateTask(CurrentAccount.ID, true);
        }

        /// <summary>
        /// 删除当前任务.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDeleteTask_Click(object sender, EventArgs e)
        {
            RemoveTask();
        }

        /// <summary>
        /// 编辑当前任务名.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonEditTask_Click(object sender, EventArgs e)
        {
            // In-place editing is started only on task rows, because account names are not
            // editable.
            if (CurrentTaskNode != null && !CurrentTaskNode.IsAccountNode)
                treeListTask.ShowEditor();
        }

        /// <summary>
        /// 账户名行不可编辑,账户不可删除.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeListTask_ShowingEditor(object sender, CancelEventArgs e)
        {
            //如果是账户节点,则不可编辑
            if (CurrentTaskNode.IsAccountNode)
            {
                // Cancels editing on account rows however the editor was opened, including direct
                // clicks in the tree.
                e.Cancel = true;
            }
        }

        #endregion

        #region 树形结构快捷操作

        /// <summary>
        /// 选择该树中最后个节点中的第一个节点.
        /// </summary>
        /// <param name="isTriggerEvent"></param>
        private bool SelectFirstTaskNode(bool isTriggerEvent)
        {
            // Picks the first child of the first account row that has any children. The result is
            // true only if such a row exists and differs from the row focused before.
            var oldNode = treeListTask.FocusedNode;
            TreeListNode result = null;
            foreach (TreeListNode accountNode in treeListTask.Nodes)
            {
                if (accountNode.Nodes.Count > 0)
                {
                    result = accountNode.Nodes[0];
                    SelectNode(accountNode.Nodes[0], isTriggerEvent);
                    break;
                }
            }
            return result != null && oldNode != result;
        }

        /// <summary>
        /// 选择节点.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="isTriggerEvent"></param>
        private void SelectNode(TreeListNode node, bool isTriggerEvent)
        {
            // With isTriggerEvent false, the focus handler is detached just around SetFocusedNode,
            // so this focus move does not refresh the panel.
            if (!isTriggerEvent)
            {
                treeListTask.FocusedNodeChanged -= treeListTask_FocusedNodeChanged;
            }
            treeListTask.SetFocusedNode(node);

            if (!isTriggerEvent)
            {
                treeListTask.FocusedNodeChanged += treeListTask_FocusedNodeChanged;
            }
        }

        /// <summary>
        /// 节点引爆前.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeListTask_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {

        }

        /// <summary>
        /// 选择任务.
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        private bool SelectTaskNode(int taskId)
        {
            // Task rows are matched by ID against the task's Id. The row found is always focused
            // with the event allowed.
            var oldNode = treeListTask.FocusedNode;
            TreeListNode result = null;

            foreach (TreeListNode accountNode in treeListTask.Nodes)
            {
                foreach (TreeListNode childTaskNode in accountNode.Nodes)
                {
                    var node = treeListTask.GetDataRecordByNode(childTaskNode) as CustomTaskNode;
                    if (node.ID == taskId)
                    {
                        result = childTaskNode;
                        SelectNode(childTaskNode, true);
                        break;
                    }
                }
                if (result != null)
                {
                    break;
                }
            }
            // False when no row has that Id, or when it was already the focused row.
            return result != null && oldNode != result;
        }

        /// <summary>
        /// 任务名称验证.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeListTask_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // A null value is let through without saving. An empty name is rejected with a message
            // and the editor stays open. Any other value is saved at once through EditTask for the
            // focused task.
            if (e.Value == null) return;
            if (string.IsNullOrEmpty(e.Value.ToString()))
            {
                e.Valid = false;
                e.ErrorText = "竞价任务名称不能为空。";
                return;
            }
            this.EditTask(TaskProperty.Name, e.Value);
        }

        /// <summary>
        /// 刷新任务树.
        /// </summary>
        /// <param name="isAffectEvent"></param>
        public void RefreshTaskTreeDataSource(bool isAffectEvent = false)
        {
            // By default the refresh runs with the focus handler detached. Passing true lets any
            // focus change caused by the refresh reach RefreshAutoBid.
            if (!isAffectEvent)
            {
                treeListTask.FocusedNodeChanged -= treeListTask_FocusedNodeChanged;
            }
            treeListTask.RefreshDataSource();
            if (!isAffectEvent)
            {
                treeListTask.FocusedNodeChanged += treeListTask_FocusedNodeChanged;
            }
        }

        private void treeListTask_MouseUp(object sender, MouseEventArgs e)
        {
            // A right-click first focuses the row under the cursor, which goes through the
            // attached focus handler and refreshes the panel. The menu is then set up for that
            // row's task and opened at the screen position of the mouse.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                var hitInfo = treeListTask.CalcHitInfo(e.Location);
                if (hitInfo.Node != null)
                {
                    treeListTask.FocusedNode = hitInfo.Node;
                    var task = CurrentTask;
                    RefreshTaskMenuState(task);
                    OpenTaskMenu(Control.MousePosition);
                }
            }
        }

        private void InitializeTaskMenu()
        {
            // The menu is built from four bar items. The true argument on the run item starts a
            // new group, placing a separator above it. Click handlers are attached here as well.
            popupMenuTask.Manager = barManager;
            this.popupMenuTask.LinksPersistInfo.AddRange(new LinkPersistInfo[]{
                new LinkPersistInfo(barButtonAddTask),new LinkPersistInfo(barButtonDeleteTask),
                new LinkPersistInfo(barButtonRenameTask),new LinkPersistInfo(this.barButtonRunTask, true)});
            barButtonAddTask.Glyph = Resources.Task_Add_16;
            barButtonDeleteTask.Glyph = Resources.Task_Delete_16;
            barButtonRenameTask.Glyph = Resources.Task_Edit_16;
            barButtonRunTask.Glyph = Resources.Run_16;
            barButtonAddTask.ItemClick += barButtonAddTask_ItemClick;
            barButtonDeleteTask.ItemClick += barButtonDeleteTask_ItemClick;
            barButtonRenameTask.ItemClick += barButtonRenameTask_ItemClick;
            barButtonRunTask.ItemClick += barButtonRunTask_ItemClick;
        }

        private void barButtonRunTask_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The run item toggles: a Waiting task starts bidding, a Runing task is cancelled, and
            // other statuses do nothing. The item is disabled when no task is focused.
            var task = CurrentTask;
            //开始调词
            if (task.TaskStatus == Internal.Common.TaskModel.TaskStatus.Waiting)
            {
                RunAutoBid();
            }
                //停止调词
            else if (task.TaskStatus == Internal.Common.TaskModel.TaskStatus.Runing)
            {
                CancelAutoBid(task);
            }
        }

        private void barButtonRenameTask_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentTaskNode != null && !CurrentTaskNode.IsAccountNode)
                this.treeListTask.ShowEditor();
        }

        private void barButtonDeleteTask_ItemClick(object sender, ItemClickEventArgs e)
        {
            RemoveTask();
        }

        private void barButtonAddTask_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.CreateTask(CurrentAccount.ID, true);
        }

        private void RefreshTaskMenuState(AutoBidTask task)
        {
            // Delete and rename are enabled only for a Waiting task. The run item shows "start"
            // for Waiting, "stop" for any other status, and is disabled on account rows.
            this.barButtonDeleteTask.Enabled = task != null && task.TaskStatus == Internal.Common.TaskModel.TaskStatus.Waiting;
            this.barButtonRenameTask.Enabled = task != null && task.TaskStatus == Internal.Common.TaskModel.TaskStatus.Waiting;
            if (task != null && task.TaskStatus == Internal.Common.TaskModel.TaskStatus.Waiting)
            {
                this.barButtonRunTask.Enabled = true;
                this.barButtonRunTask.Glyph = Resources.Run_16;
                this.barButtonRunTask.Caption = "开始调词";
            }
            else if (task != null && task.TaskStatus != Internal.Common.TaskModel.TaskStatus.Waiting)
            {
                barButtonRunTask.Enabled = true;
                barButtonRunTask.Glyph = Resources.Stop_16;
                barButtonRunTask.Caption = "停止调词";
            }
            else
            {
                barButtonRunTask.Enabled = false;
            }
        }

        private void OpenTaskMenu(Point point)
        {
            popupMenuTask.ShowPopup(point);
        }


        //禁用向上和向下按键.
        private void treeListTask_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppressing Up and Down keys means focus moves only by mouse or by code, never by
            // arrow keys.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.Handled = true;
            }
        }



        #endregion

        #region  右侧控件显示隐藏

        //右侧控件隐藏显示.
        public void RefreshAddingTreeControl(AutoBidTask currentTask)
        {
            // A running task collapses the left panel and disables it. An account row, where the
            // task is null, only disables it and leaves the collapse state alone. Any other task
            // expands and enables it.
            if (currentTask != null && currentTask.TaskStatus == Internal.Common.TaskModel.TaskStatus.Runing)
            {
                this.splitContainerAccount.Collapsed = true;
                splitContainerAccount.Panel1.Enabled = false;
            }
            else if (currentTask == null)
            {
                splitContainerAccount.Panel1.Enabled = false;
            }
            else
            {
                splitContainerAccount.Collapsed = false;
                splitContainerAccount.Panel1.Enabled = true;
            }
        }

        #endregion
    }
}
