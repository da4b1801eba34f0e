/*
 * MonoBehaviour whose Start and Update are empty, so attaching it does nothing.
 */
using UnityEngine;

public class goods_add_json : MonoBehaviour 
{

	void Start () 
	{
	    
	}
	
	void Update () 
	{
	    
	}
}
