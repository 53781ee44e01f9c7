/*
 * Keeps all-time and today's shop statistics, persists them as PlayerPrefsX int arrays, and shows
 * them on a panel. Setters add to the running figures and save immediately. Show refreshes the
 * labels, plays the show tween and schedules Hide after ten seconds.
 */
using UnityEngine;

public class StatManager : MonoBehaviour
{
	public dfPanel main;
	public dfTweenFloat show, hide;
	public dfLabel profitLabel, harvestLabel, servedLabel, rejectedLabel, satisfactionLabel;
	public dfLabel profitLabelT, harvestLabelT, servedLabelT, rejectedLabelT, reputationLabelT;
	int profit = 0, harvest = 0, served = 0;
	int rejected = 0, satisfaction = 0;
	int profitT = 0, harvestT = 0, servedT = 0, rejectedT = 0, reputationT = 0;
	
	void Awake()
	{
		int[] data = PlayerPrefsX.GetIntArray("stats", 0, 5);
		profit = data[0];
		harvest = data[1];
		served = data[2];
		rejected = data[3];
		satisfaction = data[4];
		
		int[] data2 = PlayerPrefsX.GetIntArray("statsT", 0, 6);
		// The sixth slot holds the day of year of the last save; if it differs from today, today's
		// figures restart at zero.
		if (data2[5] != System.DateTime.Now.DayOfYear) data2 = new int[6];
		profitT = data2[0];
		harvestT = data2[1];
		servedT = data2[2];
		rejectedT = data2[3];
		reputationT = data2[4];
	}
	
	void Start()
	{
		UpdateUI();
	}
	
	void Save()
	{
		PlayerPrefsX.SetIntArray("stats", new int[5]{ profit, harvest, served, rejected, satisfaction });
		PlayerPrefsX.SetIntArray("statsT", new int[6]{ profitT, harvestT, servedT, rejectedT, reputationT, System.DateTime.Now.DayOfYear });
	}
	
	void UpdateUI()
	{
		profitLabel.Text = "Profit: $" + profit;
		harvestLabel.Text = "Weed Harvested: " + harvest + "g";
		servedLabel.Text = "Customers Served: " + served;
		rejectedLabel.Text = "Customers Rejected: " + rejected;
		satisfactionLabel.Text = "Overall Satisfaction: " + satisfaction + "%";
		
		profitLabelT.Text = "Today's Profit: $" + profitT;
		harvestLabelT.Text = "Weed Harvested: " + harvestT + "g";
		servedLabelT.Text = "Customers Served: " + servedT;
		rejectedLabelT.Text = "Customers Rejected: " + rejectedT;
		reputationLabelT.Text = "Reputation: +" + reputationT;
		
		// UpdateUI also saves, so Start writes the loaded figures back, stamped with today's day.
		Save();
	}
	
	public void Show()
	{
		hide.Stop();
		// Cancelling a pending Hide first means repeated Show calls restart the ten-second timer.
		CancelInvoke("Hide");
		UpdateUI();
		main.enabled = true;
		show.Play();
		Invoke("Hide", 10.0f);
	}
	
	public void Hide()
	{
		hide.Play();
	}
	
	public void OnHide()
	{
		main.enabled = false;
	}
	
	public int Profit
	{
		set {
			profit += value;
			profitT += value;
			QueueUpdate();
		}
	}
	
	public int Harvest
	{
		set {
			// Zero or negative harvests are ignored; the other setters accept any value.
			if (value > 0) {
				harvest += value;
				harvestT += value;
				QueueUpdate();
			}
		}
	}
	
	public int Served
	{
		set {
			served += value;
			servedT += value;
			UpdateSatisfaction();
			QueueUpdate();
		}
	}
	
	public int Rejected
	{
		set {
			rejected += value;
			rejectedT += value;
			UpdateSatisfaction();
			QueueUpdate();
		}
	}
	
	public void UpdateSatisfaction()
	{
		int sat = 0;
		foreach (Personality P in Manager.Instance.Spawn.Persons)
		{
			sat += PlayerPrefs.GetInt("NPCS_"+P.id, 0);
		}
		// Integer average over XPLevel+1: NPC scores summing to 250 at XPLevel 3 give 250/4 = 62.
		satisfaction = sat / (Game.Instance.XPLevel+1);
		QueueUpdate();
	}
	
	public int Reputation
	{
		set {
			// Reputation has only a daily figure and is not part of the all-time array.
			reputationT += value;
			QueueUpdate();
		}
	}
	
	void QueueUpdate()
	{
		Save();
	}
}
