/*
 * Test harness that shows a test panel at start. start_summon_panel spawns a summon panel under
 * this object and hides the test panel, and start_test_panel shows it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wallball_window_summon_Test : MonoBehaviour {

    public GameObject summon_panel;

    public GameObject test_panel;

    public int chip_count;

    // Use this for initialization
    void Start () {
        test_panel.SetActive (true);
	}

    public void start_summon_panel()
    {
        GameObject summonPanel = Instantiate (summon_panel, this.transform);
        test_panel.SetActive (false);
    }

    public void start_test_panel()
    {
        test_panel.SetActive (true);
    }
}
