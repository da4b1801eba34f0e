using UnityEngine;

/// <summary>
/// Desktop compass back end that keeps every base hook, so starting and stopping do nothing.
/// </summary>
public class Compass_PC : Compass 
{
    public Compass_PC()
    {

    }
}
