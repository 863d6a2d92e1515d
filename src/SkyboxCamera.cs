/*
 * Parents the object to the scene's OrbitCamera camera so it follows that camera's position, while
 * holding a fixed world rotation.
 */
using System;

[Serializable]
public class SkyboxCamera : UnityEngine.MonoBehaviour
{
    public SkyboxCamera()
    {
    }

    public virtual void Start()
    {
        OrbitCamera orbitCamera = (OrbitCamera)UnityEngine.Object.FindObjectOfType(typeof(OrbitCamera));
        if (orbitCamera)
        {
            // Without an OrbitCamera the object stays where it is.
            this.transform.parent = orbitCamera.cam;
            this.transform.localPosition = new UnityEngine.Vector3(0F, 0F, 0F);
        }
    }

    public virtual void LateUpdate()
    {
        // Reset after Update so the parent's rotation is overridden each frame.
        this.transform.rotation = UnityEngine.Quaternion.Euler(0F, 90F, -90F);
    }

    public virtual void Main()
    {
    }
}
