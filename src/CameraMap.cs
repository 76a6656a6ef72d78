using UnityEngine;

/// <summary>
/// The radar's camera. It stays height units above the truck it follows.
/// </summary>
public class CameraMap : MonoBehaviour
{
    private static CameraMap _instance;
    public float height = 100;
    Transform player;

    public static CameraMap Instance
    {
        get
        {
            // Lazy lookup. This stays null if no CameraMap is in the scene.
            if (_instance == null)
            {
                _instance = FindObjectOfType<CameraMap>();
            }
            return _instance;
        }
    }

    void Start()
    {
        player = GControler.Instance.truckChanger[GControler.Instance.idTruck].transform;
    }

    public void SetNewPlayer(Transform _player)
    {
        player = _player;
    }

    void LateUpdate()
    {
        transform.position = new Vector3(player.position.x, player.position.y + height, player.position.z);
    }
}
