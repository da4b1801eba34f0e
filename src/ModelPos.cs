/*
 * Publishes this object's transform in a static field once Start runs, as a parent for models.
 */
using UnityEngine;


public class ModelPos : SingletonBehaviour<ModelPos>
{
    public static Transform modelPos;
	// Use this for initialization
	void Start ()
    {
        modelPos = gameObject.transform;

    }

}
