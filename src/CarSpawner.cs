using UnityEngine;

/// <summary>
/// Keeps countBot traffic cars alive, making one a frame from the prefab while fewer are counted.
/// </summary>
public class CarSpawner : MonoBehaviour
{
    public GameObject carPrefab;
    public int countBot = 3;
    public int currentCountBot;

    void Update()
    {
        if (currentCountBot < countBot)
        {
            GameObject car = Instantiate(carPrefab);
            car.transform.position = transform.position;
            car.tag = "car";
            car.GetComponent<Car>().spawner = this;
            currentCountBot++;
        }
    }
}
