using UnityEngine;

[System.Serializable]
public class InGameHourGlass : MonoBehaviour
{
	public Texture2D[] textures; //SAME number of textures as MainStateMachine.t_max
	public float t = -1f;
	public float t_max = 1.5f; //Must be the same as in MainStateMachine
	
	private int index;
	
	public virtual void Start() {
		GUI.color = new Color(1, 0, 0, 1);
	}
	
	/* This script will switch the hourglass texture depending on the current time
	 */
	public virtual void UpdateHourGlass() {
		if(t>=t_max)
			t = t_max;
		else if(t<=0)
			t = 0;
		
		// Maps t onto a texture index; with 5 textures and t = 0.75 of 1.5, the index is
		// round(4*0.5) = 2.
		index = Mathf.RoundToInt((textures.Length-1)*t/t_max);
		
		// Any nonzero time shows at least texture 1, so texture 0 appears only when t is 0.
		if(t>0 && index<1)
			index = 1;

		guiTexture.texture = textures[index];
	}
}
