/*
 * Persistent singleton that loads named clips from Resources once and plays them by name through
 * one AudioSource. A mute toggle also swaps the sound button's sprite, and other scripts reach it
 * through Instance.PlaySound.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundController : MonoBehaviour {
	public static SoundController Instance;
	public Button soundsButton;
	public Image soundImage;
	Sprite soundDisabled;
	Sprite soundEnabled;
	/// <summary>
	/// Static, so every instance shares the clips and the source assigned by the first instance.
	/// </summary>
	static AudioSource audioSource;
	static AudioClip greeting;
	static AudioClip click;
	static AudioClip click2;
	static AudioClip signal1;
	static AudioClip signal3;
	static AudioClip hit;
	static AudioClip levelUp;
	static AudioClip levelBonus;
	static AudioClip purchase;
	static AudioClip flappyBird;
	static AudioClip teleport;
	static AudioClip danger;
	static AudioClip endOfDanger;
	static AudioClip saw;
	static AudioClip death;
	bool soundsEnabled;
	/// <summary>
	/// Instance is assigned in Start rather than Awake, so it is null for other scripts until this
	/// object's Start has run.
	/// </summary>
	void Start () {
		if(Instance == null){
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else if(Instance != null){
			Destroy(this.gameObject);
			// Returning keeps a duplicate from reassigning the shared static audioSource to a
			// component on an object being destroyed.
			return;
		}
		audioSource = GetComponent<AudioSource>();
		death = Resources.Load<AudioClip>("death");
		click = Resources.Load<AudioClip>("click");
		click2 = Resources.Load<AudioClip>("click2");
		signal1 = Resources.Load<AudioClip>("signal1");
		signal3 = Resources.Load<AudioClip>("signal3");
		hit = Resources.Load<AudioClip>("hit");
		levelUp = Resources.Load<AudioClip>("levelUp");
		levelBonus = Resources.Load<AudioClip>("levelBonus");
		purchase = Resources.Load<AudioClip>("purchase");
		flappyBird = Resources.Load<AudioClip>("flappyBird");
		teleport = Resources.Load<AudioClip>("teleport");
		danger = Resources.Load<AudioClip>("danger");
		endOfDanger = Resources.Load<AudioClip>("endOfDanger");
		saw = Resources.Load<AudioClip>("saw");
		greeting = Resources.Load<AudioClip>("greeting");
		soundDisabled = Resources.Load<Sprite>("soundDisabled");
		soundEnabled = Resources.Load<Sprite>("soundEnabled");
		// Sound is enabled again every time the first instance starts; the choice is not stored
		// anywhere.
		soundsEnabled = true;
	}
	 public void PlaySound(string audioName)
	 {
		// When muted the whole switch is skipped. A name matching no case plays nothing.
		if(soundsEnabled)
		
     switch(audioName){
				case "death": 
				audioSource.PlayOneShot(death); 
				break;
				case "click":
				audioSource.PlayOneShot(click);
				break;
				case "click2":
				audioSource.PlayOneShot(click2);
				break;
				case "signal1":
				audioSource.PlayOneShot(signal1);
				break;
				case "signal3":
				audioSource.PlayOneShot(signal3);
				break;
				case "hit":
				// Gameplay sounds such as hit, teleport, danger, endOfDanger and saw are
				// suppressed once the game is over.
				if(!GameController.Instance.gameIsOver){
                   audioSource.PlayOneShot(hit);	
                   }	
				break;
				case "levelUp":
				audioSource.PlayOneShot(levelUp);
				break;
				case "levelBonus":
				audioSource.PlayOneShot(levelBonus);
				break;
				case "purchase":
				audioSource.PlayOneShot(purchase);
				break;
				case "flappyBird":
				// Plays only when the AudioSource reports it is not playing, so repeated calls do
				// not stack this clip.
				if(!audioSource.isPlaying){
					audioSource.PlayOneShot(flappyBird);
				}
				break;
				case "teleport":
				if(!GameController.Instance.gameIsOver){
                     audioSource.PlayOneShot(teleport);
                    }
				break;
				case "danger":
				if(!GameController.Instance.gameIsOver){
				audioSource.PlayOneShot(danger);
				}
				break;
				case "endOfDanger":
				if(!GameController.Instance.gameIsOver){
				audioSource.PlayOneShot(endOfDanger);
				}
				break;
				case "saw":
				if(!GameController.Instance.gameIsOver){
				audioSource.PlayOneShot(saw);
				}
				break;
				case "greeting":
				audioSource.PlayOneShot(greeting);
				break;
				}
	 }
	 /// <summary>
	 /// Toggles the mute flag and shows the matching sprite on the singleton's soundImage.
	 /// </summary>
	 public void DisableOrEnable_Sounds()
	{
		if(soundsEnabled){
			Instance.soundImage.sprite = soundDisabled;
			soundsEnabled = false;
				}
				else if (!soundsEnabled){
					Instance.soundImage.sprite = soundEnabled;
					soundsEnabled = true;
				}
	} 
}
