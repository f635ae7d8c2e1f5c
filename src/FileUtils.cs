/*
 * Stores named values as strings in PlayerPrefs through a lazily created shared instance. Reads
 * return null, 0 or false when the key is absent; typed reads parse the stored text, so malformed
 * text throws.
 */
using System;
using System.Text;
using UnityEngine;

public class FileUtils
{
	private string _syspath = String.Empty;
	public FileUtils()
	{
		_syspath = "Data";
	}
	
	
	private static FileUtils _instance = null;
	public static FileUtils getInstance()
	{
		if (_instance == null) 
		{
			_instance = new FileUtils();
		}
		
		return _instance;
	}
	
	

	/// <summary>
	/// Same lookup as ReadFile.
	/// </summary>
	public string readStreamingFile(string name)
	{
		if (PlayerPrefs.HasKey(name))
		{
			return PlayerPrefs.GetString(name);
		}
		return null;
	}

	public void WriteFile(string name,object info)
	{
		// Saves the ToString text of info, always overwriting.
		WriteFile(name,info.ToString(),true);
	}

	public void WriteFile(string name,string info,bool overwrite)
	{
		// With overwrite false nothing is written.
		if (overwrite)
		{
			PlayerPrefs.SetString(name,info);
		}
	}

	public string ReadFile(string name)
	{
		if (PlayerPrefs.HasKey(name))
		{
			return PlayerPrefs.GetString(name);
		}
		return null;
	}

	public int ReadInt(string name)
	{
		if (PlayerPrefs.HasKey(name))
		{
			return int.Parse(PlayerPrefs.GetString(name));
		}
		return 0;
	}
	
	public long ReadLong(string name)
	{
		if (PlayerPrefs.HasKey(name))
		{
			return long.Parse(PlayerPrefs.GetString(name));
		}
		return 0;
	}

	public float ReadFloat(string name)
	{
		if (PlayerPrefs.HasKey(name))
		{
			return float.Parse(PlayerPrefs.GetString(name));
		}
		return 0;
	}
	
	public bool ReadBool(string name)
	{
		if (PlayerPrefs.HasKey(name))
		{
			return bool.Parse(PlayerPrefs.GetString(name));
		}
		return false;
	}

	/// <summary>
	/// Removes the key only if it exists.
	/// </summary>
	private void DeleteFile(string name)
	{		
		if (PlayerPrefs.HasKey(name))
		{
			PlayerPrefs.DeleteKey(name);
		}
	}
}
