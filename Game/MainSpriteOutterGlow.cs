using VELNOTIX;

/// <summary>
/// Project-side subclass of the VelnoTix sprite outer glow effect.
/// </summary>
public class MainSpriteOutterGlow : SpriteOutterGlow
{

}
