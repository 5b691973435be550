// Stand-in for Com.Misatix.PersistentManager<T> (the publisher library's singleton holder): Instance is made
// once, on first use, and kept.
namespace Com.Misatix
{
    public static class PersistentManager<T> where T : new()
    {
        static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null) s_instance = new T();
                return s_instance;
            }
        }
    }
}
