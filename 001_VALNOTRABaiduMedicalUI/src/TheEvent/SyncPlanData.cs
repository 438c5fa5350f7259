/*
 * Wraps a plan entity, reading its ID and name live from it, together with a fixed image index and
 * a settable sync status that maps to Chinese display text. New instances start in the Ready
 * state, and callers change Status as syncing proceeds.
 */
namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
    public class SyncPlanData
    {
        VALNOTRA.Medical.Material.Entity.PlanEntity _plan;
        public SyncPlanData(VALNOTRA.Medical.Material.Entity.PlanEntity plan, int imageIndex)
        {
            this._plan = plan;

            this.ImageIndex = imageIndex;
            this.Status = SyncPlanStatus.Ready;
        }

        public long ID
        {
            get
            {
                return this._plan.PlanID;
            }
        }

        public long ParentID
        {
            get
            {
                // Returns 0 for every plan, whatever the entity holds.
                return 0;
            }
        }

        public int ImageIndex
        {
            get;
            // Set only by the constructor, so it stays fixed for the object's life.
            private set;
        }

        public string Name
        {
            get
            {
                return this._plan.PlanName;
            }
        }


        public SyncPlanStatus Status
        {
            get;
            set;
        }

        public string StatusText
        {
            get
            {
                // Any status outside these four cases yields an empty string.
                switch (this.Status)
                {
                    case SyncPlanStatus.Ready:
                        return "未同步";
                    case SyncPlanStatus.Syncing:
                        return "正在同步...";
                    case SyncPlanStatus.Completed:
                        return "同步完成";
                    case SyncPlanStatus.Failed:
                        return "同步失败";
                    default:
                        return string.Empty;
                }
            }
        }

    }
}
