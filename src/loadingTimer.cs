using UnityEngine;

public class loadingTimer : MonoBehaviour
{
    public float timer;

    void Update()
    {
        // Counts down in scaled time and hides the loading screen at 0.
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
