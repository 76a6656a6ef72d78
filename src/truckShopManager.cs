using UnityEngine;
using UnityEngine.UI;

public class truckShopManager : MonoBehaviour
{
    [System.Serializable]
    public struct TruckShop
    {
        public int Price;
    }

    public TruckShop[] truckShop;
    public int i;
    public Button btnBuySelect;
    public Text Price;
    [SerializeField]
    Text nameTruck;

    void OnEnable()
    {
        TxtInfoUpdate();
    }

    /// <summary>
    /// The shop's truck buttons pass the truck's index.
    /// </summary>
    public void ShowTruck(int id)
    {
        i = id;
        TxtInfoUpdate();
    }

    /// <summary>
    /// The truck in use shows no price and no buy/select button. The button is off while the money
    /// is short of the price.
    /// </summary>
    public void TxtInfoUpdate()
    {
        nameTruck.text = GControler.Instance.truckChanger[i].GetComponent<TruckManager>().nameTruck;
        Price.text = truckShop[i].Price.ToString();
        bool inUse = i == GControler.Instance.idTruck;
        Price.gameObject.SetActive(!inUse);
        btnBuySelect.gameObject.SetActive(!inUse);
        btnBuySelect.interactable = GControler.Instance.money >= truckShop[i].Price;
    }
}
