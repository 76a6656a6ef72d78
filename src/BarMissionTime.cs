/*
 * Writes either the mission time or the delivery destination into one UI label, and each setter
 * overwrites the other's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarMissionTime : MonoBehaviour
{
    [SerializeField]
    Text txtMissionTime;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    /// <summary>
    /// Both parts are truncated to whole numbers, so 125.7 seconds gives 2 and 5 and is shown as
    /// "02:05".
    /// </summary>
    string ConvertTimeToString(float _time)
    {
        float minute = (int)(_time / 60);
        float second = (int)(_time % 60);
        return minute.ToString("00") + ":" + second.ToString("00");
    }
    public void SetTime(float _time)
    {
        txtMissionTime.text = "Mission time: " + ConvertTimeToString(_time);
    }
    public void SetText(string _text)
    {
        txtMissionTime.text = "Deliver cargo to: " + _text;
    }
}
