// The scenes Unity would load from files, built in code with only what the scripts look up.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Load", BuildLoad);
		Engine.RegisterScene("Game", BuildGame);
		Engine.RegisterScene("Promo1", BuildPromo);
		Engine.RegisterScene("UMA", BuildUma);
	}
}
