/*
 * Forwards each OnGUI pass to the Reporter on the same GameObject, and broadcasts open and close
 * messages when it wakes and when it is destroyed.
 */
using UnityEngine;
using VELNOTIX;
public class ReporterGUI : MonoBehaviour
{
    Reporter reporter;

    void Awake()
    {
        SEMessenger.Broadcast("ReporterOpen");
        reporter = gameObject.GetComponent<Reporter>();
    }

    void OnGUI()
    {
        reporter.OnGUIDraw();
    }

    void OnDestroy()
    {
        SEMessenger.Broadcast("ReporterClose");
    }
}
