/*
 * Gives each MonoBehaviour subclass T one lazily found instance through the static My property. On
 * first access, or after the cached object is gone, My looks for an existing T in the loaded
 * scenes, and if there is none it creates a GameObject named "_" plus the type name and adds T to
 * it. OnApplicationQuit clears the cache. CreateInstance calls the OnCreate hook.
 */
using UnityEngine;

namespace DrasaZa.MonoSingleton
{
    /// <summary>
    /// 单例继承类
    /// 如果希望智能单例
    /// 则创建时设置类依赖
    /// 在编辑器中绑定单例载体，直接通过类调用其他类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        /// <summary>
        /// 单例载体
        /// </summary>
        private static T my;

        /// <summary>
        /// 单例调用
        /// </summary>
        /// <value></value>
        public static T My
        {
            get
            {
                // Unity overloads == on objects, so a destroyed instance compares equal to null
                // and causes a fresh lookup.
                if ( my == null )
                {
                    my = FindObjectOfType( typeof( T ) ) as T;

                    if ( my == null )
                    {
                        GameObject g_go = new GameObject( "_" + typeof( T ).Name );

                        my = ( T ) g_go.AddComponent( typeof( T ) );
                    }
                    // typeName is refreshed each time the cache is filled.
                    typeName = my.GetType().ToString();
                }
                return my;
            }
        }

        private void OnApplicationQuit()
        {
            if ( my != null )
            {
                my = null;
            }
        }

        public static string typeName = null;

        public static T CreateInstance()
        {
            // OnCreate runs on every CreateInstance call, not only the first one.
            if ( My != null )
            {
                My.OnCreate();
            }
            return My;
        }

        protected virtual void OnCreate()
        {

        }
    }
}
