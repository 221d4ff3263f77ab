/*
 * Keeps the player's settings (music flag, effects flag, language) on a persistent singleton and
 * stores them in playerInfo.dat under Application.persistentDataPath. Load runs from the first
 * instance's Awake, while Save is called explicitly, for example by the Options back button. Save
 * writes the fields one by one with BinaryWriter, and Load reads the same four values in the same
 * order, so the two must change together.
 */
using UnityEngine;

using System.IO;


//PLAYER DATA
[System.Serializable]
class PlayerData
{
		public string m_GameSaveVersion = string.Empty;
		public int m_GameMusicMute;
		public int m_GameFxMute;
		public string m_GameLanguage = string.Empty;
}

public class GameData : MonoBehaviour 
{			
	public string m_GameSaveVersion = "0.0.0";
	/// <summary>
	/// 1 means the sound is on and 0 means it is muted; AudioManager uses the value directly as
	/// volume.
	/// </summary>
	[HideInInspector] public int m_GameMusicMute;
	[HideInInspector] public int m_GameFxMute;
	[HideInInspector] public string m_GameLanguage;
	[HideInInspector] public string m_NextSceneName;
	
	public static GameData _instance = null;

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;		
			DontDestroyOnLoad(this);
			Load ();
		} 
		else if ( this != _instance)
		{
			Destroy(this.gameObject);
		}
	}

	public void Save ()
	{		
		FileStream file = File.Open (Application.persistentDataPath + "/playerInfo.dat", FileMode.Create, FileAccess.Write, FileShare.None);

		PlayerData data = new PlayerData ();
		data.m_GameSaveVersion = m_GameSaveVersion;
		data.m_GameMusicMute = m_GameMusicMute;
		data.m_GameFxMute = m_GameFxMute;
		data.m_GameLanguage = m_GameLanguage;
		

		BinaryWriter writer = new BinaryWriter (file);
		// Null strings are written as empty, because BinaryWriter.Write(string) throws on null.
		writer.Write (data.m_GameSaveVersion ?? string.Empty);
		writer.Write (data.m_GameMusicMute);
		writer.Write (data.m_GameFxMute);
		writer.Write (data.m_GameLanguage ?? string.Empty);
		writer.Close ();
		file.Close ();
				
	}
	
	public void Load ()
	{
		if (File.Exists (Application.persistentDataPath + "/playerInfo.dat")) 
		{
			FileStream file = File.Open (Application.persistentDataPath + "/playerInfo.dat", FileMode.Open, FileAccess.Read, FileShare.None);
			BinaryReader reader = new BinaryReader (file);
			PlayerData data = new PlayerData ();
			try
			{
				data.m_GameSaveVersion = reader.ReadString ();
				data.m_GameMusicMute = reader.ReadInt32 ();
				data.m_GameFxMute = reader.ReadInt32 ();
				data.m_GameLanguage = reader.ReadString ();
			}
			catch (System.Exception)
			{
				data = null;
			}
			reader.Close ();
			file.Close ();
						
			// A file that fails to read or has a different save version is ignored and the
			// defaults apply; for example, a file saved as 0.0.0 loads only while
			// m_GameSaveVersion is still 0.0.0.
			if (data != null && data.m_GameSaveVersion == m_GameSaveVersion) 
			{			
				InitializeData( data );				
			}
			else
			{				
				InitializeData( null );	
			}
			
		}
		else 
		{			
			InitializeData( null );	
		}
	}	

	//Inicializa los datos
	private void InitializeData( PlayerData data )
	{			
		// Defaults: music and effects on, language English.
		if ( data == null )
		{			
			m_GameMusicMute = 1;
			m_GameFxMute = 1; 
			m_GameLanguage ="en";
		}
		else 
		{			
			m_GameMusicMute = data.m_GameMusicMute;
			m_GameFxMute = data.m_GameFxMute;
			m_GameLanguage = data.m_GameLanguage;
		}
	}
}
