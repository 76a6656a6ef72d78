using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blinks its Image twice a second while needFlash is set, and shows it steadily once cleared.
/// </summary>
public class flashBar : MonoBehaviour
{
    public bool needFlash;
    float flashTime;

    void Update()
    {
        if (needFlash)
        {
            flashTime += Time.deltaTime;
            GetComponent<Image>().enabled = flashTime % 0.5f < 0.25f;
        }
        else
        {
            flashTime = 0;
            GetComponent<Image>().enabled = true;
        }
    }
}
