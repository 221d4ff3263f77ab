/*
 * Loads one language's JSON file from Resources/Jsons/Languages and answers text lookups by dotted
 * key. Awake picks the language stored in PlayerPrefs under gameLanguage and falls back to en;
 * setLanguage swaps in a newly parsed tree.
 */
using UnityEngine;

//JSON
using SimpleJSON;

public class MultiLanguage : MonoBehaviour 
{
	public static MultiLanguage _instance = null;
		
	//JSON
	private JSONNode N;
	private string _PATH = "Jsons/Languages/";
	private string _SELECTED_LANGUAGE = "en";
	private string _STANDARD_LANGUAGE = "en";
		
	void Awake ()
	{		
		string language = _STANDARD_LANGUAGE;	
		
		if (_instance == null)
		{
			_instance = this;		
			DontDestroyOnLoad (this);
		} 
		else if ( this != _instance)
		{
			Destroy (this.gameObject);
		}
		
		// GetString returns an empty string for a missing key, so an unset preference selects the
		// standard language.
		if ( PlayerPrefs.GetString ("gameLanguage") != null  && PlayerPrefs.GetString ("gameLanguage") != string.Empty)
		{			
			language = PlayerPrefs.GetString ("gameLanguage");
		}
		else
		{						
			language = _STANDARD_LANGUAGE;
		}
		
		setLanguage( language );
	}
	
	public void setLanguage( string newLanguage )
	{		
		_SELECTED_LANGUAGE = newLanguage;
		TextAsset languageFile = Resources.Load( _PATH+_SELECTED_LANGUAGE ) as TextAsset;
		N = JSON.Parse(languageFile.text);		
	}

    public string getLanguage()
    {
        return _SELECTED_LANGUAGE;
    }

	public string getLiteral( string key )
	{
		// Each dot-separated part goes one level deeper; for example, menu.start reads
		// N["menu"]["start"]. Keys with more than five parts return the literal "error".
		string[] keys = key.Split('.');
		string literal = string.Empty;
		
		switch ( keys.Length )
		{
			case 1:
				literal = N [keys[0]] ;
				break;								
			
				case 2:
				literal = N [keys[0]][ keys[1] ];
				break;									
		
				case 3:		
				literal = N [keys[0]][ keys[1] ][ keys[2] ];				
				break;
				
				case 4:
				literal = N [keys[0]][ keys[1] ][ keys[2] ][ keys[3] ];				
				break;
				
				case 5:
				literal = N [keys[0]][ keys[1] ][ keys[2] ][ keys[3] ][ keys[4] ];				
				break;
			
				default:
				literal = "error";
				break;
		}
		
		return literal;
	}
}
