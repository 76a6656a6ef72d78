/*
 * Each frame turns this object toward a mission point in the current truck's misCube array.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
	void Update ()
    {
	    // While a new point is flagged, the target index is finishCity; otherwise it is the
	    // mission number.
	    if(GControler.Instance.isNewPoint)
        {
            gameObject.GetComponent<Transform>().LookAt(GControler.Instance.truckChanger[GControler.Instance.idTruck].GetComponent<TruckManager>().misCube[GControler.Instance.truckChanger[GControler.Instance.idTruck].GetComponent<TruckManager>().finishCity]);
        }
        else
        {
            gameObject.GetComponent<Transform>().LookAt(GControler.Instance.truckChanger[GControler.Instance.idTruck].GetComponent<TruckManager>().misCube[GControler.Instance.MisNumber]);
        }
	}
}
