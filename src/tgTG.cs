/*
 * A MonoBehaviour whose only member is the public int Bonuzzz, editable in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgTG : MonoBehaviour
{
	public int Bonuzzz;
}
