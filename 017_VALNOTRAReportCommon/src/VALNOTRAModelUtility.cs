/*
 * Holds the shared display texts, region trees and default values that the report model uses for
 * two ad platforms, Baidu and Qihu. When the class is first used, the field initializers fill the
 * dictionaries and create the empty region lists. The static constructor then fills those lists:
 * Baidu from literal data, Qihu by parsing a tab-separated resource. The Get...Text methods turn
 * enum values into Chinese labels and throw for values they do not handle. The CreateNew...
 * methods build unsaved entities with non-positive random IDs, and the region lookups walk the
 * Qihu tree to turn names into API ids.
 */
using VALNOTRA.Report.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VALNOTRA.Report.Common
{
    /// <summary>
    /// Every member is static. The runtime runs the static constructor once, before first use.
    /// After that, the public dictionaries and lists are ordinary mutable collections shared by
    /// every caller, with no locking.
    /// </summary>
    public static class VALNOTRAModelUtility
    {
        /// <summary>
        /// Maps the paused flag to its label. It holds the same two texts as
        /// GetVALNOTRAModelPausedText, but that method does not read this dictionary. The field is
        /// public and not readonly, so any caller can edit or replace it for all users.
        /// </summary>
        public static Dictionary<bool, string> DicPausedText = new System.Collections.Generic.Dictionary<bool, string>()
        {
            { true, "暂停" },
            { false, "启用" },
        };

        #region baidu

        /// <summary>
        /// Holds the same five status-to-text pairs as the switch in
        /// GetVALNOTRABaiduPlanStatusText. The switch returns its own literals and never reads this
        /// dictionary, so an edit to one is not seen through the other.
        /// </summary>
        public static Dictionary<BaiduPlanStatus, string> DicBaiduPlanStatusText = new System.Collections.Generic.Dictionary<BaiduPlanStatus, string>()
        {
            { BaiduPlanStatus.账户已暂停, "有效" },
            { BaiduPlanStatus.暂停, "暂停" },
            { BaiduPlanStatus.推广计划审核中, "待审核" },
            { BaiduPlanStatus.账户达到预算, "超出账户预算" },
            { BaiduPlanStatus.推广计划达到预算, "超出推广计划预算" },
        };

        /// <summary>
        /// The unit's own 暂停 value is shown with the longer text 推广单元暂停, while 推广计划暂停 keeps its
        /// enum name. This gives the same result as GetVALNOTRABaiduUnitStatusText.
        /// </summary>
        public static Dictionary<BaiduUnitStatus, string> DicBaiduUnitStatusText = new System.Collections.Generic.Dictionary<BaiduUnitStatus, string>()
        {
            { BaiduUnitStatus.有效, "有效" },
            { BaiduUnitStatus.推广计划暂停, "推广计划暂停" },
            { BaiduUnitStatus.暂停, "推广单元暂停" },
        };

        /// <summary>
        /// Covers ten keyword statuses. The two combined values, 不宜推广加待激活 and 计算机搜索无效加待激活, get
        /// texts that differ from their enum names (搜索量过低 and 部分搜索无效). The other eight show their
        /// own names, except 暂停, which becomes 暂停推广.
        /// </summary>
        public static Dictionary<BaiduWordStatus, string> DicBaiduKeywordStatusText = new System.Collections.Generic.Dictionary<BaiduWordStatus, string>()
        {
            { BaiduWordStatus.有效, "有效" },
            { BaiduWordStatus.暂停, "暂停推广" },
            { BaiduWordStatus.不宜推广, "不宜推广" },
            { BaiduWordStatus.搜索无效, "搜索无效" },
            { BaiduWordStatus.待激活, "待激活" },
            { BaiduWordStatus.审核中, "审核中" },
            { BaiduWordStatus.不宜推广加待激活, "搜索量过低" },
            { BaiduWordStatus.计算机搜索无效加待激活, "部分搜索无效" },
            { BaiduWordStatus.计算机搜索无效, "计算机搜索无效" },
            { BaiduWordStatus.移动搜索无效, "移动搜索无效" },
        };

        /// <summary>
        /// 部分状态有效 is shown as 部分搜索无效, the same text the keyword table gives 计算机搜索无效加待激活. The other
        /// five pairs match GetVALNOTRABaiduAdStatusText.
        /// </summary>
        public static Dictionary<BaiduAdStatus, string> DicBaiduAdStatusText = new System.Collections.Generic.Dictionary<BaiduAdStatus, string>()
        {
            { BaiduAdStatus.有效, "有效" },
            { BaiduAdStatus.暂停, "暂停推广" },
            { BaiduAdStatus.不宜推广, "不宜推广" },
            { BaiduAdStatus.部分状态有效, "部分搜索无效" },
            { BaiduAdStatus.待激活, "待激活" },
            { BaiduAdStatus.审核中, "审核中" },
        };

        /// <summary>
        /// Only three budget types are listed. A lookup of any other value through the indexer
        /// throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<BaiduBudgetType, string> DicBaiduBudgetTypes = new System.Collections.Generic.Dictionary<BaiduBudgetType, string>()
        {
            { BaiduBudgetType.None , "不限定" },
            { BaiduBudgetType.Day , "每日" },
            { BaiduBudgetType.Week , "每周" },
        };

        /// <summary>
        /// The two show types map to their own names, the same pairs that
        /// GetVALNOTRABaiduPlanShowTypeText returns.
        /// </summary>
        public static Dictionary<BaiduPlanShowType, string> DicBaiduPlanShowTypeText = new Dictionary<BaiduPlanShowType, string>()
        {
            { BaiduPlanShowType.轮替, "轮替" },
            { BaiduPlanShowType.优选, "优选" },
        };

        /// <summary>
        /// This is the only source for GetVALNOTRABaiduKeywordMatchText. The three phrase variants
        /// are shown with a hyphen where the enum names have an underscore, e.g. 短语_核心包含 becomes
        /// "短语-核心包含". A match type missing here makes that method throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<BaiduWordMatchType, string> DicBaiduKeywordMatchTypeText = new Dictionary<BaiduWordMatchType, string>()
        {
            { BaiduWordMatchType.精确, "精确" },
            { BaiduWordMatchType.广泛, "广泛" },
            { BaiduWordMatchType.短语_核心包含, "短语-核心包含" },
            { BaiduWordMatchType.短语_精确包含, "短语-精确包含" },
            { BaiduWordMatchType.短语_同义包含, "短语-同义包含" },
        };

        /// <summary>
        /// Keys are the English-named general match types. Each text adds 匹配 to the short match
        /// word used in the per-keyword table.
        /// </summary>
        public static Dictionary<BaiduKeywordGeneralMatchType, string> DicBaiduKeywordGeneralMatchTypeText = new Dictionary<BaiduKeywordGeneralMatchType, string>()
        {
            { BaiduKeywordGeneralMatchType.ExactMatch, "精确匹配" },
            { BaiduKeywordGeneralMatchType.PhraseMatch, "短语匹配" },
            { BaiduKeywordGeneralMatchType.AbroadMatch, "广泛匹配" },
        };
        
        /// <summary>
        /// The quality scale runs from 0 to 10. Each ★ counts two points and each ☆ one, followed
        /// by the number itself. For example, 7 is three ★ (6) plus one ☆ (1), giving "★★★☆ 7", and
        /// 10 is five ★. Zero shows "-". Any key outside 0–10 is absent, so the indexer throws.
        /// </summary>
        public static Dictionary<int, string> DicBaiduQualityText = new Dictionary<int, string>()
        {
            { 0, "-" },
            { 1, "☆ 1" },
            { 2, "★ 2" },
            { 3, "★☆ 3" },
            { 4, "★★ 4" },
            { 5, "★★☆ 5" },
            { 6, "★★★ 6" },
            { 7, "★★★☆ 7" },
            { 8, "★★★★ 8" },
            { 9, "★★★★☆ 9" },
            { 10, "★★★★★ 10" },
        };

        /// <summary>
        /// readonly only fixes the list reference; its contents stay mutable. Field initializers
        /// run before the static constructor body, so the list already exists when LoadBaiduRegions
        /// fills it. It holds a flat mix of the two roots, the eight groups, provinces and
        /// single-city entries; prefecture cities appear only inside their province's Children.
        /// </summary>
        public static readonly List<VALNOTRABaiduRegion> BaiduRegions = new List<VALNOTRABaiduRegion>();

        #endregion

        #region qihu

        /// <summary>
        /// Holds six plan statuses, each mapped to its own enum name. GetVALNOTRAQihuPlanStatusText
        /// gives different texts for 帐户预算不足, 推广计划暂停 and 推广计划预算不足, so callers see different labels
        /// depending on which of the two they use.
        /// </summary>
        public static Dictionary<QihuPlanStatus, string> DicQihuPlanStatusText = new System.Collections.Generic.Dictionary<QihuPlanStatus, string>()
        {
            { QihuPlanStatus.有效, "有效" },
            { QihuPlanStatus.推广计划暂停, "推广计划暂停" },
            { QihuPlanStatus.帐户预算不足, "帐户预算不足" },
            { QihuPlanStatus.推广计划预算不足, "推广计划预算不足" },
            { QihuPlanStatus.不在推广日期, "不在推广日期" },
            { QihuPlanStatus.不在推广时段, "不在推广时段" },
        };

        /// <summary>
        /// Here 推广组暂停 keeps its own name. GetVALNOTRAQihuUnitStatusText returns 推广单元暂停 for the same
        /// value.
        /// </summary>
        public static Dictionary<QihuUnitStatus, string> DicQihuUnitStatusText = new System.Collections.Generic.Dictionary<QihuUnitStatus, string>()
        {
            { QihuUnitStatus.有效, "有效" },
            { QihuUnitStatus.推广计划暂停, "推广计划暂停" },
            { QihuUnitStatus.推广组暂停, "推广组暂停" },
        };

        /// <summary>
        /// Six keyword statuses, each mapped to its own enum name. This is the same set the keyword
        /// status switch handles.
        /// </summary>
        public static Dictionary<QihuWordStatus, string> DicQihuKeywordStatusText = new System.Collections.Generic.Dictionary<QihuWordStatus, string>()
        {
            { QihuWordStatus.有效, "有效" },
            { QihuWordStatus.暂停, "暂停" },
            { QihuWordStatus.待审核, "待审核" },
            { QihuWordStatus.审核中, "审核中" },
            { QihuWordStatus.审核拒绝, "审核拒绝" },
            { QihuWordStatus.搜索无效, "搜索无效" },
        };

        /// <summary>
        /// Five ad statuses, each mapped to its own name. Unlike the Baidu ad table, 暂停 stays 暂停
        /// rather than 暂停推广.
        /// </summary>
        public static Dictionary<QihuAdStatus, string> DicQihuAdStatusText = new Dictionary<QihuAdStatus, string>()
        {
            { QihuAdStatus.有效, "有效" },
            { QihuAdStatus.暂停, "暂停" },
            { QihuAdStatus.审核拒绝, "审核拒绝" },
            { QihuAdStatus.待审核, "待审核" },
            { QihuAdStatus.修改待审核, "修改待审核" },            
        };

        /// <summary>
        /// This is the only source for GetVALNOTRAQihuKeywordMatchText. It has a single 短语 entry,
        /// where the Baidu table has three phrase variants.
        /// </summary>
        public static Dictionary<QihuWordMatchType, string> DicQihuKeywordMatchTypeText = new Dictionary<QihuWordMatchType, string>()
        {
            { QihuWordMatchType.精确, "精确"},
            { QihuWordMatchType.广泛, "广泛"},
            { QihuWordMatchType.短语, "短语"},
        };

        /// <summary>
        /// Uses the same 0–10 star scale as DicBaiduQualityText, but as a separate instance, so
        /// editing one table does not change the other.
        /// </summary>
        public static Dictionary<int, string> DicQihuQualityText = new Dictionary<int, string>()
        {
            { 0, "-" },
            { 1, "☆ 1" },
            { 2, "★ 2" },
            { 3, "★☆ 3" },
            { 4, "★★ 4" },
            { 5, "★★☆ 5" },
            { 6, "★★★ 6" },
            { 7, "★★★☆ 7" },
            { 8, "★★★★ 8" },
            { 9, "★★★★☆ 9" },
            { 10, "★★★★★ 10" },
        };

        /// <summary>
        /// LoadQihuRegions publishes only the eight group nodes here. Provinces and cities can be
        /// reached only through Children, unlike the flat Baidu list. Every Qihu lookup below
        /// starts from this list.
        /// </summary>
        public static readonly List<VALNOTRAQihuRegion> QihuRegions = new List<VALNOTRAQihuRegion>();

        #endregion

        /// <summary>
        /// Runs once, before any member is first used. Neither loader reads the other's list, so
        /// their order does not affect the result. Baidu is loaded first, so a failure in the Qihu
        /// resource parse still aborts type initialization as a whole.
        /// </summary>
        static VALNOTRAModelUtility()
        {
            LoadBaiduRegions();       
            LoadQihuRegions();
        }

        #region overall utility

        /// <summary>
        /// Folds the three per-platform variants of each level (百度, Cat_ and 奇虎) into one generic
        /// label. 奇虎推广组 shares the 推广单元 label with the Baidu unit level. Any other detail type
        /// throws NotSupportedException carrying the enum's name.
        /// </summary>
        public static string GetVALNOTRAModelDetailTypeText(VALNOTRAModelDetailType type)
        {
            switch (type)
            {
                case VALNOTRAModelDetailType.百度账户:
                case VALNOTRAModelDetailType.Cat_推广账户:
                case VALNOTRAModelDetailType.奇虎账户:
                    return "推广账户";
                case VALNOTRAModelDetailType.百度推广计划:
                case VALNOTRAModelDetailType.Cat_推广计划:
                case VALNOTRAModelDetailType.奇虎推广计划:
                    return "推广计划";
                case VALNOTRAModelDetailType.百度推广单元:
                case VALNOTRAModelDetailType.Cat_推广单元:
                case VALNOTRAModelDetailType.奇虎推广组:
                    return "推广单元";
                case VALNOTRAModelDetailType.百度关键词:
                case VALNOTRAModelDetailType.Cat_关键词:
                case VALNOTRAModelDetailType.奇虎关键词:
                    return "关键词";
                case VALNOTRAModelDetailType.百度创意:
                case VALNOTRAModelDetailType.Cat_创意:
                case VALNOTRAModelDetailType.奇虎创意:
                    return "创意";

                default:
                    throw new NotSupportedException(type.ToString());
            }
        }

        /// <summary>
        /// 无 returns an empty string, not null, so callers can display it directly. Each of the
        /// three other listed statuses returns its own name, and anything else throws.
        /// </summary>
        public static string GetVALNOTRAModelLocalStatusText(LocalStatus status)
        {
            switch (status)
            {
                case LocalStatus.无:
                    return string.Empty;
                case LocalStatus.新建:
                    return "新建";
                case LocalStatus.已修改:
                    return "已修改";
                case LocalStatus.已删除:
                    return "已删除";
                default:
                    throw new NotSupportedException(status.ToString());
            }
        }

        /// <summary>
        /// Returns the same pair of texts that DicPausedText holds, computed with a conditional
        /// expression rather than a lookup.
        /// </summary>
        public static string GetVALNOTRAModelPausedText(bool paused)
        {
            return paused ? "暂停" : "启用";
        }

        #endregion

        #region baidu utility

        /// <summary>
        /// Builds the Baidu region tree in code. Each node takes a parent (the roots have none),
        /// two numbers and a name. For cities, the second number is provinceNumber*1000 +
        /// cityNumber; for example, 广州 is 84 under 广东省 (4), giving 4084. Provinces and single-city
        /// entries use provinceNumber*1000, e.g. 北京 1 gives 1000. Group nodes repeat the same
        /// negative value in both slots.
        /// </summary>
        private static void LoadBaiduRegions()
        {
            List<VALNOTRABaiduRegion> regions = new List<VALNOTRABaiduRegion>();

            VALNOTRABaiduRegion r;
            // The two parentless roots take -1 and -2 in both numeric slots. Every other node
            // hangs below one of them.
            VALNOTRABaiduRegion rooter = new VALNOTRABaiduRegion(-1, -1, "中国");
            VALNOTRABaiduRegion abroad = new VALNOTRABaiduRegion(-2, -2, "国外");

            // The eight groups are built with rooter as their parent. The province list inside
            // each name is display text only; this loader attaches provinces by passing the group
            // variable, not by matching names as the Qihu loader does.
            var n1 = new VALNOTRABaiduRegion(rooter, -11, -11, "华北（北京、天津、河北、山西、内蒙古）");
            var n2 = new VALNOTRABaiduRegion(rooter, -12, -12, "东北（辽宁、吉林、黑龙江）");
            var n3 = new VALNOTRABaiduRegion(rooter, -13, -13, "华东（上海、江苏、浙江、安徽、福建、江西、山东）");
            var n4 = new VALNOTRABaiduRegion(rooter, -14, -14, "华中（河南、湖北、湖南）");
            var n5 = new VALNOTRABaiduRegion(rooter, -15, -15, "华南（广东、海南、广西）");
            var n6 = new VALNOTRABaiduRegion(rooter, -16, -16, "西南（重庆、四川、贵州、云南、西藏）");
            var n7 = new VALNOTRABaiduRegion(rooter, -17, -17, "西北（陕西、甘肃、青海、宁夏、新疆）");
            var n8 = new VALNOTRABaiduRegion(rooter, -18, -18, "其他地区（香港、澳门、台湾）");

            // The flat list is built in this order: the two roots, the eight groups, then
            // provinces and single-city entries in the order they appear below. That order is what
            // callers see when they enumerate BaiduRegions.
            regions.Add(rooter);
            regions.Add(abroad);
            regions.Add(n1);
            regions.Add(n2);
            regions.Add(n3);
            regions.Add(n4);
            regions.Add(n5);
            regions.Add(n6);
            regions.Add(n7);
            regions.Add(n8);

            // The three municipalities are added directly, with no Children list, under groups n1
            // and n3. Their second number still follows the *1000 rule.
            regions.Add(new VALNOTRABaiduRegion(n1, 1, 1000, "北京"));
            regions.Add(new VALNOTRABaiduRegion(n3, 2, 2000, "上海"));
            regions.Add(new VALNOTRABaiduRegion(n1, 3, 3000, "天津"));

            // r is reused for every province. It must be assigned before its Children initializer
            // runs, because each city built inside passes r as its parent. Moving a city line
            // outside its block would attach it to whichever province r held at that point.
            // Children is assigned after construction, replacing whatever the constructor left
            // there.
            r = new VALNOTRABaiduRegion(n5, 4, 4000, "广东省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 84, 4084, "广州"),
                new VALNOTRABaiduRegion(r, 82, 4082, "江门"),
                new VALNOTRABaiduRegion(r, 83, 4083, "揭阳"),
                new VALNOTRABaiduRegion(r, 85, 4085, "潮州"),
                new VALNOTRABaiduRegion(r, 86, 4086, "茂名"),
                new VALNOTRABaiduRegion(r, 88, 4088, "梅州"),
                new VALNOTRABaiduRegion(r, 89, 4089, "清远"),
                new VALNOTRABaiduRegion(r, 90, 4090, "佛山"),
                new VALNOTRABaiduRegion(r, 91, 4091, "汕头"),
                new VALNOTRABaiduRegion(r, 92, 4092, "汕尾"),
                new VALNOTRABaiduRegion(r, 93, 4093, "深圳"),
                new VALNOTRABaiduRegion(r, 94, 4094, "韶关"),
                new VALNOTRABaiduRegion(r, 109, 4109, "阳江"),
                new VALNOTRABaiduRegion(r, 110, 4110, "湛江"),
                new VALNOTRABaiduRegion(r, 111, 4111, "云浮"),
                new VALNOTRABaiduRegion(r, 112, 4112, "中山"),
                new VALNOTRABaiduRegion(r, 113, 4113, "珠海"),
                new VALNOTRABaiduRegion(r, 114, 4114, "肇庆"),
                new VALNOTRABaiduRegion(r, 115, 4115, "河源"),
                new VALNOTRABaiduRegion(r, 116, 4116, "东莞"),
                new VALNOTRABaiduRegion(r, 117, 4117, "惠州"),
            };
            // Only the province is added to the flat list. Its cities are reached through
            // r.Children, so a search of BaiduRegions alone never finds a city.
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n3, 5, 5000, "福建省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 81, 5081, "福州"),
                new VALNOTRABaiduRegion(r, 48, 5048, "莆田"),
                new VALNOTRABaiduRegion(r, 49, 5049, "南平"),
                new VALNOTRABaiduRegion(r, 50, 5050, "龙岩"),
                new VALNOTRABaiduRegion(r, 51, 5051, "宁德"),
                new VALNOTRABaiduRegion(r, 52, 5052, "泉州"),
                new VALNOTRABaiduRegion(r, 66, 5066, "三明"),
                new VALNOTRABaiduRegion(r, 70, 5070, "厦门"),
                new VALNOTRABaiduRegion(r, 80, 5080, "漳州"),
            };
            regions.Add(r);

            // Besides the prefecture cities, this province's children include county entries whose
            // first numbers start at 484. They still follow the 8000 + number rule, e.g. 定安县 gives
            // 8484.
            r = new VALNOTRABaiduRegion(n5, 8, 8000, "海南省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 302, 8302, "海口"),
                new VALNOTRABaiduRegion(r, 296, 8296, "东方"),
                new VALNOTRABaiduRegion(r, 297, 8297, "琼海"),
                new VALNOTRABaiduRegion(r, 298, 8298, "三亚"),
                new VALNOTRABaiduRegion(r, 299, 8299, "文昌"),
                new VALNOTRABaiduRegion(r, 300, 8300, "五指山"),
                new VALNOTRABaiduRegion(r, 301, 8301, "万宁"),
                new VALNOTRABaiduRegion(r, 303, 8303, "儋州"),
                new VALNOTRABaiduRegion(r, 484, 8484, "定安县"),
                new VALNOTRABaiduRegion(r, 485, 8485, "屯昌县"),
                new VALNOTRABaiduRegion(r, 486, 8486, "陵水黎族自治县"),
                new VALNOTRABaiduRegion(r, 487, 8487, "澄迈县"),
                new VALNOTRABaiduRegion(r, 488, 8488, "保亭黎族苗族自治县"),
                new VALNOTRABaiduRegion(r, 489, 8489, "琼中黎族苗族自治县"),
                new VALNOTRABaiduRegion(r, 490, 8490, "乐东黎族自治县"),
                new VALNOTRABaiduRegion(r, 491, 8491, "临高县"),
                new VALNOTRABaiduRegion(r, 492, 8492, "昌江黎族自治县"),
                new VALNOTRABaiduRegion(r, 493, 8493, "白沙黎族自治县"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n3, 9, 9000, "安徽省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 142, 9142, "合肥"),
                new VALNOTRABaiduRegion(r, 127, 9127, "淮北"),
                new VALNOTRABaiduRegion(r, 128, 9128, "安庆"),
                new VALNOTRABaiduRegion(r, 129, 9129, "巢湖"),
                new VALNOTRABaiduRegion(r, 130, 9130, "池州"),
                new VALNOTRABaiduRegion(r, 131, 9131, "滁州"),
                new VALNOTRABaiduRegion(r, 132, 9132, "黄山"),
                new VALNOTRABaiduRegion(r, 133, 9133, "淮南"),
                new VALNOTRABaiduRegion(r, 134, 9134, "马鞍山"),
                new VALNOTRABaiduRegion(r, 135, 9135, "六安"),
                new VALNOTRABaiduRegion(r, 136, 9136, "宣城"),
                new VALNOTRABaiduRegion(r, 137, 9137, "宿州"),
                new VALNOTRABaiduRegion(r, 138, 9138, "铜陵"),
                new VALNOTRABaiduRegion(r, 139, 9139, "芜湖"),
                new VALNOTRABaiduRegion(r, 140, 9140, "阜阳"),
                new VALNOTRABaiduRegion(r, 141, 9141, "蚌埠"),
                new VALNOTRABaiduRegion(r, 143, 9143, "亳州"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n6, 10, 10000, "贵州省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 118, 10118, "贵阳"),
                new VALNOTRABaiduRegion(r, 119, 10119, "安顺"),
                new VALNOTRABaiduRegion(r, 120, 10120, "六盘水"),
                new VALNOTRABaiduRegion(r, 121, 10121, "黔南"),
                new VALNOTRABaiduRegion(r, 122, 10122, "黔东南"),
                new VALNOTRABaiduRegion(r, 123, 10123, "黔西南"),
                new VALNOTRABaiduRegion(r, 124, 10124, "毕节"),
                new VALNOTRABaiduRegion(r, 125, 10125, "铜仁"),
                new VALNOTRABaiduRegion(r, 126, 10126, "遵义"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n7, 11, 11000, "甘肃省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 258, 11258, "兰州"),
                new VALNOTRABaiduRegion(r, 255, 11255, "酒泉"),
                new VALNOTRABaiduRegion(r, 256, 11256, "金昌"),
                new VALNOTRABaiduRegion(r, 257, 11257, "嘉峪关"),
                new VALNOTRABaiduRegion(r, 259, 11259, "陇南"),
                new VALNOTRABaiduRegion(r, 260, 11260, "平凉"),
                new VALNOTRABaiduRegion(r, 261, 11261, "临夏"),
                new VALNOTRABaiduRegion(r, 262, 11262, "庆阳"),
                new VALNOTRABaiduRegion(r, 263, 11263, "定西"),
                new VALNOTRABaiduRegion(r, 264, 11264, "武威"),
                new VALNOTRABaiduRegion(r, 265, 11265, "天水"),
                new VALNOTRABaiduRegion(r, 266, 11266, "张掖"),
                new VALNOTRABaiduRegion(r, 267, 11267, "白银"),
                new VALNOTRABaiduRegion(r, 477, 11477, "甘南"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n5, 12, 12000, "广西自治区");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 99, 12099, "南宁"),
                new VALNOTRABaiduRegion(r, 95, 12095, "桂林"),
                new VALNOTRABaiduRegion(r, 96, 12096, "贵港"),
                new VALNOTRABaiduRegion(r, 98, 12098, "防城港"),
                new VALNOTRABaiduRegion(r, 100, 12100, "来宾"),
                new VALNOTRABaiduRegion(r, 101, 12101, "柳州"),
                new VALNOTRABaiduRegion(r, 102, 12102, "钦州"),
                new VALNOTRABaiduRegion(r, 103, 12103, "梧州"),
                new VALNOTRABaiduRegion(r, 104, 12104, "北海"),
                new VALNOTRABaiduRegion(r, 105, 12105, "玉林"),
                new VALNOTRABaiduRegion(r, 106, 12106, "河池"),
                new VALNOTRABaiduRegion(r, 107, 12107, "贺州"),
                new VALNOTRABaiduRegion(r, 108, 12108, "百色"),
                new VALNOTRABaiduRegion(r, 478, 12478, "崇左"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n1, 13, 13000, "河北省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 327, 13327, "石家庄"),
                new VALNOTRABaiduRegion(r, 304, 13304, "保定"),
                new VALNOTRABaiduRegion(r, 305, 13305, "沧州"),
                new VALNOTRABaiduRegion(r, 306, 13306, "承德"),
                new VALNOTRABaiduRegion(r, 307, 13307, "廊坊"),
                new VALNOTRABaiduRegion(r, 325, 13325, "秦皇岛"),
                new VALNOTRABaiduRegion(r, 326, 13326, "邢台"),
                new VALNOTRABaiduRegion(r, 329, 13329, "唐山"),
                new VALNOTRABaiduRegion(r, 330, 13330, "邯郸"),
                new VALNOTRABaiduRegion(r, 331, 13331, "张家口"),
                new VALNOTRABaiduRegion(r, 332, 13332, "衡水"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n4, 14, 14000, "河南省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 322, 14322, "郑州"),
                new VALNOTRABaiduRegion(r, 308, 14308, "焦作"),
                new VALNOTRABaiduRegion(r, 309, 14309, "安阳"),
                new VALNOTRABaiduRegion(r, 310, 14310, "开封"),
                new VALNOTRABaiduRegion(r, 311, 14311, "洛阳"),
                new VALNOTRABaiduRegion(r, 312, 14312, "漯河"),
                new VALNOTRABaiduRegion(r, 313, 14313, "平顶山"),
                new VALNOTRABaiduRegion(r, 314, 14314, "驻马店"),
                new VALNOTRABaiduRegion(r, 315, 14315, "南阳"),
                new VALNOTRABaiduRegion(r, 316, 14316, "濮阳"),
                new VALNOTRABaiduRegion(r, 317, 14317, "新乡"),
                new VALNOTRABaiduRegion(r, 318, 14318, "信阳"),
                new VALNOTRABaiduRegion(r, 319, 14319, "许昌"),
                new VALNOTRABaiduRegion(r, 320, 14320, "商丘"),
                new VALNOTRABaiduRegion(r, 321, 14321, "三门峡"),
                new VALNOTRABaiduRegion(r, 323, 14323, "鹤壁"),
                new VALNOTRABaiduRegion(r, 324, 14324, "周口"),
                new VALNOTRABaiduRegion(r, 476, 14476, "济源"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n2, 15, 15000, "黑龙江省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 335, 15335, "哈尔滨"),
                new VALNOTRABaiduRegion(r, 333, 15333, "鸡西"),
                new VALNOTRABaiduRegion(r, 334, 15334, "佳木斯"),
                new VALNOTRABaiduRegion(r, 336, 15336, "牡丹江"),
                new VALNOTRABaiduRegion(r, 337, 15337, "齐齐哈尔"),
                new VALNOTRABaiduRegion(r, 338, 15338, "七台河"),
                new VALNOTRABaiduRegion(r, 339, 15339, "绥化"),
                new VALNOTRABaiduRegion(r, 340, 15340, "双鸭山"),
                new VALNOTRABaiduRegion(r, 341, 15341, "伊春"),
                new VALNOTRABaiduRegion(r, 342, 15342, "大庆"),
                new VALNOTRABaiduRegion(r, 343, 15343, "大兴安岭"),
                new VALNOTRABaiduRegion(r, 344, 15344, "鹤岗"),
                new VALNOTRABaiduRegion(r, 345, 15345, "黑河"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n4, 16, 16000, "湖北省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 371, 16371, "武汉"),
                new VALNOTRABaiduRegion(r, 346, 16346, "荆门"),
                new VALNOTRABaiduRegion(r, 347, 16347, "荆州"),
                new VALNOTRABaiduRegion(r, 348, 16348, "黄石"),
                new VALNOTRABaiduRegion(r, 349, 16349, "黄冈"),
                new VALNOTRABaiduRegion(r, 364, 16364, "潜江"),
                new VALNOTRABaiduRegion(r, 365, 16365, "孝感"),
                new VALNOTRABaiduRegion(r, 366, 16366, "恩施"),
                new VALNOTRABaiduRegion(r, 367, 16367, "随州"),
                new VALNOTRABaiduRegion(r, 368, 16368, "神农架"),
                new VALNOTRABaiduRegion(r, 369, 16369, "十堰"),
                new VALNOTRABaiduRegion(r, 370, 16370, "襄阳"),
                new VALNOTRABaiduRegion(r, 372, 16372, "仙桃"),
                new VALNOTRABaiduRegion(r, 373, 16373, "天门"),
                new VALNOTRABaiduRegion(r, 375, 16375, "咸宁"),
                new VALNOTRABaiduRegion(r, 376, 16376, "宜昌"),
                new VALNOTRABaiduRegion(r, 377, 16377, "鄂州"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n4, 17, 17000, "湖南省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 352, 17352, "长沙"),
                new VALNOTRABaiduRegion(r, 350, 17350, "怀化"),
                new VALNOTRABaiduRegion(r, 351, 17351, "常德"),
                new VALNOTRABaiduRegion(r, 353, 17353, "郴州"),
                new VALNOTRABaiduRegion(r, 354, 17354, "娄底"),
                new VALNOTRABaiduRegion(r, 355, 17355, "邵阳"),
                new VALNOTRABaiduRegion(r, 356, 17356, "湘潭"),
                new VALNOTRABaiduRegion(r, 357, 17357, "湘西"),
                new VALNOTRABaiduRegion(r, 358, 17358, "张家界"),
                new VALNOTRABaiduRegion(r, 359, 17359, "益阳"),
                new VALNOTRABaiduRegion(r, 360, 17360, "衡阳"),
                new VALNOTRABaiduRegion(r, 361, 17361, "岳阳"),
                new VALNOTRABaiduRegion(r, 362, 17362, "永州"),
                new VALNOTRABaiduRegion(r, 363, 17363, "株洲"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n2, 18, 18000, "吉林省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 40, 18040, "长春"),
                new VALNOTRABaiduRegion(r, 38, 18038, "吉林"),
                new VALNOTRABaiduRegion(r, 39, 18039, "白城"),
                new VALNOTRABaiduRegion(r, 41, 18041, "辽源"),
                new VALNOTRABaiduRegion(r, 42, 18042, "白山"),
                new VALNOTRABaiduRegion(r, 43, 18043, "四平"),
                new VALNOTRABaiduRegion(r, 44, 18044, "松原"),
                new VALNOTRABaiduRegion(r, 45, 18045, "通化"),
                new VALNOTRABaiduRegion(r, 47, 18047, "延边"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n3, 19, 19000, "江苏省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 55, 19055, "南京"),
                new VALNOTRABaiduRegion(r, 53, 19053, "淮安"),
                new VALNOTRABaiduRegion(r, 54, 19054, "常州"),
                new VALNOTRABaiduRegion(r, 56, 19056, "南通"),
                new VALNOTRABaiduRegion(r, 57, 19057, "连云港"),
                new VALNOTRABaiduRegion(r, 58, 19058, "徐州"),
                new VALNOTRABaiduRegion(r, 59, 19059, "苏州"),
                new VALNOTRABaiduRegion(r, 60, 19060, "宿迁"),
                new VALNOTRABaiduRegion(r, 61, 19061, "泰州"),
                new VALNOTRABaiduRegion(r, 62, 19062, "无锡"),
                new VALNOTRABaiduRegion(r, 63, 19063, "盐城"),
                new VALNOTRABaiduRegion(r, 64, 19064, "扬州"),
                new VALNOTRABaiduRegion(r, 65, 19065, "镇江"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n3, 20, 20000, "江西省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 72, 20072, "南昌"),
                new VALNOTRABaiduRegion(r, 67, 20067, "九江"),
                new VALNOTRABaiduRegion(r, 68, 20068, "吉安"),
                new VALNOTRABaiduRegion(r, 69, 20069, "景德镇"),
                new VALNOTRABaiduRegion(r, 71, 20071, "萍乡"),
                new VALNOTRABaiduRegion(r, 73, 20073, "新余"),
                new VALNOTRABaiduRegion(r, 74, 20074, "上饶"),
                new VALNOTRABaiduRegion(r, 75, 20075, "宜春"),
                new VALNOTRABaiduRegion(r, 76, 20076, "鹰潭"),
                new VALNOTRABaiduRegion(r, 77, 20077, "赣州"),
                new VALNOTRABaiduRegion(r, 78, 20078, "抚州"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n2, 21, 21000, "辽宁省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 153, 21153, "沈阳"),
                new VALNOTRABaiduRegion(r, 144, 21144, "丹东"),
                new VALNOTRABaiduRegion(r, 145, 21145, "本溪"),
                new VALNOTRABaiduRegion(r, 146, 21146, "锦州"),
                new VALNOTRABaiduRegion(r, 147, 21147, "朝阳"),
                new VALNOTRABaiduRegion(r, 148, 21148, "辽阳"),
                new VALNOTRABaiduRegion(r, 149, 21149, "盘锦"),
                new VALNOTRABaiduRegion(r, 150, 21150, "阜新"),
                new VALNOTRABaiduRegion(r, 151, 21151, "鞍山"),
                new VALNOTRABaiduRegion(r, 152, 21152, "抚顺"),
                new VALNOTRABaiduRegion(r, 154, 21154, "铁岭"),
                new VALNOTRABaiduRegion(r, 155, 21155, "大连"),
                new VALNOTRABaiduRegion(r, 156, 21156, "营口"),
                new VALNOTRABaiduRegion(r, 157, 21157, "葫芦岛"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n1, 22, 22000, "内蒙古自治区");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 167, 22167, "呼和浩特"),
                new VALNOTRABaiduRegion(r, 158, 22158, "赤峰"),
                new VALNOTRABaiduRegion(r, 159, 22159, "阿拉善盟"),
                new VALNOTRABaiduRegion(r, 160, 22160, "兴安盟"),
                new VALNOTRABaiduRegion(r, 161, 22161, "通辽"),
                new VALNOTRABaiduRegion(r, 162, 22162, "巴彦淖尔"),
                new VALNOTRABaiduRegion(r, 163, 22163, "乌兰察布"),
                new VALNOTRABaiduRegion(r, 164, 22164, "乌海"),
                new VALNOTRABaiduRegion(r, 165, 22165, "锡林郭勒盟"),
                new VALNOTRABaiduRegion(r, 166, 22166, "呼伦贝尔"),
                new VALNOTRABaiduRegion(r, 168, 22168, "鄂尔多斯"),
                new VALNOTRABaiduRegion(r, 169, 22169, "包头"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n7, 23, 23000, "宁夏自治区");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 174, 23174, "银川"),
                new VALNOTRABaiduRegion(r, 170, 23170, "固原"),
                new VALNOTRABaiduRegion(r, 171, 23171, "石嘴山"),
                new VALNOTRABaiduRegion(r, 172, 23172, "吴忠"),
                new VALNOTRABaiduRegion(r, 173, 23173, "中卫"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n7, 24, 24000, "青海省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 175, 24175, "西宁"),
                new VALNOTRABaiduRegion(r, 176, 24176, "海东"),
                new VALNOTRABaiduRegion(r, 177, 24177, "海西"),
                new VALNOTRABaiduRegion(r, 178, 24178, "玉树"),
                new VALNOTRABaiduRegion(r, 479, 24479, "海南"),
                new VALNOTRABaiduRegion(r, 494, 24494, "海北"),
                new VALNOTRABaiduRegion(r, 495, 24495, "黄南"),
                new VALNOTRABaiduRegion(r, 496, 24496, "果洛"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n3, 25, 25000, "山东省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 196, 25196, "济南"),
                new VALNOTRABaiduRegion(r, 197, 25197, "济宁"),
                new VALNOTRABaiduRegion(r, 198, 25198, "莱芜"),
                new VALNOTRABaiduRegion(r, 199, 25199, "聊城"),
                new VALNOTRABaiduRegion(r, 200, 25200, "德州"),
                new VALNOTRABaiduRegion(r, 201, 25201, "临沂"),
                new VALNOTRABaiduRegion(r, 202, 25202, "青岛"),
                new VALNOTRABaiduRegion(r, 203, 25203, "日照"),
                new VALNOTRABaiduRegion(r, 204, 25204, "潍坊"),
                new VALNOTRABaiduRegion(r, 207, 25207, "淄博"),
                new VALNOTRABaiduRegion(r, 208, 25208, "泰安"),
                new VALNOTRABaiduRegion(r, 218, 25218, "威海"),
                new VALNOTRABaiduRegion(r, 219, 25219, "烟台"),
                new VALNOTRABaiduRegion(r, 220, 25220, "东营"),
                new VALNOTRABaiduRegion(r, 221, 25221, "枣庄"),
                new VALNOTRABaiduRegion(r, 222, 25222, "菏泽"),
                new VALNOTRABaiduRegion(r, 223, 25223, "滨州"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n1, 26, 26000, "山西省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 214, 26214, "太原"),
                new VALNOTRABaiduRegion(r, 205, 26205, "晋城"),
                new VALNOTRABaiduRegion(r, 206, 26206, "晋中"),
                new VALNOTRABaiduRegion(r, 209, 26209, "长治"),
                new VALNOTRABaiduRegion(r, 210, 26210, "吕梁"),
                new VALNOTRABaiduRegion(r, 211, 26211, "临汾"),
                new VALNOTRABaiduRegion(r, 212, 26212, "忻州"),
                new VALNOTRABaiduRegion(r, 213, 26213, "朔州"),
                new VALNOTRABaiduRegion(r, 215, 26215, "阳泉"),
                new VALNOTRABaiduRegion(r, 216, 26216, "运城"),
                new VALNOTRABaiduRegion(r, 217, 26217, "大同"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n7, 27, 27000, "陕西省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 244, 27244, "西安"),
                new VALNOTRABaiduRegion(r, 239, 27239, "宝鸡"),
                new VALNOTRABaiduRegion(r, 240, 27240, "安康"),
                new VALNOTRABaiduRegion(r, 241, 27241, "商洛"),
                new VALNOTRABaiduRegion(r, 242, 27242, "铜川"),
                new VALNOTRABaiduRegion(r, 243, 27243, "渭南"),
                new VALNOTRABaiduRegion(r, 245, 27245, "咸阳"),
                new VALNOTRABaiduRegion(r, 246, 27246, "延安"),
                new VALNOTRABaiduRegion(r, 248, 27248, "汉中"),
                new VALNOTRABaiduRegion(r, 249, 27249, "榆林"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n6, 28, 28000, "四川省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 226, 28226, "成都"),
                new VALNOTRABaiduRegion(r, 224, 28224, "广安"),
                new VALNOTRABaiduRegion(r, 225, 28225, "广元"),
                new VALNOTRABaiduRegion(r, 227, 28227, "眉山"),
                new VALNOTRABaiduRegion(r, 228, 28228, "凉山"),
                new VALNOTRABaiduRegion(r, 229, 28229, "绵阳"),
                new VALNOTRABaiduRegion(r, 230, 28230, "攀枝花"),
                new VALNOTRABaiduRegion(r, 231, 28231, "南充"),
                new VALNOTRABaiduRegion(r, 232, 28232, "德阳"),
                new VALNOTRABaiduRegion(r, 233, 28233, "乐山"),
                new VALNOTRABaiduRegion(r, 234, 28234, "泸州"),
                new VALNOTRABaiduRegion(r, 235, 28235, "内江"),
                new VALNOTRABaiduRegion(r, 236, 28236, "甘孜"),
                new VALNOTRABaiduRegion(r, 237, 28237, "遂宁"),
                new VALNOTRABaiduRegion(r, 238, 28238, "资阳"),
                new VALNOTRABaiduRegion(r, 247, 28247, "巴中"),
                new VALNOTRABaiduRegion(r, 250, 28250, "达州"),
                new VALNOTRABaiduRegion(r, 251, 28251, "雅安"),
                new VALNOTRABaiduRegion(r, 252, 28252, "阿坝"),
                new VALNOTRABaiduRegion(r, 253, 28253, "自贡"),
                new VALNOTRABaiduRegion(r, 254, 28254, "宜宾"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n6, 29, 29000, "西藏自治区");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 269, 29269, "拉萨"),
                new VALNOTRABaiduRegion(r, 268, 29268, "那曲"),
                new VALNOTRABaiduRegion(r, 270, 29270, "林芝"),
                new VALNOTRABaiduRegion(r, 271, 29271, "日喀则"),
                new VALNOTRABaiduRegion(r, 480, 29480, "昌都"),
                new VALNOTRABaiduRegion(r, 497, 29497, "山南"),
                new VALNOTRABaiduRegion(r, 498, 29498, "阿里"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n7, 30, 30000, "新疆自治区");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 192, 30192, "乌鲁木齐"),
                new VALNOTRABaiduRegion(r, 179, 30179, "哈密"),
                new VALNOTRABaiduRegion(r, 180, 30180, "博尔塔拉"),
                new VALNOTRABaiduRegion(r, 181, 30181, "昌吉"),
                new VALNOTRABaiduRegion(r, 182, 30182, "阿勒泰"),
                new VALNOTRABaiduRegion(r, 183, 30183, "喀什"),
                new VALNOTRABaiduRegion(r, 184, 30184, "克拉玛依"),
                new VALNOTRABaiduRegion(r, 185, 30185, "阿克苏"),
                new VALNOTRABaiduRegion(r, 187, 30187, "石河子"),
                new VALNOTRABaiduRegion(r, 188, 30188, "塔城"),
                new VALNOTRABaiduRegion(r, 189, 30189, "五家渠"),
                new VALNOTRABaiduRegion(r, 190, 30190, "吐鲁番"),
                new VALNOTRABaiduRegion(r, 191, 30191, "巴音郭楞"),
                new VALNOTRABaiduRegion(r, 193, 30193, "伊犁"),
                new VALNOTRABaiduRegion(r, 195, 30195, "和田"),
                new VALNOTRABaiduRegion(r, 186, 30186, "克孜勒苏柯尔克孜"),
                new VALNOTRABaiduRegion(r, 499, 30499, "阿拉尔"),
                new VALNOTRABaiduRegion(r, 500, 30500, "图木舒克"),
            };
            // This province has eighteen children, including entries numbered 499 and 500. Their
            // second numbers follow the same rule, e.g. 30000 + 499 = 30499.
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n6, 31, 31000, "云南省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 284, 31284, "昆明"),
                new VALNOTRABaiduRegion(r, 283, 31283, "楚雄"),
                new VALNOTRABaiduRegion(r, 285, 31285, "丽江"),
                new VALNOTRABaiduRegion(r, 286, 31286, "德宏"),
                new VALNOTRABaiduRegion(r, 287, 31287, "临沧"),
                new VALNOTRABaiduRegion(r, 288, 31288, "曲靖"),
                new VALNOTRABaiduRegion(r, 289, 31289, "保山"),
                new VALNOTRABaiduRegion(r, 290, 31290, "普洱"),
                new VALNOTRABaiduRegion(r, 291, 31291, "文山"),
                new VALNOTRABaiduRegion(r, 292, 31292, "大理"),
                new VALNOTRABaiduRegion(r, 293, 31293, "红河"),
                new VALNOTRABaiduRegion(r, 294, 31294, "昭通"),
                new VALNOTRABaiduRegion(r, 295, 31295, "玉溪"),
                new VALNOTRABaiduRegion(r, 481, 31481, "怒江"),
                new VALNOTRABaiduRegion(r, 482, 31482, "迪庆"),
                new VALNOTRABaiduRegion(r, 483, 31483, "西双版纳"),
            };
            regions.Add(r);

            r = new VALNOTRABaiduRegion(n3, 32, 32000, "浙江省");
            r.Children = new List<VALNOTRABaiduRegion>()
            {
                new VALNOTRABaiduRegion(r, 280, 32280, "杭州"),
                new VALNOTRABaiduRegion(r, 272, 32272, "金华"),
                new VALNOTRABaiduRegion(r, 273, 32273, "嘉兴"),
                new VALNOTRABaiduRegion(r, 274, 32274, "衢州"),
                new VALNOTRABaiduRegion(r, 275, 32275, "丽水"),
                new VALNOTRABaiduRegion(r, 276, 32276, "宁波"),
                new VALNOTRABaiduRegion(r, 277, 32277, "绍兴"),
                new VALNOTRABaiduRegion(r, 278, 32278, "温州"),
                new VALNOTRABaiduRegion(r, 279, 32279, "台州"),
                new VALNOTRABaiduRegion(r, 281, 32281, "舟山"),
                new VALNOTRABaiduRegion(r, 282, 32282, "湖州"),
            };
            regions.Add(r);

            // 重庆 hangs under group n6; 香港, 台湾 and 澳门 hang under n8. None of them gets a Children
            // list.
            regions.Add(new VALNOTRABaiduRegion(n6, 33, 33000, "重庆"));
            regions.Add(new VALNOTRABaiduRegion(n8, 34, 34000, "香港"));
            regions.Add(new VALNOTRABaiduRegion(n8, 35, 35000, "台湾"));
            regions.Add(new VALNOTRABaiduRegion(n8, 36, 36000, "澳门"));
            // The two abroad entries break the *1000 pattern: 日本 pairs 7 with 200000, and the
            // catch-all for other countries pairs 37 with 300000.
            regions.Add(new VALNOTRABaiduRegion(abroad, 7, 200000, "日本"));
            regions.Add(new VALNOTRABaiduRegion(abroad, 37, 300000, "其他国家（除日本）"));

            // Copies into the shared list only after the whole tree is built, so BaiduRegions
            // never holds a partial tree.
            foreach (var region in regions)
            {
                BaiduRegions.Add(region);
            }
        }

        /// <summary>
        /// Returns literal texts from its own switch and does not consult DicBaiduPlanStatusText.
        /// For a value with no case, the exception message is the enum's name, or its number when
        /// the value is undefined (e.g. "99").
        /// </summary>
        public static string GetVALNOTRABaiduPlanStatusText(BaiduPlanStatus status)
        {
            switch (status)
            {
                case BaiduPlanStatus.账户已暂停:
                    return "有效";
                case BaiduPlanStatus.账户达到预算:
                    return "超出账户预算";
                case BaiduPlanStatus.暂停:
                    return "暂停";
                case BaiduPlanStatus.推广计划审核中:
                    return "待审核";
                case BaiduPlanStatus.推广计划达到预算:
                    return "超出推广计划预算";

                default:
                    throw new NotSupportedException(status.ToString());
            }
        }

        /// <summary>
        /// Handles the two show types with literal texts. Any other value throws
        /// NotSupportedException.
        /// </summary>
        public static string GetVALNOTRABaiduPlanShowTypeText(BaiduPlanShowType type)
        {
            switch (type)
            {
                case BaiduPlanShowType.轮替:
                    return "轮替";
                case BaiduPlanShowType.优选:
                    return "优选";
                default:
                    throw new NotSupportedException(type.ToString());
            }
        }

        /// <summary>
        /// 暂停 is labeled 推广单元暂停 to match the dictionary. The same label is used for the Qihu 推广组暂停
        /// value further down.
        /// </summary>
        public static string GetVALNOTRABaiduUnitStatusText(BaiduUnitStatus status)
        {
            switch (status)
            {
                case BaiduUnitStatus.有效:
                    return "有效";
                case BaiduUnitStatus.推广计划暂停:
                    return "推广计划暂停";
                case BaiduUnitStatus.暂停:
                    return "推广单元暂停";
                default:
                    throw new NotSupportedException(status.ToString());
            }
        }

        /// <summary>
        /// Lists the six statuses in a different order from DicBaiduAdStatusText but returns the
        /// same texts. Only 暂停 and 部分状态有效 get texts other than their own names.
        /// </summary>
        public static string GetVALNOTRABaiduAdStatusText(BaiduAdStatus status)
        {
            switch (status)
            {
                case BaiduAdStatus.暂停:
                	return "暂停推广";
                case BaiduAdStatus.不宜推广:
                    return "不宜推广";
                case BaiduAdStatus.有效:
                    return "有效";
                case BaiduAdStatus.部分状态有效:
                    return "部分搜索无效";
                case BaiduAdStatus.待激活:
                    return "待激活";
                case BaiduAdStatus.审核中:
                    return "审核中";

                default:
                    throw new NotSupportedException(status.ToString());
            }
        }

        /// <summary>
        /// Handles the same ten statuses as DicBaiduKeywordStatusText. A status added to the enum
        /// needs a case here and an entry there, or the two will disagree.
        /// </summary>
        public static string GetVALNOTRABaiduKeywordStatusText(BaiduWordStatus status)
        {
            switch (status)
            {              
                case BaiduWordStatus.有效:
                    return "有效";
                case BaiduWordStatus.暂停:
                    return "暂停推广";
                case BaiduWordStatus.不宜推广:
                    return "不宜推广";
                case BaiduWordStatus.搜索无效:
                    return "搜索无效";
                case BaiduWordStatus.待激活:
                    return "待激活";
                case BaiduWordStatus.审核中:
                    return "审核中";
                case BaiduWordStatus.不宜推广加待激活:
                    return "搜索量过低";
                case BaiduWordStatus.计算机搜索无效加待激活:
                    return "部分搜索无效";
                case BaiduWordStatus.计算机搜索无效:
                    return "计算机搜索无效";
                case BaiduWordStatus.移动搜索无效:
                    return "移动搜索无效";

                default:
                    throw new NotSupportedException(status.ToString());
            }
        }

        /// <summary>
        /// Reads DicBaiduKeywordMatchTypeText directly. An unmapped value throws
        /// KeyNotFoundException rather than the NotSupportedException the switch-based methods use.
        /// </summary>
        public static string GetVALNOTRABaiduKeywordMatchText(BaiduWordMatchType status)
        {
            return DicBaiduKeywordMatchTypeText[status];
        }

        /// <summary>
        /// Builds a new, unsaved plan with LocalStatus 新建 and IsNeedToSave true. The plan's parent
        /// is the account, so AccountId and ParentID both receive parentId. The ID is the hash code
        /// of a fresh Guid, i.e. an effectively random int, forced to be non-positive below.
        /// Defaults are zero budget, price ratio 1, rotation show type, and status 账户已暂停.
        /// </summary>
        public static BaiduPlan CreateNewBaiduPlan(long parentId)
        {
            var result = new BaiduPlan()
            {
                AccountId = parentId,
                Budget = 0,
                ID = Guid.NewGuid().GetHashCode(),
                LocalStatus = LocalStatus.新建,
                ParentID = parentId,
                Paused = false,
                PriceRatio = 1,
                Name = "新建推广计划",
                ShowType = BaiduPlanShowType.轮替,
                IsNeedToSave = true,
                Status = BaiduPlanStatus.账户已暂停,
            };

            // Negates positive hashes: 123456 becomes -123456. A negative hash is kept as it is,
            // and 0 stays 0. int.MinValue never enters this branch, so the negation cannot
            // overflow. Every CreateNew... method repeats this step, so a new entity's ID is never
            // positive. Two entities can still receive the same ID; nothing here checks for that.
            if (result.ID > 0)
            {
                result.ID = -result.ID;
            }

            return result;
        }

        /// <summary>
        /// Unlike the plan, a unit sets no AccountId. It starts active (有效) with price ratio 1 and
        /// a starting price of 0.01 as a float.
        /// </summary>
        public static BaiduUnit CreateNewBaiduUnit(long parentId)
        {
            var result = new BaiduUnit()
            {
                ID = Guid.NewGuid().GetHashCode(),
                LocalStatus = LocalStatus.新建,
                ParentID = parentId,
                Paused = false,
                Name = "新建推广单元",
                IsNeedToSave = true,
                Status = BaiduUnitStatus.有效,
                PriceRatio = 1,
                Price = 0.01f,
            };

            if (result.ID > 0)
            {
                result.ID = -result.ID;
            }

            return result;
        }

        /// <summary>
        /// A new ad starts in the 审核中 status. Apart from the name, it sets only the fields common
        /// to every CreateNew... method.
        /// </summary>
        public static BaiduAd CreateNewBaiduAd(long parentId)
        {
            var result = new BaiduAd()
            {
                ID = Guid.NewGuid().GetHashCode(),
                LocalStatus = LocalStatus.新建,
                ParentID = parentId,
                Paused = false,
                Name = "新建创意",
                IsNeedToSave = true,
                Status = BaiduAdStatus.审核中,
            };

            if (result.ID > 0)
            {
                result.ID = -result.ID;
            }

            return result;
        }

        /// <summary>
        /// A new keyword defaults to exact match (精确), a price of 0.01, and tracking off for both
        /// PC and mobile. Its status is 审核中.
        /// </summary>
        public static BaiduKeyword CreateNewBaiduKeyword(long parentId)
        {
            var result = new BaiduKeyword()
            {
                ID = Guid.NewGuid().GetHashCode(),
                LocalStatus = LocalStatus.新建,
                ParentID = parentId,
                Paused = false,
                Name = "新建关键词",
                IsNeedToSave = true,
                Status = BaiduWordStatus.审核中,
                IsPCTracked = false,
                IsMobileTracked = false,
                MatchType = BaiduWordMatchType.精确,
                Price = 0.01f,
            };

            if (result.ID > 0)
            {
                result.ID = -result.ID;
            }

            return result;
        }

        /// <summary>
        /// Turns the platform's numeric pair into the enum. phraseType is read only when matchType
        /// is 2. For example, (1, 99) gives 精确 and (2, 3) gives 短语_核心包含. (2, -1) or (4, 0) throw,
        /// with a message carrying both numbers, e.g. "matchType:2;phraseType:-1".
        /// </summary>
        public static BaiduWordMatchType ConvertToBaiduMatchType(int matchType, int phraseType)
        {
            if (matchType == 1)
            {
                return BaiduWordMatchType.精确;
            }
            else if (matchType == 3)
            {
                return BaiduWordMatchType.广泛;
            }
            else if (matchType == 2 && phraseType == 1)
            {
                return BaiduWordMatchType.短语_同义包含;
            }
            else if (matchType == 2 && phraseType == 2)
            {
                return BaiduWordMatchType.短语_精确包含;
            }
            else if (matchType == 2 && phraseType == 3)
            {
                return BaiduWordMatchType.短语_核心包含;
            }
            else
            {
                throw new NotSupportedException("matchType:" + matchType + ";phraseType:" + phraseType);
            }
        }

        /// <summary>
        /// This is the inverse of ConvertToBaiduMatchType. Non-phrase types get phraseType -1,
        /// which ConvertToBaiduMatchType ignores for matchType 1 and 3, so every listed case
        /// round-trips. Every returning path assigns both out values; the default path throws
        /// before assigning them.
        /// </summary>
        public static void ConvertToBaiduApiMatchTypeValue(BaiduWordMatchType type, out int matchType, out int phraseType)
        {
            switch (type)
            {
                case BaiduWordMatchType.精确:
                    matchType = 1;
                    phraseType = -1;
                    return;
                case BaiduWordMatchType.广泛:
                    matchType = 3;
                    phraseType = -1;
                    return;
                case BaiduWordMatchType.短语_同义包含:
                    matchType = 2;
                    phraseType = 1;
                    return;
                case BaiduWordMatchType.短语_精确包含:
                    matchType = 2;
                    phraseType = 2;
                    return;
                case BaiduWordMatchType.短语_核心包含:
                    matchType = 2;
                    phraseType = 3;
                    return;

                default:
                    throw new NotSupportedException(type.ToString());
            }
        }

        #endregion

        #region qihu utility

        /// <summary>
        /// Builds the Qihu region tree from the eight parentless group nodes plus entries parsed
        /// from the Resource.QihuRegions text. A parsed entry becomes either a province under a
        /// group or a city under a province, depending on its tag. Only the groups are finally
        /// published to QihuRegions.
        /// </summary>
        private static void LoadQihuRegions()
        {
            List<VALNOTRAQihuRegion> regions = new List<VALNOTRAQihuRegion>();

            // The province lists inside these names are used for matching. An entry with tag 0 is
            // attached to every group whose name contains the entry's name, so a line named 河北
            // would land under n1. Renaming a group, or a province in the resource, can break that
            // match.
            var n1 = new VALNOTRAQihuRegion(-11, "华北（北京、天津、河北、山西、内蒙古）");
            var n2 = new VALNOTRAQihuRegion(-12, "东北（辽宁、吉林、黑龙江）");
            var n3 = new VALNOTRAQihuRegion(-13, "华东（上海、江苏、浙江、安徽、福建、江西、山东）");
            var n4 = new VALNOTRAQihuRegion(-14, "华中（河南、湖北、湖南）");
            var n5 = new VALNOTRAQihuRegion(-15, "华南（广东、海南、广西）");
            var n6 = new VALNOTRAQihuRegion(-16, "西南（重庆、四川、贵州、云南、西藏）");
            var n7 = new VALNOTRAQihuRegion(-17, "西北（陕西、甘肃、青海、宁夏、新疆）");
            var n8 = new VALNOTRAQihuRegion(-18, "其他地区（香港、澳门、台湾）");

            regions.Add(n1);
            regions.Add(n2);
            regions.Add(n3);
            regions.Add(n4);
            regions.Add(n5);
            regions.Add(n6);
            regions.Add(n7);
            regions.Add(n8);

            // Splits only on CR LF. RemoveEmptyEntries drops blank lines between them. A resource
            // with LF-only line endings would come through as a single line with many tab fields;
            // the three-field check would skip it, leaving every group empty.
            var lines = Resource.QihuRegions.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Parsed entries are collected here in file order. Linking happens in a second pass,
            // once the whole resource has been read.
            List<VALNOTRAQihuRegion> regions2 = new List<VALNOTRAQihuRegion>();
            foreach (var line in lines)
            {
                // Lines starting with # are skipped as comments. Whitespace-only lines are not
                // caught here and fall through to the field-count check.
                if (string.IsNullOrEmpty(line) || line.StartsWith("#"))
                {
                    continue;
                }

                // The expected format is name, TAB, id, TAB, tag. Lines with any other number of
                // fields are ignored without error.
                var ss = line.Split('\t');
                if (ss.Length == 3)
                {
                    var name = ss[0].Trim();
                    // int.Parse throws on a field that is not a number. This runs inside the
                    // static constructor, so a bad line makes every later use of VALNOTRAModelUtility
                    // fail with a TypeInitializationException.
                    var id = int.Parse(ss[1].Trim());
                    var tag = int.Parse(ss[2].Trim());
                    // The tag decides placement in the linking pass: 0 means a province placed
                    // under a group, and any other value is the ID of the province that the entry
                    // belongs under.
                    regions2.Add(new VALNOTRAQihuRegion(id, name) { Tag = tag });
                }
            }

            // Links entries in file order. The order matters for cities, as the tagged branch
            // below shows.
            foreach (var r in regions2)
            {
                // A province whose name appears in no group's name is dropped. If its name appears
                // in several group names, it is added to each of them, and Parent ends up pointing
                // to the last match in group order.
                if (r.Tag == 0)
                {
                    foreach (var p in regions)
                    {
                        if (p.Name.Contains(r.Name))
                        {
                            // Children is created only when the first child arrives, so leaf nodes
                            // keep a null Children. Every walk of this tree must check for null,
                            // as the lookups below do.
                            if (p.Children == null)
                            {
                                p.Children = new List<VALNOTRAQihuRegion>();
                            }

                            r.Parent = p;
                            p.Children.Add(r);
                        }
                    }
                }
                else
                {
                    // Searches only the current children of the groups, i.e. provinces already
                    // linked earlier in this same loop. A city line must therefore come after its
                    // province line in the resource; otherwise it, like a city whose tag matches
                    // no province ID, is silently dropped. Matching uses ID, not ApiId.
                    foreach (var p in regions)
                    {
                        if (p.Children != null)
                        {
                            foreach (var p2 in p.Children)
                            {
                                if (p2.ID == r.Tag)
                                {
                                    if (p2.Children == null)
                                    {
                                        p2.Children = new List<VALNOTRAQihuRegion>();
                                    }
                                    r.Parent = p2;
                                    p2.Children.Add(r);
                                }
                            }
                        }
                    }
                }
            }

            // Only the eight groups are published. Provinces and cities are reachable solely
            // through their Children lists.
            QihuRegions.AddRange(regions);
        }

        /// <summary>
        /// Depth-first, pre-order search for a node whose Name equals name exactly (ordinal). It
        /// returns that node's ApiId. A null or empty collection returns int.MinValue, which also
        /// stops the recursion at leaves. A match directly in the current list is returned whatever
        /// its value, but a match found inside a subtree is accepted only if its ApiId is 0 or
        /// above; otherwise the search moves on to the next sibling.
        /// </summary>
        private static int GetQihuRegionIdByName(string name, IEnumerable<VALNOTRAQihuRegion> regions)
        {
            if (regions == null || !regions.Any())
            {
                return int.MinValue;
            }

            foreach (VALNOTRAQihuRegion r in regions)
            {
                if (r.Name.Equals(name))
                {
                    return r.ApiId;
                }

                int result = GetQihuRegionIdByName(name, r.Children);
                if (result >= 0)
                {
                    return result;
                }
            }

            return int.MinValue;
        }

        /// <summary>
        /// Looks only at the third level (group, then province, then city), so a group or province
        /// name never matches here. The first city with exactly this name wins. If none matches, it
        /// throws NotSupportedException with the name in the message.
        /// </summary>
        public static int GetQihuCityRegionIdByName(string name)
        {
            foreach (VALNOTRAQihuRegion r in QihuRegions)
            {
                if (r.Children != null)
                {
                    foreach (VALNOTRAQihuRegion r2 in r.Children)
                    {
                        if (r2.Children != null)
                        {
                            foreach (var r3 in r2.Children)
                            {
                                if (r3.Name == name)
                                {
                                    return r3.ApiId;
                                }
                            }

                        }
                    }
                }
            }

            throw new NotSupportedException("找不到地域id：" + name);

        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the test reads: null, or empty, or exactly one
        /// name equal to AllRegion.Name. Each of these returns a one-element array holding
        /// AllRegion.ApiId. names may be enumerated several times (Any, Count, FirstOrDefault, then
        /// the loop), so a lazy sequence is re-run each time.
        /// </summary>
        public static int[] GetRegionIdsByName(IEnumerable<string> names)
        {
            if (names == null || !names.Any() || names.Count() == 1 && names.FirstOrDefault() == VALNOTRAQihuRegion.AllRegion.Name)
            {
                return new int[] { VALNOTRAQihuRegion.AllRegion.ApiId };
            }

            List<int> result = new List<int>();
            // Resolves each name with a full-tree search. The output keeps input order and keeps
            // duplicates. Any name whose result is not positive, including the int.MinValue
            // not-found value, throws immediately, so the caller never gets a partial array.
            foreach (var n in names)
            {
                var id = GetQihuRegionIdByName(n, QihuRegions);
                if (id > 0)
                {
                    result.Add(id);
                }
                else
                {
                    throw new NotSupportedException("找不到地域id：" + n);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Six of the plan statuses are handled here, including the date and time-slot ones in
        /// DicQihuPlanStatusText. Any status not listed throws NotSupportedException.
        /// </summary>
        public static string GetVALNOTRAQihuPlanStatusText(QihuPlanStatus status)
        {
            switch (status)
            {
                // The switch gives this status its own name as text, like the dictionary. The next
                // three cases are where its texts differ from the dictionary's.
                case QihuPlanStatus.有效:
                    return "有效";
                // 帐户预算不足 is shown as 超出账户预算, the same text the Baidu switch gives 账户达到预算.
                // Likewise, 推广计划预算不足 becomes 超出推广计划预算, and 推广计划暂停 becomes plain 暂停.
                case QihuPlanStatus.帐户预算不足:
                    return "超出账户预算";
                case QihuPlanStatus.推广计划暂停:
                    return "暂停";
                case QihuPlanStatus.推广计划预算不足:
                    return "超出推广计划预算";
                case QihuPlanStatus.不在推广日期:
                    return "不在推广日期";
                case QihuPlanStatus.不在推广时段:
                    return "不在推广时段";

                default:
                    throw new NotSupportedException(status.ToString());
            }
        }

        /// <summary>
        /// Mirrors the Baidu show-type switch for the Qihu enum, with the same two texts. Any other
        /// value throws.
        /// </summary>
        public static string GetVALNOTRAQihuPlanShowTypeText(QihuPlanShowType type)
        {
            switch (type)
            {
                case QihuPlanShowType.轮替:
                    return "轮替";
                case QihuPlanShowType.优选:
                    return "优选";
                default:
                    throw new NotSupportedException(type.ToString());
            }
        }

        /// <summary>
        /// 推广组暂停 is labeled 推广单元暂停, matching the Baidu unit text. This fits
        /// GetVALNOTRAModelDetailTypeText, which shows 奇虎推广组 as the 推广单元 level.
        /// </summary>
        public static string GetVALNOTRAQihuUnitStatusText(QihuUnitStatus status)
        {
            switch (status)
            {
                case QihuUnitStatus.有效:
                    return "有效";
                case QihuUnitStatus.推广计划暂停:
                    return "推广计划暂停";
                case QihuUnitStatus.推广组暂停:
                    return "推广单元暂停";
                default:
                    throw new NotSupportedException(status.ToString());
            }
        }

        /// <summary>
        /// Handles the same five ad statuses as DicQihuAdStatusText, each returned under its own
        /// name. Any other value throws NotSupportedException.
        /// </summary>
        public static string GetVALNOTRAQihuAdStatusText(QihuAdStatus status)
        {
            switch (status)
            {
                case QihuAdStatus.暂停:
                    return "暂停";
                case QihuAdStatus.审核拒绝:
                    return "审核拒绝";
                case QihuAdStatus.有效:
                    return "有效";
                case QihuAdStatus.待审核:
                    return "待审核";
                case QihuAdStatus.修改待审核:
                    return "修改待审核";

                default:
                    throw new NotSupportedException(status.ToString());
            }
        }

        /// <summary>
        /// Handles the same six statuses as DicQihuKeywordStatusText. Every text equals the enum
        /// name, so the switch and the dictionary agree.
        /// </summary>
        public static string GetVALNOTRAQihuKeywordStatusText(QihuWordStatus status)
        {
            switch (status)
            {              
                case QihuWordStatus.有效:
                    return "有效";
                case QihuWordStatus.暂停:
                    return "暂停";
                case QihuWordStatus.待审核:
                    return "待审核";
                case QihuWordStatus.审核拒绝:
                    return "审核拒绝";
                case QihuWordStatus.搜索无效:
                    return "搜索无效";
                case QihuWordStatus.审核中:
                    return "审核中";

                default:
                    throw new NotSupportedException(status.ToString());
            }
        }

        /// <summary>
        /// Reads DicQihuKeywordMatchTypeText directly. An unmapped value throws
        /// KeyNotFoundException.
        /// </summary>
        public static string GetVALNOTRAQihuKeywordMatchText(QihuWordMatchType status)
        {
            return DicQihuKeywordMatchTypeText[status];
        }

        /// <summary>
        /// Builds a new, unsaved Qihu plan. AccountId and ParentID both take parentId, and the plan
        /// starts active (有效) with zero budget. StartDate is the local time at creation, and
        /// EndDate is null. RegionTarget holds only the all-regions id, the same value
        /// GetRegionIdsByName returns for an empty name list. The schedule has one entry per
        /// weekday.
        /// </summary>
        public static QihuPlan CreateNewQihuPlan(long parentId)
        {
            var result = new QihuPlan()
            {
                AccountId = parentId,
                Budget = 0,
                ID = Guid.NewGuid().GetHashCode(),
                LocalStatus = LocalStatus.新建,
                ParentID = parentId,
                Paused = false,
                PriceRatio = 1,
                Name = "新建推广计划",
                IsNeedToSave = true,
                Status = QihuPlanStatus.有效,
                StartDate = DateTime.Now,
                EndDate = null,
                RegionTarget = new int[] { VALNOTRAQihuRegion.AllRegion.ApiId },
                Schedule = new VALNOTRA.Report.Model.VALNOTRAQihuModel.QihuSchedule[] 
                {
                    new VALNOTRA.Report.Model.VALNOTRAQihuModel.QihuSchedule()
                    {
                        // Seven entries cover the Week values 一 to 七, one each. Each Hour array
                        // holds 24 entries, all set to 1. The same ID negation as in the other
                        // factories follows.
                        Week = VALNOTRA.Report.Model.VALNOTRAQihuModel.Week.一,
                        Hour = new int[] { 1,1,1,1,1,1,1,1,1,1,1,1, 
                            1,1,1,1,1,1,1,1,1,1,1,1 }
                    },
                    new VALNOTRA.Report.Model.VALNOTRAQihuModel.QihuSchedule()
                    {
                        Week = VALNOTRA.Report.Model.VALNOTRAQihuModel.Week.二,
                        Hour = new int[] { 1,1,1,1,1,1,1,1,1,1,1,1, 
                            1,1,1,1,1,1,1,1,1,1,1,1 }
                    },
                    new VALNOTRA.Report.Model.VALNOTRAQihuModel.QihuSchedule()
                    {
                        Week = VALNOTRA.Report.Model.VALNOTRAQihuModel.Week.三,
                        Hour = new int[] { 1,1,1,1,1,1,1,1,1,1,1,1, 
                            1,1,1,1,1,1,1,1,1,1,1,1 }
                    },
                    new VALNOTRA.Report.Model.VALNOTRAQihuModel.QihuSchedule()
                    {
                        Week = VALNOTRA.Report.Model.VALNOTRAQihuModel.Week.四,
                        Hour = new int[] { 1,1,1,1,1,1,1,1,1,1,1,1, 
                            1,1,1,1,1,1,1,1,1,1,1,1 }
                    },
                    new VALNOTRA.Report.Model.VALNOTRAQihuModel.QihuSchedule()
                    {
                        Week = VALNOTRA.Report.Model.VALNOTRAQihuModel.Week.五,
                        Hour = new int[] { 1,1,1,1,1,1,1,1,1,1,1,1, 
                            1,1,1,1,1,1,1,1,1,1,1,1 }
                    },
                    new VALNOTRA.Report.Model.VALNOTRAQihuModel.QihuSchedule()
                    {
                        Week = VALNOTRA.Report.Model.VALNOTRAQihuModel.Week.六,
                        Hour = new int[] { 1,1,1,1,1,1,1,1,1,1,1,1, 
                            1,1,1,1,1,1,1,1,1,1,1,1 }
                    },
                    new VALNOTRA.Report.Model.VALNOTRAQihuModel.QihuSchedule()
                    {
                        Week = VALNOTRA.Report.Model.VALNOTRAQihuModel.Week.七,
                        Hour = new int[] { 1,1,1,1,1,1,1,1,1,1,1,1, 
                            1,1,1,1,1,1,1,1,1,1,1,1 }
                    }
                }
            };

            if (result.ID > 0)
            {
                result.ID = -result.ID;
            }

            return result;
        }

        /// <summary>
        /// A new Qihu unit starts with a price of 0.3, where the Baidu unit factory uses 0.01. It
        /// has price ratio 1 and status 有效.
        /// </summary>
        public static QihuUnit CreateNewQihuUnit(long parentId)
        {
            var result = new QihuUnit()
            {
                ID = Guid.NewGuid().GetHashCode(),
                LocalStatus = LocalStatus.新建,
                ParentID = parentId,
                Paused = false,
                Name = "新建推广单元",
                IsNeedToSave = true,
                Status = QihuUnitStatus.有效,
                PriceRatio = 1,
                Price = 0.3f,
            };

            if (result.ID > 0)
            {
                result.ID = -result.ID;
            }

            return result;
        }

        /// <summary>
        /// A new Qihu ad starts in 待审核, where the Baidu ad factory starts in 审核中.
        /// </summary>
        public static QihuAd CreateNewQihuAd(long parentId)
        {
            var result = new QihuAd()
            {
                ID = Guid.NewGuid().GetHashCode(),
                LocalStatus = LocalStatus.新建,
                ParentID = parentId,
                Paused = false,
                Name = "新建创意",
                IsNeedToSave = true,
                Status = QihuAdStatus.待审核,
            };

            if (result.ID > 0)
            {
                result.ID = -result.ID;
            }

            return result;
        }

        /// <summary>
        /// A new Qihu keyword defaults to exact match (精确), a price of 0.3 and no tracking. Its
        /// status is 审核中, the same as the Baidu keyword.
        /// </summary>
        public static QihuKeyword CreateNewQihuKeyword(long parentId)
        {
            var result = new QihuKeyword()
            {
                ID = Guid.NewGuid().GetHashCode(),
                LocalStatus = LocalStatus.新建,
                ParentID = parentId,
                Paused = false,
                Name = "新建关键词",
                IsNeedToSave = true,
                Status = QihuWordStatus.审核中,
                IsPCTracked = false,
                IsMobileTracked = false,
                MatchType = QihuWordMatchType.精确,
                Price = 0.3f,
            };

            if (result.ID > 0)
            {
                result.ID = -result.ID;
            }

            return result;
        }

        #endregion

    }
}
