using System.Collections.Generic;

namespace UMA.UMAWizard
{
	/// <summary>
	/// Maps each slot name to the index of its preview texture.
	/// </summary>
	[System.Serializable]
	public class PreviewDictionary: Dictionary<string,int> {
	}
}
