/*
 * Maps two on-screen joysticks to TankController calls every frame. The turret stick turns the
 * turret only when pressed harder than 30 and pushed more than 30 to either side. A tank stick
 * weaker than 20 idles the tank. Otherwise each axis is tested separately, so a direction of (70,
 * 60) calls both moveForward and moveRight in the same frame.
 */
using UnityEngine;

public class DoubleJoyStickController : MonoBehaviour {

	public UMJDemo_Joystick TankControlJoyStick;
	public UMJDemo_Joystick TurretControlJoyStick;
	
	public TankController Tank;

	private const float touchForce = 20.0f;
	private const float touchX = 60.0f;
	private const float touchY = 50.0f;
	private const float touchForceTurret = 30.0f;
	private const float touchXTurret = 30.0f;


	void Update ()
	{
		//Turret joystick controls
		if(TurretControlJoyStick.JSK_TouchForce > touchForceTurret)
		{
			if(TurretControlJoyStick.JSK_Direction.x > touchXTurret)
			{
				Tank.turnTurretRight();
			}
			else if(TurretControlJoyStick.JSK_Direction.x < -1*touchXTurret)
			{
				Tank.turnTurretLeft();
			}
		}
		
		//Tank joystick controls
		if(TankControlJoyStick.JSK_TouchForce < touchForce)
		{
			Tank.setIdle();
		}
		else
		{
			if(TankControlJoyStick.JSK_Direction.y > touchY)
			{
				Tank.moveForward();
			}
			if(TankControlJoyStick.JSK_Direction.y < -1*touchY)
			{
				Tank.moveBackward();
			}
			if(TankControlJoyStick.JSK_Direction.x > touchX)
			{
				Tank.moveRight();
			}
			if(TankControlJoyStick.JSK_Direction.x < -1*touchX)
			{
				Tank.moveLeft();
			}
		}
	}
}
