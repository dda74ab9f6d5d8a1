/*
 * Stateless helpers for immediate-mode GUI drawing, value formatting, chat text filtering,
 * building form strings, one-shot audio and transform utilities. The GUI helpers change the shared
 * GUI.color or a caller's GUIStyle font size for one draw and then restore the old value. They
 * belong in OnGUI and leave that state as they found it. The other methods are independent
 * conversions and scene helpers that share no state.
 */
using UnityEngine;
using System;


public static class ScriptExtensions
{
	public static string customPassfield (Rect newRect, string pass, int fontSize, GUIStyle newStyle){
		// The style belongs to the caller and may be shared, so its font size is restored after
		// the draw.
		int refferenceStyleFontSize = newStyle.fontSize;
		newStyle.fontSize = fontSize;
		pass = GUI.PasswordField(newRect, pass, '*', newStyle);
		newStyle.fontSize = refferenceStyleFontSize;
		
		return pass;
	}
	
	public static void customLabel (Rect newRect, string newStr, GUIStyle newStyle){
		// Draws a black copy 1 pixel right and down as a drop shadow, then the text on top in the
		// current GUI.color.
		Color refferenceStyleColor = GUI.color;
		
		GUI.color = Color.black;
		GUI.Label (new Rect(newRect.x + 1, newRect.y +1, newRect.width, newRect.height), newStr, newStyle);
		GUI.color = refferenceStyleColor;
		GUI.Label (newRect, "" +newStr, newStyle);		
	}	
	public static void customLabel (this Rect newRect, string newStr, int fontSize, GUIStyle newStyle){
		Color refferenceStyleColor = GUI.color;
		int refferenceStyleFontSize = newStyle.fontSize;
		
		newStyle.fontSize = fontSize;
		GUI.color = Color.black;
		GUI.Label (new Rect(newRect.x + 1, newRect.y +1, newRect.width, newRect.height), newStr, newStyle);
		GUI.color = refferenceStyleColor;
		GUI.Label (newRect, "" +newStr, newStyle);
		newStyle.fontSize = refferenceStyleFontSize;
	}
	/// <summary>
	/// Unlike the overloads above, the top text uses newColor, and GUI.color is restored only after
	/// both labels.
	/// </summary>
	public static void customLabel (Rect newRect, string newStr, Color newColor , GUIStyle newStyle){
		Color refferenceStyleColor = GUI.color;
		
		GUI.color = Color.black;
		GUI.Label (new Rect(newRect.x + 1, newRect.y +1, newRect.width, newRect.height), newStr, newStyle);
		GUI.color = newColor;
		GUI.Label (newRect, "" +newStr, newStyle);		
		GUI.color = refferenceStyleColor;
	}	
	public static void customLabel (Rect newRect, string newStr, int fontSize, Color newColor , GUIStyle newStyle){
		Color refferenceStyleColor = GUI.color;
		int refferenceStyleFontSize = newStyle.fontSize;
		
		newStyle.fontSize = fontSize;
		GUI.color = Color.black;
		GUI.Label (new Rect(newRect.x + 1, newRect.y +1, newRect.width, newRect.height), newStr, newStyle);
		GUI.color = newColor;
		GUI.Label (newRect, "" +newStr, newStyle);
		GUI.color = refferenceStyleColor;
		newStyle.fontSize = refferenceStyleFontSize;
	}
	
	public static void belnetecGuiBox (this Rect newRect, Texture2D image, Color newColor){
    	Color refferenceStyleColor = GUI.color;
		
		GUI.color = newColor;
		GUI.DrawTexture (newRect, image);
		GUI.color = refferenceStyleColor;
	}
	
