using UnityEngine;

public class MapNative_PC : MapNative
{
    public MapNative_PC()
    { }
}
