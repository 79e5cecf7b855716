// Stand-ins for the third-party Unity assets that the scripts call, not the assets: Realistic Car
// Controller (RCC_CarControllerV3, RCC_Camera), the third-person camera (vThirdPersonCamera), the
// follow camera (CameraSmoothFollow), the camera shake (ShakeObject), the minimap (bl_MiniMap,
// bl_MiniMapItem), the simple car wheel (TSSimpleCar_Wheel) and the tank and helicopter controllers.
// They hold what the scripts set; none of them drives, steers or flies.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl;
	/// <summary>In km/h, from the car's Rigidbody.</summary>
	public float speed => GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
}

public class RCC_Camera : MonoBehaviour
{
	public Transform playerCar;
	public RCC_CarControllerV3 carController;
	/// <summary>Follows playerCar's car controller.</summary>
	public void GetPlayerCar() => carController = playerCar.GetComponent<RCC_CarControllerV3>();
}

public class vThirdPersonCamera : MonoBehaviour
{
	public bool useCamMovement;
	public float distance;
}

public class CameraSmoothFollow : MonoBehaviour
{
	public Transform target;
}

/// <summary>Shakes its object's local position by up to the amount for that many seconds.</summary>
public class ShakeObject : MonoBehaviour
{
	float amount, until;
	Vector3 rest;

	public void ShakeCamera(float shakeAmount, float shakeTime)
	{
		if (until == 0)
			rest = transform.localPosition;
		amount = shakeAmount;
		until = Time.time + shakeTime;
	}

	void Update()
	{
		if (until == 0)
			return;
		if (Time.time < until)
			transform.localPosition = rest + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
		else
		{
			transform.localPosition = rest;
			until = 0;
		}
	}
}

public class bl_MiniMap : MonoBehaviour
{
	public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
	public Color IconColor;
}

public class TSSimpleCar_Wheel : MonoBehaviour
{
	public float compression, AntiRollBarForce;
}

public class HeliController : MonoBehaviour
{
}

public class TankController : MonoBehaviour
{
}

public class TankSound : MonoBehaviour
{
}
