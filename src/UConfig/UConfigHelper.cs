/*
 * Casts a stored ScriptableObject to the requested asset type, yielding null otherwise.
 */
using UnityEngine;

namespace UConfig
{
    public static class UConfigHelper
    {
        public static T GetObjectWithUConfig<T>(ScriptableObject script) where T : ScriptableObject
        {
            return script as T;
        }
    }
}
