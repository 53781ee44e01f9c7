/*
 * Static helpers that classify the runtime platform and open store, rating or publisher pages for
 * it. GetOS drives the three action methods. On Android, the Unibiller billing platform chooses
 * between a Google Play link and another store link.
 */
using UnityEngine;

public class PlatformSpecific
{
	public static OS GetOS()
	{
		// Any platform other than Android or iPhone falls through to Windows, including the editor
		// and desktop players.
		OS os = OS.Windows;
		switch( Application.platform )
        {
        case RuntimePlatform.Android:
			// Android
            os = OS.Android;
            break;        
        case RuntimePlatform.IPhonePlayer:
			// iOS
            os = OS.iOS;
            break;
		case RuntimePlatform.WP8Player:
			os = OS.Windows;
			break;
        }
		return os;
	}
	
	public enum OS
	{
			Android = 0,
			iOS = 1,
			Windows = 2
	}
	
	public static bool IsIpad()
	{
		float aspectRatio = (float)Screen.width / (float)Screen.height;     
		// Rounds the width/height ratio to hundredths: 2048x1536 gives 1.333, then 133, so true; a
		// portrait 1536x2048 gives 75, so false.
		aspectRatio = Mathf.Round (aspectRatio * 100); 
		if(aspectRatio == 133) return true;
		else return false;
	}
	
	public static bool IsMobile()
	{
		return true;
	}
	
	public static void AdvertisementAction()
	{
		switch(GetOS())
		{
			case OS.Android:
			// Google Play builds use the market scheme; any other Android billing platform gets an
			// http store link.
			if(Unibiller.BillingPlatform == Unibill.Impl.BillingPlatform.GooglePlay)
			{
				Application.OpenURL("market://details?id=com.velbemex.catsvsbirds");
			}
			else
			{
				Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.velbemex.catsvsbirds");
			}
			break;
			
			case OS.iOS:
			Application.OpenURL("itms-apps://itunes.apple.com/app/id836948215");
			break;
			
			case OS.Windows:
			Application.OpenURL("http://velbemex.com");
			break;
		}
	}
	
	public static void RateAction()
	{
		switch(GetOS())
		{
			case OS.Android:
			if(Unibiller.BillingPlatform == Unibill.Impl.BillingPlatform.GooglePlay)
			{
				Application.OpenURL("market://details?id=com.velbemex.weedshop");
			}
			else
			{
				Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.velbemex.weedshop");
			}
			break;
			
			case OS.iOS:
			Application.OpenURL("itms-apps://itunes.apple.com/app/id881243756");
			break;
			
			case OS.Windows:
			Application.OpenURL("http://velbemex.com");
			break;
		}
	}
	
	public static void GamesAction()
	{
		switch(GetOS())
		{
			case OS.Android:
			// Unlike the other two actions, this one has no billing-platform check on Android.
			Application.OpenURL("market://search?q=pub:DalreNo+Studios");
			break;
			
			case OS.iOS:
			Application.OpenURL("itms-apps://itunes.apple.com/artist/minero-calterio/id836948222");
			break;
			
			case OS.Windows:
			Application.OpenURL("http://velbemex.com");
			break;
		}
	}
}
