using UnityEngine;
using UnityEngine.UI;

public class BarUpgrade : MonoBehaviour
{
    public Button btn;
    [SerializeField]
    Image bar;

    /// <summary>
    /// Levels run from 0 to 10, so level 4 fills 0.4 of the bar.
    /// </summary>
    public void UpdateVisualBar(int level)
    {
        bar.fillAmount = level / 10f;
    }
}
