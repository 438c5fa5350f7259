/*
 * Extends the base keyword model VALNOTRAWord with the keyword's medical status, its match type
 * and a WinfoId, so one object carries the keyword together with these attributes.
 */
using VALNOTRA.Common;
using VALNOTRA.Medical.Model;

namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// 关键词数据（继承基础模型）
    /// </summary>
    public class VALNOTRAWordData : VALNOTRAWord
    {
        /// <summary>
        /// 关键词状态
        /// </summary>
        public MedicalWordStatus MedicalStatus { get; set; }
        /// <summary>
        /// 关键词匹配类型
        /// </summary>
        public MedicalWordMatchType MedicalMatchType { get; set; }

        public long WinfoId { get; set; }
    }
}
