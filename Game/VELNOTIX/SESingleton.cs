namespace VELNOTIX
{
    /// <summary>
    /// One shared instance of a plain class, created the first time Ins is read.
    /// </summary>
    public class SESingleton<T> where T : class, new()
    {
        private static T s_ins;

        public static T Ins
        {
            get
            {
                if (s_ins == null)
                {
                    s_ins = new T();
                }
                return s_ins;
            }
        }
    }
}
