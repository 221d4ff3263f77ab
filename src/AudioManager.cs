/*
 * Plays the game's sound through one persistent object. Sound effect clips are loaded up front
 * into an array indexed by eSfx, while music and ambient tracks are kept as resource paths and
 * loaded only when they start. Awake builds this state for the first instance and puts two
 * AudioSources, one for looping music and one for looping ambience, on a child object; any later
 * copy destroys itself. Callers reach it through the instance property, and volumes come from the
 * GameData flags, so GameData must exist before anything plays.
 */
using UnityEngine;

public enum eMusic
{
    ASOIF,
    Enigmatic,   
    LD35,
    Menu,
        
    /// <summary>
    /// Length is not a track; it sizes the path array, so new tracks go above it.
    /// </summary>
    Length    
};

public enum eAmbient
{
    castle,
    cave,

    /// <summary>
    /// Length sizes the ambient path array, so new entries go above it.
    /// </summary>
    Length
}

//AUDIOS
public enum eSfx
{
	uiSelect,
	uiError,
	uiScroll,
    uiBack,

    alerta,
    caida,
    cratajoya,
    cocinaCortando,
    fire,
    gritogato,
    gritoHombre,
    gritoMujer,
    grunidohombre,
    ladridoPerro,
    palanca,    
    puerta,
    ronquido,
    sustoMujer,
    transformation,

    /// <summary>
    /// Length sizes the clip array, so new effects go above it.
    /// </summary>
    Length
};

public class AudioManager : MonoBehaviour 
{		
	//Sfx
	private AudioClip[] _sfxClips;

	//Music
	private string[] _musicClips;
    private GameObject music;
    private AudioSource musicSource;
    /// <summary>
    /// Last track that PlayMusic actually started; isPlayingMusic compares against it.
    /// </summary>
    public eMusic actualMusic;

    //Ambient
    private string[] _ambientClips;
    /// <summary>
    /// Last ambient track that PlayAmbient actually started.
    /// </summary>
    public eAmbient actualAmbient;
    private AudioSource ambientSource;

	//INIT
	private static AudioManager _instance = null;
	public static AudioManager instance 
	{
		get
		{
			// If no instance has registered yet, the property finds the scene's AudioManager and
			// runs its Awake directly. When Unity later calls Awake on that same object, _instance
			// is already set and equals this, so neither branch runs again.
			if ( _instance == null )
			{
				// Awake sets _instance and loads the clips, also when it has not run yet.
				FindObjectOfType<AudioManager>().Awake();
			}
			return _instance;
		}
	}

	public void Awake()
	{
		if ( _instance == null )
		{
			_instance = this;
			// Keeps the manager and its child Music object, with both sources, alive across scene
			// loads.
			DontDestroyOnLoad( this.gameObject );

            // Sfx
            _sfxClips = new AudioClip[(int)eSfx.Length] ;
            _sfxClips [(int)eSfx.uiSelect] = Resources.Load<AudioClip>("Sounds/FX/sound_ui_select");
            _sfxClips [(int)eSfx.uiError] = Resources.Load<AudioClip>("Sounds/FX/sound_ui_error");
            _sfxClips [(int)eSfx.uiScroll] = Resources.Load<AudioClip>("Sounds/FX/sound_ui_scroll");
            _sfxClips [(int)eSfx.uiBack] = Resources.Load<AudioClip>("Sounds/FX/sound_ui_back");

            _sfxClips [(int)eSfx.alerta] = Resources.Load<AudioClip>("Sounds/FX/alerta");
            _sfxClips [(int)eSfx.caida] = Resources.Load<AudioClip>("Sounds/FX/caida");
            _sfxClips [(int)eSfx.cratajoya] = Resources.Load<AudioClip>("Sounds/FX/cratajoya");
            _sfxClips [(int)eSfx.cocinaCortando] = Resources.Load<AudioClip>("Sounds/FX/cocinaCortando");
            _sfxClips [(int)eSfx.fire] = Resources.Load<AudioClip>("Sounds/FX/fire");
            _sfxClips [(int)eSfx.gritogato] = Resources.Load<AudioClip>("Sounds/FX/gritogato");
            _sfxClips [(int)eSfx.gritoHombre] = Resources.Load<AudioClip>("Sounds/FX/gritoHombre");
            _sfxClips [(int)eSfx.gritoMujer] = Resources.Load<AudioClip>("Sounds/FX/gritoMujer");
            _sfxClips [(int)eSfx.grunidohombre] = Resources.Load<AudioClip>("Sounds/FX/grunidohombre");
            _sfxClips [(int)eSfx.ladridoPerro] = Resources.Load<AudioClip>("Sounds/FX/ladridoPerro");
            _sfxClips [(int)eSfx.palanca] = Resources.Load<AudioClip>("Sounds/FX/palanca");
            _sfxClips [(int)eSfx.puerta] = Resources.Load<AudioClip>("Sounds/FX/puerta");
            _sfxClips [(int)eSfx.ronquido] = Resources.Load<AudioClip>("Sounds/FX/ronquido");
            _sfxClips [(int)eSfx.sustoMujer] = Resources.Load<AudioClip>("Sounds/FX/sustoMujer");
            _sfxClips [(int)eSfx.transformation] = Resources.Load<AudioClip>("Sounds/FX/transformation");

            // Music
            _musicClips = new string[(int)eMusic.Length];
			music = new GameObject("Music");
			_musicClips[(int)eMusic.ASOIF]= "Sounds/music/ASOIF";
            _musicClips[(int)eMusic.Enigmatic] = "Sounds/music/Enigmatic";
            _musicClips[(int)eMusic.LD35] = "Sounds/music/LD35";
            _musicClips[(int)eMusic.Menu] = "Sounds/music/Menu";

            //Ambient
            _ambientClips = new string[(int)eAmbient.Length];
            _ambientClips[(int)eAmbient.castle] = "Sounds/environment/castle";
            _ambientClips[(int)eAmbient.cave] = "Sounds/environment/cave";

			// Both sources sit on the same Music child but play independently, so music and
			// ambience overlap.
			musicSource = music.AddComponent<AudioSource>();  
            ambientSource = music.AddComponent<AudioSource>(); 
			music.transform.parent = this.transform;
			music.transform.localPosition = Vector3.zero;  		

		}
		else if ( this != _instance)
		{
			// A second manager, for example one in a scene that is loaded again, removes its whole
			// game object so only the first survives.
			Destroy(this.gameObject);
		}
	}

