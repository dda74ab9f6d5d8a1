/*
 * Adds a depth-first, pre-order Search that returns the first transform with a matching name, and
 * SetLength, which pads with spaces or cuts a string to an exact length.
 */
using UnityEngine;

public static class Extensions
{
	public static Transform Search( this Transform target, string name ) {
		if( target.name == name ) return target;
		for( int i = 0; i < target.childCount; ++i ) {
			var result = Search( target.GetChild( i ), name );
			if( result != null ) return result;				
		}
		return null;
	}
	
	public static string SetLength(this string tmpStr, int len)
	{
		if(tmpStr.Length < len) {
			for( int i = tmpStr.Length; i < len; i++ ) {
				tmpStr = tmpStr + " ";
			}
		} else if(tmpStr.Length > len) {
			tmpStr = tmpStr.Remove(len);
		}
		
		return tmpStr;
	}
}
