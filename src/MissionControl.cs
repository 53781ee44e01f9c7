/*
 * Keeps the list of missions the player can work on now and pays out their rewards. UpdateMissions
 * rebuilds that list from every mission at or below the player's level whose saved progress is
 * below its requirement. RefreshMissions checks the active missions against items already owned or
 * satisfaction already reached. Gameplay reports events through SetProgress; each completion hands
 * out XP, shows a message, clears the notification and rebuilds the list, which then leaves
 * finished missions out.
 */
using UnityEngine;
using System.Collections.Generic;
using dalreno;

public class MissionControl : MonoBehaviour
{
    public Mission[] missions;

    private List<Mission> activeMissions;
    private int level;

    void Awake()
    {
        level = Singleton<Game>.Instance.XPLevel;
    }

    void Start()
    {
        UpdateMissions();
    }

    public List<Mission> Missions
    {
        get
        {
            return activeMissions;
        }
    }

    public void UpdateMissions()
    {
        level = Singleton<Game>.Instance.XPLevel;

        //Start with an empty List
        activeMissions = new List<Mission>();

        foreach (Mission mission in missions)
        {
            //If we're in level to accomplish it & it hasn't been accomplished yet
            if (mission.level <= level && mission.Requirement > mission.Progress && !activeMissions.Contains(mission))
            {
                activeMissions.Add(mission);

                Singleton<Game>.Instance.AddNotification(mission);
                // Runs once for each mission added, and may itself call UpdateMissions again if a
                // mission turns out to be complete already.
                RefreshMissions();
            }
            //Remove notification icon once mission is finished
            if (mission.Progress >= mission.Requirement)
                Singleton<Game>.Instance.RemoveNotification(mission);
        }
    }

    //Whether it's done via Serving, Harvesting or Profit
    public void SetProgress(Mission.Type missionType, int value, string itemID = "")
    {
        bool refresh = false;

        foreach (Mission mission in activeMissions)
        {
            // With the default empty itemID, missions tied to an item never match, so only
            // item-free missions advance.
            if (mission.UpdateMission(missionType, value, itemID))
            {
                refresh = true;
                
                Singleton<Game>.Instance.XP = mission.xpReward;
                Singleton<Manager>.Instance.UI.ShowMessage("\"" + mission.title + "\" Accomplished!");
                Singleton<Game>.Instance.RemoveNotification(mission);
            }
        }
        if (refresh)
            UpdateMissions();
    }

    public void RefreshMissions()
    {
        bool refresh = false;

        foreach (Mission mission in activeMissions)
        {
            if (mission.RefreshMission())
            {
                refresh = true;

                Singleton<Game>.Instance.XP = mission.xpReward;
                Singleton<Manager>.Instance.UI.ShowMessage("\"" + mission.title + "\" Accomplished!");
                Singleton<Game>.Instance.RemoveNotification(mission);
            }
        }
        if (refresh)
            UpdateMissions();
    }

    public void AddNewMissions(int cLevel)
    {
        // UpdateMissions reads XPLevel again, so the list follows Game's level rather than cLevel.
        level = cLevel;
        UpdateMissions();
    }
}
