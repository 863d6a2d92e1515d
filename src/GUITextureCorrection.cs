using UnityEngine;

//Corrects texture size (which includes positioning offsets).
//Whereas the origianl size was calibrated for 800 pixels, we can extrapolate by finding a multiplier of the actual screen width.
//This makes our GUI scale properly even on high resolution displays.
public class GUITextureCorrection : MonoBehaviour {
	void Start() {
		
		// Layout was authored for an 800 pixel wide screen, e.g. at 1600 wide every inset value
		// doubles.
		float factor = Screen.width / 800.0f;

		// Size and offset are both scaled so the image keeps its relative place on screen, not
		// just its size.
		if (guiTexture) {
			float newWidth = guiTexture.pixelInset.width * factor;
			
			Rect rect = guiTexture.pixelInset;
			rect.width = newWidth;
			guiTexture.pixelInset = rect;

			float newHeight = guiTexture.pixelInset.height * factor;
			
			rect = guiTexture.pixelInset;
			rect.height = newHeight;
			guiTexture.pixelInset = rect;


			float newX = guiTexture.pixelInset.x * factor;
			rect = guiTexture.pixelInset;
			rect.x = newX;
			guiTexture.pixelInset = rect;
			
			float newY = guiTexture.pixelInset.y * factor;
			rect = guiTexture.pixelInset;
			rect.y = newY;
			guiTexture.pixelInset = rect;
		}

	}

	void Main () {}
}