	public static void belnetecGuiBorder (Texture2D image, Rect rect, Color newColor, float lineSize)	 {
		// Line thickness is lineSize percent of screen width; for example, lineSize 0.5 on a
		// 1920-pixel-wide screen gives 9.6 pixels.
		float size = Screen.width * lineSize * 0.01f;
		Color refferenceStyleColor = GUI.color;
		
		GUI.color = newColor;
        // The bottom and right strips lie just outside the rect; the top and right strips are
        // offset by one thickness so all four strips meet at the corners.
        GUI.DrawTexture(new Rect(rect.x + size, rect.y, rect.width, size), image);
        GUI.DrawTexture(new Rect(rect.x, (rect.y + rect.height), rect.width, size), image);
        GUI.DrawTexture(new Rect(rect.x, rect.y, size, rect.height), image);
        GUI.DrawTexture(new Rect((rect.x + rect.width), rect.y + size, size, rect.height), image);
		GUI.color = refferenceStyleColor;
	}
	
	public static string belnetecCorrectInputStrings (this string tmp){
		// Shortens KeyCode names for display: "Alpha1" becomes "1" and "Mouse1" becomes "RMB".
		tmp = tmp.Replace("Alpha", "");
		tmp = tmp.Replace("Mouse0", "LMB");
		tmp = tmp.Replace("Mouse1", "RMB");
		tmp = tmp.Replace("Mouse2", "MMB");
			
		return tmp;
	}
	
