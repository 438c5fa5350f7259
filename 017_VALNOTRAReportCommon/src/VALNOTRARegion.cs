/*
 * Holds region trees for Baidu and Qihu, where Baidu regions carry both an Ajax id and an API id
 * and Qihu regions carry only an API id. Nodes link up through Parent and down through Children,
 * and nothing here sets one from the other, so callers must keep both in step. ID and ParentID
 * expose API ids, with 0 meaning no parent.
 */
using System;
using System.Collections.Generic;

namespace VALNOTRA.Report.Common
{
    public class VALNOTRABaiduRegion
    {
        public string Name { get; private set; }
        public int ApiId { get; private set; }
        public int AjaxId { get; private set; }

        /// <summary>
        /// The ajax id comes before the API id in the argument list.
        /// </summary>
        public VALNOTRABaiduRegion(VALNOTRABaiduRegion parent, int ajaxId, int apiId, string name)
        {
            Parent = parent;
            Name = name;
            ApiId = apiId;
            AjaxId = ajaxId;
        }
        public VALNOTRABaiduRegion(int ajaxId, int apiId, string name):this(null,ajaxId,apiId,name)
        {
        }


        public VALNOTRABaiduRegion Parent { get; set; }
        /// <summary>
        /// Both constructors leave this null until a caller assigns a list.
        /// </summary>
        public List<VALNOTRABaiduRegion> Children { get; set; }

        public int ParentID
        {
            get
            {
                // A root returns 0, the same value as CurrentRegion's ID.
                if (Parent != null)
                {
                    return Parent.ApiId;
                }
                return 0;
            }
        }

        public int ID
        {
            get { return ApiId; }
        }

        public static readonly VALNOTRABaiduRegion CurrentRegion = new VALNOTRABaiduRegion(0, 0, "当前地域");
        public static readonly VALNOTRABaiduRegion AllRegion = new VALNOTRABaiduRegion(9999999, 9999999, "全部地域");

    }

    public class VALNOTRAQihuRegion
    {
        public string Name { get; private set; }
        public int ApiId { get; private set; }
        public VALNOTRAQihuRegion(VALNOTRAQihuRegion parent, int apiId,String name)
        {
            Parent = parent;
            Name = name;
            ApiId = apiId;
        }
        public VALNOTRAQihuRegion(int apiId, string name)
            : this(null, apiId, name)
        {
        }


        public VALNOTRAQihuRegion Parent { get; set; }
        public List<VALNOTRAQihuRegion> Children { get; set; }

        public int ParentID
        {
            get
            {
                if (Parent != null)
                {
                    return Parent.ApiId;
                }
                return 0;
            }
        }

        public int ID
        {
            get { return ApiId; }
        }
        public int Tag { get; set; }

        /// <summary>
        /// This root has API id 0, so its ID equals the ParentID that any root reports.
        /// </summary>
        public static readonly VALNOTRAQihuRegion AllRegion = new VALNOTRAQihuRegion(0, "全国");
    }
}
