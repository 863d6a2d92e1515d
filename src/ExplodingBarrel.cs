/*
 * A barrel explodes when a golem with the fire element enters its trigger. The explosion spawns an
 * effect and destroys listed targets within 4 units. It then hits each golem in the level state
 * within 4 units with fire and launches it upward. Last, it destroys the barrel's parent object.
 * Start must have found the LevelStateMachine first, because the golem loop reads from it.
 */
using System;
using UnityEngine;

[Serializable]
public class ExplodingBarrel : MonoBehaviour
{
    public Transform[] targets;
    public GameObject explosion;
    public LevelStateMachine levelState;
    public virtual void Start()
    {
        levelState = (LevelStateMachine) UnityEngine.Object.FindObjectOfType(typeof(LevelStateMachine));
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // A collider with no Golem component gives null and is ignored. Fire in either of the
        // golem's two element slots sets the barrel off.
        var golem = (Golem) other.GetComponent(typeof(Golem));
        if (golem)
            if (golem.elementType == Element.Fire || golem.elementType2 == Element.Fire)
                Explode();
    }

    public virtual void Explode()
    {
        UnityEngine.Object.Instantiate(explosion, transform.position, Quaternion.identity);
        var distance = 0.0f;
        if (targets.Length > 0)
        {
            var index = 0;
            for (var count = targets.Length; index < count; index++)
            {
                var target = targets[index];
                if (target)
                {
                    distance = (target.position - transform.position).magnitude;
                    // The cutoff is strict: a target exactly 4.0 units away survives, and one at
                    // 3.99 is destroyed.
                    if (!(distance >= 4.0f))
                    {
                        var _switch = target.GetComponentInChildren(typeof(Switch));
                        if (_switch)
                            (_switch as CommonSwitch).SwitchOn(false);
                        UnityEngine.Object.Destroy(target.gameObject);
                    }
                }
            }
        }

        var enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(levelState.golems);
        while (enumerator.MoveNext())
        {
            var golem = (Golem) ((enumerator.Current as Golem) ?? Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(Golem)));
            if (golem)
            {
                distance = (golem.transform.position - transform.position).magnitude;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, golem);
                if (!(distance >= 4.0f))
                {
                    golem.HitObstacle(Element.Fire, null);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, golem);
                    var golemController = golem.transform.GetComponent(typeof(GolemController));
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, golem);
                    if (golemController)
                        (golemController as GolemController).OverrideVelocity(new Vector3(
                            (golemController as GolemController).velocity.x, 60,
                            (golemController as GolemController).velocity.z));
                }
            }
        }

        // The parent is destroyed, which takes the barrel down with it.
        UnityEngine.Object.Destroy(transform.parent.gameObject);
    }

    public virtual void Main()
    {
    }
}
