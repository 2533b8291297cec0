using VELNOTIX;

/// <summary>
/// Project-side subclass of the VelnoTix sprite inner glow effect.
/// </summary>
public class MainSpriteInnerGlow : SpriteInnerGlow
{

}
