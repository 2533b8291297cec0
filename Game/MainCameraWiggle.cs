using VELNOTIX;

/// <summary>
/// Project-side subclass of the VelnoTix camera wiggle effect.
/// </summary>
public class MainCameraWiggle : CameraWiggle
{

}
