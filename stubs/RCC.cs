// Stand-in for the RCC car controller package (a store asset): the fields the game sets and reads.
// No driving physics is rebuilt: speed and reversing are worked out from the truck's Rigidbody.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public enum WheelType { FWD, RWD, AWD }

    public float maxspeed;
    public float engineTorque;
    public float brake;
    public float highspeedsteerAngleAtspeed;
    public Texture2D steeringWheelTexture;
    public bool useAccelerometerForSteer;
    public bool steeringWheelControl;
    public WheelType _wheelTypeChoise = WheelType.RWD;
    public WheelCollider RearLeftWheelCollider;
    public WheelCollider RearRightWheelCollider;

    /// <summary>km/h, from the Rigidbody's velocity.</summary>
    public float speed { get { return GetComponent<Rigidbody>().velocity.magnitude * 3.6f; } }

    /// <summary>Moving against the truck's forward axis.</summary>
    public bool reversing { get { return Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward) < 0; } }
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}

/// <summary>A UI pedal: input is how far it is held, 0 to 1.</summary>
public class RCCUIController : MonoBehaviour
{
    public float input;
}
