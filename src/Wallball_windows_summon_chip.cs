/*
 * Shows one grid cell. set_Light and set_Blank swap the Image's sprite and keep isLight matching
 * it, and the grid reads isLight to detect completion.
 */
using UnityEngine;

public class Wallball_windows_summon_chip : MonoBehaviour {
    public bool isLight;
    public Sprite light_img;
    public Sprite blank_img;
    public int id;
	public void set_Light()
    {
        
        this.GetComponent<UnityEngine.UI.Image>().sprite = light_img;
        isLight = true;
    }

    public void set_Blank()
    {
       
        this.GetComponent<UnityEngine.UI.Image>().sprite = blank_img;
        isLight = false;
    }
}
