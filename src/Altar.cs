/*
 * Accepts runes delivered by friendly golems. On trigger it checks the carried rune's element
 * against the altar's and stacks the rune on top of the altar. It then informs the golem and the
 * LevelStateMachine and sends OnSwitch to the targets listed for the new rune count. Start must
 * find an object tagged LevelStateMachine before any delivery, because levelState is then used
 * without a check.
 */
using System;
using UnityEngine;

[Serializable]
public class Altar : MonoBehaviour
{
	public Element elementType;
	/// <summary>
	/// Once nRunes reaches maxRunes, further deliveries are ignored.
	/// </summary>
	public int maxRunes = 1;
	public int nRunes;
	public AudioClip audioRune;
    public Transform[] rune1Targets;
    public Transform[] rune2Targets;
    public Transform[] rune3Targets;
    public Vector3 cameraOffset;
    public Vector3 lookAtOffset;
    #region private Members
    /// <summary>
    /// If the rune is higher than this above the altar's origin when it enters, the SlamDunk
    /// achievement unlocks.
    /// </summary>
    private float slamDunkOffSet = 2.2f;
    private GameObject level;
    private LevelStateMachine levelState;
	#endregion
	
	public void Start ()
	{
		level = GameObject.FindGameObjectWithTag("LevelStateMachine");
		levelState = (LevelStateMachine) level.GetComponent(typeof(LevelStateMachine));
		
        // A zero offset is treated as unset and replaced by (9,9,9).
        if (cameraOffset.magnitude == 0) cameraOffset = new Vector3(9,9,9);
	}

	public void OnTriggerEnter (Collider hObject) {
		Golem golem = (Golem) hObject.GetComponent(typeof(Golem));
		
		if (golem != null) {
			if (golem.hasRune && nRunes < maxRunes) {
				if (golem.isEnemy)
					return;
				Transform golemRune = golem.hRune;
				GameObject runeGameObject = golemRune.gameObject;
				
				Rune rune = (Rune) runeGameObject.GetComponent(typeof(Rune));
				if (rune != null) {
					// Crystal acts as a wildcard on either side, and otherwise the elements must
					// match.
					if (rune.elementType == elementType || elementType == Element.Crystal || rune.elementType == Element.Crystal) {
						// For example, a rune at y 3.0 entering an altar at y 0.5 gives h = 2.5,
						// which is above 2.2 and unlocks SlamDunk.
						float h = golemRune.position.y - transform.position.y;
                        Debug.Log("h " + h);
                        if (h > slamDunkOffSet)
                        {
                            Debug.Log("UnlockAchievement SlamDunk");

							var main = levelState.main;
							if(main != null)
									main.UnlockAchievement(Achievement.SlamDunk);
							else
								Debug.LogWarning("No se ha establecido la MainStateMAchine");
                        }

						// The rune is marked as placed and made uncollectable before it is
						// detached from the golem and reparented.
						rune.canBeCollected = false;
						rune.inAltar = true;
						nRunes ++;
						golem.hasRune = false;
						((Rune) golemRune.GetComponent(typeof(Rune))).UnFollowGolem();
						
						golemRune.parent = transform;
						// The nth rune sits at 0.7n + 0.5 above the altar, so the first is at 1.2
						// and the second at 1.9.
						golemRune.localPosition = Vector3.up * (0.7f * nRunes + 0.5f);
						Debug.Log("golem state: " + golem.state);
						golem.RuneDelivered ();
						levelState.lastAltar = this;
						levelState.RuneDelivered();
						audio.PlayOneShot(audioRune);

                        // Only counts 1 to 3 have target lists, and higher counts broadcast
                        // nothing. An x of 1 in the parameter means on for receivers such as
                        // AudioOnSwitch.
                        switch (nRunes)
                        {
                            case 1:
                                if (rune1Targets.Length > 0)
                                {
                                    foreach (Transform t in rune1Targets)
                                    {
                                        // Empty entries in the target list are skipped.
                                        if(t) t.BroadcastMessage("OnSwitch", new Vector3(1,0,0));
                                    }
                                }
                                break;
                            case 2:
                                if (rune2Targets.Length > 0)
                                {
                                    foreach (Transform t in rune2Targets)
                                    {
                                        if (t) t.BroadcastMessage("OnSwitch", new Vector3(1, 0, 0));
                                    }
                                }
                                break;
                            case 3:
                                if (rune3Targets.Length > 0)
                                {
                                    foreach (Transform t in rune3Targets)
                                    {
                                        if (t) t.BroadcastMessage("OnSwitch", new Vector3(1, 0, 0));
                                    }
                                }
                                break;
                        }
					}
				}
			}
		}
	}
}
