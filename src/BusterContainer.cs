using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The booster counter on the HUD. The count itself is GControler.buster.
/// </summary>
public class BusterContainer : MonoBehaviour
{
    [SerializeField]
    Text txtNum;
    [SerializeField]
    ParticleSystem useEffect;

    public int NumBuster
    {
        get
        {
            return GControler.Instance.buster;
        }
        set
        {
            GControler.Instance.buster = value;
            txtNum.text = value.ToString();
        }
    }

    void OnEnable()
    {
        txtNum.text = NumBuster.ToString();
    }

    public void Use()
    {
        useEffect.Play();
    }
}
