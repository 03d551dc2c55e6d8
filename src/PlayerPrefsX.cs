/*
 * Stores arrays and vectors in PlayerPrefs by joining their elements into one string under a key
 * and splitting it again when read. Numbers and booleans are joined with '|'. Strings use a chosen
 * separator that defaults to newline. A Vector3 is saved as a three-element float array. Setters
 * reject empty arrays by returning false. Getters return an empty array for a missing key, while
 * the overloads with defaults return defaultSize copies of defaultValue instead.
 */
using UnityEngine;
using System;
using System.Text;

public static class PlayerPrefsX
{
	public static bool SetVector3(string key, Vector3 vector){
		return SetFloatArray(key, new float[]{vector.x,vector.y,vector.z});
	}
	
	public static Vector3 GetVector3(string key)
	{
		float[] vs=GetFloatArray(key);
		// A missing key, or fewer than three stored values, yields Vector3.zero.
		if(vs.Length<3){
			return Vector3.zero;	
		}
		return new Vector3(vs[0],vs[1],vs[2]);
	}
	
	private static bool SetBoolArray(string key, params bool[] boolArray)
	{
		if (boolArray.Length == 0)
			{return false;}
 
		StringBuilder sb = new StringBuilder();
		// Every element except the last gets a trailing '|', so the string never ends with a
		// separator.
		for (int i = 0; i < boolArray.Length - 1; i++)
			{sb.Append(boolArray[i]).Append("|"); }
		sb.Append(boolArray[boolArray.Length - 1]);
 
		// Any exception from PlayerPrefs.SetString becomes a false result, and nothing is reported
		// further.
		try
			{PlayerPrefs.SetString(key, sb.ToString()); }
		catch (Exception)
			{return false;}
 
		return true;
	}
 
	private static bool[] GetBoolArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] tempStringArray = PlayerPrefs.GetString(key).Split('|');
			bool[] boolArray = new bool[tempStringArray.Length];
			for (int i = 0; i < tempStringArray.Length; i++)
				{boolArray[i] = Convert.ToBoolean(tempStringArray[i]); }
			return boolArray;
		}
		else
			{return new bool[0]; }
	}
 
	private static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			{return GetBoolArray(key); }
		else
		{
			bool[] tempArray = new bool[defaultSize];
			for (int i = 0; i < defaultSize; i++)
				{tempArray[i] = defaultValue; }
			return tempArray;
		}
	}
 
	/// <summary>
	/// For example, SetIntArray(key, 3, 1, 4) stores 3|1|4, and GetIntArray(key) returns {3, 1, 4}.
	/// </summary>
	public static bool SetIntArray(string key, params int[] intArray)
	{
		if (intArray.Length == 0)
			{return false; }
  
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < intArray.Length - 1; i++)
			{sb.Append(intArray[i]).Append("|"); }
		sb.Append(intArray[intArray.Length - 1]);
 
		try
			{ PlayerPrefs.SetString(key, sb.ToString()); }
		catch (Exception)
			{ return false; }
 
		return true;
	}
 
	public static int[] GetIntArray (string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] tempStringArray = PlayerPrefs.GetString(key).Split('|');
			int[] intArray = new int[tempStringArray.Length];
			// Convert.ToInt32 throws if any stored piece is not an integer, for example when the
			// key was written by a string setter.
			for (int i = 0; i < tempStringArray.Length; i++)
				{intArray[i] = Convert.ToInt32(tempStringArray[i]); }
			return intArray;
		}
		else
			{return new int[0]; }
	}
 
	/// <summary>
	/// A default array is built only when the key is absent; a stored value is returned whatever
	/// its length.
	/// </summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			{return GetIntArray(key); }
		else
		{
			int[] tempArray = new int[defaultSize];
			for (int i = 0; i < defaultSize; i++)
				{tempArray[i] = defaultValue;}
			return tempArray;
		}
	}
 
	public static bool SetFloatArray(string key, params float[] floatArray)
	{
		if (floatArray.Length == 0)
			{return false; }
  
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < floatArray.Length - 1; i++)
			{sb.Append(floatArray[i]).Append("|"); }
		sb.Append(floatArray[floatArray.Length - 1]);
 
		try
			{PlayerPrefs.SetString(key, sb.ToString()); }
		catch (Exception)
			{return false; }
 
		return true;
	}
 
	public static float[] GetFloatArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] tempStringArray = PlayerPrefs.GetString(key).Split('|');
			float[] floatArray = new float[tempStringArray.Length];
			for (int i = 0; i < tempStringArray.Length; i++)
				{floatArray[i] = Convert.ToSingle(tempStringArray[i]); }
			return floatArray;
		}
		else
			{return new float[0]; }
	}
 
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			{return GetFloatArray(key); }
		else
		{
			float[] tempArray = new float[defaultSize];
			for (int i = 0; i < defaultSize; i++)
				{tempArray[i] = defaultValue; }
			return tempArray;
		}
	}
 
	public static bool SetStringArray(string key, char separator, params string[] stringArray)
	{
		if (stringArray.Length == 0)
			{return false; }
 
		try
			{PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray)); }
		catch (Exception)
			{return false; }
 
		return true;
	}
 
	/// <summary>
	/// Uses newline as the separator, matching the GetStringArray overloads that take no separator.
	/// </summary>
	public static bool SetStringArray(string key, params string[] stringArray)
	{
		if (!SetStringArray(key, '\n', stringArray))
			{return false; }
		return true;
	}
 
	public static string[] GetStringArray(string key, char separator)
	{
		if (PlayerPrefs.HasKey(key))
			{return PlayerPrefs.GetString(key).Split(separator); }
		else
			{return new string[0]; }
	}
 
	public static string[] GetStringArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
			{return PlayerPrefs.GetString(key).Split('\n'); }
		else
			{return new string[0]; }
	}
 
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			{return PlayerPrefs.GetString(key).Split(separator); }
		else
		{
			string[] tempArray = new string[defaultSize];
			for (int i = 0; i < defaultSize; i++)
				{tempArray[i] = defaultValue; }
			return tempArray;
		}
	}
 
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	}
	
	
}
