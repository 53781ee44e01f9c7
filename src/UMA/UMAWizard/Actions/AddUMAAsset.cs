/*
 * Declares AddUMAAsset, a component with no fields or methods.
 */
using UnityEngine;
using UMA;

namespace UMA.UMAWizard.Actions 
{
	public class AddUMAAsset : MonoBehaviour
	{

	}
}
