/*
 * Drives a menu screen: it shows the saved coin total and unlocked level from PlayerPrefs, toggles
 * alert canvases on button clicks, lets the player pick one of three control schemes, and switches
 * background music through a BGSound component on the "forSound" object. Choices persist in
 * PlayerPrefs keys, and each option's image is swapped between two textures to show which is
 * selected. The free-coin button checks connectivity, asks the "Mobile_AD" object to show an ad,
 * then locks itself for a 30-second countdown held in the static Counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

	/// <summary>
	/// Alerts
	/// </summary>

	public Canvas ControllerAlert,FreeCoinAlert,ExitAlert,FaceBookAlert,NoInternetAlert;

	public Button FreeCoinB;
	public Text CoinBox,FreeCoinAlertText,Level_NoText;
	/// <summary>
	/// Seconds left before the free-coin button unlocks; static, so OnEnable can resume the
	/// countdown from the value left when OnDisable stopped the coroutine.
	/// </summary>
	public static int Counter=0;

	/// <summary>
	/// Controller
	/// </summary>
	public RawImage ArrowImg;
	/// <summary>
	/// In each texture pair, index 1 is the selected look and index 0 the unselected one;
	/// ChangeControlls and the three click handlers set exactly one of the three images to index 1.
	/// </summary>
	public Texture[]  Arrow;
	public RawImage SterringImg;
	public Texture[] Sterring;
	public RawImage TiltImg;
	public Texture[] Tilt;
	/// <summary>
	/// Sound
	/// </summary>
	public RawImage SoundImg;
	/// <summary>
	/// Index 0 is shown for sound off and index 1 for sound on, matching how musicOnOff pairs
	/// sound1 with these textures.
	/// </summary>
	public Texture[] Sound;
	public RawImage Dot;
	public Texture[] DotTex;



	public Text TimeText;

	/// <summary>
	/// With Counter at 12 the label reads 00:12 before the coroutine resumes ticking.
	/// </summary>
	void OnEnable()
	{
		Time.timeScale = 1;

		if(Counter>0)
		{
			TimeText.text = "00"+":"+Counter.ToString("00");
			TimeText.enabled = true;
			StartCoroutine("HideFreeCoinButton");

		}
		else
		{
            TimeText.enabled = false;
		}

	}

	void Start () 
		{

        
		Time.timeScale=1;

		CoinBox.text=PlayerPrefs.GetInt("Total_Coin").ToString();
		FreeCoinAlertText.text = PlayerPrefs.GetInt("GetCoins").ToString();
		Level_NoText.text = PlayerPrefs.GetInt("unlockLevel").ToString();

		ControllerAlert.enabled=false;
		ExitAlert.enabled=false;
		FaceBookAlert.enabled=false;
			NoInternetAlert.enabled=false;
		
		// FCheck is zero only before it is first set, so this block runs once: musicOnOff reads
		// sound1 as 0 and stops the music, then the two SetInt calls put sound1 and soundImage
		// back to 0 while allSound stays 1.
		int check= PlayerPrefs.GetInt("FCheck");
		if(check==0)
			{
				this.musicOnOff();
				PlayerPrefs.SetInt("FCheck",50);
				PlayerPrefs.SetInt("sound1",0);
				PlayerPrefs.SetInt("soundImage",0);
			}

		// Every musicOnOff call sets allSound to 1; while it is still 0 the sound images keep
		// their scene defaults.
		int flagValue= PlayerPrefs.GetInt("allSound");  
		
		if(flagValue==1)
		{ 
			// On the first pass VolumeONOFF sees soundImage 0 and restarts the music that
			// musicOnOff just stopped; OneTimeSound then becomes nonzero, so later starts only
			// refresh the images.
			if(PlayerPrefs.GetInt("OneTimeSound")==0)
		{
			this.VolumeONOFF();
			PlayerPrefs.SetInt("OneTimeSound",12345);
		}
		else 
		{
			// soundImage 1 means sound off, so any other value shows the on textures.
			int firstSound= PlayerPrefs.GetInt("soundImage");

				if(firstSound!=1)
				{
					
					SoundImg.texture=Sound[1];
					Dot.texture=DotTex[1];

				}
				else
				{
					
					SoundImg.texture=Sound[0];
					Dot.texture=DotTex[0];
				}	

		}

			
		}
		
		// The banner is requested 0.1 s later by Hide and skipped if no Mobile_AD object exists.
		StartCoroutine("Hide");
		
		ChangeControlls();
	
		
	}
	
	/// <summary>
	/// Maps the saved Controller value to the highlighted image: 0 arrows, 1 tilt, 2 steering. A
	/// missing key reads as 0, and any other value leaves the images unchanged.
	/// </summary>
	void ChangeControlls()
	{
		if(PlayerPrefs.GetInt("Controller")==2)
		{
			ArrowImg.texture=Arrow[0];
			SterringImg.texture=Sterring[1];
			TiltImg.texture=Tilt[0];
		}
		else if(PlayerPrefs.GetInt("Controller")==0)
		{
			ArrowImg.texture=Arrow[1];
			SterringImg.texture=Sterring[0];
			TiltImg.texture=Tilt[0];
		}
		else if(PlayerPrefs.GetInt("Controller")==1)
		{
			ArrowImg.texture=Arrow[0];
			SterringImg.texture=Sterring[0];
			TiltImg.texture=Tilt[1];
		}
	}
	IEnumerator Hide()
		{
		
		yield return new WaitForSeconds(0.1f);
		GameObject AD = GameObject.Find("Mobile_AD");
			if(AD)
			{
				GoogleMobileAdsDemoScript ADScript = AD.GetComponent<GoogleMobileAdsDemoScript>();
				ADScript.ShowBannerAds();
			}
			
		}


		/// <summary>
		/// Plays the button effect unless sound1 is 1, and does nothing when no forSound object
		/// exists.
		/// </summary>
		void ClickSound()
		{
			int SClick= PlayerPrefs.GetInt("sound1");
			if(SClick!=1)
				{
						GameObject Sound = GameObject.Find("forSound");
						if(Sound)
						{
							BGSound	SoundScript = Sound.GetComponent<BGSound>();
							SoundScript.BTEffect();
						}
				}

		}

	/// <summary>
	/// Total_Coin is re-read every frame, so coin changes made elsewhere show up without a refresh
	/// call. Escape takes priority over the Facebook panel; while that panel is enabled, a held
	/// left mouse button replays its close animation on each frame it stays held.
	/// </summary>
	void Update () 
		{
		CoinBox.text=PlayerPrefs.GetInt("Total_Coin").ToString();
		if(Input.GetKey(KeyCode.Escape))
					{
						
						ExitAlert.enabled=true;
					}
			else if(FaceBookAlert.enabled==true)
				{
					if(Input.GetMouseButton(0))
						{
						FaceBookAlert.GetComponent<Animation>().Play("FacebookClose");	
		
						}
		
				}
	
		}

		public void SettingClick()
		{
			
			ClickSound();
			ControllerAlert.enabled=true;
		}

			public void NoInternetOkClick()
		{
			ClickSound();
			NoInternetAlert.enabled=false;
			
		}

		public void CloseSettingClick()
		{
			ClickSound();
			ControllerAlert.enabled=false;
		}
	
		public void Play_click()
			{
				
				ClickSound();
				SceneManager.LoadScene("Choose_Bus");
				
				
		
				
			}
			public void Arrow_Click()
			{
				ClickSound();
				ArrowImg.texture=Arrow[1];
				SterringImg.texture=Sterring[0];
				TiltImg.texture=Tilt[0];
				PlayerPrefs.SetInt("Controller",0);

			}

			public void Steering_Click()
			{
				ClickSound();
				SterringImg.texture=Sterring[1];
				ArrowImg.texture=Arrow[0];
				TiltImg.texture=Tilt[0];
				PlayerPrefs.SetInt("Controller",2);
				
			}

			public void Tilt_Click()
			{
				ClickSound();
				TiltImg.texture=Tilt[1];
				SterringImg.texture=Sterring[0];
				ArrowImg.texture=Arrow[0];
				PlayerPrefs.SetInt("Controller",1);
				
			}

		public void Exit()
			{
				ClickSound();
				ExitAlert.enabled=true;
			}

		public void Yes_Exit()
			{	
				ClickSound();
				Application.Quit();

			}
		public void No_Exit()
			{
				ClickSound();
				ExitAlert.enabled=false;
			}

		public void More_Game()
		{
				ClickSound();
				GameObject AD = GameObject.Find("Mobile_AD");
				if(AD)
				{
				GoogleMobileAdsDemoScript ADScript = AD.GetComponent<GoogleMobileAdsDemoScript>();
				ADScript.MoreGames();
				}
		}

		public void Rate_Us()
		{
				ClickSound();
				ExitAlert.enabled=false;
				GameObject AD = GameObject.Find("Mobile_AD");
				if(AD)
				{
				GoogleMobileAdsDemoScript ADScript = AD.GetComponent<GoogleMobileAdsDemoScript>();
				ADScript.RateUs();
				}
		}


		/// <summary>
		/// Flips the music state stored in sound1: 0 stops the background music and shows the off
		/// images, any other value starts it and shows the on images. Both paths stop the play-area
		/// sound, set allSound to 1 and keep soundImage equal to the new sound1.
		/// </summary>
		public void musicOnOff()
			{	
		
			int after= PlayerPrefs.GetInt("sound1");
			if(after==0)
				{			
							GameObject mainScriptHolder = GameObject.Find("forSound");
							BGSound forscript= mainScriptHolder.GetComponent<BGSound>();
							
							forscript.bgStop();	
							forscript.playAreaStop();
						
			
							SoundImg.texture=Sound[0];
							Dot.texture=DotTex[0];
							
							PlayerPrefs.SetInt("sound1",1);
							PlayerPrefs.SetInt("allSound",1);
							PlayerPrefs.SetInt("soundImage",1);
							
				}else
				{
	
						  		GameObject mainScriptHolder = GameObject.Find("forSound");
						  		BGSound forscript= mainScriptHolder.GetComponent<BGSound>();

								forscript.bgPlay();
								forscript.playAreaStop();

								
								SoundImg.texture=Sound[1];
								Dot.texture=DotTex[1];
								
							    PlayerPrefs.SetInt("sound1",0);
								PlayerPrefs.SetInt("allSound",1);
								PlayerPrefs.SetInt("soundImage",0);

							
					}



		
        }





		/// <summary>
		/// Applies the stored soundImage state to the music and images without writing any
		/// PlayerPrefs value: 1 stops the music, any other value plays it.
		/// </summary>
		public void VolumeONOFF()
				{		
					int firstTimeSound= PlayerPrefs.GetInt("soundImage");

				if(firstTimeSound!=1)
				{
	
						GameObject mainScriptHolder = GameObject.Find("forSound");
						BGSound forscript= mainScriptHolder.GetComponent<BGSound>();
						forscript.bgPlay();
						forscript.playAreaStop();

								
						SoundImg.texture=Sound[1];
						Dot.texture=DotTex[1];


				}else
					{					

								GameObject mainScriptHolder = GameObject.Find("forSound");
						  		BGSound forscript= mainScriptHolder.GetComponent<BGSound>();
								forscript.bgStop();
								forscript.playAreaStop();
	
								SoundImg.texture=Sound[0];
								Dot.texture=DotTex[0];
								
					}



		
				}

        public void FaceBookClick()
        	{
        	    
        	    ClickSound();
    			FaceBookAlert.enabled = true; 
    			FaceBookAlert.GetComponent<Animation>().Play(
    				        				"FacebookOpen");
        	}

		public void FreeCoinAddClick() 
				{
					ClickSound();
					// GetCoins is read again at each open rather than only in Start.
					FreeCoinAlertText.text = PlayerPrefs.GetInt("GetCoins").ToString();
					FreeCoinAlert.enabled=true; 

				}

		public void FreeCoinCloseClick()
				{
					ClickSound();
					FreeCoinAlert.enabled=false;
		
				}

		public void WatchVideoClick()
				{
		
					ClickSound();
					// The coroutine's first statement hides this alert again before its first
					// yield.
					FreeCoinAlert.enabled=true;
					
					StartCoroutine("CheckInternetConnection");
					
					
				}

			/// <summary>
			/// A request that completes with no error counts as online: it sets FreeCoinClick, asks
			/// the ad object for Show_R and locks the free-coin button for 30 seconds. A failed
			/// request only shows the no-internet alert.
			/// </summary>
			IEnumerator CheckInternetConnection()
			{
                FreeCoinAlert.enabled = false;

				WWW www = new WWW("http://google.com");
				yield return www;

				if(www.error == null)
				{
					PlayerPrefs.SetInt("FreeCoinClick",1);
					GameObject AD = GameObject.Find("Mobile_AD");
					if(AD)
					{
						GoogleMobileAdsDemoScript ADScript = AD.GetComponent<GoogleMobileAdsDemoScript>();
						ADScript.Show_R();
					}
					
			
					Counter = 30; 
					StartCoroutine("HideFreeCoinButton");
				}
				else
				{
          		  NoInternetAlert.enabled=true;

				}

				StopCoroutine("CheckInternetConnection");


			}

			/// <summary>
			/// Disables the button and lowers Counter once per second; from 30 the label shows
			/// 00:30, then 00:29 after one second, and at 0 the button becomes interactable and the
			/// label is hidden.
			/// </summary>
			IEnumerator HideFreeCoinButton()
			{
					FreeCoinB.interactable =false;

					TimeText.text = "00"+":"+Counter.ToString("00");
					TimeText.enabled = true;
										
					while(true)
					{
						yield return new WaitForSeconds(1);
					
						Counter--;
						TimeText.text = "00"+":"+Counter.ToString("00");

						if(Counter<=0)
						{
							FreeCoinB.interactable =true;
							TimeText.enabled = false;
							StopCoroutine("HideFreeCoinButton");
						}
						
					}
			}

			/// <summary>
			/// Stopping the tick here means time spent disabled does not count down; OnEnable
			/// restarts from the stored Counter.
			/// </summary>
			void OnDisable()
			{

				if(Counter>0)
				{
					StopCoroutine("HideFreeCoinButton");

				}

			}


	/// <summary>
	/// Opens the privacy policy page through the platform URL handler; unlike the other handlers it
	/// plays no click sound.
	/// </summary>
	public void PrivacyPolicyClick()
	{
		Application.OpenURL("http://studio.example/privacy_policy.php");
	}

}
