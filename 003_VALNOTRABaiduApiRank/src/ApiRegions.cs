/*
 * Builds a lookup from Chinese province, city and county names (plus a few entries outside China)
 * to numeric code strings, and keeps it in a static field so it is built only once per process.
 * The single public method fills the dictionary the first time it is called and hands back that
 * same instance on every later call. Province-level names are added first and city-level names
 * second, and that order matters: two city names equal province keys, and guards skip them so the
 * province values win. Callers look up by exact name and get the code as a string, not a number.
 */
using System.Collections.Generic;

namespace VALNOTRA.BaiduApiRank
{
    /// <summary>
    /// 地域 辅助类
    /// </summary>
    public static class ApiRegions
    {
        /// <summary>
        /// Cached table shared by every caller; it stays null until the first call to
        /// GetRegionMappingDic and is never reset afterwards.
        /// </summary>
        private static Dictionary<string, string> _regionCodeMappingDic;



        /// <summary>
        /// Returns the shared name-to-code table, building it on the first call. The result is the
        /// cached instance itself, not a copy, so an entry a caller adds or removes changes what
        /// every later caller sees. Keys use the default string comparer, so a lookup must match
        /// the stored text exactly: "吉林" is found, but "吉林省" or a name with extra spaces is not,
        /// and indexing with a missing key throws KeyNotFoundException while TryGetValue returns
        /// false.
        /// </summary>
        public static Dictionary<string, string> GetRegionMappingDic()
        {
            // Null is the only signal that the table has not been built yet; once assigned, this
            // whole block is skipped and the existing contents are returned unchanged.
            if (_regionCodeMappingDic == null)
            {
                // The new dictionary is stored in the field before any entries are added. If an
                // Add below throws, the field keeps that partly filled dictionary. Because the
                // field is then no longer null, later calls return it without rebuilding.
                _regionCodeMappingDic = new Dictionary<string, string>();

                #region 省份地域映射

                // Province-level entries go in first so their keys exist before the city section
                // runs. Each Add throws ArgumentException if the key is already present, so every
                // name added here must be distinct.
                _regionCodeMappingDic.Add("北京", "1000");
                _regionCodeMappingDic.Add("天津", "3000");
                _regionCodeMappingDic.Add("河北", "13000");
                _regionCodeMappingDic.Add("山西", "26000");
                _regionCodeMappingDic.Add("内蒙古", "22000");
                _regionCodeMappingDic.Add("辽宁", "21000");
                _regionCodeMappingDic.Add("吉林", "18000");
                _regionCodeMappingDic.Add("黑龙江", "15000");
                _regionCodeMappingDic.Add("上海", "2000");
                _regionCodeMappingDic.Add("江苏", "19000");
                _regionCodeMappingDic.Add("浙江", "32000");
                _regionCodeMappingDic.Add("安徽", "9000");
                _regionCodeMappingDic.Add("福建", "5000");
                _regionCodeMappingDic.Add("江西", "20000");
                _regionCodeMappingDic.Add("山东", "25000");
                _regionCodeMappingDic.Add("河南", "14000");
                _regionCodeMappingDic.Add("湖北", "16000");
                _regionCodeMappingDic.Add("湖南", "17000");
                _regionCodeMappingDic.Add("广东", "4000");
                _regionCodeMappingDic.Add("海南", "8000");
                _regionCodeMappingDic.Add("广西", "12000");
                _regionCodeMappingDic.Add("重庆", "33000");
                _regionCodeMappingDic.Add("四川", "28000");
                _regionCodeMappingDic.Add("贵州", "10000");
                _regionCodeMappingDic.Add("云南", "31000");
                _regionCodeMappingDic.Add("西藏", "29000");
                _regionCodeMappingDic.Add("陕西", "27000");
                _regionCodeMappingDic.Add("甘肃", "11000");
                _regionCodeMappingDic.Add("青海", "24000");
                _regionCodeMappingDic.Add("宁夏", "23000");
                _regionCodeMappingDic.Add("新疆", "30000");
                _regionCodeMappingDic.Add("香港", "34000");
                _regionCodeMappingDic.Add("澳门", "36000");
                _regionCodeMappingDic.Add("台湾", "35000");
                // The top-level section also holds keys that are not provinces, such as "日本" and
                // "其他国家". They are looked up the same way as any other name.
                _regionCodeMappingDic.Add("日本", "200000");
                _regionCodeMappingDic.Add("其他国家", "300000"); 
                #endregion

                #region 城市地域映射

                // "吉林" was already added in the province section, so this check is always false
                // and the city value is never stored. For example, looking up "吉林" yields "18000",
                // not "18038". Without the guard, Add would throw on the duplicate key and the
                // rest of the table would never be filled.
                if (!_regionCodeMappingDic.ContainsKey("吉林"))
                    _regionCodeMappingDic.Add("吉林", "18038");
                // City and prefecture names follow. They go through plain Add calls, so a new city
                // whose name matches any existing key, whether a province or another city, would
                // throw here unless it gets a ContainsKey guard like the one above.
                _regionCodeMappingDic.Add("白城", "18039");
                _regionCodeMappingDic.Add("长春", "18040");
                _regionCodeMappingDic.Add("辽源", "18041");
                _regionCodeMappingDic.Add("白山", "18042");
                _regionCodeMappingDic.Add("四平", "18043");
                _regionCodeMappingDic.Add("松原", "18044");
                _regionCodeMappingDic.Add("通化", "18045");
                _regionCodeMappingDic.Add("延边", "18047");
                _regionCodeMappingDic.Add("莆田", "5048");
                _regionCodeMappingDic.Add("南平", "5049");
                _regionCodeMappingDic.Add("龙岩", "5050");
                _regionCodeMappingDic.Add("宁德", "5051");
                _regionCodeMappingDic.Add("泉州", "5052");
                _regionCodeMappingDic.Add("淮安", "19053");
                _regionCodeMappingDic.Add("常州", "19054");
                _regionCodeMappingDic.Add("南京", "19055");
                _regionCodeMappingDic.Add("南通", "19056");
                _regionCodeMappingDic.Add("连云港", "19057");
                _regionCodeMappingDic.Add("徐州", "19058");
                _regionCodeMappingDic.Add("苏州", "19059");
                _regionCodeMappingDic.Add("宿迁", "19060");
                _regionCodeMappingDic.Add("泰州", "19061");
                _regionCodeMappingDic.Add("无锡", "19062");
                _regionCodeMappingDic.Add("盐城", "19063");
                _regionCodeMappingDic.Add("扬州", "19064");
                _regionCodeMappingDic.Add("镇江", "19065");
                _regionCodeMappingDic.Add("三明", "5066");
                _regionCodeMappingDic.Add("九江", "20067");
                _regionCodeMappingDic.Add("吉安", "20068");
                _regionCodeMappingDic.Add("景德镇", "20069");
                _regionCodeMappingDic.Add("厦门", "5070");
                _regionCodeMappingDic.Add("萍乡", "20071");
                _regionCodeMappingDic.Add("南昌", "20072");
                _regionCodeMappingDic.Add("新余", "20073");
                _regionCodeMappingDic.Add("上饶", "20074");
                _regionCodeMappingDic.Add("宜春", "20075");
                _regionCodeMappingDic.Add("鹰潭", "20076");
                _regionCodeMappingDic.Add("赣州", "20077");
                _regionCodeMappingDic.Add("抚州", "20078");
                _regionCodeMappingDic.Add("漳州", "5080");
                _regionCodeMappingDic.Add("福州", "5081");
                _regionCodeMappingDic.Add("江门", "4082");
                _regionCodeMappingDic.Add("揭阳", "4083");
                _regionCodeMappingDic.Add("广州", "4084");
                _regionCodeMappingDic.Add("潮州", "4085");
                _regionCodeMappingDic.Add("茂名", "4086");
                _regionCodeMappingDic.Add("梅州", "4088");
                _regionCodeMappingDic.Add("清远", "4089");
                _regionCodeMappingDic.Add("佛山", "4090");
                _regionCodeMappingDic.Add("汕头", "4091");
                _regionCodeMappingDic.Add("汕尾", "4092");
                _regionCodeMappingDic.Add("深圳", "4093");
                _regionCodeMappingDic.Add("韶关", "4094");
                _regionCodeMappingDic.Add("桂林", "12095");
                _regionCodeMappingDic.Add("贵港", "12096");
                _regionCodeMappingDic.Add("防城港", "12098");
                _regionCodeMappingDic.Add("南宁", "12099");
                _regionCodeMappingDic.Add("来宾", "12100");
                _regionCodeMappingDic.Add("柳州", "12101");
                _regionCodeMappingDic.Add("钦州", "12102");
                _regionCodeMappingDic.Add("梧州", "12103");
                _regionCodeMappingDic.Add("北海", "12104");
                _regionCodeMappingDic.Add("玉林", "12105");
                _regionCodeMappingDic.Add("河池", "12106");
                _regionCodeMappingDic.Add("贺州", "12107");
                _regionCodeMappingDic.Add("百色", "12108");
                _regionCodeMappingDic.Add("阳江", "4109");
                _regionCodeMappingDic.Add("湛江", "4110");
                _regionCodeMappingDic.Add("云浮", "4111");
                _regionCodeMappingDic.Add("中山", "4112");
                _regionCodeMappingDic.Add("珠海", "4113");
                _regionCodeMappingDic.Add("肇庆", "4114");
                _regionCodeMappingDic.Add("河源", "4115");
                _regionCodeMappingDic.Add("东莞", "4116");
                _regionCodeMappingDic.Add("惠州", "4117");
                _regionCodeMappingDic.Add("贵阳", "10118");
                _regionCodeMappingDic.Add("安顺", "10119");
                _regionCodeMappingDic.Add("六盘水", "10120");
                _regionCodeMappingDic.Add("黔南", "10121");
                _regionCodeMappingDic.Add("黔东南", "10122");
                _regionCodeMappingDic.Add("黔西南", "10123");
                _regionCodeMappingDic.Add("毕节", "10124");
                _regionCodeMappingDic.Add("铜仁", "10125");
                _regionCodeMappingDic.Add("遵义", "10126");
                _regionCodeMappingDic.Add("淮北", "9127");
                _regionCodeMappingDic.Add("安庆", "9128");
                _regionCodeMappingDic.Add("巢湖", "9129");
                _regionCodeMappingDic.Add("池州", "9130");
                _regionCodeMappingDic.Add("滁州", "9131");
                _regionCodeMappingDic.Add("黄山", "9132");
                _regionCodeMappingDic.Add("淮南", "9133");
                _regionCodeMappingDic.Add("马鞍山", "9134");
                _regionCodeMappingDic.Add("六安", "9135");
                _regionCodeMappingDic.Add("宣城", "9136");
                _regionCodeMappingDic.Add("宿州", "9137");
                _regionCodeMappingDic.Add("铜陵", "9138");
                _regionCodeMappingDic.Add("芜湖", "9139");
                _regionCodeMappingDic.Add("阜阳", "9140");
                _regionCodeMappingDic.Add("蚌埠", "9141");
                _regionCodeMappingDic.Add("合肥", "9142");
                _regionCodeMappingDic.Add("亳州", "9143");
                _regionCodeMappingDic.Add("丹东", "21144");
                _regionCodeMappingDic.Add("本溪", "21145");
                _regionCodeMappingDic.Add("锦州", "21146");
                _regionCodeMappingDic.Add("朝阳", "21147");
                _regionCodeMappingDic.Add("辽阳", "21148");
                _regionCodeMappingDic.Add("盘锦", "21149");
                _regionCodeMappingDic.Add("阜新", "21150");
                _regionCodeMappingDic.Add("鞍山", "21151");
                _regionCodeMappingDic.Add("抚顺", "21152");
                _regionCodeMappingDic.Add("沈阳", "21153");
                _regionCodeMappingDic.Add("铁岭", "21154");
                _regionCodeMappingDic.Add("大连", "21155");
                _regionCodeMappingDic.Add("营口", "21156");
                _regionCodeMappingDic.Add("葫芦岛", "21157");
                _regionCodeMappingDic.Add("赤峰", "22158");
                _regionCodeMappingDic.Add("阿拉善盟", "22159");
                _regionCodeMappingDic.Add("兴安盟", "22160");
                _regionCodeMappingDic.Add("通辽", "22161");
                _regionCodeMappingDic.Add("巴彦淖尔", "22162");
                _regionCodeMappingDic.Add("乌兰察布", "22163");
                _regionCodeMappingDic.Add("乌海", "22164");
                _regionCodeMappingDic.Add("锡林郭勒盟", "22165");
                _regionCodeMappingDic.Add("呼伦贝尔", "22166");
                _regionCodeMappingDic.Add("呼和浩特", "22167");
                _regionCodeMappingDic.Add("鄂尔多斯", "22168");
                _regionCodeMappingDic.Add("包头", "22169");
                _regionCodeMappingDic.Add("固原", "23170");
                _regionCodeMappingDic.Add("石嘴山", "23171");
                _regionCodeMappingDic.Add("吴忠", "23172");
                _regionCodeMappingDic.Add("中卫", "23173");
                _regionCodeMappingDic.Add("银川", "23174");
                _regionCodeMappingDic.Add("西宁", "24175");
                _regionCodeMappingDic.Add("海东", "24176");
                _regionCodeMappingDic.Add("海西", "24177");
                _regionCodeMappingDic.Add("玉树", "24178");
                _regionCodeMappingDic.Add("哈密", "30179");
                _regionCodeMappingDic.Add("博尔塔拉", "30180");
                _regionCodeMappingDic.Add("昌吉", "30181");
                _regionCodeMappingDic.Add("阿勒泰", "30182");
                _regionCodeMappingDic.Add("喀什", "30183");
                _regionCodeMappingDic.Add("克拉玛依", "30184");
                _regionCodeMappingDic.Add("阿克苏", "30185");
                _regionCodeMappingDic.Add("克孜勒苏柯尔克孜", "30186");
                _regionCodeMappingDic.Add("石河子", "30187");
                _regionCodeMappingDic.Add("塔城", "30188");
                _regionCodeMappingDic.Add("五家渠", "30189");
                _regionCodeMappingDic.Add("吐鲁番", "30190");
                _regionCodeMappingDic.Add("巴音郭楞", "30191");
                _regionCodeMappingDic.Add("乌鲁木齐", "30192");
                _regionCodeMappingDic.Add("伊犁", "30193");
                _regionCodeMappingDic.Add("和田", "30195");
                _regionCodeMappingDic.Add("济南", "25196");
                _regionCodeMappingDic.Add("济宁", "25197");
                _regionCodeMappingDic.Add("莱芜", "25198");
                _regionCodeMappingDic.Add("聊城", "25199");
                _regionCodeMappingDic.Add("德州", "25200");
                _regionCodeMappingDic.Add("临沂", "25201");
                _regionCodeMappingDic.Add("青岛", "25202");
                _regionCodeMappingDic.Add("日照", "25203");
                _regionCodeMappingDic.Add("潍坊", "25204");
                _regionCodeMappingDic.Add("晋城", "26205");
                _regionCodeMappingDic.Add("晋中", "26206");
                _regionCodeMappingDic.Add("淄博", "25207");
                _regionCodeMappingDic.Add("泰安", "25208");
                _regionCodeMappingDic.Add("长治", "26209");
                _regionCodeMappingDic.Add("吕梁", "26210");
                _regionCodeMappingDic.Add("临汾", "26211");
                _regionCodeMappingDic.Add("忻州", "26212");
                _regionCodeMappingDic.Add("朔州", "26213");
                _regionCodeMappingDic.Add("太原", "26214");
                _regionCodeMappingDic.Add("阳泉", "26215");
                _regionCodeMappingDic.Add("运城", "26216");
                _regionCodeMappingDic.Add("大同", "26217");
                _regionCodeMappingDic.Add("威海", "25218");
                _regionCodeMappingDic.Add("烟台", "25219");
                _regionCodeMappingDic.Add("东营", "25220");
                _regionCodeMappingDic.Add("枣庄", "25221");
                _regionCodeMappingDic.Add("菏泽", "25222");
                _regionCodeMappingDic.Add("滨州", "25223");
                _regionCodeMappingDic.Add("广安", "28224");
                _regionCodeMappingDic.Add("广元", "28225");
                _regionCodeMappingDic.Add("成都", "28226");
                _regionCodeMappingDic.Add("眉山", "28227");
                _regionCodeMappingDic.Add("凉山", "28228");
                _regionCodeMappingDic.Add("绵阳", "28229");
                _regionCodeMappingDic.Add("攀枝花", "28230");
                _regionCodeMappingDic.Add("南充", "28231");
                _regionCodeMappingDic.Add("德阳", "28232");
                _regionCodeMappingDic.Add("乐山", "28233");
                _regionCodeMappingDic.Add("泸州", "28234");
                _regionCodeMappingDic.Add("内江", "28235");
                _regionCodeMappingDic.Add("甘孜", "28236");
                _regionCodeMappingDic.Add("遂宁", "28237");
                _regionCodeMappingDic.Add("资阳", "28238");
                _regionCodeMappingDic.Add("宝鸡", "27239");
                _regionCodeMappingDic.Add("安康", "27240");
                _regionCodeMappingDic.Add("商洛", "27241");
                _regionCodeMappingDic.Add("铜川", "27242");
                _regionCodeMappingDic.Add("渭南", "27243");
                _regionCodeMappingDic.Add("西安", "27244");
                _regionCodeMappingDic.Add("咸阳", "27245");
                _regionCodeMappingDic.Add("延安", "27246");
                _regionCodeMappingDic.Add("巴中", "28247");
                _regionCodeMappingDic.Add("汉中", "27248");
                _regionCodeMappingDic.Add("榆林", "27249");
                _regionCodeMappingDic.Add("达州", "28250");
                _regionCodeMappingDic.Add("雅安", "28251");
                _regionCodeMappingDic.Add("阿坝", "28252");
                _regionCodeMappingDic.Add("自贡", "28253");
                _regionCodeMappingDic.Add("宜宾", "28254");
                _regionCodeMappingDic.Add("酒泉", "11255");
                _regionCodeMappingDic.Add("金昌", "11256");
                _regionCodeMappingDic.Add("嘉峪关", "11257");
                _regionCodeMappingDic.Add("兰州", "11258");
                _regionCodeMappingDic.Add("陇南", "11259");
                _regionCodeMappingDic.Add("平凉", "11260");
                _regionCodeMappingDic.Add("临夏", "11261");
                _regionCodeMappingDic.Add("庆阳", "11262");
                _regionCodeMappingDic.Add("定西", "11263");
                _regionCodeMappingDic.Add("武威", "11264");
                _regionCodeMappingDic.Add("天水", "11265");
                _regionCodeMappingDic.Add("张掖", "11266");
                _regionCodeMappingDic.Add("白银", "11267");
                _regionCodeMappingDic.Add("那曲", "29268");
                _regionCodeMappingDic.Add("拉萨", "29269");
                _regionCodeMappingDic.Add("林芝", "29270");
                _regionCodeMappingDic.Add("日喀则", "29271");
                _regionCodeMappingDic.Add("金华", "32272");
                _regionCodeMappingDic.Add("嘉兴", "32273");
                _regionCodeMappingDic.Add("衢州", "32274");
                _regionCodeMappingDic.Add("丽水", "32275");
                _regionCodeMappingDic.Add("宁波", "32276");
                _regionCodeMappingDic.Add("绍兴", "32277");
                _regionCodeMappingDic.Add("温州", "32278");
                _regionCodeMappingDic.Add("台州", "32279");
                _regionCodeMappingDic.Add("杭州", "32280");
                _regionCodeMappingDic.Add("舟山", "32281");
                _regionCodeMappingDic.Add("湖州", "32282");
                _regionCodeMappingDic.Add("楚雄", "31283");
                _regionCodeMappingDic.Add("昆明", "31284");
                _regionCodeMappingDic.Add("丽江", "31285");
                _regionCodeMappingDic.Add("德宏", "31286");
                _regionCodeMappingDic.Add("临沧", "31287");
                _regionCodeMappingDic.Add("曲靖", "31288");
                _regionCodeMappingDic.Add("保山", "31289");
                _regionCodeMappingDic.Add("普洱", "31290");
                _regionCodeMappingDic.Add("文山", "31291");
                _regionCodeMappingDic.Add("大理", "31292");
                _regionCodeMappingDic.Add("红河", "31293");
                _regionCodeMappingDic.Add("昭通", "31294");
                _regionCodeMappingDic.Add("玉溪", "31295");
                _regionCodeMappingDic.Add("东方", "8296");
                _regionCodeMappingDic.Add("琼海", "8297");
                _regionCodeMappingDic.Add("三亚", "8298");
                _regionCodeMappingDic.Add("文昌", "8299");
                _regionCodeMappingDic.Add("五指山", "8300");
                _regionCodeMappingDic.Add("万宁", "8301");
                _regionCodeMappingDic.Add("海口", "8302");
                _regionCodeMappingDic.Add("儋州", "8303");
                _regionCodeMappingDic.Add("保定", "13304");
                _regionCodeMappingDic.Add("沧州", "13305");
                _regionCodeMappingDic.Add("承德", "13306");
                _regionCodeMappingDic.Add("廊坊", "13307");
                _regionCodeMappingDic.Add("焦作", "14308");
                _regionCodeMappingDic.Add("安阳", "14309");
                _regionCodeMappingDic.Add("开封", "14310");
                _regionCodeMappingDic.Add("洛阳", "14311");
                _regionCodeMappingDic.Add("漯河", "14312");
                _regionCodeMappingDic.Add("平顶山", "14313");
                _regionCodeMappingDic.Add("驻马店", "14314");
                _regionCodeMappingDic.Add("南阳", "14315");
                _regionCodeMappingDic.Add("濮阳", "14316");
                _regionCodeMappingDic.Add("新乡", "14317");
                _regionCodeMappingDic.Add("信阳", "14318");
                _regionCodeMappingDic.Add("许昌", "14319");
                _regionCodeMappingDic.Add("商丘", "14320");
                _regionCodeMappingDic.Add("三门峡", "14321");
                _regionCodeMappingDic.Add("郑州", "14322");
                _regionCodeMappingDic.Add("鹤壁", "14323");
                _regionCodeMappingDic.Add("周口", "14324");
                _regionCodeMappingDic.Add("秦皇岛", "13325");
                _regionCodeMappingDic.Add("邢台", "13326");
                _regionCodeMappingDic.Add("石家庄", "13327");
                _regionCodeMappingDic.Add("唐山", "13329");
                _regionCodeMappingDic.Add("邯郸", "13330");
                _regionCodeMappingDic.Add("张家口", "13331");
                _regionCodeMappingDic.Add("衡水", "13332");
                _regionCodeMappingDic.Add("鸡西", "15333");
                _regionCodeMappingDic.Add("佳木斯", "15334");
                _regionCodeMappingDic.Add("哈尔滨", "15335");
                _regionCodeMappingDic.Add("牡丹江", "15336");
                _regionCodeMappingDic.Add("齐齐哈尔", "15337");
                _regionCodeMappingDic.Add("七台河", "15338");
                _regionCodeMappingDic.Add("绥化", "15339");
                _regionCodeMappingDic.Add("双鸭山", "15340");
                _regionCodeMappingDic.Add("伊春", "15341");
                _regionCodeMappingDic.Add("大庆", "15342");
                _regionCodeMappingDic.Add("大兴安岭", "15343");
                _regionCodeMappingDic.Add("鹤岗", "15344");
                _regionCodeMappingDic.Add("黑河", "15345");
                _regionCodeMappingDic.Add("荆门", "16346");
                _regionCodeMappingDic.Add("荆州", "16347");
                _regionCodeMappingDic.Add("黄石", "16348");
                _regionCodeMappingDic.Add("黄冈", "16349");
                _regionCodeMappingDic.Add("怀化", "17350");
                _regionCodeMappingDic.Add("常德", "17351");
                _regionCodeMappingDic.Add("长沙", "17352");
                _regionCodeMappingDic.Add("郴州", "17353");
                _regionCodeMappingDic.Add("娄底", "17354");
                _regionCodeMappingDic.Add("邵阳", "17355");
                _regionCodeMappingDic.Add("湘潭", "17356");
                _regionCodeMappingDic.Add("湘西", "17357");
                _regionCodeMappingDic.Add("张家界", "17358");
                _regionCodeMappingDic.Add("益阳", "17359");
                _regionCodeMappingDic.Add("衡阳", "17360");
                _regionCodeMappingDic.Add("岳阳", "17361");
                _regionCodeMappingDic.Add("永州", "17362");
                _regionCodeMappingDic.Add("株洲", "17363");
                _regionCodeMappingDic.Add("潜江", "16364");
                _regionCodeMappingDic.Add("孝感", "16365");
                _regionCodeMappingDic.Add("恩施", "16366");
                _regionCodeMappingDic.Add("随州", "16367");
                _regionCodeMappingDic.Add("神农架", "16368");
                _regionCodeMappingDic.Add("十堰", "16369");
                _regionCodeMappingDic.Add("襄阳", "16370");
                _regionCodeMappingDic.Add("武汉", "16371");
                _regionCodeMappingDic.Add("仙桃", "16372");
                _regionCodeMappingDic.Add("天门", "16373");
                _regionCodeMappingDic.Add("咸宁", "16375");
                _regionCodeMappingDic.Add("宜昌", "16376");
                _regionCodeMappingDic.Add("鄂州", "16377");
                _regionCodeMappingDic.Add("济源", "14476");
                _regionCodeMappingDic.Add("甘南", "11477");
                _regionCodeMappingDic.Add("崇左", "12478");
                // "海南" is already a province key whose value is "8000", so this guard skips the
                // city value "24479". A lookup of "海南" always returns the province value.
                if (!_regionCodeMappingDic.ContainsKey("海南"))
                    _regionCodeMappingDic.Add("海南", "24479");
                _regionCodeMappingDic.Add("昌都", "29480");
                _regionCodeMappingDic.Add("怒江", "31481");
                _regionCodeMappingDic.Add("迪庆", "31482");
                _regionCodeMappingDic.Add("西双版纳", "31483");
                // Several county-level keys keep their full names, including the 县 or 自治县 suffix.
                // A caller must pass "定安县", not "定安", to find them.
                _regionCodeMappingDic.Add("定安县", "8484");
                _regionCodeMappingDic.Add("屯昌县", "8485");
                _regionCodeMappingDic.Add("陵水黎族自治县", "8486");
                _regionCodeMappingDic.Add("澄迈县", "8487");
                _regionCodeMappingDic.Add("保亭黎族苗族自治县", "8488");
                _regionCodeMappingDic.Add("琼中黎族苗族自治县", "8489");
                _regionCodeMappingDic.Add("乐东黎族自治县", "8490");
                _regionCodeMappingDic.Add("临高县", "8491");
                _regionCodeMappingDic.Add("昌江黎族自治县", "8492");
                _regionCodeMappingDic.Add("白沙黎族自治县", "8493");
                _regionCodeMappingDic.Add("海北", "24494");
                _regionCodeMappingDic.Add("黄南", "24495");
                _regionCodeMappingDic.Add("果洛", "24496");
                _regionCodeMappingDic.Add("山南", "29497");
                _regionCodeMappingDic.Add("阿里", "29498");
                _regionCodeMappingDic.Add("阿拉尔", "30499");
                _regionCodeMappingDic.Add("图木舒克", "30500"); 
                #endregion
            }
            // Every path through this method returns the same cached dictionary, whether it was
            // built on this call or an earlier one.
            return _regionCodeMappingDic;
        }
    }
}
