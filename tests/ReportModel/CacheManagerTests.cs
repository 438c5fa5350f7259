using System;
using System.Collections.Generic;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Model;
using Xunit;

namespace Backend.Tests.ReportModel
{
    /// <summary>
    /// The main form keeps its navigation tree in step with CacheManager through these events.
    /// </summary>
    public class CacheManagerTests
    {
        /// <summary>
        /// CacheManager is static: handlers are removed and both caches reset in finally, so no
        /// state leaks into other tests.
        /// </summary>
        [Fact]
        public void AccountAddAndRemoveRaiseEventsAndHonourVeto()
        {
            var added = new List<VALNOTRAAccountBase>();
            var removed = new List<VALNOTRAAccountBase>();
            string veto = null;
            Action<VALNOTRAAccountBase> onAdd = a => added.Add(a);
            Action<VALNOTRAAccountBase> onRemove = a => removed.Add(a);
            // A handler vetoes by setting Cancel; RemoveAccount then throws an Exception carrying
            // CancelMessage.
            Action<AccountChangedCancelEventArgs> beforeRemove = e => { if (veto != null) { e.Cancel = true; e.CancelMessage = veto; } };
            CacheManager.AfterValidAccountAdd += onAdd;
            CacheManager.AfterValidAccountRemove += onRemove;
            CacheManager.BeforeValidAccountRemove += beforeRemove;
            try
            {
                var valid = new BaiduAccount { ID = 1, Name = "baidu1", IsExpired = false };
                var expired = new QihuAccount { ID = 2, Name = "qihu1", IsExpired = true };
                var unauthorised = new QihuAccount { ID = 3, Name = "qihu2", IsExpired = null };
                // An expired account is held locally but is not valid.
                CacheManager.ResetAccountCache(new VALNOTRAAccountBase[] { expired });
                Assert.Empty(CacheManager.ValidAccounts);

                CacheManager.AddAccount(valid);
                // The second add of the same account raises no event and adds no entry.
                CacheManager.AddAccount(valid);
                // With IsExpired null, the account is kept in LocalAccounts but is not valid, so
                // it raises no add event.
                CacheManager.AddAccount(unauthorised);
                Assert.Equal(new VALNOTRAAccountBase[] { valid }, added);
                // LocalAccounts keeps insertion order.
                Assert.Equal(new VALNOTRAAccountBase[] { expired, valid, unauthorised }, CacheManager.LocalAccounts);
                Assert.Same(valid, CacheManager.FindAccount(1, SearchEngineType.Baidu));
                // Lookup needs both the id and the engine type; the expired account is not found
                // either.
                Assert.Null(CacheManager.FindAccount(1, SearchEngineType.Qihu));
                Assert.Null(CacheManager.FindAccount(2, SearchEngineType.Qihu));

                veto = "续期账户不能删除";
                Assert.Equal(veto, Assert.Throws<Exception>(() => CacheManager.RemoveAccount(valid)).Message);
                Assert.Contains(valid, CacheManager.ValidAccounts);

                veto = null;
                CacheManager.RemoveAccount(valid);
                // Removing an expired account raises no remove event but still drops it from
                // LocalAccounts.
                CacheManager.RemoveAccount(expired);
                Assert.Equal(new VALNOTRAAccountBase[] { valid }, removed);
                Assert.Empty(CacheManager.ValidAccounts);
                Assert.Equal(new VALNOTRAAccountBase[] { unauthorised }, CacheManager.LocalAccounts);
            }
            finally
            {
                CacheManager.AfterValidAccountAdd -= onAdd;
                CacheManager.AfterValidAccountRemove -= onRemove;
                CacheManager.BeforeValidAccountRemove -= beforeRemove;
                CacheManager.ResetAccountCache(null);
            }
        }

        [Fact]
        public void ProjectsAreSortedBySingleOrMultiAccountAndRaiseEvents()
        {
            var added = new List<DataProject>();
            var removed = new List<DataProject>();
            Action<DataProject> onAdd = p => added.Add(p);
            Action<DataProject> onRemove = p => removed.Add(p);
            CacheManager.AfterProjectAdd += onAdd;
            CacheManager.AfterProjectRemove += onRemove;
            try
            {
                var single = new DataProject { Id = 1, Name = "单", PlanIdData = new List<PlanIdData> { new PlanIdData { AccountId = 7, SearchType = SearchEngineType.Qihu, PlanIds = new long[] { 1 } } } };
                var multi = new DataProject { Id = 2, Name = "多", PlanIdData = new List<PlanIdData> { new PlanIdData { AccountId = 7, SearchType = SearchEngineType.Qihu }, new PlanIdData { AccountId = 8, SearchType = SearchEngineType.Baidu } } };
                CacheManager.ResetProjectCache(null);
                CacheManager.AddProject(single);
                CacheManager.AddProject(multi);
                Assert.Equal(new[] { single, multi }, added);
                // One PlanIdData entry makes a project single-account, listed under that account
                // and engine only.
                Assert.Equal(new[] { single }, CacheManager.GetSingleProject(7, SearchEngineType.Qihu));
                Assert.Empty(CacheManager.GetSingleProject(7, SearchEngineType.Baidu));
                Assert.Equal(new[] { multi }, CacheManager.GetMultiProject());
                Assert.Equal(NodeType.SingleAccountProject, new NavigationNode(single).Type);
                Assert.Equal(2, new NavigationNode(multi).ImageIndex);

                // Removal matches by Id, so a copy removes the cached project.
                var copy = new DataProject { Id = 2, PlanIdData = multi.PlanIdData };
                CacheManager.RemoveProject(copy);
                // The second removal finds nothing and raises no event.
                CacheManager.RemoveProject(copy);
                Assert.Equal(new[] { copy }, removed);
                Assert.Empty(CacheManager.GetMultiProject());
                // A project without PlanIdData is rejected with ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => CacheManager.AddProject(new DataProject { Id = 3 }));
            }
            finally
            {
                CacheManager.AfterProjectAdd -= onAdd;
                CacheManager.AfterProjectRemove -= onRemove;
                CacheManager.ResetProjectCache(null);
            }
        }
    }
}
