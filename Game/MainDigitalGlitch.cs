using VELNOTIX;

/// <summary>
/// Project-side subclass of the VelnoTix digital glitch effect.
/// </summary>
public class MainDigitalGlitch : DigitalGlitch
{

}
