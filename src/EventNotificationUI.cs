/*
 * Shows each alert icon while its cause lasts. The thief icon follows a flag; the mite and mold
 * icons stay visible while their set holds any plant.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Alert icons: a shoplifter in the store, plants with mites, plants with mold.
/// </summary>
public class EventNotificationUI : MonoBehaviour {

	public dfControl thieves;
	public dfControl mites;
	public dfControl mold;

	/// <summary>
	/// Sets count a plant reported twice only once, and turning off a plant that was never on
	/// changes nothing.
	/// </summary>
	private HashSet<WeedScript> withMites = new HashSet<WeedScript>();
	private HashSet<WeedScript> withMold = new HashSet<WeedScript>();

	public void EnableThieves (bool on) {
		thieves.IsVisible = on;
	}

	public void EnableMites (WeedScript plant, bool on) {
		Set(withMites, plant, on, mites);
	}

	public void EnableMold (WeedScript plant, bool on) {
		Set(withMold, plant, on, mold);
	}

	static void Set (HashSet<WeedScript> plants, WeedScript plant, bool on, dfControl icon) {
		if (on) plants.Add(plant); else plants.Remove(plant);
		// Destroyed plants test false and are dropped here. A destroyed plant never turned off
		// stops holding its icon up at the next report for any plant.
		plants.RemoveWhere(p => !p);
		icon.IsVisible = plants.Count > 0;
	}
}
