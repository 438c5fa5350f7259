/*
 * Wraps either an account or a bid task as one tree node, depending on which constructor runs.
 * IsAccountNode then decides whether ID, Name and ImageIndex read the account or the task. The
 * other reference stays null, so Task is null on account nodes and Account is null on task nodes.
 */
using VALNOTRA.Common;

namespace VALNOTRA.Internal.Common.TaskModel
{
    public class CustomTaskNode
    {
        private VALNOTRAAccountData _account;
        private AutoBidTask _task;

        public bool IsAccountNode
        {
            get;
            private set;
        }

        public VALNOTRAAccountData Account
        {
            get
            {
                return _account;
            }
        }

        public AutoBidTask Task
        {
            get
            {
                return _task;
            }
        }

        /// <summary>
        /// Account nodes use image 0. A Waiting task uses 3 when its schedule is enabled and 1
        /// otherwise. Any other status uses 2, so a Bidding task shows 2.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                if (IsAccountNode)
                {
                    return 0;
                }
                else
                {
                    if (Task.TaskStatus == TaskStatus.Waiting)
                    {
                        if (Task.IsAutoBidScheduleEnabled)
                        {
                            return 3;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        return 2;
                    }
                }
            }
        }

        /// <summary>
        /// The task's int Id is widened to long so both node kinds share one ID type.
        /// </summary>
        public long ID
        {
            get
            {
                if (IsAccountNode)
                {
                    return _account.ID;
                }
                else
                {
                    return _task.Id;
                }
            }
        }

        public string Name
        {
            get
            {
                if (IsAccountNode)
                {
                    return _account.Name;
                }
                else
                {
                    return _task.Name;
                }
            }
            // On an account node the assignment is silently ignored, so the account name can't be
            // changed through the node.
            set
            {
                if (!IsAccountNode)
                {
                    _task.Name = value;
                }
            }
        }

        public long ParentID
        {
            get;
            private set;
        }

        public CustomTaskNode(long parentId, VALNOTRAAccountData account, int imageIndex)
        {
            this.IsAccountNode = true;
            this._account = account;
            this.ParentID = parentId;
        }
        public CustomTaskNode(long parentId, AutoBidTask task, int imageIndex)
        {
            this.IsAccountNode = false;
            this._task = task;
            this.ParentID = parentId;
        }
    }
}
