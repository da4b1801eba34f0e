/*
 * Hides the help panel through the UI manager when its close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CatchHelpPanel : SingletonBehaviour<CatchHelpPanel> {

    public Button close;

	void Start () {
        close.onClick.AddListener(()=> Close());
	}
	
	void Close()
    {
        CatchDrangonUIManager.Instance.CloseCatchhelppanel();
    }
}
