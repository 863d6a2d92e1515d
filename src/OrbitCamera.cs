/*
 * Runs an orbiting camera rig: this component's transform is the pivot, and `cam` is placed by
 * local position at a distance and elevation phi from it, looking at the pivot during free orbit.
 * LateUpdate picks one handler per frame, MobileUpdate_SwitchCamera on Android and iPhone and
 * PCUpdate_KeyboardCamera elsewhere, then lifts the camera to clipHeight if it has sunk below.
 * Each handler turns input into angularVelocity (yaw on the pivot, pitch added to phi), into moves
 * of orbitPoint for panning and into targetDist for zoom, then eases pivot and camera toward them
 * with SmoothDamp. ZoomCheck raycasts from the last pointer position and, on finding a catapult or
 * cannon, MoveToLookAt stores the current view and sets cameraState 1 to fly to the weapon's
 * framing. Later input sets state 2, which flies back to the stored view before free orbit resumes
 * in state 0.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Drag-Orbit")]
public class OrbitCamera : MonoBehaviour {


    /// <summary>
    /// Object the rig follows or recentres on; SetNewOrbitPoint and GetNearestOrbitPoint replace it
    /// with the nearest registered orbit point.
    /// </summary>
    public Transform target;
    /// <summary>
    /// Read only in Start, where it seeds targetTheta.
    /// </summary>
    public float theta;
    /// <summary>
    /// Camera elevation above the pivot's horizontal plane, in degrees as Start computes it; the
    /// OrbitCamera, SwitchCamera and Keyboard paths convert it to radians when placing the camera.
    /// </summary>
    public float phi = 30f;
    public float distance = 10f;
    public Vector3 offset = new Vector3(0, 2.5f, 0);
    public float zoomSpeed = 100f;
    public float maxDistance = 95;
    public float minDistance = 5;
    public float thetaSpeed = 50f;
    public float phiSpeed = 30f;
    public float phiMinLimit = -20;
    public float phiMaxLimit = 80;
    public float smoothTime = 0.3f;
    public float damping = 0.1f;
    /// <summary>
    /// Lowest world height the camera may have once LateUpdate ends; Start lowers it to the
    /// target's height plus 0.5 when that is lower, and SetNewOrbitPoint lifts a new pivot to it.
    /// </summary>
    public float clipHeight = 20;
    public Transform cam;
    public LayerMask mask;
    public float rotationScale = 1f;
    public float zoomScale = 1f;
    public float initialZoom;
    public float initialZoomTime = 3f;
    /// <summary>
    /// 0 is free orbit, 1 flies to the fixed weapon view, 2 flies back to the stored free view;
    /// only the SwitchCamera and Keyboard handlers read it.
    /// </summary>
    public int cameraState;
    /// <summary>
    /// fixedPosition/fixedLookAt are the weapon framing and unFixedPosition/unFixedLookAt the free
    /// view to return to, all written by MoveToLookAt.
    /// </summary>
    public Vector3 fixedPosition;
    public Vector3 fixedLookAt;
    public Vector3 unFixedPosition;
    public Vector3 unFixedLookAt;
    /// <summary>
    /// Look target eased toward the fixed or unfixed look point during states 1 and 2.
    /// </summary>
    public Vector3 currentLookAt;
    /// <summary>
    /// Time state 2 began; state 2 ends 0.75 s later on mobile and 1 s later on the keyboard path.
    /// </summary>
    public float transitionBegin;
    /// <summary>
    /// Multiplies SmoothDamp times: with 7, free orbit eases over 0.003*7 = 0.021 s and the fly-to
    /// and fly-back over 0.03*7 = 0.21 s.
    /// </summary>
    public float transitionSpeed = 7f;
    /// <summary>
    /// When set, every update handler returns at once, freezing the rig.
    /// </summary>
    public bool cameraLock;

    /// <summary>
    /// Transforms added by RegisterOrbitPoint and searched for the one nearest to orbitPoint.
    /// </summary>
    UnityScript.Lang.Array orbitPoints = new UnityScript.Lang.Array();
    float snapSpeed = 5.0f;
    bool drag = false;

    Vector3 velocity = Vector3.zero;
    /// <summary>
    /// x is a pitch rate added to phi, y a yaw rate applied to the pivot; each handler decays it
    /// every frame so a flick coasts to a stop.
    /// </summary>
    Vector3 angularVelocity = Vector3.zero;

    float zoomVelocity;
    float lastZoom;
    Transform lastMainTarget;
    bool isMain = true;
	Vector3 zoomPosition;

    Vector3 deltaPosition;

    Vector3 touch1;
    Vector3 touch2;

    float zoomWeight = 0;

    /// <summary>
    /// World point the pivot eases toward; panning and recentring move this rather than the pivot
    /// itself.
    /// </summary>
    Vector3 orbitPoint;

    float nextMultiTouch = 0;

    bool canZoom;

    float zoomStartDist;
    
    Vector3 zoomScreenPos = new Vector3(-100, -100, 0);

    /// <summary>
    /// Midpoint of the two touches on the previous frame, or the mouse position on the keyboard
    /// path; ZoomCheck casts its ray through it.
    /// </summary>
    Vector3 meanPosition;
    /// <summary>
    /// Midpoint captured on the first frame of a gesture, used to tell a pinch in place from a
    /// pinch that wanders.
    /// </summary>
    Vector3 meanPosition0;

    float touchDist; 
    float touchAngle;
    float touchAngle0;

    /// <summary>
    /// targetDist is the wanted camera distance, clamped by each handler to its
    /// minDistance..maxDistance range.
    /// </summary>
    float targetTheta;
    float targetDist;


    /// <summary>
    /// Set whenever the touch count changes; the next two-finger frame only records baselines and
    /// applies no deltas, so a new finger does not read as a jump.
    /// </summary>
    bool newMultiTouch = true;
    /// <summary>
    /// Lets a pinch-out trigger at most once per gesture; cleared on trigger, restored when fewer
    /// than two fingers remain.
    /// </summary>
    bool newZoom = true;

    /// <summary>
    /// Stays above 1 when one of two fingers lifts and drops to 0 only when none remain, so the
    /// gesture branch keeps running on one finger.
    /// </summary>
    int trueTouchCount;
    int lastTouchCount;

    float tmp1;
    float tmp2;
    float tmp3;

    int cameraMode = 2;

    /// <summary>
    /// Time of the last cameraState change; states 1 and 2 ignore leave requests for 0.5 s after
    /// it.
    /// </summary>
    float lastStateChange;

    /// <summary>
    /// Allows one ZoomCheck per touch gesture and is restored when fingers lift; state 1 on mobile
    /// also waits for it before flying back.
    /// </summary>
    bool canZoomCheck = true;

    public GUIStyle sty;
    public GUIStyle sty2;

    float lastZoomCheck;

    bool testBit1;
    bool testBit2;
    bool testBit3;
    bool testBit4;

    /// <summary>
    /// Zoom step multipliers at maxDistance and minDistance for the touch pinch in
    /// MobileUpdate_SwitchCamera.
    /// </summary>
    float zoomStepFar = 1f;
    float zoomStepNear = 0.1f;


	/// <summary>
	/// Aims the camera at the pivot and derives phi from the camera's local offset: for (0, 5, -5),
	/// acos(5 / 7.07) is 45°, so phi = 90 - 45 = 45.
	/// </summary>
	public virtual void Start()
	{
        if (cam)
        {
			cam.LookAt(transform.position);
			Camera.SetupCurrent(cam.camera);
        }
		
        phi = 90-Mathf.Acos(cam.localPosition.y / cam.localPosition.magnitude)*180/Mathf.PI;

        offset = new Vector3(0, 0.5f, 0);

        if (target)
        {
            // Keeps the camera floor from sitting above the target, so the target is not viewed
            // from a forced height.
            if (target.position.y + 0.5f < clipHeight) clipHeight = target.position.y + 0.5f;
            lastMainTarget = target;
            targetDist = distance;
            targetTheta = theta;
            orbitPoint = target.position;
            transform.position = orbitPoint;
        }
        else orbitPoint = transform.position;

        // These overwrite the values set in the target branch with the rig's actual yaw and camera
        // distance.
        targetTheta = transform.eulerAngles.y;
        targetDist = cam.localPosition.magnitude;
	}
	/// <summary>
	/// Touch handler for a top-down view: two-finger drag pans orbitPoint, pinch changes
	/// targetDist, a fast twist yaws, and elevation follows distance rather than input.
	/// </summary>
	public virtual void MobileUpdate_RTSCamera()
	{
		if(cameraLock)  return;

		minDistance = 9;
		maxDistance = 35f;
		
		phiMinLimit = 55;
		phiMaxLimit = 85;


		// Normalises pixel deltas to an 800-px-wide screen: on a 1600-px screen every delta is
		// halved.
		float aspectRatioScale = 800f / Screen.width;
		
		Vector3 currentVelocity = new Vector3();

		float dummyfloat = new float();

		tmp1 = Input.touchCount;

		// Example: two fingers down, one lifts, count is 1 but trueTouchCount stays 2, and the
		// branch reads touch 0 twice (see touch2 below), giving zero finger distance.
		if (Input.touchCount > 1) trueTouchCount = Input.touchCount;
        else if (Input.touchCount == 0) trueTouchCount = 0;
        else if (trueTouchCount<2) trueTouchCount = 1;
        
        // Any change in count, including a finger lifting, forces the next frame to re-baseline.
        if (lastTouchCount != Input.touchCount) newMultiTouch = true;
        lastTouchCount = Input.touchCount;
        
        //Slow doesn't! Fast DOES!
        if (trueTouchCount > 1)
        {
            float deltaTime = Time.deltaTime;
            float time = Time.time;
            // Scales per-frame steps to a 60 fps base: 1 at 60 fps, 2 at 30 fps.
            float dampScale = deltaTime / (1 / 60f);

            Vector2 touch1 = Input.touches[0].position;
			Vector3 touch2;
			
			if(Input.touchCount==1) touch2 = Input.touches[0].position;
			else touch2 = Input.touches[1].position;
			 
			Vector2 currentMeanPosition = (touch1 + (Vector2)touch2)/2;
			
            

			float currentAngle = Mathf.Atan2(touch1.y-touch2.y, touch1.x-touch2.x)*180/Mathf.PI;

			// Spread change, midpoint drift and angle change since the previous frame; the
			// midpoint delta is old minus new, so the pan moves opposite to the drag.
			float deltaTouchDist = (Vector2.Distance(touch1, touch2) - touchDist) * aspectRatioScale;
			float deltaMeanPositionX = (meanPosition - (Vector3)currentMeanPosition).x * 0.1f * aspectRatioScale;
			float deltaMeanPositionY = (meanPosition - (Vector3)currentMeanPosition).y * 0.1f * aspectRatioScale;
			float deltaTouchAngle = currentAngle - touchAngle;
			float deltaTouchAngleAbs = Mathf.Abs(deltaTouchAngle)/deltaTime;

			Vector2 touch1Distance = touch1 - (Vector2)this.touch1;
			Vector2 touch2Distance = (Vector2)touch2 - (Vector2)this.touch2;
			// With fingers closer than a quarter of the screen width, the angle between them is
			// too noisy to use, so rotation is ignored. Otherwise the delta is wrapped into [-180,
			// 180], and its speed taken again, so crossing the atan2 seam at ±180° doesn't read as a
			// fast full turn.
			if(Vector2.Distance(touch1, touch2)<Screen.width/4) deltaTouchAngle = 0;
			else
			{
				while(deltaTouchAngle>180) deltaTouchAngle-=360;
				while(deltaTouchAngle<-180) deltaTouchAngle+=360;
				deltaTouchAngleAbs = Mathf.Abs(deltaTouchAngle)/deltaTime;
			}
			if(touch1Distance.magnitude>0) touch1Distance = touch1Distance.normalized;
			if(touch2Distance.magnitude>0) touch2Distance = touch2Distance.normalized;
			// Compares the unit motion of each finger: opposite directions give a dot of -1 and
			// weight 1 (pinch), the same direction gives 0 (pan), perpendicular gives 0.5.
			zoomWeight = (1-Vector3.Dot(touch1Distance, touch2Distance))/2;
			// Weight below 0.5, a twist faster than 100°/s, or fingers nearer than a tenth of the
			// width count as no pinch.
			if(zoomWeight<0.5f || deltaTouchAngleAbs>100 || Vector2.Distance(touch1, touch2)<Screen.width/10) zoomWeight = 0;
			// A strong pinch (weight above 0.85) or a fast twist cancels the pan for this frame,
			// unless the fingers are very close.
			if(zoomWeight>0.85f || deltaTouchAngleAbs>100) if(Vector2.Distance(touch1, touch2)>=Screen.width/10)
			{
				deltaMeanPositionX = 0;
				deltaMeanPositionY = 0;
			}
			// Only twists faster than 100°/s rotate, so slow angle drift during a pan or pinch is
			// ignored.
			if(deltaTouchAngleAbs<=100) deltaTouchAngle = 0;
			
			// Pinching in is doubled and spreading halved; since targetDist is decreased by this
			// value, a delta of -10 becomes -20 and pushes the camera out.
			if(deltaTouchDist<0) deltaTouchDist*=2;
			else deltaTouchDist/=2;

			tmp2 = Mathf.Round(Vector2.Distance(touch1, touch2));


            if (!newMultiTouch)
            {
				angularVelocity += new Vector3(0, deltaTouchAngle*dampScale, 0)*50;
				
				// Pan speed grows with zoom: factor 0.35 at minDistance and 1.0 at maxDistance.
				orbitPoint += (transform.right*deltaMeanPositionX + transform.forward*deltaMeanPositionY)*(1-zoomWeight)*(0.35f + 0.65f*(cam.localPosition.magnitude-minDistance)/(maxDistance-minDistance))*dampScale;

				targetDist -= deltaTouchDist*zoomWeight*0.075f*dampScale*2;
				
				if (targetDist < minDistance) targetDist = minDistance;
				else if (targetDist > maxDistance) targetDist = maxDistance;
				
				// Marks a pinch-out that moved more than a tenth of the width and spread by more
				// than a tenth beyond its start; at most once per gesture and 0.75 s after the
				// last zoom.
				if (deltaTouchDist>0 && time>lastZoom+0.75f) if((meanPosition - meanPosition0).magnitude>Screen.width/10 && newZoom && Vector2.Distance(touch1, touch2)>zoomStartDist+Screen.width/10)
				{
					lastZoom = time;
					newZoom = false;
				}

				if(deltaTouchDist<0) lastZoom = time;
            }
            else
            {
                // First frame of a gesture: store the gesture's start midpoint and spread instead
                // of applying deltas.
                meanPosition0 = meanPosition;
                zoomStartDist = touchDist;
                newMultiTouch = false;
            }
            
            touchDist = Vector2.Distance(touch1, touch2);
            touchAngle = currentAngle;
            
            meanPosition = currentMeanPosition;
            
            this.touch1 = touch1;
            this.touch2 = (Vector2)touch2;

        }
        else
        {
            newMultiTouch = true;
            newZoom = true;
        }
		
		// Halves the spin each frame, so a twist stops within a few frames.
		angularVelocity -= 0.5f*angularVelocity;
		
		transform.Rotate(angularVelocity*Time.deltaTime);

		transform.position = Vector3.SmoothDamp(transform.position, orbitPoint, ref currentVelocity, 0.05f);

        // Maps distance linearly onto elevation in radians: 55° at minDistance up to 85° at
        // maxDistance.
        phi = (phiMinLimit + (phiMaxLimit - phiMinLimit) * (cam.localPosition.magnitude - minDistance) / (maxDistance - minDistance))*Mathf.PI/180;

        float distToMove = Mathf.SmoothDamp(cam.localPosition.magnitude, targetDist, ref dummyfloat, 0.05f);

        // Places the camera behind and above the pivot on its local z/y plane at the eased
        // distance.
        cam.localPosition = new Vector3(0, distToMove * Mathf.Sin(phi), -distToMove*Mathf.Cos(phi));

        cam.LookAt(transform.position);
    }

    /// <summary>
    /// Touch handler for free orbit: two-finger drag pitches and yaws instead of panning, and pinch
    /// zooms; orbitPoint is not moved here.
    /// </summary>
    public virtual void MobileUpdate_OrbitCamera()
    {  
        if(cameraLock)  return;

        minDistance = 15f;
        maxDistance = 45f;

        phiMinLimit = 10f;
        phiMaxLimit = 85f;


        float aspectRatioScale = 800f / Screen.width;

        Vector3 currentVelocity = new Vector3();

        float dummyfloat = new float();

        tmp1 = Input.touchCount;

        if (Input.touchCount > 1) trueTouchCount = Input.touchCount;
        else if (Input.touchCount == 0) trueTouchCount = 0;
        else if (trueTouchCount < 2) trueTouchCount = 1;

        if (lastTouchCount != Input.touchCount) newMultiTouch = true;
        lastTouchCount = Input.touchCount;

        //Slow doesn't! Fast DOES!
        if (trueTouchCount > 1)
        {
            float deltaTime = Time.deltaTime;
            float time = Time.time;
            float dampScale = deltaTime / (1 / 60f);

            Vector2 touch1 = Input.touches[0].position;
            Vector3 touch2;

            if (Input.touchCount == 1) touch2 = Input.touches[0].position;
            else touch2 = Input.touches[1].position;

		    
			
			Vector2 currentMeanPosition = (touch1 + (Vector2)touch2)/2; 
            
			float currentAngle = Mathf.Atan2(touch1.y-touch2.y, touch1.x-touch2.x)*180/Mathf.PI;

			float deltaTouchDist = (Vector2.Distance(touch1, touch2) - touchDist) * aspectRatioScale;
			float deltaMeanPositionX = (meanPosition - (Vector3)currentMeanPosition).x * 0.1f * aspectRatioScale;
			float deltaMeanPositionY = (meanPosition - (Vector3)currentMeanPosition).y * 0.1f * aspectRatioScale;
			float deltaTouchAngle = currentAngle - touchAngle;
			float deltaTouchAngleAbs = Mathf.Abs(deltaTouchAngle)/deltaTime;

			Vector2 touch1Distance = touch1 - (Vector2)this.touch1;
			Vector2 touch2Distance = (Vector2)touch2 - (Vector2)this.touch2;
			if(Vector2.Distance(touch1, touch2)<Screen.width/4) deltaTouchAngle = 0;
			else
			{
				while(deltaTouchAngle>180) deltaTouchAngle-=360;
				while(deltaTouchAngle<-180) deltaTouchAngle+=360;
				deltaTouchAngleAbs = Mathf.Abs(deltaTouchAngle)/deltaTime;
			}
			if(touch1Distance.magnitude>0) touch1Distance = touch1Distance.normalized;
			if(touch2Distance.magnitude>0) touch2Distance = touch2Distance.normalized;
			zoomWeight = (1-Vector3.Dot(touch1Distance, touch2Distance))/2;
			if(zoomWeight<0.5f || deltaTouchAngleAbs>100 || Vector2.Distance(touch1, touch2)<Screen.width/10) zoomWeight = 0;
			if(zoomWeight>0.85f || deltaTouchAngleAbs>100) if(Vector2.Distance(touch1, touch2)>=Screen.width/10)
			{
				deltaMeanPositionX = 0;
				deltaMeanPositionY = 0;
			}
			if(deltaTouchAngleAbs<=100) deltaTouchAngle = 0;
			
			if(deltaTouchDist<0) deltaTouchDist*=2;
			else deltaTouchDist/=2;

			tmp2 = Mathf.Round(Vector2.Distance(touch1, touch2));


            if (!newMultiTouch)
            {
                // Vertical drag drives pitch and horizontal drag drives yaw at twice the rate; the
                // factor 10 sets overall sensitivity.
                angularVelocity += new Vector3(deltaMeanPositionY*dampScale, -deltaMeanPositionX*dampScale*2, 0)*10;

				targetDist -= deltaTouchDist*zoomWeight*0.075f*dampScale*2;
				
				if (targetDist < minDistance) targetDist = minDistance;
				else if (targetDist > maxDistance) targetDist = maxDistance;
				
				if (deltaTouchDist>0 && time>lastZoom+0.75f) if((meanPosition - meanPosition0).magnitude>Screen.width/10 && newZoom && Vector2.Distance(touch1, touch2)>zoomStartDist+Screen.width/10)
				{
					lastZoom = time;
					newZoom = false;
				}

				if(deltaTouchDist<0) lastZoom = time;
            }
            else
            {
                meanPosition0 = meanPosition;
                zoomStartDist = touchDist;
                newMultiTouch = false;
            }

            touchDist = Vector2.Distance(touch1, touch2);
            touchAngle = currentAngle;

            meanPosition = currentMeanPosition;

            this.touch1 = touch1;
            this.touch2 = (Vector2)touch2;
        }
        else
        {
            newMultiTouch = true;
            newZoom = true;
        }

        // Removes 7% of the spin per frame, giving a longer glide than the RTS mode's 50%.
        angularVelocity -= 0.07f*angularVelocity;

        transform.Rotate(new Vector3(0, angularVelocity.y, 0)*Time.deltaTime);

        transform.position = Vector3.SmoothDamp(transform.position, orbitPoint, ref currentVelocity, 0.05f);

        // Adds the pitch rate to phi and clamps it to the elevation limits in degrees.
        phi += angularVelocity.x*Mathf.PI/180;
        if (phi > phiMaxLimit) phi = phiMaxLimit;
        else if (phi < phiMinLimit) phi = phiMinLimit;

        float distToMove = Mathf.SmoothDamp(cam.localPosition.magnitude, targetDist, ref dummyfloat, 0.05f);

        cam.localPosition = new Vector3(0, distToMove * Mathf.Sin(phi*Mathf.PI/180), -distToMove * Mathf.Cos(phi*Mathf.PI/180));

        cam.LookAt(transform.position);
    }

    /// <summary>
    /// Touch handler used on mobile: zoomed out beyond a quarter of the range, drag orbits; zoomed
    /// in, it pans, and a small pinch-out in place calls ZoomCheck to frame a weapon.
    /// </summary>
    public virtual void MobileUpdate_SwitchCamera()
    {
        if(cameraLock)  return;

        minDistance = 7f;
        maxDistance = 45f;

        phiMinLimit = 10f;
        phiMaxLimit = 85f;


        float aspectRatioScale = 800f / Screen.width;

        Vector3 currentVelocity = new Vector3();

        Vector3 currentVelocity2 = new Vector3();

        float dummyfloat = new float();

        tmp1 = Input.touchCount;

        if (cameraLock) trueTouchCount = 0;
        else if (Input.touchCount > 1) trueTouchCount = Input.touchCount;
        else if (Input.touchCount == 0) trueTouchCount = 0;
        else if (trueTouchCount < 2) trueTouchCount = 1;

        if (lastTouchCount != Input.touchCount) newMultiTouch = true;
        lastTouchCount = Input.touchCount;

		// Fraction of the zoom range in use: 0 at minDistance, 1 at maxDistance; for the 7..45
		// range, a distance of 16.5 gives 0.25.
		float prcnt = (cam.localPosition.magnitude-minDistance)/(maxDistance-minDistance);
        //Slow doesn't! Fast DOES!
        if (trueTouchCount > 1)
        {
            float deltaTime = Time.deltaTime;
            float time = Time.time;
            float dampScale = deltaTime / (1 / 60f);

            Vector2 touch1 = Input.touches[0].position;
            Vector3 touch2;

            if (Input.touchCount == 1) touch2 = Input.touches[0].position;
            else touch2 = Input.touches[1].position;



            Vector2 currentMeanPosition = (touch1 + (Vector2)touch2) / 2;



            float currentAngle = Mathf.Atan2(touch1.y - touch2.y, touch1.x - touch2.x) * 180 / Mathf.PI;

            float deltaTouchDist = (Vector2.Distance(touch1, touch2) - touchDist) * aspectRatioScale*1.5f;
            float deltaMeanPositionX = (meanPosition - (Vector3)currentMeanPosition).x * 0.3f * aspectRatioScale/2;
            float deltaMeanPositionY = (meanPosition - (Vector3)currentMeanPosition).y * 0.3f * aspectRatioScale/2;
            float deltaTouchAngle = currentAngle - touchAngle;
            float deltaTouchAngleAbs = Mathf.Abs(deltaTouchAngle) / deltaTime;

            Vector2 touch1Distance = touch1 - (Vector2)this.touch1;
            Vector2 touch2Distance = (Vector2)touch2 - (Vector2)this.touch2;
            // The twist is trusted once fingers are more than an eighth of the width apart, a
            // looser threshold than the other touch modes.
            if (Vector2.Distance(touch1, touch2) < Screen.width / 8) deltaTouchAngle = 0;
            else
            {
                while (deltaTouchAngle > 180) deltaTouchAngle -= 360;
                while (deltaTouchAngle < -180) deltaTouchAngle += 360;
            }
            if (touch1Distance.magnitude > 0) touch1Distance = touch1Distance.normalized;
            if (touch2Distance.magnitude > 0) touch2Distance = touch2Distance.normalized;
            zoomWeight = (1 - Vector3.Dot(touch1Distance, touch2Distance)) / 2;
            // Fingers closer than a tenth of the width cancel the pinch, except when they are
            // under 25 px apart.
            if (zoomWeight < 0.5f || deltaTouchAngleAbs > 100 || (Vector2.Distance(touch1, touch2) < Screen.width / 10 && !(Vector2.Distance(touch1, touch2) < 25))) zoomWeight = 0;
			if(zoomWeight>0.5f || deltaTouchAngleAbs>100) if(Vector2.Distance(touch1, touch2)<Screen.width/10)
			{
				deltaMeanPositionX = 0;
				deltaMeanPositionY = 0;
			}
            // Locks the drag to its dominant axis when one component exceeds 1.5 times the other.
            if(Mathf.Abs(deltaMeanPositionX)>1.5f*Mathf.Abs(deltaMeanPositionY)) deltaMeanPositionY = 0;
            else if (Mathf.Abs(deltaMeanPositionY) > 1.5f * Mathf.Abs(deltaMeanPositionX)) deltaMeanPositionX = 0;
			// Unlike the other touch modes, fast twists above 100°/s are discarded here and slower
			// ones kept.
			if(deltaTouchAngleAbs>100) deltaTouchAngle = 0;
			
			// Both branches double, so pinching in and out respond equally.
			if(deltaTouchDist<0) deltaTouchDist*=2;
			else deltaTouchDist*=2;

			tmp2 = Mathf.Round(Vector2.Distance(touch1, touch2));


            if (!newMultiTouch)
            {
                // Zoomed out past a quarter of the range, drag orbits; nearer in, it pans with a
                // speed from 0.5 at minDistance to 1.0 at maxDistance.
                if (prcnt > 0.25f)
                {
                    angularVelocity += new Vector3(deltaMeanPositionY * dampScale / 1.5f, -deltaMeanPositionX * dampScale, 0) * 10;
                }
                else
                {
                    float areaScale = 0.5f + 0.5f * (cam.localPosition.magnitude - minDistance) / (maxDistance - minDistance);
                    orbitPoint += (transform.right * deltaMeanPositionX / 3 + transform.forward * deltaMeanPositionY / 3) * (1 - zoomWeight) * areaScale * dampScale;
                }
                angularVelocity += new Vector3(0, deltaTouchAngle * dampScale * 2, 0)*2;

                // The zoom step scales linearly from zoomStepNear at minDistance to zoomStepFar at
                // maxDistance. With the defaults 0.1 and 1, pinching is ten times finer near the
                // target.
                targetDist -= deltaTouchDist * zoomWeight * 0.075f * dampScale*0.5f*((zoomStepFar-zoomStepNear)*prcnt+zoomStepNear);

                if (targetDist < minDistance) targetDist = minDistance;
                else if (targetDist > maxDistance) targetDist = maxDistance;

                // Fires for a pinch-out whose midpoint has stayed within a tenth of the width of
                // its start and whose spread has not grown past a tenth beyond it, then calls
                // ZoomCheck once for this gesture.
                if (deltaTouchDist > 0 && time > lastZoom + 0.75f) if (!((meanPosition - meanPosition0).magnitude > Screen.width / 10) && newZoom && !(Vector2.Distance(touch1, touch2) > zoomStartDist + Screen.width / 10))
                    {
                        lastZoom = time;
                        newZoom = false;

                        if (canZoomCheck)
                        {
                            canZoomCheck = false;
                            ZoomCheck();
                        }
                    }

                if (deltaTouchDist <= 0) lastZoom = time;
            }
            else
            {
                meanPosition0 = meanPosition;
                zoomStartDist = touchDist;
                newMultiTouch = false;
            }

            touchDist = Vector2.Distance(touch1, touch2);
            touchAngle = currentAngle;

            meanPosition = currentMeanPosition;

            this.touch1 = touch1;
            this.touch2 = (Vector2)touch2;
        }
        else
        {
            newMultiTouch = true;
            newZoom = true;

            // Lifting the fingers lets the next gesture run ZoomCheck again and lets state 1 fly
            // back.
            canZoomCheck = true;
        }

		// Recentres on the target when zoomed out or when the target carries a Golem, easing over
		// 0.1 s.
		if((prcnt>0.25f && target) || target.GetComponent(typeof(Golem))) orbitPoint = Vector3.SmoothDamp(orbitPoint, target.position, ref currentVelocity2, 0.1f);

		// Decay is time based: 0.07*90 = 6.3 per second, so at 60 fps about 10.5% is removed per
		// frame.
		angularVelocity -= 0.07f*angularVelocity*Time.deltaTime*90;



		switch(cameraState)
		{
		case 0:
				transform.Rotate(new Vector3(0, angularVelocity.y, 0)*Time.deltaTime);

				transform.position = Vector3.SmoothDamp(transform.position, orbitPoint, ref currentVelocity, 0.003f*transitionSpeed);

				phi += angularVelocity.x*Mathf.PI/180;
				if (phi >= phiMaxLimit) phi = phiMaxLimit;
				else if (phi <= phiMinLimit) phi = phiMinLimit;

				float distToMove = Mathf.SmoothDamp(cam.localPosition.magnitude, targetDist, ref dummyfloat, 0.003f*transitionSpeed);

				cam.localPosition = new Vector3(0, distToMove * Mathf.Sin(phi*Mathf.PI/180), -distToMove * Mathf.Cos(phi*Mathf.PI/180));

				cam.LookAt(transform.position);
			break;
		// Flies to the weapon view; touch data or the left mouse button starts the return, but
		// only after the triggering gesture has ended and 0.5 s have passed.
		case 1:
			
				testBit1 = true;
				cam.position = Vector3.SmoothDamp(cam.position, fixedPosition, ref currentVelocity, 0.03f*transitionSpeed);
				
				currentLookAt = Vector3.SmoothDamp(currentLookAt, fixedLookAt, ref currentVelocity2, 0.03f*transitionSpeed);
				
				if (!(touch1 == Vector3.zero && touch2 == Vector3.zero) || Input.GetMouseButton(0))
				{
					if (canZoomCheck && Time.time>lastStateChange+0.5f)
					{
						transitionBegin = Time.time;							
						cameraState = 2;

						lastStateChange = Time.time;
					}
				}

				cam.LookAt(currentLookAt);
			break;
			
		case 2:
				testBit2 = true;
				
				currentLookAt = Vector3.SmoothDamp(currentLookAt, unFixedLookAt, ref currentVelocity, 0.03f*transitionSpeed);
				
				cam.position = Vector3.SmoothDamp(cam.position, unFixedPosition, ref currentVelocity2, 0.03f*transitionSpeed);
				
				// After 0.75 s, free orbit resumes: spin is cleared and targetDist takes the
				// current distance so the camera does not jump back to the old zoom.
				if (Time.time > transitionBegin + 0.75f)			
				{
					cameraState = 0;

					lastStateChange = Time.time;
					
					angularVelocity = new Vector3(0, 0, 0);
					
					targetDist = cam.localPosition.magnitude;

                    transitionSpeed = 7;
				}
				
				cam.LookAt(currentLookAt);
				
			break;
		}

    }

    /// <summary>
    /// Mouse handler: right-drag orbits when zoomed out past 45% of the range and pans nearer in,
    /// and the scroll wheel zooms.
    /// </summary>
    public virtual void PCUpdate_SwitchCamera()
    {
        if(cameraLock)  return;

        minDistance = 15f;
        maxDistance = 45f;

        phiMinLimit = 10f;
        phiMaxLimit = 85f;


        float aspectRatioScale = 800f / Screen.width;

        Vector3 currentVelocity = new Vector3();

        float dummyfloat = new float();

        float prcnt = (cam.localPosition.magnitude - minDistance) / (maxDistance - minDistance);

        if(Input.GetMouseButton(1))
        {
            float deltaTime = Time.deltaTime;
            float dampScale = deltaTime / (1 / 60f);

            // Horizontal mouse movement is weighted ten times the vertical before either is
            // applied.
            float deltaMeanPositionX = -Input.GetAxis("Mouse X") * 0.1f * aspectRatioScale * 1000;
            float deltaMeanPositionY = -Input.GetAxis("Mouse Y") * 0.1f * aspectRatioScale * 100;

            if (prcnt > 0.45f)
            {
                angularVelocity += new Vector3(deltaMeanPositionY * dampScale, -deltaMeanPositionX * dampScale * 2, 0) * 10;
            }
            else
            {
                float areaScale = 0.5f + 0.5f * (cam.localPosition.magnitude - minDistance) / (maxDistance - minDistance);
                orbitPoint += (transform.right * deltaMeanPositionX*0.25f + transform.forward * deltaMeanPositionY) * (1 - zoomWeight) *areaScale* dampScale;
            }
        }
        

        float deltaTouchDist = Input.GetAxis("Mouse ScrollWheel")*100;

        
        // Scroll is scaled by 100 and then 0.15: an axis value of 0.1 moves the camera 1.5 units
        // closer.
        targetDist -= deltaTouchDist * 1 * 0.075f * 2;

        if (targetDist < minDistance) targetDist = minDistance;
        else if (targetDist > maxDistance) targetDist = maxDistance;



        if(prcnt>0.45f && target) orbitPoint = Vector3.SmoothDamp(orbitPoint, target.position, ref currentVelocity, 0.1f);

        // Removes 0.9 of the spin per second of frame time.
        angularVelocity -= 0.03f * angularVelocity * Time.deltaTime * 30;

        transform.Rotate(new Vector3(0, angularVelocity.y, 0) * Time.deltaTime);

        transform.position = Vector3.SmoothDamp(transform.position, orbitPoint, ref currentVelocity, 0.02f);

        phi += angularVelocity.x * Mathf.PI / 180;
        if (phi > phiMaxLimit) phi = phiMaxLimit;
        else if (phi < phiMinLimit) phi = phiMinLimit;

        float distToMove = Mathf.SmoothDamp(cam.localPosition.magnitude, targetDist, ref dummyfloat, 0.02f);

        cam.localPosition = new Vector3(0, distToMove * Mathf.Sin(phi * Mathf.PI / 180), -distToMove * Mathf.Cos(phi * Mathf.PI / 180));

        cam.LookAt(transform.position);
    }

    /// <summary>
    /// Desktop handler used by LateUpdate: right-drag orbits, scroll zooms and calls ZoomCheck,
    /// keys move orbitPoint within a bound around the target, and q/e yaw.
    /// </summary>
    public virtual void PCUpdate_KeyboardCamera()
    {
        if (cameraLock) return;

        float time = Time.time;

        minDistance = 10f;
        maxDistance = 45f;

        phiMinLimit = 10f;
        phiMaxLimit = 85f;


        float aspectRatioScale = 800f / Screen.width;

        Vector3 currentVelocity = new Vector3();
        Vector3 currentVelocity2 = new Vector3();

        float dummyfloat = new float();


        float prcnt = (cam.localPosition.magnitude - minDistance) / (maxDistance - minDistance);

        float deltaTime = Time.deltaTime;
        // Plain frame time here, not the 60 fps ratio used elsewhere.
        float dampScale = deltaTime;
        float deltaMeanPositionX = new float();
        float deltaMeanPositionY = new float();


        if (Input.GetMouseButton(1))
        {
            deltaMeanPositionX = -Input.GetAxis("Mouse X") * 0.05f * aspectRatioScale * 600;
            deltaMeanPositionY = -Input.GetAxis("Mouse Y") * 0.05f * aspectRatioScale * 200;

            angularVelocity += new Vector3(deltaMeanPositionY * deltaTime, -deltaMeanPositionX * deltaTime, 0) * 40;
        }

        float deltaTouchDist = Input.GetAxis("Mouse ScrollWheel")*100;

        // Pointer position feeds ZoomCheck's ray.
        meanPosition = Input.mousePosition;

        if (deltaTouchDist > 0)
        {
            ZoomCheck();
        }

        float forward = 0;
        float upward = 0;
        float right = 0;

        // w/s move along the pivot's forward, a/d along its right at a quarter weight, r/f along
        // its up; at 60 fps, w gives 0.025*(1/60)*2000 ≈ 0.83 units per frame before areaScale.
        if (Input.GetKey("w")) upward = 0.025f;
        else if(Input.GetKey("s")) upward = -0.025f;
        if (Input.GetKey("a")) forward = -0.1f;
        else if (Input.GetKey("d")) forward = 0.1f;
        // q/e add 40 to the yaw rate each frame held, and the decay below reins it in.
        if (Input.GetKey("q")) angularVelocity -= new Vector3(0,1,0) * 40;
        else if (Input.GetKey("e")) angularVelocity += new Vector3(0, 1, 0) * 40;
        if (Input.GetKey("r")) right = 0.1f;
        else if (Input.GetKey("f")) right = -0.1f;

        forward *= dampScale * 2000;
        upward *= dampScale*2000;
        right *= dampScale*2000;
        
        // Moves grow with zoom: 0.5 at minDistance to 1.0 at maxDistance.
        float areaScale = 0.5f + 0.5f * (cam.localPosition.magnitude - minDistance) / (maxDistance - minDistance);
                
        Vector3 newOrbitPoint = orbitPoint + (transform.right * forward * 0.25f + transform.forward * upward + transform.up*right) * areaScale;

        // The orbit point may not drop below the target's height nor stray farther than half
        // maxDistance from it (22.5 units for 45).
        if (newOrbitPoint.y < target.position.y) newOrbitPoint.y = target.position.y;
        if ((newOrbitPoint - target.position).magnitude > maxDistance/2) newOrbitPoint = (newOrbitPoint - target.position).normalized*maxDistance/2 + target.position;

        orbitPoint = newOrbitPoint;
        
        targetDist -= deltaTouchDist * 1 * 0.075f * 2;

        if (targetDist < minDistance) targetDist = minDistance;
        else if (targetDist > maxDistance) targetDist = maxDistance;



        // Recentres on the target when zoomed out past 75% of the range, or whenever the target
        // carries a Golem.
        if ((prcnt > 0.75f && target) || target.GetComponent(typeof(Golem))) orbitPoint = Vector3.SmoothDamp(orbitPoint, target.position, ref currentVelocity, 7*dampScale);

        // Removes 4.5 of the spin per second of frame time.
        angularVelocity -= 0.15f * angularVelocity * dampScale * 30;
        
                
        switch(cameraState)
		{
		case 0:
				transform.Rotate(new Vector3(0, angularVelocity.y, 0)*dampScale);

				transform.position = Vector3.SmoothDamp(transform.position, orbitPoint, ref currentVelocity, 0.003f*transitionSpeed);

				phi += angularVelocity.x*Mathf.PI/180;
				if (phi >= phiMaxLimit) phi = phiMaxLimit;
				else if (phi <= phiMinLimit) phi = phiMinLimit;

				float distToMove = Mathf.SmoothDamp(cam.localPosition.magnitude, targetDist, ref dummyfloat, 0.003f*transitionSpeed);

				cam.localPosition = new Vector3(0, distToMove * Mathf.Sin(phi*Mathf.PI/180), -distToMove * Mathf.Cos(phi*Mathf.PI/180));

				cam.LookAt(transform.position);
			break;
		case 1:

                cam.position = Vector3.SmoothDamp(cam.position, fixedPosition, ref currentVelocity, 0.03f * transitionSpeed);

                currentLookAt = Vector3.SmoothDamp(currentLookAt, fixedLookAt, ref currentVelocity2, 0.03f * transitionSpeed);

                // Scrolling in or right-dragging while in the weapon view starts the return, once
                // 0.5 s have passed since entering it.
                if (deltaTouchDist>0 || Mathf.Abs(deltaMeanPositionX) > 0 || Mathf.Abs(deltaMeanPositionY) > 0)
                {
                    if (time > lastStateChange + 0.5f)
                    {
                        transitionBegin = Time.time;
                        cameraState = 2;

                        lastStateChange = time;
                    }
                }

                cam.LookAt(currentLookAt);
                break;

		case 2:
				currentLookAt = Vector3.SmoothDamp(currentLookAt, unFixedLookAt, ref currentVelocity, 0.03f*transitionSpeed);
				
				cam.position = Vector3.SmoothDamp(cam.position, unFixedPosition, ref currentVelocity2, 0.03f*transitionSpeed);
				
				// After 1 s, free orbit resumes with spin cleared and targetDist set to the
				// current distance.
				if (Time.time > transitionBegin + 1f)			
				{
					cameraState = 0;
					
					lastStateChange = Time.time;

					angularVelocity = new Vector3(0, 0, 0);
					
					targetDist = cam.localPosition.magnitude;
				}
				
				cam.LookAt(currentLookAt);
				
				break;
		}
		
    }

    /// <summary>
    /// Finds the catapult or cannon whose marker point lies nearest on screen to the pointer, among
    /// colliders hit along the ray, and flies the camera to it.
    /// </summary>
    public virtual void ZoomCheck()
    {
        float time = Time.time;

        // Runs only when more than 0.1 s have passed since the previous call; a quicker call just
        // moves the timestamp, so calls every frame run once and then wait for a 0.1 s pause.
        if (time > lastZoomCheck + 0.1f)
        {
            lastZoomCheck = time;

            RaycastHit[] hits = null;

            float minHitDist = 100000;
            float hitDist = 100000;

            Vector3 minCameraOffset = new Vector3();

            Vector3 lookAtOffset = new Vector3();

            Vector3 delta = new Vector3();

            Ray ray = cam.camera.ScreenPointToRay(meanPosition);

            Vector3 tmpMeanPosition = Input.mousePosition;

            // Collects all hits up to 500 units on the masked layers, not just the first, so a
            // weapon behind other geometry can still be picked.
            hits = Physics.RaycastAll(ray, 500, mask.value);

            if (hits.Length > 0)
            {
                Catapult hitCat;
                Cannon hitCannon;

                foreach (RaycastHit hit in hits)
                {
                    hitCat = null;
                    hitCannon = null;

                    // A MouseTarget of catapult type marks a child collider, so the weapon
                    // component is looked up on the parent, trying Catapult before Cannon.
                    if (hit.collider.gameObject.GetComponent(typeof(MouseTarget)))
                    {
                        if (((MouseTarget)hit.collider.gameObject.GetComponent(typeof(MouseTarget))).targetType == MouseTargetType.Catapult)
                        {
                            hitCat = (Catapult)hit.collider.transform.parent.gameObject.GetComponent(typeof(Catapult));

                            if (!hitCat) hitCannon = (Cannon)hit.collider.transform.parent.gameObject.GetComponent(typeof(Cannon));
                        }
                    }
                    else
                    {
                        hitCat = (Catapult)hit.collider.gameObject.GetComponent(typeof(Catapult));

                        hitCannon = (Cannon)hit.collider.gameObject.GetComponent(typeof(Cannon));
                    }

                    if (hitCat)
                    {
                        // Screen distance from the pointer to a point 2 units above the catapult;
                        // depth is dropped so only the on-screen gap counts.
                        delta = cam.camera.WorldToScreenPoint(hitCat.transform.position + new Vector3(0, 2, 0)) - tmpMeanPosition;
                        delta.z = 0;
                        hitDist = delta.magnitude;

                        if (hitDist < minHitDist)
                        {
                            minHitDist = hitDist;
                            // Catapult offsets are applied along its forward and right; the cannon
                            // branch below subtracts them instead. Height is always along world
                            // up.
                            minCameraOffset = hitCat.transform.position + hitCat.transform.forward * hitCat.cameraOffset.z + hitCat.transform.right * hitCat.cameraOffset.x + new Vector3(0, 1, 0) * hitCat.cameraOffset.y;
                            lookAtOffset = hitCat.transform.position + hitCat.transform.forward * hitCat.lookAtOffset.z + hitCat.transform.right * hitCat.lookAtOffset.x + new Vector3(0, 1, 0) * hitCat.lookAtOffset.y;
                        }
                    }

                    if (hitCannon)
                    {
                        delta = cam.camera.WorldToScreenPoint(hitCannon.transform.position + new Vector3(0, 1, 0)) - tmpMeanPosition;
                        delta.z = 0;
                        hitDist = delta.magnitude;

                        if (hitDist < minHitDist)
                        {
                            minHitDist = hitDist;
                            minCameraOffset = hitCannon.transform.position - hitCannon.transform.forward * hitCannon.cameraOffset.z - hitCannon.transform.right * hitCannon.cameraOffset.x + new Vector3(0, 1, 0) * hitCannon.cameraOffset.y;
                            lookAtOffset = hitCannon.transform.position - hitCannon.transform.forward * hitCannon.lookAtOffset.z - hitCannon.transform.right * hitCannon.lookAtOffset.x + new Vector3(0, 1, 0) * hitCannon.lookAtOffset.y;
                        }
                    }
                }


            }

            // minHitDist starts at 100000, so any weapon hit brings it below 10000 and triggers
            // the move.
            if (minHitDist < 10000)
            {
                MoveToLookAt(minCameraOffset, lookAtOffset);
            }
        }
        else lastZoomCheck = time;
    }

	/// <summary>
	/// Stores the free view only when in free orbit, so a second call during a transition still
	/// returns to the first stored view.
	/// </summary>
	public virtual void MoveToLookAt(Vector3 position, Vector3 lookAtPosition)
	{
		testBit3 = true;
		if(cameraState==0) 
		{
			
			unFixedPosition = cam.position;
			
			unFixedLookAt = transform.position;		
		}
		
		fixedPosition =  position;
		fixedLookAt = lookAtPosition;


        // The look point starts at the stored pivot, so the camera turns smoothly from where it
        // was facing.
        currentLookAt = unFixedLookAt;

		cameraState = 1;

        lastStateChange = Time.time;
	}
	
	
    /// <summary>
    /// Moves the orbit point to the first masked surface under the pointer, unless that collider's
    /// object has an Obstacle.
    /// </summary>
    public virtual void RaycastOrbitPoint()
    {
        Ray ray = cam.camera.ScreenPointToRay(meanPosition);
        RaycastHit hit = new RaycastHit();

        if (Physics.Raycast(ray, out hit, 500, mask.value) && !hit.collider.gameObject.GetComponent(typeof(Obstacle)))
            orbitPoint = hit.point;
	}

	public virtual void SmoothLookAtOrigin()
	{
		// Yaw and roll turn at a rate from the angle left (30° off gives 3 × deltaTime on desktop,
		// 1 × deltaTime on mobile); pitch uses a fixed 6 × deltaTime.
		Quaternion desiredRotation = Quaternion.LookRotation(transform.position-cam.position);
		
		float dampTmp = Quaternion.Angle(desiredRotation,  cam.rotation)/10;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) dampTmp = 1;
		
		Quaternion rotation = Quaternion.Slerp(cam.rotation, desiredRotation, Time.deltaTime*1*dampTmp);
		
		Quaternion rotation2 = Quaternion.Slerp(cam.rotation, desiredRotation, Time.deltaTime*6);
		
		cam.eulerAngles = new Vector3(rotation2.eulerAngles.x, rotation.eulerAngles.y, rotation.eulerAngles.z);
	}
	
	/// <summary>
	/// Moves the pivot without moving the camera by restoring its world position, then recomputes
	/// distance and picks the nearest registered orbit point as target.
	/// </summary>
	public virtual void SetNewOrbitPoint(Vector3 position)
	{
		Vector3 tmpCamPosition = cam.position;

        // The new pivot is lifted to clipHeight if it lies below it.
        if (position.y < clipHeight) position.y = clipHeight;
        transform.position = position;
		cam.position = tmpCamPosition;

        distance = cam.localPosition.magnitude;
		orbitPoint = position;


        

        float minDist = 100000;

        Transform minOrbitPoint = null;

        Transform currentOrbitPoint;
        float currentDist;

        foreach (Transform _currentOrbitPoint in orbitPoints)
        {
            currentOrbitPoint = _currentOrbitPoint;

            currentDist = (currentOrbitPoint.position - orbitPoint).magnitude;

            if (currentDist < minDist)
            {
                minDist = currentDist;
                minOrbitPoint = currentOrbitPoint;
            }
        }

        // With no registered orbit points, the target is left unchanged.
        if(minOrbitPoint) target = minOrbitPoint;
	}

    /// <summary>
    /// Same nearest search as SetNewOrbitPoint, measured from the current orbitPoint.
    /// </summary>
    public virtual void GetNearestOrbitPoint()
    {
        float minDist = 100000;

        Transform minOrbitPoint = null;

        Transform currentOrbitPoint;
        float currentDist;

        foreach (Transform _currentOrbitPoint in orbitPoints)
        {
            currentOrbitPoint = _currentOrbitPoint;

            currentDist = (currentOrbitPoint.position - orbitPoint).magnitude;

            if (currentDist < minDist)
            {
                minDist = currentDist;
                minOrbitPoint = currentOrbitPoint;
            }
        }

        if (minOrbitPoint) target = minOrbitPoint;
    }
	
	public virtual void SetNewTarget(Transform newTarget)
	{
		if (cam && newTarget)
        {
            target = newTarget;

            // A zero limit on the OrbitPoint keeps the rig's current value.
            if (((OrbitPoint)target.GetComponent(typeof(OrbitPoint))).minDistance!=0) minDistance = ((OrbitPoint)target.GetComponent(typeof(OrbitPoint))).minDistance;
            if (((OrbitPoint)target.GetComponent(typeof(OrbitPoint))).maxDistance != 0) maxDistance = ((OrbitPoint)target.GetComponent(typeof(OrbitPoint))).maxDistance;
		}
	}
	
	public virtual void OnMouseDragBegin()
	{
		drag = true;
	}


	public virtual void OnMouseDragEnd()
	{
		drag = false;
	}

    /// <summary>
    /// Wraps once by 360 before clamping: -370 becomes -10, but -730 becomes -370 and is then
    /// clamped.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360) angle += 360;
        if (angle > 360) angle -= 360;

        return Mathf.Clamp(angle, min, max);
    }

	/// <summary>
	/// Turns on the image effects that the level's camera carries (bloom, height fog, sun shafts);
	/// which ones a level uses is set on its camera.
	/// </summary>
	public virtual void SetupPostProcessing(GolemType type)
	{
		// Each listed effect found on the camera is enabled; missing ones are skipped and none are
		// turned off.
		foreach (System.Type effect in new System.Type[] { typeof(BloomAndLensFlares), typeof(GlobalFog), typeof(SunShafts) })
			if (cam.GetComponent(effect)) ((MonoBehaviour)cam.GetComponent(effect)).enabled = true;
	}

	public virtual void RegisterOrbitPoint(Transform orbitTransform)
	{
		// Duplicates are not checked; the same transform can be added twice.
		orbitPoints.Add(orbitTransform);
	}

	/// <summary>
	/// Runs after Update, so the rig reacts to positions set earlier in the same frame.
	/// </summary>
	public virtual void LateUpdate()
	{		
		if(Input.GetMouseButtonDown(1)) drag = true;

		if(Input.GetMouseButtonUp(1)) drag = false;

        if (Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer) MobileUpdate_SwitchCamera();
        else PCUpdate_KeyboardCamera();


		// The clamp runs after every handler, so no mode can leave the camera below clipHeight.
		if(cam.transform.position.y<clipHeight)
		{
			Vector3 clippedPosition = cam.transform.position;
			clippedPosition.y = clipHeight;
			cam.transform.position = clippedPosition;
		}
	}
}
