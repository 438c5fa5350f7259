/*
 * Wraps either an account or a DataProject as a navigation node. Its icon index, name, id and node
 * type are derived from the runtime type of the wrapped object.
 */
using System;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.Common.UIModel
{

    /// <summary>
    /// 导航节点。账户或者项目
    /// </summary>
    public class NavigationNode
    {
        object _object;

        public object Object { get { return _object; } }

        public NavigationNode(object obj)
        {
            this._object = obj;
        }

        public int ImageIndex
        {
            get
            {
                // Icon indexes by runtime type: BaiduAccount 3, QihuAccount 4, any other account
                // 0, single-account project 1 and multi-account project 2. Any other object throws
                // NotSupportedException.
                if (_object is VALNOTRAAccountBase)
                {
                    if (_object is BaiduAccount) { return 3; }
                    if (_object is QihuAccount) { return 4; }
                    return 0;
                }
                else if (_object is DataProject)
                {
                    if ((_object as DataProject).Type == ProjectType.SingleAccount) { return 1; }
                    return 2;
                }
                throw new NotSupportedException("NavigationNode");
            }
        }

        /// <summary>
        /// 账户（账户节点为此属性赋值）
        /// </summary>
        public VALNOTRAAccountBase Account
        {
            // Null when the node wraps a project or anything else that isn't an account; Name, Id
            // and Type use this to tell the cases apart.
            get { return _object as VALNOTRAAccountBase; }
        }

        /// <summary>
        /// 项目（项目节点为此属性赋值）
        /// </summary>
        public DataProject Project
        {
            get { return _object as DataProject; }
        }

        public string Name
        {
            get
            {
                if (Account != null) return Account.Name;
                if (Project != null) return Project.Name;
                return string.Empty;
            }
        }

        public long Id
        {
            get
            {
                // A node wrapping neither an account nor a project gets 0; a project's int Id
                // widens to long.
                if (Account != null) return Account.ID;
                if (Project != null) return Project.Id;
                return 0;
            }
        }
        public NodeType Type
        {
            get
            {
                if (Account != null)
                {
                    return NodeType.Account;
                }
                else if (Project != null)
                {
                    // Reading Project.Type throws when the project has no PlanIdData.
                    return Project.Type == ProjectType.SingleAccount ? NodeType.SingleAccountProject : NodeType.MultiAccountProject;
                }

                // Unlike Name and Id, which fall back to empty and 0, Type throws for an
                // unrecognized object.
                throw new ArgumentException("NodeType");
            }
        }
    }
}
