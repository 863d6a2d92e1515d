/*
 * Plays the intro video full screen with input able to cancel it; on device the call returns after
 * playback. It then activates barG's object and enables the loadingBar component.
 */
using System;
using UnityEngine;

[Serializable]
public  class Movie : MonoBehaviour
{
	    public LoadingScreenMain loadingBar ;
            public LoadingScreenMain barG ;
            private float startTime ;
            private float duration ;
            private float h_w ;
            private bool hideMovie ;
            private bool firstMovie  = false;
            private bool secondMovie;
            public virtual void  Start (){
	Debug.Log("EY");
	Handheld.PlayFullScreenMovie("New_Intro.mp4",Color.black,FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
	barG.gameObject.SetActive(true);
	loadingBar.enabled = true;
}
}
