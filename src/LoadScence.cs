/*
 * Waits WaitTime seconds after Start in a coroutine, so the frame is not blocked, then loads the
 * scene named ScenceName.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadScence : MonoBehaviour 
{
    [SerializeField]
    private float WaitTime;

    [SerializeField]
    private string ScenceName;
	
	void Start ()
    {
        StartCoroutine(Load());
	}

    IEnumerator Load()
    { 
        yield return new WaitForSeconds(WaitTime);
        SceneManager.LoadScene(ScenceName);
    }
   
}
