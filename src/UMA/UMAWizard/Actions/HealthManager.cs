/*
 * A component whose constructor and OnTriggerEnter handler are both empty.
 */
using UnityEngine;

namespace UMA.UMAWizard.Actions 
{
	public class HealthManager : MonoBehaviour 
	{
		public HealthManager () 
		{

		}

		private void OnTriggerEnter(Collider other) 
		{

		}
	}
}
