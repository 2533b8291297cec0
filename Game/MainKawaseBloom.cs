using VELNOTIX;

/// <summary>
/// Project-side subclass of the VelnoTix Kawase bloom effect.
/// </summary>
public class MainKawaseBloom : KawaseBloom
{

}
