/*
 * Holds a camera, a hit effect and a buffer of seven particles; Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class SeagullHunting_MiniGame : MonoBehaviour
{
    public Transform cam;
    public GameObject hitEffect;
    private int N;
    private ParticleSystem.Particle[] particles;
    private MainStateMachine main;

    public SeagullHunting_MiniGame()
    {
        this.N = 7;
        // Sized from N, so N must be set first.
        this.particles = new ParticleSystem.Particle[this.N];
    }

    public void Start()
    {
    }

    public void Update()
    {
    }
}
