using UnityEngine;
// This class handles all the sounds in our game.
public class SoundManager : MonoBehaviour
{
   //THE AUDIO SOURCE that will be played when the main_menu loads.
   private AudioSource audio_source;
   /// <summary>
   /// Assigned in the Inspector, unlike audio_source, which must be an AudioSource on this same
   /// GameObject.
   /// </summary>
   [SerializeField]
   //THE AUDIO SOURCE that will be played when the gameplay begins.
   private AudioSource GamePlay_audio_source;
   //BACKGROUND SONG that will be played when the main_menu loads.
   public AudioClip first_gameplay_sound;
   //BACKGROUND SONG that will be played when the gameplay begins.
   public AudioClip second_gameplay_sound;
   //The sound that is played when pressing the BUTTON AUDIO.
   public AudioClip button_sound_clip;
   //A STATIC INSTANCE OF THE SoundManager.
   public static SoundManager Instance {get;set;}
   //DevelopmentMode is saved to player settings when the object awakes.
   public bool DevelopmentMode = true;


   /// <summary>
   /// Awake writes the DevelopmentMode flag to PlayerPrefs on every load, overwriting any earlier
   /// stored value, as the text "true" or "false".
   /// </summary>
   private void Awake()
   {
      // Registered in Awake, so a menu whose Start runs before this Start still finds it.
      if (Instance == null)
        Instance = this;
      //This is how we access the AUDIO SOURCE component.
  audio_source = GetComponent<AudioSource>();

      /*SETTING THE DEVELOPMENT MODE */
      if(DevelopmentMode == true)
        PlayerPrefs.SetString("DevelopmentMode","true");
      else
        PlayerPrefs.SetString("DevelopmentMode","false");
      /*END SETTING THE DEVELOPMENT MODE */
   }
   private void Start()
  {
      // A manager that starts while one is already kept (back at the menu from a level) destroys
      // its own object, so the kept one goes on playing and the sliders reach it.
      if (Instance != this)
      {
          Destroy(this.gameObject);
          return;
      }
      // Keeps the music playing across scene loads.
      DontDestroyOnLoad(this.gameObject);
  }

   //This function will start the main_menu audio source.
   /********************************************************************************/
   public void StartMainMenuSound()
  {
    // Goes through Instance rather than this, so a call on any copy drives the registered one.
    Instance.audio_source.clip = first_gameplay_sound;
    Instance.audio_source.Play();
  }
   /********************************************************************************/

   //This function will start the gameplay audio source.
   /********************************************************************************/
   public void StartGamePlaySound()
  {
      Instance.GamePlay_audio_source.clip = second_gameplay_sound;
      Instance.GamePlay_audio_source.Play();
  }
   /********************************************************************************/
   //This function will stop the main_menu audio source.
   /********************************************************************************/
   public void StopMainMenuSound()
  {
      Instance.audio_source.Stop();
  }
   /********************************************************************************/
   //This function will stop the gameplay audio source.
   /********************************************************************************/
   public void StopGamePlaySound()
  {
      Instance.GamePlay_audio_source.Stop();
  }
   /********************************************************************************/
   //This function will play the button sound.
   /********************************************************************************/
   public void ButtonSound()
  {
    // Uses this object's own source, not Instance's, and PlayOneShot layers the click over the
    // menu song without replacing its clip.
    audio_source.PlayOneShot(button_sound_clip);
  }
   /********************************************************************************/
   //This function will set the Gameplay_Audio_Source and save to player settings.
   /********************************************************************************/
  public void SetGameplayVolume(float volume)
  {
      // Unity clamps AudioSource.volume to 0..1, but the unclamped value is what gets saved.
      GamePlay_audio_source.volume = volume;
      PlayerPrefs.SetFloat("GamePlay_Volume",volume);
  }
   /********************************************************************************/
  //This function will set the MainMenu_Audio_Source and save to player settings.
  /********************************************************************************/
  public void SetMainMenuVolume(float volume)
  {
      audio_source.volume = volume;
      PlayerPrefs.SetFloat("MainMenu_Volume",volume);
  }
   /********************************************************************************/
}
