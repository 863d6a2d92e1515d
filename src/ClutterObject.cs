/*
 * Draws a texture as a screen-space GUI button placed from the orbit camera's angles, so it slides
 * across the view as the camera orbits. The wrapped theta difference sets x; camera phi, measured
 * from the bottom or top limit, sets y, plus an offset that depends on distance and pitch. The GUI
 * matrix is restored after rotating.
 */
using UnityEngine;

[System.Serializable]
public class ClutterObject : MonoBehaviour {
	public Texture2D tex;
	public float theta;
	public float phi;
	public float rotation=0;
	public Anchor anchor=Anchor.Bottom;
	public float scale=1.0f;
	public OrbitCamera orbitCam;
	
	private GUIStyle bkg;
	private int w;
	private int h;
	private float xx;
	private float yy;
	private float x0;
	private float y0;
	private float theta0;
	private float phi0;
	private float dtheta;
	private float nWrap = 20;
	
	public virtual void Start(){
		bkg = new GUIStyle();
		bkg.normal.background = tex;
		w = bkg.normal.background.width;
		h = bkg.normal.background.height;
		orbitCam = FindObjectOfType(typeof(OrbitCamera)) as OrbitCamera;
	}
	
	public virtual void OnGUI(){
	    Matrix4x4 tmp = GUI.matrix;
		x0 = Screen.width/2;
		y0 = Screen.height/2;
		theta0 = orbitCam.theta;
		dtheta = 0;
		dtheta = theta0-theta;
		while(dtheta>180) dtheta-=360;
		while(dtheta<-180) dtheta+=360;
		
		var anchorPos=1;
		var phi1 = orbitCam.phi;
		switch(anchor){
		case Anchor.Bottom:
		if(phi1<10) phi1 = 10;
		phi0 = phi1-orbitCam.phiMinLimit+phi;
		break;
		case Anchor.Top:
		if(phi1>23) phi1 = 23;
		phi0 = phi1-orbitCam.phiMaxLimit-phi;
		anchorPos = -1;
		break;
		}
		// With nWrap at 20, a full turn spans ten screen widths; e.g. a dtheta of 18 moves the
		// icon half a screen width.
		var x1 = dtheta/360*x0*nWrap;
		var yOffset = y0*(1-orbitCam.distance/orbitCam.maxDistance+Mathf.Max(0,
		2*Mathf.Sin((orbitCam.phi-45)/180*Mathf.PI)));
		xx = x0 + x1 - w*scale/2 + x1/x0*yOffset*2;//move the icon in the opposite way at the side
		yy = y0*2 - h*scale*0.75f + (phi0-10)/360*y0*nWrap/2 + anchorPos*yOffset;
		GUIUtility.RotateAroundPivot(rotation, new Vector2(xx+w*scale/2, yy+h*scale/2));
		if (GUI.Button (new Rect(xx,yy,w*scale,h*scale), "", bkg)) {
		}
		GUI.matrix = tmp;
	}
}
