/*
 * Plays a full-screen video with controls hidden, choosing the file by appVersion, then loads
 * StartingScene.
 */
using System;
using UnityEngine;

[Serializable]
public  class Movie1 : MonoBehaviour
{
	    public APVersion appVersion  = APVersion.QUAVETRO_ES;
            public virtual void  Start (){
	string filename = "quavetro_video.mp4";
	if (appVersion == APVersion.VELSATRO)
		filename = "Velsatro.mp4";
	Handheld.PlayFullScreenMovie(filename,Color.black,FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
	Application.LoadLevel("StartingScene");
}
}
