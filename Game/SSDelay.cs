/*
 * Delays an object's appearance: the first Update hides it and schedules Delay to show it again
 * after DelayTime seconds.
 */
using UnityEngine;

public class SSDelay : MonoBehaviour
{
    public float DelayTime;
    private bool isbegin = false;
    void OnDisable()
    {
        isbegin = false;
    }
    void Update()
    {
        if (!isbegin)
        {
            gameObject.SetActive(false);
            Invoke("Delay", DelayTime);
            // This is set after SetActive(false) has run OnDisable, so the object stays visible
            // once it is shown again.
            isbegin = true;

        }
    }

    private void Delay()
    {
        if (gameObject!=null)
        {
            gameObject.SetActive(true);
        }
       
    }
}
