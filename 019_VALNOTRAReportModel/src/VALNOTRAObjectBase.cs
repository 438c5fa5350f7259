using System;

namespace VALNOTRA.Report.Model
{
    /// <summary>
    /// 所有推广物料（账户、计划、单元、关键词、创意）的基类
    /// </summary>
    public abstract class VALNOTRAObjectBase
    {
        public long ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// 所属账户的ID（账户自身即为其ID）
        /// </summary>
        public virtual long AccountId { get; set; }

        /// <summary>
        /// 上级对象的ID（计划为账户ID，单元为计划ID，关键词和创意为单元ID）
        /// </summary>
        public virtual long ParentID { get; set; }

        /// <summary>
        /// 本地的状态
        /// </summary>
        public LocalStatus LocalStatus { get; set; }

        /// <summary>
        /// 是否需要保存
        /// </summary>
        public bool IsNeedToSave { get; set; }

        /// <summary>
        /// 树形列表中的图标序号
        /// </summary>
        public int ImageIndex { get; set; }

        /// <summary>
        /// Leaf classes fix the engine and detail type. The account, unit and ad base classes below
        /// fix the model type, so each concrete class returns constants.
        /// </summary>
        public abstract SearchEngineType SeachEngineType { get; }
        public abstract VALNOTRAModelDetailType VALNOTRAModelDetailType { get; }
        public abstract VALNOTRAModelType VALNOTRAModelType { get; }
    }

    /// <summary>
    /// 账户基类。IsExpired 为 null 表示未授权，true 为已过期，false 为已授权
    /// </summary>
    public abstract class VALNOTRAAccountBase : VALNOTRAObjectBase
    {
        public override VALNOTRAModelType VALNOTRAModelType
        {
            get { return VALNOTRAModelType.Account; }
        }

        public string Password { get; set; }
        public bool? IsExpired { get; set; }
        public DateTime? AuthorizedDate { get; set; }
        public DateTime? ExpiredDate { get; set; }

        /// <summary>
        /// For an account, AccountId and ID are one field. Setting either changes both, which keeps
        /// "an account is its own AccountId".
        /// </summary>
        public override long AccountId
        {
            get { return ID; }
            set { ID = value; }
        }

        /// <summary>
        /// Returns Name, which can be null when no name has been set.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// 单元基类
    /// </summary>
    public abstract class VALNOTRAUnitBase : VALNOTRAObjectBase
    {
        public override VALNOTRAModelType VALNOTRAModelType
        {
            get { return VALNOTRAModelType.Unit; }
        }
    }

    /// <summary>
    /// 创意基类
    /// </summary>
    public abstract class VALNOTRAAdBase : VALNOTRAObjectBase
    {
        public override VALNOTRAModelType VALNOTRAModelType
        {
            get { return VALNOTRAModelType.Ad; }
        }
    }
}
