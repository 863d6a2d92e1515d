/*
 * Frees unreferenced loaded assets once when this object starts.
 */
using UnityEngine;

public class GarbageCreator : MonoBehaviour {
	void Start () {
		Resources.UnloadUnusedAssets();
	}

	void Update () {}
	void Main () {}
}
