/*
 * Rewards the player with cash for inviting Facebook friends, up to a daily number of invites.
 * Awake loads the saved list of already invited IDs and today's remaining allowance. Invite logs
 * in if needed and opens the request dialog, and appRequestCallback pays only for recipients not
 * invited before, then saves the allowance and the list.
 */
using UnityEngine;
using System.Collections.Generic;
using dalreno;

public class SocialManager : MonoBehaviour
{
    private List<string> invited;
    private InviteFriends inviteButton;
    public int maxInvites = 5;
    public int pricePerInvite = 25;

    void Awake()
    {
        // The object is switched off on iPhone, but the rest of Awake still runs.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            gameObject.SetActive(false);

        string savedInvites = PlayerPrefs.GetString("FBI", string.Empty);
        if (savedInvites != string.Empty)
        {
            // The list is stored as one serialized string under FBI; with nothing saved it starts
            // empty.
            invited = Storage.Deserialize<List<string>>(savedInvites);
        }

        else
            invited = new List<string>();

        GetInvites();
    }

    public void Invite(InviteFriends ib)
    {
        inviteButton = ib;
        if (maxInvites > 0)
        {
            // If we're NOT logged in, attempt to Log in
            if (!FB.IsLoggedIn)
            {
                FB.Login("email", LoginCallback);
            }
            //This was causing problems on multiple invitations (Terminal Error)
            else
                ShowInviteScreen();
        }
        else
            Manager.Instance.UI.ShowMessage("You're out of invites. Try again tomorrow!");
    }

    void LoginCallback(FBResult result)
    {
        if (FB.IsLoggedIn)
            ShowInviteScreen();
    }

    void ShowInviteScreen()
    {
        // Earlier recipients are passed as the SDK's excluded IDs so the dialog leaves them out;
        // the value is null when there are none.
        string[] previousInvites = null;
        if (invited.Count > 0)
        {
            previousInvites = invited.ToArray();
        }

        FB.AppRequest("Check out Weed Shop 3D. It's crazy addictive!", null, string.Empty, previousInvites, null, string.Empty, "Free Weed Shop!", appRequestCallback);
    }

    void appRequestCallback(FBResult result)
    {
        // AppRequest returns text that is a dictionary of args.
        if (result != null)
        {
            var resultDict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;

            object obj = 0;
            // The reply holds either cancelled, or request together with a to list of recipient
            // IDs.
            if (resultDict.TryGetValue("cancelled", out obj))
            {
                Manager.Instance.UI.ShowMessage("Didn't really invite anybody, did you?");
            }
            else if (resultDict.TryGetValue("request", out obj))
            {
                resultDict.TryGetValue("to", out obj);

                List<object> reqResult = (List<object>)obj;
                int newInvites = 0;
                foreach (object rrb in reqResult)
                {
                    print("FBID " + (string)rrb);
                    // CheckIfInvited also records each new ID, so the same friend earns nothing a
                    // second time, even in later sessions.
                    newInvites += CheckIfInvited((string)rrb);       
                }

                if (newInvites == 0)
                    Manager.Instance.UI.ShowMessage("Why are you inviting the same people?");

                //Restrict Invites
                if (maxInvites < newInvites)
                {
                    // Example: with 2 invites left and 3 new recipients, the player is paid for 2,
                    // which is $50 at 25 each, and 0 invites remain.
                    newInvites = maxInvites;
                    maxInvites = 0;
                }
                else
                {
                    maxInvites -= newInvites;
                }

                if (newInvites > 0)
                {
                    Manager.Instance.UI.ShowMessage("You've earned $" + (newInvites * pricePerInvite) + " for inviting your friends!");
                    MasterAudio.PlaySound("sell");
                    //Restrict Invites
                    PlayerPrefs.SetInt("IMAX", maxInvites);
                    // These are saved only when something was paid, so the stored list and the
                    // allowance change together.
                    PlayerPrefs.SetString("FBI", Storage.SerializeToString(invited));
                    Singleton<Game>.Instance.Cash = newInvites * pricePerInvite;
                    inviteButton.UpdateButton();
                }
            }
        }
    }

    int CheckIfInvited(string id)
    {
        if (!invited.Contains(id))
        {
            invited.Add(id);
            return 1;
        }
        else
            return 0;
    }

    private void GetInvites()
    {
        // The allowance is kept per day of year: on the same day the saved IMAX is restored, and
        // on a new day the day is saved and IMAX is reset to the inspector value.
        int day = System.DateTime.Now.DayOfYear;
        if (day == PlayerPrefs.GetInt("IDAY", -1))
            maxInvites = PlayerPrefs.GetInt("IMAX", 5);
        else
        {
            PlayerPrefs.SetInt("IDAY", System.DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt("IMAX", maxInvites);
        }
    }
}
