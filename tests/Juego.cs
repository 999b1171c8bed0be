using UnityEngine;
using Xunit;

// The engine's scene is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does.</summary>
static class Juego
{
	public static void Nivel1(string seed = "42")
	{
		Engine.Reset();
		Scenes.Start(seed);
	}

	public static GameObject Player { get { return GameObject.Find("player"); } }

	/// <summary>What Unity's physics would send when the player touches a trigger.</summary>
	public static void Toca(GameObject go, string mensaje = "OnTriggerEnter")
	{
		go.SendMessage(mensaje, Player.GetComponent<Collider>());
	}
}
