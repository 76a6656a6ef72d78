using UnityEngine;

/// <summary>
/// A traffic car. It remembers the spawner that made it, so whoever removes it can lower that
/// spawner's count.
/// </summary>
public class Car : MonoBehaviour
{
    public CarSpawner spawner;
}
