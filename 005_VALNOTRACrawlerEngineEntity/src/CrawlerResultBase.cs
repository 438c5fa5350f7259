using VALNOTRA.CrawlerComm;
using System;
using System.Collections.Generic;

namespace VALNOTRA.CrawlerEngine.Entity
{
    /// <summary>
    /// 爬虫返回值基类
    /// </summary>
    public class CrawlerResultBase
    {
        /// <summary>
        /// 请求参数
        /// </summary>
        public CrawlerRequestBase CrawlerRequest { get; set; }
        /// <summary>
        /// 当前的Html
        /// </summary>
        public string Html { get; set; }

        /// <summary>
        /// 左侧广告数量
        /// </summary>
        public int LeftCount { get; set; }

        /// <summary>
        /// 右侧广告数量
        /// </summary>
        public int RightCount { get; set; }

        /// <summary>
        /// 顶部广告数量
        /// </summary>
        public int TopCount { get; set; }

        /// <summary>
        /// 广告位信息
        /// </summary>
        public AdPositionItem AdPositionItem { get; set; }

        /// <summary>
        /// 所有广告信息
        /// </summary>
        public List<AdInformation> AllAdItems { get; set; }

        /// <summary>
        /// 关键词定位的广告项目下面账户下的广告主体信息
        /// </summary>
        public List<AdInformation> GroupAdItems { get; set; }

        /// <summary>
        /// 爬虫异常
        /// </summary>
        public CrawlException CrawlException { get; set; }

        /// <summary>
        /// 爬虫 响应时间 这个字段主要是在 返回异常时
        /// </summary>
        public DateTime ResponseDateTime { get; set; }

        /// <summary>
        /// 自定义 参数 返回结果  预览方法
        /// 0=pc统计类型 0=关键词,1=url,2=广告主体名称,3=广告计划
        /// </summary>
        public object[] Objects { get; set; }

    }

}
