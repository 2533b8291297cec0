using System.Runtime.CompilerServices;

namespace CodeStage.AdvancedFPSCounter
{
	/// <summary>
	/// Defines AFPSC operating mode.
	/// </summary>
	public enum OperationMode : byte
	{
		/// <summary>
		/// Disabled is 0, so a default-initialized field starts Disabled.
		/// </summary>
		Disabled,
		Background,
		Normal
	}
}
