// Stand-in for Stan's Assets common code (SA.Common.Pattern.Singleton, SA.Common.Models.Result).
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
                    instance = Object.FindObjectOfType(typeof(T)) as T;
                    if (instance == null)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        instance = go.AddComponent<T>();
                        Object.DontDestroyOnLoad(go);
                    }
                }
                return instance;
            }
        }
    }
}

namespace SA.Common.Models
{
    public class Result
    {
        readonly bool succeeded;

        public Result(bool succeeded) { this.succeeded = succeeded; }

        public bool IsSucceeded { get { return succeeded; } }
        public bool IsFailed { get { return !succeeded; } }
    }
}
