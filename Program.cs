/*
 * Builds a playable scene in code and runs it as a console game. Sahne creates the manager with
 * spawn points 40 units to each side, and a player Character wired with animation clips, sounds,
 * hidden particle children and one ragdoll bone. It also creates an inactive enemy that the
 * manager clones for every spawn. Main builds that scene once, then loops forever: it turns a
 * pressed console key into one frame of Input and steps the engine every 20 ms.
 */
using System;
using System.Threading;
using UnityEngine;

public class Program
{
	/// <summary>
	/// Children start inactive unless aktif is passed, so the particle and weapon models stay
	/// hidden at first; setting activeSelf in the initializer instead of through SetActive also
	/// keeps the build from printing activation lines.
	/// </summary>
	static GameObject Cocuk(GameObject ata, string ad, bool aktif = false)
	{
		GameObject g = new GameObject(ad) { activeSelf = aktif };
		g.transform.parent = ata.transform;
		return g;
	}
	static Collider Kemik(GameObject ata)
	{
		GameObject g = Cocuk(ata, "kemik", true);
		g.AddComponent<Rigidbody>();
		return g.AddComponent<Collider>();
	}
	static AnimationClip Klip(Animation a, string ad)
	{
		AnimationClip k = new AnimationClip { name = ad };
		a.AddClip(k, ad);
		return k;
	}
	static BilgiSaldırıanimasyonlari Saldırı(Animation a, string ad) => new BilgiSaldırıanimasyonlari { Anim = Klip(a, ad) };

	public static GameManager Sahne()
	{
		GameManager Manager = new GameObject("GameManager").AddComponent<GameManager>();
		Manager.SagNokta = new GameObject("SagNokta").transform;
		Manager.SagNokta.position = new Vector3(40, 0, 0);
		Manager.SolNokta = new GameObject("SolNokta").transform;
		Manager.SolNokta.position = new Vector3(-40, 0, 0);
		Manager.DogmaSuresi = 3;
		Manager.Menzil = 8;

		GameObject Oyuncu = new GameObject("Player");
		Character Player = Manager.Player = Oyuncu.AddComponent<Character>();
		Player.islive = true;
		Player.Manager = Manager;
		Animation a = Player.AnimationSource = Oyuncu.AddComponent<Animation>();
		Player.Animasyonlar = new BilgiKarakterAnimasyon
		{
			IdleAnimation = Klip(a, "Idle"),
			KılıcSaldırı1 = Saldırı(a, "KılıcSaldırı1"),
			KılıcSaldırı2 = Saldırı(a, "KılıcSaldırı2"),
			KılıcSaldırı3 = Saldırı(a, "KılıcSaldırı3"),
			TekmeSaldırı = Saldırı(a, "TekmeSaldırı"),
			Kalkansaldırı = Saldırı(a, "Kalkansaldırı")
		};
		Player.SesKaunagı = Oyuncu.AddComponent<AudioSource>();
		Player.KılıcSavurmaSesleri = new[] { new AudioClip { name = "savurma1" }, new AudioClip { name = "savurma2" } };
		Player.PlayerOlmeSesi = new AudioClip { name = "olme1" };
		Player.PlayerOlmeSesi2 = new AudioClip { name = "olme2" };
		Player.ShieldHitParticle = Cocuk(Oyuncu, "ShieldHitParticle");
		Player.Kanparticle = Cocuk(Oyuncu, "Kanparticle");
		Player.AllCollidersRoagdoll.Add(Kemik(Oyuncu));

		// The template stays inactive, so it is never updated and never found as a target;
		// GameManager clones it and activates each clone.
		GameObject Dusman = Manager.Dusman = new GameObject("Dusman") { activeSelf = false };
		EnemyAI Ai = Dusman.AddComponent<EnemyAI>();
		Ai.islive = true;
		Ai.Sınır = 3;
		Ai.Speed = 5;
		Ai.AnimationSource = Dusman.AddComponent<Animation>();
		Ai.Animasyonlar.Add(Klip(Ai.AnimationSource, "Yuru"));
		Ai.GunCarrier = Cocuk(Dusman, "GunCarrier", true);
		Cocuk(Ai.GunCarrier, "Kılıc");
		Cocuk(Ai.GunCarrier, "Balta");
		Ai.HelmetCarrier = Cocuk(Dusman, "HelmetCarrier", true);
		Cocuk(Ai.HelmetCarrier, "Migfer");
		Ai.KanObject = Cocuk(Dusman, "KanObject");
		Ai.AllCollidersRoagdoll.Add(Kemik(Dusman));
		// The enemy gets two ragdoll bones, the player only one.
		Ai.AllCollidersRoagdoll.Add(Kemik(Dusman));
		return Manager;
	}
	static void Main()
	{
		Sahne();
		for (;;)
		{
			if (!Console.IsInputRedirected && Console.KeyAvailable)
			{
				Input.any = true;
				// Key names such as LeftArrow and Escape parse to a KeyCode; any other key leaves
				// key at None but still counts as a press through Input.any.
				Enum.TryParse(Console.ReadKey(true).Key.ToString(), out Input.key);
			}
			Engine.Step();
			Thread.Sleep(20);
		}
	}
}
