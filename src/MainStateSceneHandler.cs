/// <summary>
/// Looks up the shared MainStateMachine on Start and keeps it in main.
/// </summary>
[System.Serializable]
public class MainStateSceneHandler : UnityEngine.MonoBehaviour
{
	public MainStateMachine main;
	
	public virtual void Start()
	{
		main = MainStateMachine.GetMainStateMachine();
	}
}
