/*
 * Names the kinds of file an export can produce.
 */
namespace VALNOTRA.Excel
{
    /// <summary>
    /// 导出文件类型（由扩展名决定，见 ExcelHelper.GetFileType）
    /// </summary>
    public enum ExportFileType
    {
        /// <summary>
        /// Value 0, so an unset ExportFileType reads as Unknown.
        /// </summary>
        Unknown,
        CSV,
        XLS,
        XLSX,
        TXT
    }
}
