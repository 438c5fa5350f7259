using System.Collections.Generic;
using VALNOTRA.Report.API;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.BLL
{
    /// <summary>
    /// Signature for progress notifications during a data download. The sender is whatever object
    /// raises the event, and status is the stage it has just entered. Because the handler returns
    /// nothing, a subscriber cannot pass a result or a cancel request back through it.
    /// </summary>
    public delegate void DownloaderStatusHandler(object sender, Downloadtatus status);
    /// <summary>
    /// Members have no explicit values, so they are numbered by position, from NotStarted as 0
    /// through Failured as 7. Inserting, removing or reordering a member changes the number of
    /// every member after it. Any value stored or compared as an integer would then take on a
    /// different meaning. NotStarted is the default for an uninitialised field of this type. The
    /// stages before Succeed are declared in the order a download passes through them: waiting for
    /// files, downloading, downloaded, preformatted, then inserted into the database. Failured
    /// comes after Succeed, so a range check on the numbers such as "at or beyond Succeed" also
    /// matches the error state. Add new members at the end, or give every member an explicit value,
    /// to keep existing numbers stable.
    /// </summary>
    public enum Downloadtatus
    {
        /// <summary>
        /// 未开始
        /// </summary>
        NotStarted,
        /// <summary>
        /// 文件待命
        /// </summary>
        WaitingFiles,
        /// <summary>
        /// 下载中
        /// </summary>
        Downloading,
        /// <summary>
        /// 已下载
        /// </summary>
        Downloaded,
        /// <summary>
        /// 数据预处理完成
        /// </summary>
        Preformatted,
        /// <summary>
        /// 数据入库
        /// </summary>
        InsertDB,
        /// <summary>
        /// 已完成
        /// </summary>
        Succeed,
        /// <summary>
        /// 下载出错
        /// </summary>
        Failured
    }

    /// <summary>
    /// 素材相关BLL
    /// </summary>
    public interface IMaterialBLL
    {
        /// <summary>
        /// 获取全部本地的账户列表
        /// </summary>
        /// <returns></returns>
        List<VALNOTRAAccountBase> GetAllAccount();

        /// <summary>
        /// 百度账户获取接口
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="psd">密码</param>
        /// <param name="token">token</param>
        /// <returns></returns>
        BaiduAccount GetBaiduAccountInfo(string userName, string psd, string token);

        /// <summary>
        /// 获取奇虎账户信息
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="apikey"></param>
        /// <param name="apiSecret"></param>
        /// <returns></returns>
        QihuAccount GetQihuAccountInfo(string userName, string password, string apikey, string apiSecret);

        /// <summary>
        /// 根据ID保存账户信息
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        bool SaveAccountInfo(VALNOTRAAccountBase account);

        /// <summary>
        /// 删除账户
        /// </summary>
        /// <param name="searchEngineType"></param>
        /// <param name="accountId"></param>
        /// <returns></returns>
        bool DelAccount(SearchEngineType searchEngineType, long accountId);

        /// <summary>
        /// 删除计划
        /// </summary>
        /// <param name="searchEngineType"></param>
        /// <param name="accountId"></param>
        /// <param name="planIds"></param>
        /// <returns></returns>
        bool DelPlans(SearchEngineType searchEngineType, long accountId, long[] planIds);

        /// <summary>
        /// 删除单元
        /// </summary>
        /// <param name="searchEngineType"></param>
        /// <param name="accountId"></param>
        /// <param name="unitIds"></param>
        /// <returns></returns>
        bool DelUnits(SearchEngineType searchEngineType, long accountId, long[] unitIds);

        /// <summary>
        /// 删除关键词
        /// </summary>
        /// <param name="searchEngineType"></param>
        /// <param name="accountId"></param>
        /// <param name="keywordIds"></param>
        /// <returns></returns>
        bool DelKeywords(SearchEngineType searchEngineType, long accountId, long[] keywordIds);

        /// <summary>
        /// 删除创意
        /// </summary>
        /// <param name="searchEngineType"></param>
        /// <param name="accountId"></param>
        /// <param name="adIds"></param>
        /// <returns></returns>
        bool DelAds(SearchEngineType searchEngineType, long accountId, long[] adIds); 
        
        #region 基础信息逻辑

        /// <summary>
        /// 从搜索引擎下载计划
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        List<VALNOTRAPlanBase> GetOnlinePlans(VALNOTRAAccountBase account);

        /// <summary>
        /// 从本地获取计划信息
        /// </summary>
        /// <param name="account"></param>
        /// <param name="planIds"></param>
        /// <returns></returns>
        List<VALNOTRAPlanBase> GetLocalPlans(VALNOTRAAccountBase account, long[] planIds);

        /// <summary>
        /// 从本地获取推广组信息
        /// </summary>
        /// <param name="account"></param>
        /// <param name="planId"></param>
        /// <returns></returns>
        List<VALNOTRAUnitBase> GetLocalUnits(VALNOTRAAccountBase account, long? planId);

        /// <summary>
        /// 从本地获取关键词信息
        /// </summary>
        /// <param name="account"></param>
        /// <param name="planId"></param>
        /// <param name="unitId"></param>
        /// <returns></returns>
        List<VALNOTRAKeywordBase> GetLocalKeywords(VALNOTRAAccountBase account, long? planId, long? unitId);

        /// <summary>
        /// 从本地获取创意信息
        /// </summary>
        /// <param name="account"></param>
        /// <param name="planId"></param>
        /// <param name="unitId"></param>
        /// <returns></returns>
        List<VALNOTRAAdBase> GetLocalAds(VALNOTRAAccountBase account, long? planId, long? unitId);

        /// <summary>
        /// 保存账户到本地
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        bool UpdateAccount(VALNOTRAAccountBase account);

        /// <summary>
        /// 保存计划到本地
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="searchType"></param>
        /// <param name="plans"></param>
        /// <returns></returns>
        bool UpdatePlan(long accountId, SearchEngineType searchType, IEnumerable<VALNOTRAPlanBase> plans);

        /// <summary>
        /// 保存推广组到本地
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="searchType"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        bool UpdateUnit(long accountId, SearchEngineType searchType, IEnumerable<VALNOTRAUnitBase> units);

        /// <summary>
        /// 保存创意到本地
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="searchType"></param>
        /// <param name="ads"></param>
        /// <returns></returns>
        bool UpdateAd(long accountId, SearchEngineType searchType, IEnumerable<VALNOTRAAdBase> ads);

        /// <summary>
        /// 保存关键词到本地
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="searchType"></param>
        /// <param name="keywords"></param>
        /// <returns></returns>
        bool UpdateKeyword(long accountId, SearchEngineType searchType, IEnumerable<VALNOTRAKeywordBase> keywords);
        
        /// <summary>
        /// 更新计划到搜索引擎
        /// </summary>
        /// <param name="account"></param>
        /// <param name="plans"></param>
        /// <returns></returns>
        bool CreatePlan(VALNOTRAAccountBase account, IEnumerable<VALNOTRAPlanBase> plans);

        /// <summary>
        /// 更新推广组到搜索引擎
        /// </summary>
        /// <param name="account"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        bool CreateUnit(VALNOTRAAccountBase account, IEnumerable<VALNOTRAUnitBase> units);

        /// <summary>
        /// 更新创意到搜索引擎
        /// </summary>
        /// <param name="account"></param>
        /// <param name="ads"></param>
        /// <returns></returns>
        bool CreateAd(VALNOTRAAccountBase account, IEnumerable<VALNOTRAAdBase> ads);

        /// <summary>
        /// 更新关键词到搜索引擎
        /// </summary>
        /// <param name="account"></param>
        /// <param name="keywords"></param>
        /// <returns></returns>
        bool CreateKeyword(VALNOTRAAccountBase account, IEnumerable<VALNOTRAKeywordBase> keywords);


        #endregion
    }
}
