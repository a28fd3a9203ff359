/*
 * Keeps a single notification helper alive across scene loads and schedules local notifications
 * through NotificationManager. It offers a fixed gift notice, a reminder whose text and icon are
 * chosen by an index, a custom notice built from a NotificationParams object, and cancellation of
 * all pending notices. NotificationParams only carries data for the custom path.
 */
using System;
using UnityEngine;
namespace Assets.SimpleAndroidNotifications
{
    public class NotificationExample : MonoBehaviour
    {
		/// <summary>
		/// Set by the first Awake; any later copy destroys itself, so this keeps pointing at the
		/// one that persists.
		/// </summary>
		public static NotificationExample Instance;
		   void Awake()
		   {
			  // The first instance claims Instance and survives scene changes; a copy created when
			  // a scene reloads removes its own GameObject instead.
			  if(Instance == null){
				 Instance = this;
				 DontDestroyOnLoad(this.gameObject);
			  }
		   else if(Instance != null){
				Destroy(this.gameObject);
			  }
		   }
        public void ScheduleGift()
        {
            // 12 * 60 * 60 = 43200 seconds, a twelve-hour delay.
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(12 * 60 * 60), "Your gift is ready", "Get it now!",
                new Color(1, 0.3f, 0.15f), NotificationIcon.Bell);
        }

        /// <summary>
        /// value is multiplied by 1000 and used as seconds, so value 3 gives 3000 seconds (50
        /// minutes). randomIcon 0 to 5 selects the title, message and icon; any other index
        /// schedules nothing.
        /// </summary>
        public void ScheduleReminderRandom(int value, Color color, int randomIcon)
        {

           switch(randomIcon){
            case 0: 
                NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(Convert.ToDouble(value * 1000)), "Hey there!", "New levels wait for you",
                    color, NotificationIcon.Bell);
          
                break;
           case 1: 
                    NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(Convert.ToDouble(value * 1000)), "Hey there!", "New levels wait for you",
                        color, NotificationIcon.Clock);
           
               break;
           case 2: 
                    NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(Convert.ToDouble(value * 1000)), "Where are you?", "You still have levels to complete!",
                        color, NotificationIcon.Event);
             
                break;
           case 3: 
                    NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(Convert.ToDouble(value * 1000)), "Hello player!", "Your Ball got bored",
                        color, NotificationIcon.Heart);
           
                break;
           case 4: 
                    NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(Convert.ToDouble(value * 1000)), "Are you stiil here?", "The boss waits for you!",
                        color, NotificationIcon.Message);
             
                break;
           case 5: 
                    NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(Convert.ToDouble(value * 1000)), "Are you with us?", "You have uncompleted levels!",
                        color, NotificationIcon.Star);
            
                break;
           }
        }
		
        public void ScheduleReminderCustom()
        {
            // Id is a random value in [0, int.MaxValue), because the upper bound of the integer
            // Random.Range is exclusive. The delay is fixed at 6 seconds, and the large icon is
            // referenced by resource name.
            NotificationManager.SendCustom(new NotificationParams
            {
                Id = UnityEngine.Random.Range(0, int.MaxValue),
                Delay = System.TimeSpan.FromSeconds(6),
                Title = "Hey there!",
                Message = "New levels wait for you",
                Ticker = "Ticker",
                Sound = true,
                Vibrate = true,
                Light = true,
                SmallIcon = NotificationIcon.Clock,
                SmallIconColor = new Color(0.6f, 0, 1),
                LargeIcon = "app_icon"
            });
        }

        public void CancelAll()
        {
            NotificationManager.CancelAll();
            
        }
    }

    /// <summary>
    /// Plain data holder passed to SendCustom. Sound, Vibrate and Light default to true; the other
    /// fields keep their type defaults unless they are set.
    /// </summary>
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
    }
}
