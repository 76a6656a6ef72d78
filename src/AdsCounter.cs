/*
 * Passes "pause" or "menu" requests on to GBNHZshow.Instance.Show and ignores any other name;
 * Start loads the saved "AdsCount" value, which defaults to 0.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class AdsCounter : MonoBehaviour
{

    int counterPause;
    int counterMenu;

    void Start()
    {
        counterMenu = PlayerPrefs.GetInt("AdsCount", 0);
    }


    public void CountAds(string name)
    {

        if (name == "pause")
        {
            GBNHZshow.Instance.Show("pause");
        }

        if (name == "menu")
        {

            GBNHZshow.Instance.Show("menu");
        }
    }
}
