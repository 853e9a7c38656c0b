/*
 * Routes a UI click to a named method on another object. Each click plays a button sound and, when
 * FunctionName is set, sends that message to Parent with this component as the argument, and the
 * handler reads fields such as LevelIndex.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonScript: MonoBehaviour,IPointerClickHandler
{
	public string FunctionName;
	public GameObject Parent;
	public int ButtonType;
	public int m_Cash;
	public int m_Pointer;
	public int LevelIndex;
	public string ButtonName;

	// Use this for initialization
	void Start()
	{
		if (gameObject.GetComponent<AudioSource>() == null)
		{
			gameObject.AddComponent<AudioSource>();
		}
		AudioSource source = gameObject.GetComponent<AudioSource>();
		source.playOnAwake = false;
		source.rolloffMode = AudioRolloffMode.Custom;
		source.spread = 360;
		source.maxDistance = 3600;
		source.enabled = GameData.SoundFlag;
		
		
		source.clip = Resources.Load<AudioClip>("sound/buttondown");
	}

	public void OnPointerClick(PointerEventData eventdata)
	{
		// Re-reads SoundFlag on every click, so a sound setting changed after Start takes effect.
		gameObject.GetComponent<AudioSource>().enabled = GameData.SoundFlag;
		gameObject.GetComponent<AudioSource>().Play();

		// Without a FunctionName the click only plays the sound, except in TestMode.
		if (FunctionName.Length < 1 && !GameData.TestMode)
		{
			return;
		}
		Parent.SendMessage(FunctionName, this, SendMessageOptions.DontRequireReceiver);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
