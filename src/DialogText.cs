/*
 * Places a localized GUIText inside the parent's speech bubble. Start looks up the text by textKey
 * and centers it horizontally on the first GUITexture named SpeechBubble. It sets the text height
 * from that bubble's texture name and wraps it to a line length derived from the bubble width and
 * screen size. HasPredefinedTextDivisions lists key and language pairs whose text is shown
 * unwrapped.
 */
using System;
using UnityEngine;

[Serializable]
public class DialogText : MonoBehaviour
{
    public string textKey;
    /// <summary>
    /// Only a starting value; Start replaces it from the bubble width.
    /// </summary>
    private int lineCharacters = 30;
    /// <summary>
    /// A line breaks at its last space only when that space is fewer than this many characters
    /// before the limit; otherwise the word is cut.
    /// </summary>
    private int MAX_CHARACTER_DISTANCE = 10;
    [NonSerialized]
    private const float TEXT_LINE_SIZE_X = 1f;
    [NonSerialized]
    private const float SMALL_FONT_SIZE_X = 13f;
    [NonSerialized]
    private const float BIG_FONT_SIZE_X = 23f;
    [NonSerialized]
    private const float BOTTOM_OFFSET_Y_FACTOR = 0.13f;
    [NonSerialized]
    private const float TOP_OFFSET_Y_FACTOR = 0.32f;
    [NonSerialized]
    private static MainStateMachine main;

    public virtual void Start()
    {
        string text = TextManager.GetText(textKey);
        guiText.anchor = TextAnchor.MiddleCenter;
        guiText.alignment = TextAlignment.Center;
        float boxX = 0f;
        float boxY = 0f;
        float boxWidth = 0f;
        float boxHeight = 0f;
        // Used when no SpeechBubble is found: the box stays zero-sized, so lineCharacters becomes
        // 0 and no wrapping happens.
        string boxType = "dialog_box_01";
#pragma warning disable 219
        foreach (GUITexture gui in transform.parent.GetComponentsInChildren(typeof(GUITexture)))
        {
            if (gui.name == "SpeechBubble")
            {
                boxType = gui.texture.name;
                boxX = gui.pixelInset.x;
                boxY = gui.pixelInset.y;
                boxWidth = gui.pixelInset.width;
                boxHeight = gui.pixelInset.height;
                break;
            }
        }

        // With an inset x of 50 and a width of 400, the text centers at 250.
        float boxCenterX = boxX + boxWidth / 2;
        Vector2    o = guiText.pixelOffset;
        o.x      = boxCenterX;
        guiText.pixelOffset = o;
        if (boxType == "dialog_box_01")
        {
            // For these bubbles, with box y 100 and height 200, the text sits at 126.
            float newY = boxY + BOTTOM_OFFSET_Y_FACTOR * boxHeight;
            Vector2    o_ = guiText.pixelOffset;
			float newY_ = (o_.y      = newY);
			guiText.pixelOffset = o_;
        }
        else if (boxType == "dialog_box_01r")
        {
            float newY = boxY + BOTTOM_OFFSET_Y_FACTOR * boxHeight;
            Vector2    o_ = guiText.pixelOffset;
			float newY_ = (o_.y      = newY);
			guiText.pixelOffset = o_;
        }
        else if (boxType == "dialog_box_01u")
        {
            // Top variants use 0.32 of the height, so the same box gives 164; other texture names
            // keep the current y.
            float newY = boxY + TOP_OFFSET_Y_FACTOR * boxHeight;
            Vector2    o_ = guiText.pixelOffset;
			float newY_ = (o_.y      = newY);
			guiText.pixelOffset = o_;
        }
        else if (boxType == "dialog_box_01ur")
        {
            float newY = boxY + TOP_OFFSET_Y_FACTOR * boxHeight;
            Vector2    o_ = guiText.pixelOffset;
			float newY_ = (o_.y      = newY);
			guiText.pixelOffset = o_;
        }
		
#pragma warning restore 219
        // A 390-px bubble allows 30 characters on small screens (390/13) and 16 on large ones
        // (390/23, truncated).
        if (Screen.width < 600)
            lineCharacters = (int) ((boxWidth * TEXT_LINE_SIZE_X) / SMALL_FONT_SIZE_X);
        else
            lineCharacters = (int) ((boxWidth * TEXT_LINE_SIZE_X) / BIG_FONT_SIZE_X);

        // add CRs	
        string wrapped = text;
        if (!HasPredefinedTextDivisions(textKey))
        {
            wrapped = string.Empty;
            // Each pass emits one line from the front of the remaining text and stops once fewer
            // than lineCharacters remain.
            while (lineCharacters > 0 && text.Length >= lineCharacters)
            {
                if (wrapped.Length > 0)
					wrapped = wrapped + "\n";
                string beginning = text.Substring(0, lineCharacters);
                string beg = beginning;
                string end = string.Empty;
                int lastSpace = beginning.LastIndexOf(" ");
                // With lineCharacters 30 and the last space at 25, 30−25=5 is under 10, so the
                // line keeps 25 characters and the 4 after the space return to the text; a space
                // at 15 gives a hard cut at 30.
                if (lastSpace > 0 && lineCharacters - lastSpace < MAX_CHARACTER_DISTANCE)
                {
                    beg = beginning.Substring(0, lastSpace);
                    //sacamos el espacio, por eso el +1
                    if (beginning.Length > lastSpace + 1)
                        end = beginning.Substring(lastSpace + 1, beginning.Length - lastSpace - 1);
                }
				
				wrapped = wrapped + beg;
                // The text shrinks on every pass, by lineCharacters on a cut or by lastSpace+1 on
                // a word break.
                text = end + text.Substring(lineCharacters, text.Length - lineCharacters);
            }
            // The remainder, shorter than a line, becomes the last line.
            if (text.Length > 0)
            {
                if (wrapped.Length > 0)
                    wrapped = wrapped + "\n";
                wrapped = wrapped + text;
            }
        }

        guiText.font.material.color = new Color (0f, 0.3f, 0.4f, 1);
        guiText.text = wrapped;
    }
	
	private bool HasPredefinedTextDivisions(string textKey) {
		// The first call fetches the MainStateMachine into the static field shared by all
		// instances.
		if(!main) {
			main = MainStateMachine.GetMainStateMachine();
		}
		
		// These keys in French or German skip wrapping, so TextManager's text is shown exactly as
		// returned.
		if(((textKey == "tutorial_in_game_ios_05" || 
			textKey == "d_darkness_init_01" ||
			textKey == "d_water_init_03") && main.language == SystemLanguage.French) ||
			((textKey == "mud_help" ||
			textKey == "lava_help" ||
			textKey == "plasma_help") && main.language == SystemLanguage.German)) {
			return true;
		}
		return false;
	}
}
