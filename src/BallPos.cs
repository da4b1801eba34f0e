/*
 * Exposes this object's transform through ballPos once Start has run.
 */
using UnityEngine;

/// <summary>
/// ball从ARCamera中位置控制
/// </summary>
public class BallPos : SingletonBehaviour<BallPos>
{
    public Transform ballPos;

    void Start()
    {
        ballPos = gameObject.transform;
    }
}
