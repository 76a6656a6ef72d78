/*
 * Shows the failure window once failed is set, then clears the flag.
 */
using UnityEngine;

public class missFailed : MonoBehaviour
{
    public bool failed;
    [SerializeField]
    GameObject window;

    void Update()
    {
        if (failed)
        {
            window.SetActive(true);
            failed = false;
        }
    }
}