	public static string boolToDisplayString (bool Bool){
		
		string tempStr;
		
		if (Bool){
			tempStr = "On";
		}else{
			tempStr = "Off";
		}
		return tempStr;
	}
	public static bool intToBool (this int Digit){
		bool tempStr;
		
		// Any value of 1 or more is true; zero and negatives are false.
		if (Digit >= 1){
			tempStr = true;
		}else{
			tempStr = false;
		}
		return tempStr;
	}
	public static int boolToInt (bool Bool){
		
		int tempStr;
		
		if (Bool){
			tempStr = 1;
		}else{
			tempStr = 0;
		}
		return tempStr;
	}
	public static float roundToDecimal (float x, int decimalPlaces){
	    // Scales, rounds to a whole number, then scales back: x 3.14159 with 2 places gives p 100,
	    // 314.159 rounds to 314, and the result is 3.14.
	    float p = Mathf.Pow(10, decimalPlaces);
	    return Mathf.Round(x * p) / p;
	}
	public static string qualityLabel (this int val){
		// Any value other than 1 to 4, including 0 and negatives, returns the lowercase "off".
		string tempStr = "off";
		if (val == 1){
			tempStr = "Low";
			}
		else if (val == 2){
			tempStr = "Medium";
			}
		else if (val == 3){
			tempStr = "High";
			}
		else if (val == 4){
			tempStr = "Very high";
			}
		return tempStr;
	}
	public static string filterBannedWords (this string str, bool heavy){
		
			
		
		// Keeps the original text so its casing can be restored when nothing was masked.
		string str2 = str;
		// Each pass lowercases the whole string and turns a listed word into a single asterisk,
		// even inside a longer word.
		str = str.ToLower().Replace("fuck","*");
		str = str.ToLower().Replace("noob","*");
		str = str.ToLower().Replace("suck","*");
		str = str.ToLower().Replace("fag","*");
		str = str.ToLower().Replace("faggot","*");
		str = str.ToLower().Replace("bitch","*");
		str = str.ToLower().Replace("nigger","*");
		str = str.ToLower().Replace("nigga","*");
		str = str.ToLower().Replace("dumb","*");
		str = str.ToLower().Replace("screw","*");
		str = str.ToLower().Replace("gay","*");
		str = str.ToLower().Replace("homo","*");
		str = str.ToLower().Replace("sex","*");
		str = str.ToLower().Replace("ass","*");
		str = str.ToLower().Replace("penis","*");
		str = str.ToLower().Replace("vagina","*");
		str = str.ToLower().Replace("piss","*");
		str = str.ToLower().Replace("anal","*");
		str = str.ToLower().Replace("cunt","*");
		str = str.ToLower().Replace("pussy","*");
		str = str.ToLower().Replace("shit","*");
		str = str.ToLower().Replace("anus","*");
		str = str.ToLower().Replace("cock","*");
		str = str.ToLower().Replace("dick","*");
		str = str.ToLower().Replace("dumb","*");
		str = str.ToLower().Replace("negro","*");
		str = str.ToLower().Replace("nigger","*");
		str = str.ToLower().Replace("queer","*");
		str = str.ToLower().Replace("testicle","*");
		str = str.ToLower().Replace("twat","*");
		str = str.ToLower().Replace("skank","*");
		str = str.ToLower().Replace("vag","*");
		str = str.ToLower().Replace("wank","*");
		str = str.ToLower().Replace("whore","*");
		
		// With no asterisk the original casing returns; any asterisk, including one already in the
		// input, leaves the text lowercased.
		if (str.IndexOf("*") == -1){
			str = str2;
			}
		
		// Heavy mode also removes spaces and basic punctuation, which joins words together.
		if (heavy){
			str = str.Replace(" ", "");
			str = str.Replace("!", "");
			str = str.Replace("?", "");
			str = str.Replace(",", "");
			str = str.Replace(".", "");
			}
		
		str = str.Replace("\n", "");
		str = str.Replace("~", "");
		str = str.Replace("`", "");
		str = str.Replace("@", "");
		str = str.Replace("#", "");
		str = str.Replace("$", "");
		str = str.Replace("%", "");
		str = str.Replace("&&", "");
		// Removing asterisks also deletes the masks, so masked words vanish from the result
		// instead of showing as "*".
		str = str.Replace("*", "");
		str = str.Replace("-", "");
		str = str.Replace("+", "");
		str = str.Replace("=", "");
		str = str.Replace("||", "");
		str = str.Replace("{", "");
		str = str.Replace("}", "");
		str = str.Replace("'", "");
		str = str.Replace("<", "");
		str = str.Replace(">", "");
		str = str.Replace("/", "");
		return str;
		}
	public static string add_uploadValue (this string str, string id, string val){
		string tmpStr = str;
        // Only the value is URL-escaped; id is inserted as given, so it must already be valid in a
        // query string.
        str = tmpStr + "&" + id + "=" + WWW.EscapeURL(val);
		return str;
	}
	public static void PlayGuiAudio (AudioClip clip){
 		// A temporary object at the world origin plays the clip and is destroyed once the clip's
 		// length has passed.
 		GameObject go = new GameObject("guiAudio");
 		go.transform.position = Vector3.zero;
 		AudioSource source = go.AddComponent<AudioSource>();
 		source.spread = 360;
 		source.clip = clip;
 		source.volume = 1.0f;
 		source.priority = 1;
 		source.dopplerLevel = 0.0f;
 		source.rolloffMode = AudioRolloffMode.Linear;
 		source.minDistance = 1.0f;
 		source.maxDistance = 1.0f;
 		source.Play();
 		UnityEngine.Object.Destroy(go, clip.length);
	}
	
	public static float getDistance (Vector3 v1 , Vector3 v2){
		// Returns the squared distance: (0,0,0) and (3,4,0) give 25, so compare the result with
		// squared thresholds.
		return (v1 - v2).sqrMagnitude;
	}
	
	public static float V3_to_V2_Dist (Vector3 v1, Vector3 v2){
		// Ignores height by using the x-z plane; (0,5,0) and (3,0,4) are 5 apart.
		return Vector2.Distance(new Vector2(v1.x, v1.z), new Vector2(v2.x, v2.z));
		}
	
	public static void setLayer_all (this GameObject Obj, int newLayer){
	    // Includes the object itself; this call skips inactive children, so they keep their layer.
	    Transform[] tm = Obj.GetComponentsInChildren<Transform>();
	      foreach (Transform t in tm){
	          t.gameObject.layer = newLayer;
	      }
	 }
}
