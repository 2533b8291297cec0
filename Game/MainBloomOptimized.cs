using VELNOTIX;

/// <summary>
/// Project-side subclass of the VelnoTix optimized bloom effect.
/// </summary>
public class MainBloomOptimized : BloomOptimized
{
}
