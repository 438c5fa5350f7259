using VALNOTRA.Common;
using VALNOTRA.Internal.Common.VALNOTRAModelExtension;

namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
	/// <summary>
	/// Adds no members, so only its type sets it apart from VALNOTRAMonitorFolder.
	/// </summary>
	public class VALNOTRAMonitorFolderRoot : VALNOTRAMonitorFolder
	{
		public VALNOTRAMonitorFolderRoot()
		{

		}
	}
}
