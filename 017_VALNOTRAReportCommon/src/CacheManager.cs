/*
 * Keeps process-wide static caches of accounts and projects and raises events so subscribers can
 * follow changes. Accounts live in two lists: LocalAccounts holds every account, and ValidAccounts
 * holds only those whose IsExpired is false. ResetAccountCache fills both lists, and AddAccount
 * and RemoveAccount keep them in step under one lock, matching accounts by Name. Projects are
 * split by DataProject.Type into single-account and multi-account lists, and CurrentNode holds the
 * navigation selection. Events fire only for valid accounts and for project adds and actual
 * removals, never on a reset.
 */
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Report.Model;
using System;
using VALNOTRA.Report.Common.UIModel;

namespace VALNOTRA.Report.Common
{
    public static class CacheManager
    {
        /// <summary>
        /// Serializes ResetAccountCache, AddAccount and RemoveAccount, so account event handlers
        /// run while it is held; FindAccount and the project methods do not take it.
        /// </summary>
        private static readonly object locker = new object();

        #region 账户缓存

        /// <summary>
        ///  优先关注添加账户动作
        /// </summary>
        public static event Action<VALNOTRAAccountBase> AfterValidAccountAdd;

        /// <summary>
        /// 优先关注删除账户动作
        /// </summary>
        public static event Action<AccountChangedCancelEventArgs> BeforeValidAccountRemove;

        public static event Action<VALNOTRAAccountBase> AfterValidAccountRemove;

        /// <summary>
        /// Every known account regardless of authorization state; callers get the live list, though
        /// only this class can replace it.
        /// </summary>
        public static List<VALNOTRAAccountBase> LocalAccounts { get; private set; }

        /// <summary>
        /// The subset of accounts with IsExpired false; FindAccount searches only this list.
        /// </summary>
        public static List<VALNOTRAAccountBase> ValidAccounts { get; private set; }

        static CacheManager()
        {
            LocalAccounts = new List<VALNOTRAAccountBase>();
            ValidAccounts = new List<VALNOTRAAccountBase>();
        }

        /// <summary>
        /// Rebuilds both lists from scratch and raises no event; a null or empty input leaves both
        /// lists empty, and an account with IsExpired null or true goes only into LocalAccounts.
        /// </summary>
        public static void ResetAccountCache(IEnumerable<VALNOTRAAccountBase> accounts)
        {
            lock (locker)
            {
                LocalAccounts.Clear();
                ValidAccounts.Clear();
                if(accounts != null && accounts.Any())
                {
                    LocalAccounts.AddRange(accounts);
                    ValidAccounts.AddRange(accounts.Where(acc => acc.IsExpired!=null && !acc.IsExpired.Value));
                }
            }
        }


