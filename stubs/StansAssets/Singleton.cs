// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton: the one instance of T, on its own object kept across scenes.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }
    }
}

namespace UnionAssets.FLE
{
    // One file imports this namespace; a type keeps it in the assembly.
    internal class Placeholder { }
}
