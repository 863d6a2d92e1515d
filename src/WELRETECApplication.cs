using System;
using UnityEngine;

[Serializable]
public class WELRETECApplication : MonoBehaviour
{
	//Always load the level throughout Application, so that we can keep track
	//of what level we're in
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public static void LoadLevel(string strScene)
	{
		// The level name is recorded and reported to analytics right after the load call, so both
		// see the requested scene even before it finishes loading.
		Application.LoadLevel(strScene);
		FlurryPlugin.playerEntersInLevel(strScene);
		var machine = MainStateMachine.GetMainStateMachine();
		if(machine)
			machine.levelName = strScene;
	}
	
	public static AsyncOperation LoadLevelAsync(string strScene)
	{
		// The name is recorded before the async load starts, so the state machine already holds
		// the new level while it streams in.
		var machine = MainStateMachine.GetMainStateMachine();
		if(machine)
			machine.levelName = strScene;
		FlurryPlugin.playerEntersInLevel(strScene);
		return Application.LoadLevelAsync(strScene);
	}
	
 virtual public void  Main  (){}
}
