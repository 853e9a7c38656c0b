/*
 * Requests an ad of kind m_ADIndex from SDKManager at the one lifecycle point chosen by m_type:
 * Awake, OnEnable, Start, OnDisable or OnDestroy. In UPDATE mode it instead requests one every
 * m_ADTime seconds.
 */
using UnityEngine;

public class LifeShowAD : MonoBehaviour {

	[SerializeField]
	public LifeType m_type;

	[SerializeField]
	public float m_ADTime;

	[SerializeField]
	public int m_ADIndex;
	private float CountTime;

	void Awake () {
		// Set in Awake, so UPDATE mode waits a full m_ADTime before its first ad. Only UPDATE mode
		// reads it.
		CountTime = m_ADTime;
		if (m_type == LifeType.AWAKE) {
			SDKManager.GetInstance ().AdShowRequest_Unity ((int)SDKType.AD, m_ADIndex, string.Empty);
		}
	}

	void OnEnable () {
		if (m_type == LifeType.ONENABLE) {
			SDKManager.GetInstance ().AdShowRequest_Unity ((int)SDKType.AD, m_ADIndex, string.Empty);
		}
	}

	// Use this for initialization
	void Start () {
		if (m_type == LifeType.START) {
			SDKManager.GetInstance ().AdShowRequest_Unity ((int)SDKType.AD, m_ADIndex, string.Empty);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (m_type != LifeType.UPDATE) {

			return;
		}
		CountTime -= Time.deltaTime;
		if (CountTime <= 0) {

			SDKManager.GetInstance ().AdShowRequest_Unity ((int)SDKType.AD, m_ADIndex, string.Empty);
			// Resets to m_ADTime instead of adding to it, so leftover time is dropped. For
			// example, m_ADTime 30 gives about one ad every 30 s, and 0 or less requests one every
			// frame.
			CountTime = m_ADTime;
		}

	}

	void OnDisable () {
		if (m_type == LifeType.ONDISABLE) {
			SDKManager.GetInstance ().AdShowRequest_Unity ((int)SDKType.AD, m_ADIndex, string.Empty);
		}
	}

	void OnDestroy () {
		if (m_type == LifeType.ONDESTROY) {
			SDKManager.GetInstance ().AdShowRequest_Unity ((int)SDKType.AD, m_ADIndex, string.Empty);
		}
	}

}
