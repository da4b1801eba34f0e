// Stand-in for UnityEngine.Physics: no physics engine; the frame loop calls Simulate each fixed step.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        internal static void Simulate(List<Component> live, float step) { }
    }
}
