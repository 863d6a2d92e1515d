/*
 * Unity component whose per-frame Update does nothing and which holds no state.
 */
using System;
using UnityEngine;

[Serializable]
public class DownloadsManagerTest : MonoBehaviour
{
	public virtual void Update()
	{
	}
}
