// Stand-in for UnityEngine.LayerMask: the project's layers by name.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "MapPlane", "MapObject", "ball" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(s_Names, layerName); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < s_Names.Length ? s_Names[layer] : string.Empty; }
    }
}
