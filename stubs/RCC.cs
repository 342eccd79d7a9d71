// Stand-ins for the car controller package (RCC_*): plain components holding the fields that the
// scripts read and set. Nothing drives a car here; the host sets the speeds.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
	public Transform playerCar;
}

public class RCC_AIWaypointsContainer : MonoBehaviour
{
	public Transform target;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	public float speed;
	public bool canControl = true;
}

public class RCC_AICarController : MonoBehaviour
{
	public enum AIType { FollowWaypoints, ChasePlayer }

	public AIType _AIType = AIType.ChasePlayer;
}
