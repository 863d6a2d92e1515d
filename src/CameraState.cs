/// <summary>
/// Values for OrbitCamera.cameraState, an int: Orbit is the free orbit (0) and Lock the flight to
/// and hold of a fixed close-up (1); 2 is the flight back, after which the camera orbits again.
/// </summary>
public class CameraState
{
	public const int Orbit = 0;
	public const int Lock = 1;
}
