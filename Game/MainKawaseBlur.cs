using VELNOTIX;

/// <summary>
/// Project-side subclass of the VelnoTix Kawase blur effect.
/// </summary>
public class MainKawaseBlur : KawaseBlur
{

}
