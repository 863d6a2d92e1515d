/*
 * Switch that passes its on/off signal to a list of target transforms as OnSwitch messages, but
 * only while every switch in requires is already on. When a requirement fails, it forces itself
 * off and shows a tip through a MessageSystem, limited by time. The bool SwitchOn overloads check
 * the requirements, turn the bool into an int signal and call the protected int overload. That
 * overload checks again, messages the targets and toggles the activation decal. The decal exists
 * only for switches whose two elements are both Crystal; otherwise the elements pick ring
 * materials, which OnDrawGizmos applies in the editor.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CommonSwitch : Switch
{
	/// <summary>
	/// Each non-null target gets an OnSwitch message whose Vector3 has the signal in x and the
	/// instance in y.
	/// </summary>
	public Transform[] targets;
	/// <summary>
	/// All of these must have switchState true before anything is forwarded; the array itself must
	/// exist, since Length is read.
	/// </summary>
	public CommonSwitch[] requires;
	/// <summary>
	/// Crystal in both marks a plain switch that gets an activation decal; any other value chooses
	/// materials in SetCircleColors.
	/// </summary>
	public Element elementType, elementType2;
	public bool canBeTriggeredByEnemies = true;
	public string[] failTips;//additional, is you include any of it, this will show
	/// <summary>
	/// Index of the next tip; it wraps to 0 after the last one, so tips cycle in order.
	/// </summary>
	private int failIndex = 0;
	
	/// <summary>
	/// The second material of each pair is used by GetMaterialForElement2 and the first by
	/// GetMaterialForElement.
	/// </summary>
	public Material materialAir, materialAir2;
	public Material materialDarkness, materialDarkness2;
	public Material materialEarth, materialEarth2;
	public Material materialFire, materialFire2;
	public Material materialWater, materialWater2;
	
	/// <summary>
	/// True uses BroadcastMessage, reaching the target and its children; false uses SendMessage,
	/// which reaches only the target's own components and tolerates having no receiver.
	/// </summary>
	public bool broadCastChildrens = true;
	/// <summary>
	/// Resources path of the decal prefab; an empty string skips creating it.
	/// </summary>
	public string activationDecalPath = "SwitchActivationDecal";
	protected GameObject activationDecal;
	
	protected float nextSwitch;
	protected bool[] signals;
	protected int nActivators;
	
	protected Hashtable pressureRegistry;
	
	private MessageSystem messageSystem;
	/// <summary>
	/// Time.time of the last tip shown; RequirementsFailed waits until 3 seconds have passed since
	/// then.
	/// </summary>
	private float lastMessage;
	
	public override void Awake()
	{
		base.Awake();
		// Only neutral switches, with both elements Crystal, get a decal.
		if(activationDecalPath != string.Empty && elementType == Element.Crystal && elementType2 == Element.Crystal)
		{
			activationDecal = (GameObject)GameObject.Instantiate(Resources.Load(activationDecalPath, typeof(GameObject)));
			activationDecal.transform.parent = this.transform;
			// Parented and placed 0.74 units above the switch with its rotation reset, so it
			// follows the switch.
			activationDecal.transform.localPosition = new Vector3(0, 0.74f, 0);
			Quaternion rotation = activationDecal.transform.localRotation;
			rotation.eulerAngles = new Vector3(0, 0, 0);
			activationDecal.transform.localRotation = rotation;
		}
	}	
	
    public override void Start ()
    {
        base.Start();
		
		// MessageSystem is looked up only when tips exist, so the null check in RequirementsFailed
		// keeps tip-less switches silent.
		if(failTips.Length > 0)
			messageSystem = (MessageSystem)FindObjectOfType(typeof(MessageSystem));
	}
	
	public override void ShowActivationDecal(bool visible)
	{
		if(activationDecal != null)
		{
			// Toggling the renderers, including any on the decal root, hides the decal without
			// deactivating it.
			Component[] cs = activationDecal.GetComponentsInChildren(typeof(MeshRenderer));
			for(int i = 0, iLen = cs.Length; i < iLen; i++)
			{
				MeshRenderer mr = (MeshRenderer)cs[i];
				mr.enabled = visible;
			}
		}
	}
	
	public override void ShowActivationDecal(int signal)
	{
		bool visible = false;
		if(signal != 0)
			visible = true;
		ShowActivationDecal(visible);
	}
	
	/// <summary>
	/// The decal was created by this switch, so it is destroyed along with it.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
		if(activationDecal != null)
			Destroy(activationDecal);
	}
	
	
    public override void OnReverse()
    {
		// Reversing only hides the decal; targets are not messaged.
		ShowActivationDecal(false);
    }

    /// <summary>
    /// Repeats the requirement check, so whether called directly or through the bool overloads it
    /// never messages targets while a required switch is off. Example: with requires [A, B] and B
    /// off, RequirementsFailed runs once, the loop breaks, and switchState becomes false.
    /// </summary>
    protected override void SwitchOn(int signal, int instance) {
        int n = targets.Length;
		
		bool success = true;
		
		if(requires.Length > 0)
		{
			foreach(CommonSwitch require in requires)
			{
				if(require.switchState == false)
				{
					success = false;
					RequirementsFailed();
					break;
				}
			}
		}
		
		if(success)
		{
	        for(int i = 0; i < n; i++)
	        {
	            Transform tg = targets[i];
	            if(tg)
				{
					if(broadCastChildrens)
						tg.BroadcastMessage("OnSwitch", new Vector3(signal, instance, 0));
					else
						tg.SendMessage("OnSwitch", new Vector3(signal, instance, 0), SendMessageOptions.DontRequireReceiver);
				}
	        }
			
			// Signal 1 shows the decal and 0 hides it, after the targets have been told.
			ShowActivationDecal(signal);
		}
		else
		{
			// On success switchState is left alone here; the bool overloads set it afterwards.
			switchState = false;
		}
    }
	
	/// <summary>
	/// Maps true to 1 and false to 0 and uses instance 0; switchState takes the signal only after
	/// the targets were messaged, and turning off also needs the requirements met.
	/// </summary>
	public override void SwitchOn(bool signal) 
	{
		bool success = true;
		
		if(requires.Length > 0)
		{
			foreach(CommonSwitch require in requires)
			{
				if(require.switchState == false)
				{
					success = false;
					RequirementsFailed();
					break;
				}
			}
		}
		
		if(success)
		{
			int sig = (signal == true ? 1 : 0);
			SwitchOn(sig, 0);
			switchState = signal;
		}
		else
		{
			switchState = false;
		}
    }

    /// <summary>
    /// Same as the single-argument overload, but the instance is passed through to the targets in
    /// the message's y.
    /// </summary>
    public override void SwitchOn(bool signal, int instance)
	{
		bool success = true;
		
		if(requires.Length > 0)
		{
			foreach(CommonSwitch require in requires)
			{
				if(require.switchState == false)
				{
					success = false;
					RequirementsFailed();
					break;
				}
			}
		}
		
		if(success)
		{
			int sig = (signal == true ? 1 : 0);
			SwitchOn(sig, instance);
			switchState = signal;
		}
		else
		{
			switchState = false;
		}
    }
	
	/// <summary>
	/// Shows at most one tip per 3 seconds, cycling through them: with three tips, successive
	/// failures show 0, 1, 2, 0. Because lastMessage starts at 0, no tip appears before Time.time
	/// passes 3.
	/// </summary>
	public override void RequirementsFailed() {
		float now = Time.time;
		if(failTips.Length > 0 && messageSystem != null && now > lastMessage+3)
		{
			lastMessage = now;
			messageSystem.AddString(failTips[failIndex]);
			failIndex++;
			if(failIndex > failTips.Length-1) 
				failIndex = 0;
		}
	}
	
	/// <summary>
	/// Editor view: an icon 1 unit above the switch, plus a line to each target, ending at the
	/// height of the center of the first collider found in the target or its children, or 1 unit
	/// above the target if it has none.
	/// </summary>
	public override void OnDrawGizmos() {
		Vector3 p0 = transform.position + new Vector3(0,1,0);
		
		Gizmos.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		Gizmos.DrawIcon(p0, "Switch.png", true);
		
		int n = targets.Length;
		if(n > 0) {
			for(int i = 0; i < n; ++i) {
				Transform t = targets[i];
				if(t) {
					Vector3 p = t.position + new Vector3(0,1.0f,0);
					Collider c = (Collider)t.GetComponentInChildren(typeof(Collider));
					if(c)
						p.y = c.bounds.center.y;
					
					Gizmos.DrawLine(p0, p);
				}
			}
		}
		
		SetCircleColors();
	}
	
	/// <summary>
	/// Used only when either element is not Crystal. Fire with Crystal gives materialFire; Crystal
	/// with Water gives materialWater2; Fire with Water gives materialWater2 on the switch and
	/// materialFire on its first child.
	/// </summary>
	public override void SetCircleColors() {
		if(renderer)
		{
			if(elementType != Element.Crystal || elementType2 != Element.Crystal)
			{
				if(elementType2 == Element.Crystal)
				{
					renderer.material = GetMaterialForElement(elementType);
				}
				else
				{
					renderer.material = GetMaterialForElement2(elementType2);
				}
				int numDecals = transform.childCount;
				if(numDecals > 0)
				{
					Transform c = transform.GetChild(0);
					// The first child is recolored only when elementType is not Crystal.
					if(elementType != Element.Crystal)
						c.renderer.material = GetMaterialForElement(elementType);
				}
			}
		}
	}
	
	public override Material GetMaterialForElement(Element type)
	{
		// Elements with no case, such as Crystal, fall back to materialEarth.
		Material m = materialEarth;
		switch(type)
		{
		case Element.Air:
			m = materialAir;
			break;
		case Element.Darkness:
			m = materialDarkness;
			break;
		case Element.Earth:
			m = materialEarth;
			break;
		case Element.Fire:
			m = materialFire;
			break;
		case Element.Water:
			m = materialWater;
			break;
		}
		return m;
	}
	
	public override Material GetMaterialForElement2(Element type)
	{
		// Elements with no case fall back to materialEarth, not to materialEarth2.
		Material m = materialEarth;
		switch(type)
		{
		case Element.Air:
			m = materialAir2;
			break;
		case Element.Darkness:
			m = materialDarkness2;
			break;
		case Element.Earth:
			m = materialEarth2;
			break;
		case Element.Fire:
			m = materialFire2;
			break;
		case Element.Water:
			m = materialWater2;
			break;
		}
		return m;
	}
	
	
	public override Color GetColorForElement(Element type)
	{
		// Elements with no case get transparent black.
		Color c = new Color(0,0,0,0);
		switch(type)
		{
		case Element.Air:
			c = new Color(1.0f,1.0f,1.0f,1);
			break;
		case Element.Darkness:
			c = new Color(1.0f,0.5f,1.0f,1);
			break;
		case Element.Earth:
			c = new Color(0.75f,0.5f,0.25f,1);
			break;
		case Element.Fire:
			c = new Color(1.0f,0.35f,0.1f,1);
			break;
		case Element.Water:
			c = new Color(0.30f,0.9f,1.0f,1);
			break;
		}
		return c;
	}
	
	public override void OnDrawGizmosSelected() {
		
	}
}
