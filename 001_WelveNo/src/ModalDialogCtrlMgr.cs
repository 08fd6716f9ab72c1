/*
 * Activates the assigned modal dialog control object when this component awakes.
 */
using UnityEngine;

public class ModalDialogCtrlMgr : MonoBehaviour 
{
	public GameObject modalDialogCtrl;

	void Awake()
	{
		modalDialogCtrl.SetActive( true );
	}
}
