using VALNOTRA.CrawlerComm;
using System.Collections.Generic;

namespace VALNOTRA.CrawlerEngine.Entity
{
    /// <summary>
    /// 爬虫请求基类
    /// </summary>
    public class CrawlerRequestBase
    {
        /// <summary>
        /// 任务ID （api 预览时固定传100）
        /// </summary>
        public int TaskId { get; set; }
        
        /// <summary>
        /// 关键词
        /// </summary>
        public string Keyword { get; set; }

        /// <summary>
        /// 百度城市代码  百度是城市 国外是 邮政编码
        /// </summary>
        public int AreaCode { get; set; }

        /// <summary>
        /// 设备类型 百度 pc搜索 0 
        /// </summary>
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// 移动预览终端类型
        /// </summary>
        public MobileType MobileType { get; set; }

        /// <summary>
        /// 搜索引擎类型
        /// </summary>
        public SearchEngineType SearchEngineType { get; set; }

        /// <summary>
        /// 查找指定域名
        /// </summary>
        public List<string> DomainList { get; set; }

        /// <summary>
        /// 指定基本单元下定位本计划 无单元ID 
        ///查找指定域名名称list(本系统用于 查找 是否有本计划中的广告域名)
        /// </summary>
        public List<string> GroupDomainList { get; set; }

        ///<summary>
        /// 匹配方式
        ///</summary>
        public Matchtype MacthType { get; set; }

        ///<summary>
        /// 用户提供的状态，通过异步接口返回
        ///</summary>
        public object UserState { get; set; }

        ///<summary>
        /// 账户
        ///</summary>
        public long AccountId { get; set; }
    }
}
