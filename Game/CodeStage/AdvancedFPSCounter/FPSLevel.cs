namespace CodeStage.AdvancedFPSCounter
{
	/// <summary>
	/// FPS or Memory usage warning/critical level.
	/// </summary>
	public enum FPSLevel : byte
	{
		/// <summary>
		/// Byte-backed and ordered by severity: Normal 0, Warning 1, Critical 2.
		/// </summary>
		Normal,
		Warning,
		Critical
	}
}
