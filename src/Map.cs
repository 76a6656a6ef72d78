/*
 * Draws a minimap that follows the player. Each frame it shifts the background opposite the
 * player's world x/z and turns the player marker to match the player's yaw. Each tracked object's
 * marker is placed by a linear scale and offset of its world x/z. A marker that falls outside the
 * radar radius is pulled onto the circle's edge. AddNew and Remove keep the list of markers in
 * step with world objects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Map : MonoBehaviour
{

    private static Map _instance;
    /// <summary>
    /// A marker sits at (world x * Kx + Dx, world z * Ky + Dy).
    /// </summary>
    public float Kx;
    public float Ky;
    public float Dx;
    public float Dy;
    /// <summary>
    /// This is a squared distance limit. CircleRadarRadius is the unsquared radius that clamped
    /// markers are moved to.
    /// </summary>
    public float RadarSqrRadius;
    public float CircleRadarRadius;

    public Transform Player;

    public RectTransform PlayersMark;
    public RectTransform BackGround;

    [Header("Prefab")]
    public GameObject objOnMap;

    [Header("Objects")]
    public List<ObjectOnTheMap> objectsOnTheMap;

    /// <summary>
    /// Scratch state reused as loop variables by both Update and Remove.
    /// </summary>
    ObjectOnTheMap objectOnTheMap;
    int i;

    /// <summary>
    /// Looks the Map up in the scene on first access and caches it. The result stays null, and the
    /// search repeats, while no Map exists.
    /// </summary>
    public static Map Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Map>();
            }
            return _instance;
        }
    }

    public void AddNew(GameObject _worldGO, Sprite _sprite)
    {
        ObjectOnTheMap objectOnTheMap = new ObjectOnTheMap();

        objectOnTheMap.WorldGO = _worldGO;
        objectOnTheMap.WorldTr = _worldGO.transform;

        objectOnTheMap.MapGO = Instantiate(objOnMap);
        objectOnTheMap.MapTr = objectOnTheMap.MapGO.GetComponent<RectTransform>();
        // As a child of BackGround, the marker moves along with the background's scrolling.
        objectOnTheMap.MapTr.SetParent(BackGround.transform);
        objectsOnTheMap.Add(objectOnTheMap);
    }

    public void Remove(GameObject _worldGO)
    {
        for (i = 0; i < objectsOnTheMap.Count; i++)
        {
            if (objectsOnTheMap[i].WorldGO == _worldGO)
            {
                Destroy(objectsOnTheMap[i].MapGO);
                objectsOnTheMap.RemoveAt(i);
                // Pushing i past Count ends the loop, so only the first matching entry is removed.
                i = objectsOnTheMap.Count + 10;
            }
        }
    }

    void Start()
    {
        // Player is read only once, so GControler must already hold the chosen truck when Start
        // runs.
        Player = GControler.Instance.truckChanger[GControler.Instance.idTruck].GetComponent<Transform>();
    }

    void Update()
    {
        BackGround.anchoredPosition = new Vector2(-Player.position.x, -Player.position.z);
        PlayersMark.eulerAngles = new Vector3(0, 0, -Player.eulerAngles.y);

        for (i = 0; i < objectsOnTheMap.Count; i++)
        {
            objectOnTheMap = objectsOnTheMap[i];

            objectOnTheMap.MapTr.anchoredPosition = new Vector2(objectOnTheMap.WorldTr.position.x * Kx + Dx, objectOnTheMap.WorldTr.position.z * Ky + Dy);

            // Because the marker is a child of BackGround, this sum is the marker's offset from
            // the map centre.
            if (Vector3.SqrMagnitude(BackGround.anchoredPosition + objectOnTheMap.MapTr.anchoredPosition) > RadarSqrRadius)
            {
                // Example: background at (-10,0) and marker at (40,0) give an offset of (30,0),
                // whose square is 900. With a limit of 400 and a radius of 20, the marker moves to
                // 10 + 20*(1,0) = (30,0).
                objectOnTheMap.MapTr.anchoredPosition = -BackGround.anchoredPosition + CircleRadarRadius * (BackGround.anchoredPosition + objectOnTheMap.MapTr.anchoredPosition).normalized;
            }
        }
    }

    [System.Serializable]
    public class ObjectOnTheMap
    {
        public GameObject MapGO;
        public RectTransform MapTr;
        public GameObject WorldGO;
        public Transform WorldTr;
    }
}
