using UnityEngine;

namespace UMA.UMAWizard
{
	/// <summary>
	/// Holds no members.
	/// </summary>
	public class SettingsTools
	{
		public SettingsTools()
		{
		}
	}
}
