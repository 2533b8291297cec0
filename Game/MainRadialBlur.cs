using VELNOTIX;
using UnityEngine;

/// <summary>
/// Project-side subclass of the VelnoTix radial blur effect.
/// </summary>
public class MainRadialBlur : RadialBlur
{
}
