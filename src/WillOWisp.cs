/*
 * On a switch message, a nonzero x turns the wisp's particle emission off and the mist emitter on,
 * and zero does the reverse; missing references are skipped.
 */
using UnityEngine;


[System.Serializable]
public class WillOWisp : MonoBehaviour
{
    public Transform wisp;
    public Transform mist;
    public virtual void OnSwitch(UnityEngine.Vector3 @params)
    {
        var switchedOn = @params.x != 0;
        if (this.wisp)
        {
            this.wisp.particleSystem.enableEmission = !switchedOn;
        }
        if (this.mist)
        {
            this.mist.particleEmitter.emit = switchedOn;
        }
    }
}
