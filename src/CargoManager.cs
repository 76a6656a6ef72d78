/*
 * Tracks the cargo's health, takes HP off on collisions, and when HP reaches zero fails and
 * dismisses the mission through the parent's TruckManager.
 */
using UnityEngine;

public class CargoManager : MonoBehaviour
{

	public int MaxHp;
	public float currentHP;
	public float criticalDamageLevel = 5;
	public int[] damageForLoss; //массив из 3 чисел - отношение урона при поломке к MaxHp
	[SerializeField]
	LensFlare[] stopSignals;

	void Start ()
	{
		currentHP = MaxHp;
	}

	/// <summary>
	/// Health is refilled every time the object is enabled, not only on first start.
	/// </summary>
	void OnEnable()
	{
		currentHP = MaxHp;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	public void FireStops (bool _isFire)
	{
		if (null == stopSignals || 0 == stopSignals.Length) return;
		foreach (LensFlare flare in stopSignals)
		{
			flare.enabled = _isFire;		
		}
	}

	void OnCollisionEnter (Collision coll)
	{
		float damageValue = coll.relativeVelocity.magnitude;
		// A hit faster than criticalDamageLevel costs a fixed share of MaxHp set by the current
		// mission's complexity; a slower hit costs its impact speed.
		if ( damageValue > criticalDamageLevel)
        {
            switch(GControler.Instance.manag.misManager[GControler.Instance.MisNumber].missionComplexity)
            {
                case TruckManager.MissionComplexity.Easy:
                    {
                        // This is integer division, so MaxHp 100 with a divisor of 3 removes 33;
                        // the divisor must be non-zero and the array needs three entries.
                        currentHP -= MaxHp / damageForLoss[0];
                        break;
                    }

                case TruckManager.MissionComplexity.Medium:
                    {
                        currentHP -= MaxHp / damageForLoss[1];
                        break;
                    }

                case TruckManager.MissionComplexity.Hard:
                    {
                        currentHP -= MaxHp / damageForLoss[2];
                        break;
                    }
                default:
                    {
                        currentHP -= damageValue;
                        break;
                    }
            }
        }
		else
        {
			currentHP -= damageValue;
		}
		if (currentHP <= 0)
        {
			this.gameObject.transform.parent.GetComponent<TruckManager>().GameManager.missionFaild();
			this.gameObject.transform.parent.GetComponent<TruckManager>().dissmis();
		}
		
	}
}
