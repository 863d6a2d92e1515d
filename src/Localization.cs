/*
 * Builds Resources paths for textures from the player's chosen language and the kind of input
 * device, falling back to a shared language folder, and formats numbers with language-dependent
 * separators. Language comes from the cached MainStateMachine's language setting and device kind
 * from SystemInfo.deviceType; both become folder names in paths under a Resources folder.
 * LocalizeGUIStyle ties these together by setting a style's font and replacing each state
 * background with a localized texture of the same name when one exists.
 */
using UnityEngine;

[System.Serializable]
public class Localization : MonoBehaviour
{
	/// <summary>
	/// Shared by every static method below; fetched lazily through
	/// MainStateMachine.GetMainStateMachine and fetched again whenever it is null or the Unity
	/// object behind it was destroyed.
	/// </summary>
	[System.NonSerialized]
	private static MainStateMachine main;
	
	public static Texture2D GetTextureByLanguageAndDevice( string name )
	{		
		return GetTextureByLanguageAndDevice(name, false);
	}
	
	public static Texture2D LoadTexture( string path)
	{
		return Resources.Load(path) as Texture2D;
	}
	
	public static void RemoveLoadTextures()
	{
	}
	
	
	
	/// <summary>
	/// Tries the language folder first, then the common one: Spanish on a handheld with name
	/// "title" loads textures/localization/es/touch/title, then
	/// textures/localization/common/touch/title. With platformIndiferent the device folder is
	/// "common". A null result means neither path held a texture.
	/// </summary>
	public static Texture2D GetTextureByLanguageAndDevice( string name, bool platformIndiferent)
	{
		string deviceLanguage = GetDeviceLanguage();
		
		string typeOfDevice = null;
		
		if( platformIndiferent )
					typeOfDevice = "common";
		else
					typeOfDevice = GetKindOfDevice();
		
		string path = "textures/localization/"+deviceLanguage+"/"+typeOfDevice+"/"+name;
		
		Texture2D baseTexture = LoadTexture( path );
		if( !baseTexture)
		{
			path = "textures/localization/common/"+typeOfDevice+"/"+name;
			baseTexture = LoadTexture( path );
		}
		
		return baseTexture;
	}
	
	public static Texture2D GetTextureByDevice( string name)
	{
		return GetTextureByDevice( name, false);
	}
	
	public static Texture2D GetTextureByDevice( string name, bool platformIndiferent)
	{
		string typeOfDevice = null;
		
		if( platformIndiferent )
			typeOfDevice = "common";
		else
			typeOfDevice = GetKindOfDevice();
		
		string path = "textures/common/"+typeOfDevice+"/"+name;
		
		return LoadTexture( path );
	}
	
	public static Texture2D GetAtlasByDevice( bool platformIndiferent )
	{
		string typeOfDevice = null;
		
		if( platformIndiferent )
			typeOfDevice = "common";
		else
			typeOfDevice = GetKindOfDevice();
		
		string path = "textures/common/"+typeOfDevice+"/atlas";
		
		return LoadTexture( path );
	}
	
	public static string GetDeviceLanguage()
	{
		// Stays "common" for any language not listed below, which makes
		// GetTextureByLanguageAndDevice try the same common path twice.
		string language = "common";
		if(!main) main = MainStateMachine.GetMainStateMachine();
		SystemLanguage systemLanguage = main.language;
		
		if( systemLanguage == SystemLanguage.English )
			language = "en";
		else if( systemLanguage == SystemLanguage.Spanish )
			language = "es";
		else if( systemLanguage == SystemLanguage.French )
			language = "fr";
		else if( systemLanguage == SystemLanguage.German)
			language = "de";
		else if( systemLanguage == SystemLanguage.Faroese )
			language = "lat_es";
		//TURKISH
		else if( systemLanguage == SystemLanguage.Turkish )
			language = "tr";
		//KOREAN
		else if( systemLanguage == SystemLanguage.Korean )
			language = "kr";
		//JAPANESE
		else if( systemLanguage == SystemLanguage.Japanese )
			language = "jp";

		return language;
	}
	
	public static string GetKindOfDevice()
	{
		// Handheld maps to touch and Console to console; desktop and every other device type fall
		// back to mouse.
		string kindOfDevice = "mouse";
		
		DeviceType device = SystemInfo.deviceType; 
		if( device == DeviceType.Handheld)
		{
			kindOfDevice = "touch";	
		}
		else if( device == DeviceType.Console)
		{
			kindOfDevice = "console";	
		}
		
		return kindOfDevice;
	}
	
