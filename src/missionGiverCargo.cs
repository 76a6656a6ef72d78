using UnityEngine;

/// <summary>
/// A mission point (misCube). A truck with no mission that enters while a cargo is shown here
/// picks it up. While shown, the point has a mark on the radar.
/// </summary>
public class missionGiverCargo : MonoBehaviour
{
    public GameObject[] cargos;
    [SerializeField]
    Sprite markOnMap;

    void OnEnable()
    {
        Map.Instance.AddNew(gameObject, markOnMap);
    }

    void OnDisable()
    {
        Map.Instance.Remove(gameObject);
    }

    public void Invis()
    {
        foreach (GameObject cargo in cargos)
        {
            cargo.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        TruckManager truck = coll.GetComponent<TruckManager>();
        if (truck == null || truck.truckContainer.missionTaked)
        {
            return;
        }
        foreach (GameObject cargo in cargos)
        {
            if (cargo.activeSelf)
            {
                Invis();
                truck.MissionSet();
                return;
            }
        }
    }
}
