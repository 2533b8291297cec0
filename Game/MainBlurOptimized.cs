using VELNOTIX;
/// <summary>
/// Project-side subclass of the VelnoTix optimized blur effect.
/// </summary>
public class MainBlurOptimized : BlurOptimized
{

}
