/*
 * Pays out in-game rewards after rewarded ads. Each Click method stores the requested reward in
 * the static m_Type and asks SDKManager for a reward ad. CallBack then pays out according to
 * m_Type.
 */
using UnityEngine;

public class Adbtn : MonoBehaviour 
{
    /// <summary>
    /// Static, so CallBack on any Adbtn instance reads the value set by any other instance. It
    /// keeps its last value after CallBack runs.
    /// </summary>
    public static ClickType m_Type = ClickType.NONE;

    public void ClickFREE_COINS()
    {
        m_Type = ClickType.FREE_COINS;
		SDKManager.GetInstance().AdShowRequest_Unity ((int)SDKType.AD,(int)AD_TYPE.REWARD, string.Empty);
    }

    public void ClickFREE_CASH()
    {
        m_Type = ClickType.FREE_CASH;
		SDKManager.GetInstance().AdShowRequest_Unity ((int)SDKType.AD,(int)AD_TYPE.REWARD, string.Empty);
    }

    // ライフ解放広告再生
    public void ClickFREE_LIFE()
    {
        m_Type = ClickType.FREE_LIFE;
		SDKManager.GetInstance().AdShowRequest_Unity ((int)SDKType.AD,(int)AD_TYPE.REWARD, string.Empty);
    }

    public void CallBack()
    {
        switch (m_Type)
        {
            case ClickType.NONE:
                break;
            case ClickType.FREE_COINS:
                GameData.CoinCount += 2000;
                break;
            case ClickType.FREE_CASH:
                GameData.CashCount += 50;
                break;
            case ClickType.FREE_LIFE:
                // Assigns rather than adds, so PowerCount becomes 24 whatever it was before.
                GameData.PowerCount = 24;
                break;
            default:
                break;
            }
    }

	/// <summary>
	/// Grants that need no ad. Index 1 adds 50 coins, index 2 adds 5 cash, and any other index does
	/// nothing.
	/// </summary>
	public void GetFree (int index)
	{

		if (index == 1) {

			GameData.CoinCount += 50;
		} else if (index == 2) {
			GameData.CashCount += 5;
		}			

	}

}
