/*
 * Shows and hides an item shop panel and switches between three tab objects. The panel starts
 * hidden; openBuypanel and closeBuypanel toggle it, and each tmb method shows one of BtnCash,
 * BtnCoin and BtnEnergy while hiding the other two.
 */
using UnityEngine;

public class ItemShop: MonoBehaviour
{
    public GameObject ItemShopPanel;
    public GameObject BtnCash;
    public GameObject BtnCoin;
    public GameObject BtnEnergy;

    // Start is called before the first frame update
    void Start()
    {
        // Hidden at start, so the panel appears only through openBuypanel.
        ItemShopPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void openBuypanel()
    {
        ItemShopPanel.SetActive(true);
    }

    public void closeBuypanel()
    {
        ItemShopPanel.SetActive(false);
    }

    /// <summary>
    /// After any tmb call, exactly one of the three tab objects is active; the same holds for
    /// tmbCoin and tmbEnergy.
    /// </summary>
    public void tmbCash()
    {
        BtnCash.SetActive(true);
        BtnCoin.SetActive(false);
        BtnEnergy.SetActive(false);
    }

    public void tmbCoin()
    {
        BtnCash.SetActive(false);
        BtnCoin.SetActive(true);
        BtnEnergy.SetActive(false);
    }

    public void tmbEnergy()
    {
        BtnCash.SetActive(false);
        BtnCoin.SetActive(false);
        BtnEnergy.SetActive(true);
    }

    public void Buy()
    {
    }

    public void Buy1()
    {
    }

    public void Buy2()
    {
    }

    public void Buy3()
    {
    }

    public void Buy4()
    {
    }

    public void Buy5()
    {
    }

    public void Buy6()
    {
    }

    public void Buy7()
    { }
}
