/*
 * Plays the click sound once through the attached audio source when the menu starts; the button
 * textures, loading screen and state machine fields are set in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class LevelSelectionMenu : MonoBehaviour
{
    public Transform LoadScreen;

    public Texture2D buttonAir;
    public Texture2D buttonEarth;
    public Texture2D buttonFire;
    public Texture2D buttonSand;
    public Texture2D buttonCrystal;
	
	public Texture2D buttonWater;
	public Texture2D buttonDarkness;
	public Texture2D buttonNature;
	public Texture2D buttonMud;
	public Texture2D buttonLava;
	public Texture2D buttonObsidian;
	public Texture2D buttonIce;

    public AudioClip clickSound;
	
	private AsyncOperation async;

    public MainStateMachine MainStateMachine;

    // Use this for initialization
    public virtual void Start()
    {
        audio.PlayOneShot(clickSound);
    }
}
