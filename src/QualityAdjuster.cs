/*
 * Holds two integer settings and has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class QualityAdjuster : MonoBehaviour
{
    public  int    activateAfter;
    public  int    disableAfter;
    public new void Main() { }
}
