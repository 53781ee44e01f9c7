using UnityEngine;

namespace UMA.UMAWizard.Actions
{
	public class ScriptOverride : MonoBehaviour 
	{
		public string scriptName;
		public bool scriptOverride; // OVERRIDE

		private bool previous;
		
		void Start()
		{
			// Starting previous as the opposite makes the first Update apply the initial value.
			previous = !scriptOverride;
		}
		
		void Update() 
		{
			// if its a new value set...
			if(scriptOverride != previous)
			{
				previous = scriptOverride;
				
				if(scriptName != null && scriptName.Length > 0)
				{
					Override(scriptOverride);
				}			
			}
		}
		
		public void Override(bool overridescript)
		{
			var scripts = gameObject.GetComponentsInChildren<MonoBehaviour>(); // to switch off and on.
			if(scripts.Length > 0)
			{
				for(int i = 0; i < scripts.Length; ++i)
				{
					// Compares the full type name, namespace included, and also matches scripts on
					// child objects.
					if(scripts[i].GetType().ToString() == scriptName) // get type string comparison
					{
						// True disables the matched scripts; false enables them again.
						scripts[i].enabled = !overridescript;
					}
				}
			}
		}
	}
}
