/*
 * An empty MonoBehaviour; attaching it adds no data or behaviour.
 */
using UnityEngine;

public class Res_Car : MonoBehaviour
{
}
