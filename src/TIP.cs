/*
 * Shows short text popups on the attached canvas by cloning a prefab that Start loads, destroying
 * each clone 1.5 seconds later; ShowMessage needs Start to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TIP : MonoBehaviour {
    public GameObject Msg;
    public Transform _Canvas;
	// Use this for initialization
	void Start () {
        Msg = Resources.Load("TIP", typeof(GameObject)) as GameObject;
        _Canvas = GetComponent<Canvas>().transform;
    }
	
	public void ShowMessage(string msg)
    {
        GameObject obj = Instantiate(Msg, _Canvas);
        // Expects the prefab's first child to carry a Text component.
        obj.transform.GetChild(0).GetComponent<Text>().text = msg;
        obj.transform.SetAsLastSibling();
        if (!obj.activeInHierarchy)
            obj.SetActive(true);
        StartCoroutine(_OnDestroy(obj));
    }
    public IEnumerator _OnDestroy(GameObject obj)
    {
        yield return new WaitForSeconds(1.5f);
        DestroyImmediate(obj);
    }
}
