/*
 * Its close button ends the game by sending GameOver rather than only hiding the tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoBallTip :SingletonBehaviour<NoBallTip>
{
    public Button close;
	void Start ()
    {
        close.onClick.AddListener(()=> Close());
	}
	void Close()
    {
        LogicManager.Instance.SentEvent("GameOver");
    }
}
