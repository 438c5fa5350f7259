namespace VALNOTRA.CrawlerComm
{
    /// <summary>
    /// 广告位置类型。008 按名字解析 Baidu*/SoGou*，003 按 TopLeft/TopAbove/Right 排序，
    /// 所以百度左侧、顶部、右侧与后者同值（1=第N位，2=顶N，3=右N）。
    /// </summary>
    public enum PositionType
    {
        TopLeft = 1,
        TopAbove = 2,
        Right = 3,
        BaiduLeft = TopLeft,
        BaiduTop = TopAbove,
        BaiduRight = Right,
        BaiduBrand = 4,
        SoGouLeft = 5,
        SoGouRight = 6,
        SoGouBrand = 7,
    }
}
