/*
 * Pickup that reports its type to the level state machine and destroys itself when something
 * carrying a GolemController enters its trigger. Start caches that state machine from the object
 * tagged LevelStateMachine.
 */
using UnityEngine;

[System.Serializable]
public class Trophy : MonoBehaviour
{
    public TrophyType type;
    GameObject level = null;
    LevelStateMachine levelState = null;

    public void Start()
    {
        level = GameObject.FindGameObjectWithTag("LevelStateMachine");
        levelState = (LevelStateMachine)level.GetComponent(typeof(LevelStateMachine));
    }

    public void OnTriggerEnter(Collider hObject)
    {
        // Colliders without a GolemController pass through without effect.
        GolemController c = (GolemController)hObject.GetComponent(typeof(GolemController));
        if (c != null)
        {
            levelState.TrophyCollected(type);
            Destroy(gameObject);
        }
    }
}
