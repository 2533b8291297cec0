/*
 * Holds the new and old upgrade URIs, script and asset versions, net-file URIs and versions, an
 * audit build ID, and force-upgrade and maintenance flags; ResetInfo restores defaults.
 */
namespace VELNOTIX {
	public class ResourceInfo
	{
		public string newUpgradeUri				= string.Empty;	// 组件更新uri
		public int	newScriptVersion 			= 0;
		public int	newAssetsVersion 			= 0;
		public string oldUpgradeUri				= string.Empty;	// 组件更新uri
		public int	oldScriptVersion 			= 0;
		public int	oldAssetsVersion 			= 0;

		public string newNetFilesUri			= string.Empty;	// 组件更新uri
		public int	newNetFilesVersion 			= 0;
		public string oldNetFilesUri			= string.Empty;	// 组件更新uri
		public int	oldNetFilesVersion 			= 0;
		/// <summary>
		/// ResetInfo leaves this field unchanged, unlike every other field.
		/// </summary>
		public string auditBuildID;
		
		public bool	forceUpgrade				= false;
		public bool	isMaintenance				= false;

		public ResourceInfo()
		{
			// Sets every field except auditBuildID to an empty string, zero or false.
			ResetInfo();
		}

		public void ResetInfo()
		{
			newUpgradeUri			= string.Empty;
			newScriptVersion 		= 0;
			newAssetsVersion 		= 0;
			oldUpgradeUri			= string.Empty;
			oldScriptVersion 		= 0;
			oldAssetsVersion 		= 0;

			newNetFilesUri			= string.Empty;
			newNetFilesVersion 		= 0;
			oldNetFilesUri			= string.Empty;
			oldNetFilesVersion 		= 0;

			forceUpgrade			= false;
			isMaintenance			= false;
		}
	}
}
