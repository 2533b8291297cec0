using VELNOTIX;

/// <summary>
/// Project-side subclass of the VelnoTix water flow effect.
/// </summary>
public class MainWaterFlow : WaterFlow
{

}
