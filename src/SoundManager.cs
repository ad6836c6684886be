/*
 * Central audio player. Most effect methods check the PlayerPrefs "sfx" setting, which counts as 1
 * when unset, and the music loop checks "music". Named one-shots go through PlaySfx, and looping
 * effects take a volume from a distance/max ratio. Update eases the main loop's volume between
 * 0.03 and 0.6 once easeInMainSound or easeOutMainSound sets the flags. PSound and NSound cycle
 * the loop through themesounds with wraparound and update an optional caption label.
 */
using UnityEngine;
using System.Collections.Generic;
public class SoundManager : MonoBehaviour {

	public AudioClip balon_itme,balon_carpma,balon_patlama,bolum_basarili,bolum_basarisiz,dynamite_explosion,dynamite_rocks_sound,mineCarFault ;
	public AudioClip themeUnlocked,themeFinished,gameFinished;
	public AudioSource  failsesi,ballonDie, hisirti, finger, mainLoop,batSound,beeSound,mineBorrowSound,dynamiteSparksSound,candyLaw,CandyWind,mineBorrowCrashSound;
	public List<AudioClip> themesounds = new List<AudioClip>();
	/// <summary>
	/// Start assigns this from the object's own AudioSource, so PlaySfx needs Start to have run
	/// first.
	/// </summary>
	AudioSource Sound;
	public UILabel soundCaption;
	private int themeIndex;
	private bool collisionSound;
	private bool fingersoundStatus;
	private bool soundCaptionEnabled;
	/// <summary>
	/// mainEase gates the easing in Update; mainEaseIn and mainEaseOut pick its direction, and each
	/// ease method leaves only one of them set.
	/// </summary>
	private bool mainEase;
	private bool mainEaseIn;
	private bool mainEaseOut;
	private float mainLoopStartVol = 0.03f;
	private float mainLoopTargetVol = 0.6f;
	public float soundIncrement = 0.06f;
	private float batDistance;
	private bool batEffectStatus;
	private Transform bat;
	private Transform ballon;
	private Transform bee;
	public bool batSoundStatus;
	public bool beeSoundStatus;
	public bool mineBorrowSoundStatus;


	public void refreshSoundState()
	{
		if (PlayerPrefs.GetInt("music",1) == 1) {
			mainLoop.Play();		
		}else{
			mainLoop.Pause();
		}
	}

	public void easeInMainSound()
	{
		mainEase 		=	true;
		mainEaseOut 	=	false;
		mainEaseIn 		=	true;
	}

	public void easeOutMainSound()
	{
		mainEase 		=	true;
		mainEaseIn 		=	false;
		mainEaseOut 	=	true;
	}

	/// <summary>
	/// Unmatched names play nothing. The die and fail names restart their own AudioSource, while
	/// the rest use PlayOneShot on the shared source, so those can overlap.
	/// </summary>
	public void PlaySfx(string n){
		if (PlayerPrefs.GetInt("sfx",1) == 1) {
			if (n == "die") {
				ballonDie.Play ();	
			}
			if (n == "puff") {
				Sound.PlayOneShot (balon_itme);
			}
			if (n == "success") {
				Sound.PlayOneShot (bolum_basarili);
			}
			if (n == "fail") {
				failsesi.Play ();	
			}
			if (n == "themeUnlocked") {
				Sound.PlayOneShot (themeUnlocked);	
			}
			if (n == "themeFinished") {
				Sound.PlayOneShot (themeFinished);	
			}
			if (n == "gameFinished") {
				Sound.PlayOneShot (gameFinished);	
			}
			
		}
	}

	public void ballonCollisionActive()
	{
	}
	
	public void ballonCollisionDeActive()
	{
	}

	public void soundFingerEffectActive()
	{
		// The flag means repeated calls, such as TutorialController's call on every frame, start
		// the clip only once until soundFingerEffectDeActive runs.
		if (PlayerPrefs.GetInt("sfx",1) == 1 && !fingersoundStatus) {
			finger.Play();	
			fingersoundStatus = true;
		}	
	}
	
	public void soundFingerEffectDeActive()
	{
		if (fingersoundStatus) {
			finger.Stop();	
			fingersoundStatus = false;
		}
		
	}
	
	void Start () {
	
		Sound = GetComponent<AudioSource>();
		mainLoop.volume = mainLoopStartVol;
		if (PlayerPrefs.GetInt("music",1) == 1) {
			mainLoop.Play();
		}

		if(GameObject.Find("soundCaption") != null)
		{
			soundCaption = GameObject.Find("soundCaption").GetComponent<UILabel>();
			soundCaption.text = "ede";
			soundCaptionEnabled = true;

		}
		
		// When a caption label is found, themesounds must hold an entry at themeIndex.
		if(soundCaptionEnabled)
		{
			soundCaption.text = themesounds[themeIndex].name;
			
		}

	}
	
	public void PSound()
	{
		// Wraps backward: with three clips, index 0 becomes 2. With an empty list the index
		// becomes -1, and the lookup below throws.
		if(themeIndex == 0)
		{
			themeIndex = themesounds.Count -1;	
		}else{
			themeIndex --;	
		}
		mainLoop.clip = themesounds[themeIndex];
		
		if(soundCaptionEnabled)
		{
			soundCaption.text = themesounds[themeIndex].name;
			
		}
		
		mainLoop.Play();
		
	}
	
