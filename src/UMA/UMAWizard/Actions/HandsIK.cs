/*
 * Declares HandsIK, a MonoBehaviour with no members.
 */
using UnityEngine;

namespace UMA.UMAWizard.Actions
{
	public class HandsIK : MonoBehaviour 
	{
		
	}
}
