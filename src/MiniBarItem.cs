/*
 * Fits one item slot to the screen by scaling its texture inset and label offset by width over
 * 800. It chooses the small font below 600 px and the big one otherwise, and shows a count such as
 * "3x".
 */
using System;
using UnityEngine;

[Serializable]
public  class MiniBarItem : MonoBehaviour
{
	    public GUIText text ;
            public ShopItem itemType ;
            public Font bigText ;
            public Font smallText ;
            public virtual void  Start (){
	float ratio = Screen.width/800.0f;
	Rect inset = guiTexture.pixelInset;
	inset.width = inset.width * ratio;
	inset.height = inset.height *ratio ;
	inset.x = inset.x * ratio;
	inset.y = inset.y * ratio;
	guiTexture.pixelInset = inset;
	if (text)
	{
		Vector2 offset = text.pixelOffset;
		offset.x = offset.x * ratio;
		offset.y = offset.y * ratio;
		text.pixelOffset = offset;
		if (Screen.width <600)
			text.font = smallText;
		else
			text.font = bigText;
	}
}

            public virtual void  UpdateQuantity ( int val  ){
	if (text)
		text.text = val+"x";
}
}