	public void NSound()
	{
		// Wraps forward: with three clips, index 2 becomes 0.
		if(themeIndex == themesounds.Count - 1)
		{
			themeIndex = 0;	
		}
		else {
			themeIndex ++;	
		}
		
		mainLoop.clip = themesounds[themeIndex];
		
		if(soundCaptionEnabled)
		{
			soundCaption.text = themesounds[themeIndex].name;
			
		}
		
		mainLoop.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
		// Pressing A or S restarts easing in that direction.
		if(Input.GetKeyDown(KeyCode.A))
		{
			mainEase = false;
			easeInMainSound();
			
		}
		
		if(Input.GetKeyDown(KeyCode.S))
		{
			mainEase = false;
			easeOutMainSound();
			
		}
		
		if(mainEase)
		{
			if(mainEaseIn)
			{
				if(mainLoop.volume >= mainLoopTargetVol)
				{
					mainEase = false;	
					mainEaseIn = false;
				}
				else
				{
					// With the default soundIncrement the volume rises 0.36 per second, so going
					// from 0.03 to 0.6 takes about 1.6 s. The last frame can overshoot the target
					// slightly.
					mainLoop.volume += soundIncrement * 6f * Time.deltaTime;	
				}
				
			}
			
			if(mainEaseOut)
			{
				if(mainLoop.volume <= mainLoopStartVol)
				{
					mainEase = false;	
					mainEaseOut = false;
				}
				else
				{
					// The volume falls 0.84 per second, about 0.7 s from 0.6 down to 0.03.
					mainLoop.volume -= soundIncrement * 14f * Time.deltaTime;	
				}
				
			}
			
		}

		if(batEffectStatus)
		{
			batDistance = Vector3.Distance(bat.position,ballon.position);
			Debug.Log(batDistance);
		}
		
	}

public void enableBatEffect(float distance,float max)
{
	if(PlayerPrefs.GetInt("sfx",1) == 1 && batSoundStatus){
	if(!batSound.isPlaying)
	{
		batSound.Play();	
	}
	// Equals 1 - 0.7 * distance/max: a distance of 0 gives 1.0, a distance equal to max gives 0.3,
	// and half of max gives 0.65, which is halved to 0.325 below.
	float targetVol = 0.3f + (0.7f - 0.7f * distance/max) ;
	
	batSound.volume = targetVol/2f;
	}
	}
	
	public void disableBatEffect()
	{
		batSound.Stop();
	}
	
	public void ResetComponent(){
		// mineBorrowSoundStatus is left as it is; soundEffectsDisable clears all three flags.
		batSoundStatus = false;
		beeSoundStatus = false;
		
	}
	
	public void soundEffectsDisable(){
		print("soundEffectsDisabled");
		batSound.Stop();
		beeSound.Stop();
		mineBorrowSound.Stop();
		batSoundStatus = false;
		beeSoundStatus = false;
		mineBorrowSoundStatus = false;
	}
	
	public void enableBeeEffect(float distance,float max)
	{
		if(PlayerPrefs.GetInt("sfx",1) == 1 && beeSoundStatus){
		if(!beeSound.isPlaying)
		{
			beeSound.Play();	
		}
		float targetVol = 0.3f + (0.7f - 0.7f * distance/max) ;
		
		beeSound.volume = targetVol/2f;
		}
	}
	
	public void disableBeeEffect()
	{
		beeSound.Stop();
	}
	
	public void enableMineBorrowEffect(float distance,float max)
	{
		// The first call only starts playback, and the volume is set from the next call on, at the
		// full formula value with no halving.
		if(PlayerPrefs.GetInt("sfx",1) == 1&& mineBorrowSoundStatus){
		if(!mineBorrowSound.isPlaying)
		{
			mineBorrowSound.Play();	
		}else{
			float targetVol = 0.3f + (0.7f - 0.7f * distance/max) ;
			mineBorrowSound.volume = targetVol;
		}
		
		
		}
	}
	
	public void disableMineBorrowEffect()
	{
		mineBorrowSound.Stop();    
	}
	
	public void mineBorrowCrash()
	{
		mineBorrowCrashSound.Play();
	}
	
	public void EnableDynamiteSparksEffect()
	{
		dynamiteSparksSound.Play();	
	}
	
	public void DisableDynamiteSparksEffect()
	{
		dynamiteSparksSound.Stop();
	}
	
	public void DynamiteExplosion()
	{
		if (PlayerPrefs.GetInt("sfx",1) == 1) {
			// audio is Unity's legacy shortcut to this object's AudioSource, the same component
			// Start stores in Sound.
			audio.PlayOneShot(dynamite_explosion);
		}
	}
	
	public void DynamiteRocksSound()
	{
		if (PlayerPrefs.GetInt("sfx",1) == 1) {
			audio.PlayOneShot(dynamite_rocks_sound);
		}	
	}
	
	public void EnableCandyLawEffect(float distance,float max)
	{
		if(PlayerPrefs.GetInt("sfx",1) == 1){
		if(!candyLaw.isPlaying)
		{
			candyLaw.Play();	
		}else{
			float targetVol = 0.3f + (0.7f - 0.7f * distance/max) ;
			Debug.Log(targetVol);
			candyLaw.volume = targetVol;
		}
		
		
		}
	}
	
	public void DisableCandyLawEffect()
	{
		candyLaw.Stop();    
	}
	
	public void CandyWindRoseActive(float distance,float max)
	{
		if(PlayerPrefs.GetInt("sfx",1) == 1){
		if(!CandyWind.isPlaying)
		{
			CandyWind.Play();	
		}else{
			float targetVol = 0.3f + (0.7f - 0.7f * distance/max) ;
			// Uses the same start-then-set pattern as the mine sound but divides by 3, so half of
			// max gives about 0.217.
			CandyWind.volume = targetVol / 3f;
		}
		
		
		}
		
	}
	
	public void CandyWindRosePassive()
	{
		CandyWind.Stop();	
	}
}
