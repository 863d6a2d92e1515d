/*
 * Plays a random fusion animation when a Golem stays in the trigger, then returns to Idle 0.5
 * seconds later. isSmashing blocks retriggering until then. Once OnSwitch has played WallCrash,
 * isDead stops Revert from going back to Idle.
 */
using UnityEngine;

[System.Serializable]
public class RacunaDeath : MonoBehaviour
{
  private bool isSmashing = false;
  private bool isDead = false;

  public virtual void  Start (){}


  public virtual void  OnSwitch ( Vector3 @params  ){
    isDead = true;
    animation.CrossFade("WallCrash", 0.25f, PlayMode.StopAll);
  }

  public virtual void  OnTriggerStay ( Collider hObject  ){
    Golem gObj = (Golem) hObject.GetComponent(typeof(Golem));
    if(gObj != null && !isSmashing)
    {
      isSmashing = true;
      Invoke("Revert", 0.5f);
      if(UnityEngine.Random.value <= 0.5f)
        animation.CrossFade("FusionB", 0.25f, PlayMode.StopAll);
      else
        animation.CrossFade("FusionA", 0.25f, PlayMode.StopAll);
    }
  }

  public virtual void Revert () {
    isSmashing = false;
    if(!isDead)
      animation.CrossFade("Idle", 0.25f, PlayMode.StopAll);
  }
    public new void Main() { }
}
