/*
 * On Start, if the scene's SDKManager has m_SDKType AD, shows every object in hide and enables the
 * Button on every object in buttonUnuse. Otherwise it hides those objects and disables those
 * Buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ButtonHide : MonoBehaviour {

	public List<GameObject> hide;
	public List<GameObject> buttonUnuse;

	void Start () 
	{
		for (int i = 0; i < hide.Count; i++) 
		{
			if(FindObjectOfType<SDKManager> ().m_SDKType == SDKType.AD)
			{
				hide [i].SetActive (true);
			}else{
				hide[i].SetActive(false);
			}
		}
		for (int i = 0; i < buttonUnuse.Count; i++) 
		{
			if(FindObjectOfType<SDKManager> ().m_SDKType == SDKType.AD)
			{
				buttonUnuse[i].GetComponent<Button>().enabled  = true;
			}else{
				buttonUnuse [i].GetComponent<Button> ().enabled = false;
			}
		}
	}
}
