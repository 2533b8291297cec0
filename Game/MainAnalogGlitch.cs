using VELNOTIX;

/// <summary>
/// Project-side subclass of the VelnoTix analog glitch effect.
/// </summary>
public class MainAnalogGlitch : AnalogGlitch
{
}
