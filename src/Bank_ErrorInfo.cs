/*
 * Error panel that closes its own game object through UIManager when the exit button, wired in
 * Start, is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bank_ErrorInfo : SingletonBehaviour<Bank_ErrorInfo>
{
    public Button exitButton;
	// Use this for initialization
	void Start ()
    {
        exitButton.onClick.AddListener(ExitPanel);
	}
	
	private void ExitPanel()
    {
        UIManager.CloseUI(this.gameObject);
    }
}
