// Stand-in for Com.Misatix.PersistentManager<T> (the publisher library's singleton holder): Instance is made
// on first use and kept on an object that lives across scenes, so a fresh player (PlayerLoop.Reset) starts anew.
using UnityEngine;

namespace Com.Misatix
{
    public static class PersistentManager<T> where T : new()
    {
        static T s_instance;
        static GameObject s_holder;

        public static T Instance
        {
            get
            {
                if (s_holder == null)
                {
                    s_holder = new GameObject("PersistentManager");
                    Object.DontDestroyOnLoad(s_holder);
                    s_instance = new T();
                }
                return s_instance;
            }
        }
    }
}
