using VELNOTIX;
/// <summary>
/// Project-side subclass of the VelnoTix invert effect.
/// </summary>
public class MainInvertEffect : InvertEffect
{
}
