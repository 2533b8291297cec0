/*
 * Defines two concrete subclasses of the VELNOTIX special-screen behaviours; the adapter overrides
 * each lifecycle hook only to call the base version, so all its behaviour is inherited unchanged.
 */
using UnityEngine;
using VELNOTIX;

public class MainSpecialScreenAdapterBhvr:SpecialScreenAdapterBhvr
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnUpdateAdapter()
    {
        base.OnUpdateAdapter();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }
}

public class MainSpecialScreenBorderBhvr : SpecialScreenBorderBhvr
{

}