	public static Texture2D LocalizeImage( Texture2D image )
	{
		if( !image)
			return image;
		
		// Looks up a replacement by the texture's asset name under the common device folder; the
		// original is kept when none exists, and a null image is returned unchanged.
		Texture2D resultImage = GetTextureByLanguageAndDevice( image.name, true);
		if( !resultImage )
			resultImage = image;
		
		return resultImage;
	}
	
	public static void LocalizeGUIStyle( GUIStyle style, bool isBig )
	{
        if(isBig)
            style.font = Resources.Load("fonts/bigFont") as Font;
        else
            style.font = Resources.Load("fonts/smallFont") as Font;
        
        style.wordWrap = true;
		style.stretchWidth = true;
		style.stretchHeight = true;
		
		style.normal.background = LocalizeImage( style.normal.background );
		style.hover.background = LocalizeImage( style.hover.background );
		style.active.background = LocalizeImage( style.active.background );
		style.focused.background = LocalizeImage( style.focused.background );
		
	}
	
	/// <summary>
	/// Function to put a number in a string in an international way  
	/// </summary>
	public static string LocalizeFloat( float valueFloat )
	{
		int signo = 1;
		if( valueFloat < 0 )
			signo = -1;
		
		float localValueFloat = Mathf.Abs( valueFloat );
		
		// Values are split into an integer part and hundredths, truncated rather than rounded:
		// 2.999 gives 2 and 99, and 3.75 gives 3 and 75.
		int valueFloor = ((int)Mathf.Floor(localValueFloat));
		// Taken from the value as a decimal, so 1.05 (just under it as a float) keeps its 5 hundredths.
		decimal valueDecimals = 100*( (decimal)localValueFloat - valueFloor );
		int valueHundredths = ((int)(valueDecimals));
		
		// Spanish and Faroese use a comma; every other language, and the case with no
		// MainStateMachine, keeps a dot.
		string decimalSeparator = ".";
		if(!main) main = MainStateMachine.GetMainStateMachine();
		if( main )
		{
			SystemLanguage systemLanguage = main.language;
			if( systemLanguage == SystemLanguage.Spanish )
				decimalSeparator = ",";
			else if( systemLanguage == SystemLanguage.Faroese )
				decimalSeparator = ",";
		}
		
 		// The sign is put back on the integer part, or in front of it when that is 0: -0.5 gives
 		// "-0.50".
 		string resultString = (signo < 0 && valueFloor == 0 && valueHundredths != 0 ? "-" : string.Empty) + LocalizeInteger( signo*valueFloor ) + string.Empty;
	
		// Whole numbers get no decimal part: 4.0 gives "4", while 2.5 gives "2.50" because
		// hundredths always print as two digits.
		if( valueHundredths != 0 )
			resultString = resultString + decimalSeparator + valueHundredths.ToString("00");
		
		
		return resultString;
	}
	
	public static string LocalizeInteger( int valueInt )
	{
		string signo = string.Empty;
		if( valueInt < 0 )
			signo = "-";
		
		int localValueInt = Mathf.Abs( valueInt );
		
		string localValueString = string.Empty + localValueInt + string.Empty;
		
		// Only French groups thousands, with a space; every other language gets an empty
		// separator, so its digits stay ungrouped.
		string separator = string.Empty;
		if(!main) main = MainStateMachine.GetMainStateMachine();
		if( main )
		{
			SystemLanguage systemLanguage = main.language;
			if( systemLanguage == SystemLanguage.French )
			{
				separator = " ";
			}
		}
		
		string resultString = string.Empty;
		
		// Peels three digits at a time off the right end: in French 1234567 becomes "567", then
		// "234 567", and the leftover "1" gives "1 234 567". A length of exactly three leaves
		// nothing, so no leading separator is added.
		while (localValueString.Length >= 3)
		{
			if(resultString.Length > 0)
        	    resultString = separator+resultString;
        	string parteCorta = localValueString.Substring(localValueString.Length-3,3);
			resultString = parteCorta + resultString;
		    
		    localValueString = localValueString.Substring(0,localValueString.Length-3);
		}
		
		if (localValueString.Length > 0)
		{
			if(resultString.Length > 0)
        	    resultString = separator+resultString;
        	resultString = localValueString + resultString;
		}
		
		return signo + resultString;
	}
}
