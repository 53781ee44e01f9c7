/*
 * A string-to-int dictionary that can copy its keys and values into two new arrays, where entry k
 * of one pairs with entry k of the other.
 */
using UnityEngine;
using System.Collections.Generic;
using UMA;
using UMA.UMAWizard;
using UMA.UMAWizard.Races;
using UMA.UMAWizard.Actions;
using UMA.UMAWizard.Items;

namespace UMA.UMAWizard
{
	[System.Serializable]
	public class FilterDictionary: Dictionary<string,int> {
		public void ToArrays(out string[] keys, out int[] values) {
			keys = new string[Count];
			values = new int[Count];
			Keys.CopyTo (keys, 0);
			Values.CopyTo (values, 0);
		}
	}

}