        /// <summary>
        /// Name is the identity key: an account whose name is already in LocalAccounts is not added
        /// there again. The ValidAccounts check is separate, so an account that is already local
        /// can still join ValidAccounts. AfterValidAccountAdd is raised only when the account
        /// actually enters ValidAccounts.
        /// </summary>
        public static void AddAccount(VALNOTRAAccountBase account)
        {
            lock (locker)
            {
                //先加入本地缓存
                if (!LocalAccounts.Any(acc => acc.Name.Equals(account.Name)))
                {
                    LocalAccounts.Add(account);
                }

                if (account.IsExpired != null)
                {
                    if (!account.IsExpired.Value)
                    {
                        //加入有效账户缓存
                        if (!ValidAccounts.Any(acc => acc.Name.Equals(account.Name)))
                        {
                            ValidAccounts.Add(account);
                            if (AfterValidAccountAdd != null)
                            {
                                AfterValidAccountAdd(account);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs three steps under the lock: ask BeforeValidAccountRemove handlers (valid accounts
        /// only), remove from LocalAccounts, then remove from ValidAccounts and raise
        /// AfterValidAccountRemove.
        /// </summary>
        public static void RemoveAccount(VALNOTRAAccountBase account)
        {
            lock (locker)
            {
                //检测方法是否被允许
                if (account.IsExpired != null)
                {
                    if (!account.IsExpired.Value)
                    {
                        //通知客户端续期账号被删除
                        AccountChangedCancelEventArgs args = new AccountChangedCancelEventArgs(account);
                        if (BeforeValidAccountRemove != null)
                        {
                            BeforeValidAccountRemove(args);
                            // A veto throws a plain Exception carrying CancelMessage before either
                            // list is touched, so both caches stay unchanged and the caller must
                            // catch it.
                            if (args.Cancel)
                            {
                                throw new Exception(args.CancelMessage);
                            }
                        }
                    }
                }

                //优先删除本地缓存中的账户
                if (LocalAccounts.Any(acc => acc.Name.Equals(account.Name)))
                {
                    LocalAccounts.Remove(account);
                }

                //如果删除的是有效账户
                if (account.IsExpired != null)
                {
                    if (!account.IsExpired.Value)
                    {
                        //通知客户端账户删除成功
                        if (ValidAccounts.Any(acc => acc.Name.Equals(account.Name)))
                        {
                            // Raised only for an account that is valid and whose name was found in
                            // ValidAccounts; removing an expired or unauthorized account sends no
                            // notification.
                            ValidAccounts.Remove(account);
                            if (AfterValidAccountRemove != null)
                            {
                                AfterValidAccountRemove(account);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据账户id查找Valid账户
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="type"></param>
        public static VALNOTRAAccountBase FindAccount(long accountId, SearchEngineType type)
        {
            // Returns null when no valid account matches; the ID is matched together with the
            // engine type, so equal IDs under different engines don't collide.
            return ValidAccounts.FirstOrDefault(acc => acc.ID == accountId && acc.SeachEngineType == type);
        }

        #endregion

        #region 项目缓存和导航栏的CurrentNode

        public static event Action<DataProject> AfterProjectAdd;
        public static event Action<DataProject> AfterProjectRemove;
        /// <summary>
        /// Project caches split by DataProject.Type; a project without PlanIdData can't be placed,
        /// because reading Type throws.
        /// </summary>
        private static List<DataProject> MultiProjects = new List<DataProject>();
        private static List<DataProject> SingleProjects = new List<DataProject>();
        /// <summary>
        /// 当前导航栏选中的项目节点或账户节点
        /// </summary>
        public static NavigationNode CurrentNode { get; set; }

        /// <summary>
        /// 根据账户类型检索账户名下的所有单账户项目
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="type"></param>
        public static List<DataProject> GetSingleProject(long accountId, SearchEngineType type)
        {
            // AccountId and SearchType are readable only on single-account projects, which is why
            // only SingleProjects is searched; the result is a new list, empty when nothing
            // matches.
            return SingleProjects.Where(sp => sp.AccountId == accountId && sp.SearchType == type).ToList();
        }

        /// <summary>
        /// 获取所有多账户项目
        /// </summary>
        public static List<DataProject> GetMultiProject()
        {
            // Returns the cached list itself, not a copy, so callers see later adds and removes,
            // and any change they make alters the cache.
            return MultiProjects;
        }

        public static void ResetProjectCache(IEnumerable<DataProject> projects)
        {
            if (MultiProjects == null)
            {
                MultiProjects = new List<DataProject>();
            }
            if (SingleProjects == null)
            {
                SingleProjects = new List<DataProject>();
            }
            MultiProjects.Clear();
            SingleProjects.Clear();
            if (projects == null)
            {
                return;
            }
            // Each project's Type is computed from its PlanIdData, so a project without plans
            // throws ArgumentNullException partway through, leaving the lists partly filled.
            foreach (var project in projects)
            {
                if (project.Type == ProjectType.MultiAccount)
                {
                    MultiProjects.Add(project);
                }
                else if (project.Type == ProjectType.SingleAccount)
                {
                    SingleProjects.Add(project);
                }
            }
        }

        /// <summary>
        /// 添加一个项目
        /// </summary>
        /// <param name="project"></param>
        public static void AddProject(DataProject project)
        {
            // Appends without a duplicate check, so adding the same Id twice caches the project
            // twice; AfterProjectAdd fires for either project type.
            if (project.Type == ProjectType.MultiAccount)
            {
                if (MultiProjects == null)
                {
                    MultiProjects = new List<DataProject>();
                }
                MultiProjects.Add(project);
                if (AfterProjectAdd != null)
                {
                    AfterProjectAdd(project);
                }
            }
            else if (project.Type == ProjectType.SingleAccount)
            {
                SingleProjects.Add(project);
                if (AfterProjectAdd != null)
                {
                    AfterProjectAdd(project);
                }
            }
        }

        public static void RemoveProject(DataProject project)
        {
            if (project.Type == ProjectType.MultiAccount)
            {
                if (MultiProjects == null)
                {
                    MultiProjects = new List<DataProject>();
                }
                // Matches by Id, so the argument need not be the cached instance; only the first
                // match is removed. AfterProjectRemove fires only when a match exists, and it
                // receives the passed project, not the cached one.
                DataProject deleteProject = MultiProjects.FirstOrDefault(mp => mp.Id == project.Id);
                if (deleteProject != null)
                {
                    MultiProjects.Remove(deleteProject);
                    if (AfterProjectRemove != null)
                    {
                        AfterProjectRemove(project);
                    }
                }
            }
            else if (project.Type == ProjectType.SingleAccount)
            {
                if (SingleProjects == null)
                {
                    SingleProjects = new List<DataProject>();
                }
                DataProject deleteProject = SingleProjects.FirstOrDefault(mp => mp.Id == project.Id);
                if (deleteProject != null)
                {
                    SingleProjects.Remove(deleteProject);
                    if (AfterProjectRemove != null)
                    {
                        AfterProjectRemove(project);
                    }
                }
            }
        }
        #endregion
    }
}
