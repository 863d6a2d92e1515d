using System;
using UnityEngine;

[Serializable]
public class FakeHUD : MonoBehaviour
{
    public virtual void Start()
    {
        //fix positions corresponding to the wide aspect ratios of the iPad, Dell and Samsung Galaxy 10.1 devices
        //since they have a wider screen than the reference device, so the camera is not able to adapt the aspect ratio
        //on the Y axis, only on the X axis, so the positions are already correct, but on the X need to fix a little

        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        // Rescales x from a 1.5 aspect reference; on a 4:3 screen x shrinks to about 0.89 of its
        // value.
        float newX = transform.localPosition.x * (screenWidth / screenHeight) / 1.5f;

        Vector3 p = transform.localPosition;
        p.x = newX;
        transform.localPosition = p;
    }

}
