using UnityEngine;

namespace UMA.UMAWizard
{
	/// <summary>
	/// The wizard's GUI controller for the avatar creator.
	/// </summary>
	public class UMAWGUI : MonoBehaviour
	{
	}
}
