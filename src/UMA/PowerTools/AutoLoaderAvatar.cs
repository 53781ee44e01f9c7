namespace UMA.PowerTools
{
	using UnityEngine;
	using UMA.UMAWizard;

	/// <summary>
	/// An avatar that an AutoLoaderController shows (built from its recipe by the generator the
	/// controller gives it) while near enough, and hides when far.
	/// </summary>
	public class AutoLoaderAvatar : MonoBehaviour
	{
		/// <summary>
		/// Scales the controller's ranges for this avatar.
		/// </summary>
		public float rangeMultiplier = 1f;
		public UMAGeneratorBase umaGenerator;
		public UMAContext context;
		public UMARecipeBase umaRecipe;
		public UMAData umaData;

		/// <summary>
		/// Loads the recipe, puts the race's root in place at once and hands the avatar to its
		/// generator, which shows it when built.
		/// </summary>
		public void Show()
		{
			if (umaData == null) umaData = gameObject.AddComponent<UMAData>();
			umaData.umaRecipe = new UMAData.UMARecipe();
			umaRecipe.Load(umaData.umaRecipe, context);
			AvatarTools.PrepareUMADynamicAvatar(gameObject, umaData);
			umaData.umaGenerator = umaGenerator;
			umaData.Dirty(true, true, true);
		}

		public void Hide()
		{
			if (umaData != null && umaData.umaRoot != null)
			{
				Destroy(umaData.umaRoot);
				umaData.umaRoot = null;
			}
		}
	}
}
