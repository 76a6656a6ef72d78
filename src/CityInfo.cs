using UnityEngine;

public class CityInfo : MonoBehaviour
{
    /// <summary>
    /// The city's index in TruckManager.misCube.
    /// </summary>
    public int cityId;
}
