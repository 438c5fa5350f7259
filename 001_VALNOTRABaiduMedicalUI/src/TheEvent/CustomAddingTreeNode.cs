/*
 * A tree-node model that wraps either a plan/unit object or a monitor folder, depending on which
 * constructor runs. ID and Name read from whichever source was given. Folders take ParentID from
 * the value passed to their constructor. ImageIndex adds one for suspended plans and for units
 * that are not suspended, so the icon list must hold the paired image right after each base index.
 */
using VALNOTRA.Common;
using VALNOTRA.Internal.Common.VALNOTRAModelExtension;

namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
	/// <summary>
	/// Wraps either an VALNOTRA object or a monitor folder. isVALNOTRAObject picks the source for ID, Name
	/// and ParentID.
	/// </summary>
	public class CustomAddingTreeNode
	{
		public bool isVALNOTRAObject { get; private set; }

		private VALNOTRAModelBase _VALNOTRAObject;
		public VALNOTRAModelBase VALNOTRAObject { get { return _VALNOTRAObject; } }
		private int _imageIndex;
		public int ImageIndex
		{
			get
			{
				//暂停计划和推广中的计划显示不同图标
				if (isVALNOTRAObject && VALNOTRAObject != null && (VALNOTRAObject as VALNOTRAPlan) != null)
				{
					if ((VALNOTRAObject as VALNOTRAPlan).Status == PlanStatus.Suspend)
					{
						return _imageIndex + 1;
					}
				}
				//暂停单元和推广中单元显示不同图标
				else if (isVALNOTRAObject && VALNOTRAObject != null && (VALNOTRAObject as VALNOTRAUnit) != null)
				{
					if ((VALNOTRAObject as VALNOTRAUnit).Status != UnitStatus.Suspend)
					{
						return _imageIndex + 1;
					}
				}
				return _imageIndex;
			}
		}
		private VALNOTRAMonitorFolder _monitorFolder;

		private long _folderParentId;

		public long ID
		{
			get
			{
				if (isVALNOTRAObject)
				{
					return VALNOTRAObject.ID;
				}
				// Folder nodes dereference MonitorFolder, so a node built with a null folder
				// throws from ID and Name.
				return MonitorFolder.Id;
			}
		}

		public string Name
		{
			get
			{
				if (isVALNOTRAObject)
				{
					return VALNOTRAObject.Name;
				}
				return MonitorFolder.Name;
			}
		}

		public long ParentID
		{
			get
			{
				if (isVALNOTRAObject)
				{
					return VALNOTRAObject.ParentID;
				}
				return _folderParentId;
			}
		}
		public int WordsCount { get; set; }

		public CustomAddingTreeNode(VALNOTRAModelBase valnotraObject, int imageIndex)
		{
			isVALNOTRAObject = true;
			_VALNOTRAObject = valnotraObject;
			_imageIndex = imageIndex;
			IsSearchedByText = false;
		}

		public VALNOTRAMonitorFolder MonitorFolder
		{
			get { return _monitorFolder; }
		}

		public CustomAddingTreeNode(VALNOTRAMonitorFolder folder, long parentId, int imageIndex)
		{
			isVALNOTRAObject = false;
			_monitorFolder = folder;
			_imageIndex = imageIndex;
			_folderParentId = parentId;
			// Both constructors start IsSearchedByText as false; nothing in this class sets it
			// again.
			IsSearchedByText = false;
		}

		public bool IsSearchedByText { get; set; }
	}
}
