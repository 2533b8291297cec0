using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Marks the border object of a special-screen (notch, safe area) layout. It has no members;
    /// MainSpecialScreenBorderBhvr is the project's subclass.
    /// </summary>
    public class SpecialScreenBorderBhvr : MonoBehaviour
    {
    }
}
