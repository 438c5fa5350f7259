/*
 * Models a province or city with a display name and two numeric codes. The parent link is set at
 * construction, while Children is left to be assigned separately.
 */
using System.Collections.Generic;

namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// 地域类，同时也是国家类
    /// </summary>
    public class VALNOTRARegion
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// CurrentRegion uses 0 for both codes, matching AutoBidTask's use of RegionParentApiId 0
        /// for the current region.
        /// </summary>
        public int ApiId { get; private set; }
        public int AjaxId { get; private set; }

        /// <summary>
        /// Children is not set here, so it stays null until a caller assigns it.
        /// </summary>
        public VALNOTRARegion(VALNOTRARegion parent, int ajaxId, int apiId, string name)
        {
            this.Parent = parent;
            this.Name = name;
            this.ApiId = apiId;
            this.AjaxId = ajaxId;
        }

        /// <summary>
        /// This constructor chains with a null parent, giving a top-level region.
        /// </summary>
        public VALNOTRARegion(int ajaxId, int apiId, string name)
            : this(null, ajaxId, apiId, name)
        {
        }

        /// <summary>
        /// 父地域，当为省时，为null，当为城市时，为省
        /// </summary>
        public VALNOTRARegion Parent { get; set; }

        /// <summary>
        /// 子地域，当为省时，为城市集合，当为城市时，为null
        /// </summary>
        public List<VALNOTRARegion> Children { get; set; }

        /// <summary>
        /// 当前地域
        /// </summary>
        public static readonly VALNOTRARegion CurrentRegion = new VALNOTRARegion(0, 0, "当前地域");
    }
}
