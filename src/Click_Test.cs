using UnityEngine;

/// <summary>
/// 点击方块！！！！
/// </summary>
public class Click_Test : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        Debug.Log("点击方块！！！");
    }
}
