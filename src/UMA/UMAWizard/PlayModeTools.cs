/*
 * Declares a PlayModeTools class that has no members.
 */
using UnityEngine;
using UMA.UMAWizard.Races;

namespace UMA.UMAWizard
{
	public class PlayModeTools
	{
	}
}
