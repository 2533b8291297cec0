// Stand-in for the spring-bone physics helper SpringBoneSetupUtils. The spring bones live in the
// downloaded modules, which are not here, so it registers no message.
public class SpringBoneSetupUtils
{
    /// <summary>
    /// Registers the helper's message listeners: there are none here.
    /// </summary>
    public void RegistMessage()
    {
    }
}
