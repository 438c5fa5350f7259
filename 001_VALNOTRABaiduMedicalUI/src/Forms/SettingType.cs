namespace VALNOTRA.Baidu.Medical.UI.Forms
{
    /// <summary>
    /// 设置窗口的类型（竞价页上的设置按钮）
    /// </summary>
    public enum SettingType
    {
        /// <summary>
        /// 禁止关键词（任务）
        /// </summary>
        ForbidWord,
        /// <summary>
        /// 定时设置（任务）
        /// </summary>
        Timer,
        /// <summary>
        /// 医院名设置（账户）
        /// </summary>
        Website,
        /// <summary>
        /// 集团竞价（任务）
        /// </summary>
        AccountGroup,
        /// <summary>
        /// 常用设置（全局：定时关机等）
        /// </summary>
        Common,
    }
}