	public void Init()
	{
		// Needs a camera tagged MainCamera, since Camera.main returns only that one.
		this.transform.position = Camera.main.transform.position;		
	}

	public void PlaySfx(eSfx esfx)
	{
		// The object is named after the clip so PlayOnlyOneSfx can find a copy of the same sound
		// that is still alive.
		GameObject newSound = new GameObject("SFX: " + _sfxClips [(int)esfx].name);
		newSound.transform.position = Camera.main.transform.position;
		// Parented to the main camera so the source moves with it.
		newSound.transform.parent = Camera.main.transform;			
		AudioSource asource = newSound.AddComponent<AudioSource>();
        asource.clip = _sfxClips[(int)esfx];
		// The int effect flag is used directly as volume: 1 plays at full volume and 0 is silent,
		// which matches the Options toggles.
		asource.volume = GameData._instance.m_GameFxMute;
		asource.Play();
		// The object is destroyed after the clip's length in seconds, which ends the sound and
		// frees the name for PlayOnlyOneSfx.
		Destroy(newSound, _sfxClips[(int)esfx].length);
	}

    public void PlayOnlyOneSfx(eSfx esfx)
    {
        // GameObject.Find matches active objects by exact name, so a request made while this
        // clip's object still exists does nothing.
        if (!(GameObject.Find("SFX: " + _sfxClips[(int)esfx].name)))
        {
            GameObject newSound = new GameObject("SFX: " + _sfxClips[(int)esfx].name);
            newSound.transform.position = Camera.main.transform.position;
            newSound.transform.parent = Camera.main.transform;
            AudioSource asource = newSound.AddComponent<AudioSource>();
            asource.clip = _sfxClips[(int)esfx];
            asource.volume = GameData._instance.m_GameFxMute;
            asource.Play();
            Destroy(newSound, _sfxClips[(int)esfx].length);
        }
    }

    public void PlayMusic( eMusic emusic )
	{
		// A request is ignored while anything is playing, even a different track; StopAll must run
		// first to change the track.
		if ( !musicSource.isPlaying )
		{			
			actualMusic = emusic;
			musicSource.clip =  Resources.Load<AudioClip>( _musicClips[(int) emusic]);		
			musicSource.loop = true;
			// Music uses the music flag, so 0 starts the track silent.
			musicSource.volume = GameData._instance.m_GameMusicMute;		
			musicSource.Play();

		}
	}

    public void PlayAmbient(eAmbient eAmbient)
    {
        if (!ambientSource.isPlaying)
        {
            actualAmbient = eAmbient;
            ambientSource.clip = Resources.Load<AudioClip>(_ambientClips[(int)eAmbient]);
            ambientSource.loop = true;
            // Ambience takes its volume from the effects flag, not the music flag.
            ambientSource.volume = GameData._instance.m_GameFxMute;
            ambientSource.Play();
        }
    }

    public void ChangeVolumeMusic()
	{
		// Only a playing source is updated; a stopped one picks up the flag on its next PlayMusic.
		if (musicSource.isPlaying)
		{
			musicSource.volume = GameData._instance.m_GameMusicMute;		
		}
		
	}

	public void StopAll()
	{
		musicSource.Stop ();
        ambientSource.Stop();
    }

    public bool isPlayingMusic(eMusic emusic)
    {
        // True only while the source plays and the last started track matches, so after StopAll it
        // is false for every track.
        if (musicSource.isPlaying && actualMusic == emusic)
        {
            return true;
        }
        else 
        {
            return false;
        }
    }
}
