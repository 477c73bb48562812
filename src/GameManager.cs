/*
 * Runs the match: until the game starts it waits for any key and revives a dead player. Once
 * started, it spawns a clone of the enemy template every DogmaSuresi seconds at a random side,
 * aimed at the opposite point. Blows target the nearest live enemy on the chosen side: one within
 * Menzil gets its Death coroutine, and anything else is a miss that sets IskalamaTime. Escape
 * toggles pause through timeScale.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public Character Player;
	public GameObject Dusman;
	public Transform SagNokta;
	public Transform SolNokta;
	public float DogmaSuresi;
	public float Menzil;
	public bool isGameStart;
	public bool ispaused;
	public float IskalamaTime;
	float Sayac;

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ispaused = !ispaused;
			// With timeScale 0, deltaTime is 0, so spawning and countdowns freeze while Update
			// still catches the next Escape.
			Time.timeScale = ispaused ? 0 : 1;
		}
		if (!isGameStart)
		{
			if (Input.anyKeyDown)
			{
				if (!Player.islive)
					Player.Hortla();
				isGameStart = true;
			}
			return;
		}
		IskalamaTime -= Time.deltaTime;
		Sayac += Time.deltaTime;
		if (Sayac >= DogmaSuresi)
		{
			Sayac = 0;
			int Yon = UnityEngine.Random.Range(0, 2);
			Transform Nokta = Yon == 0 ? SagNokta : SolNokta;
			GameObject Yeni = Instantiate(Dusman, Nokta.position, Nokta.rotation);
			EnemyAI Ai = Yeni.GetComponent<EnemyAI>();
			Ai.PlayerTransform = Player.transform;
			Ai.TargetSecond = Yon == 0 ? SolNokta : SagNokta;
			Yeni.SetActive(true);
		}
	}
	public GameObject EnyakınDusmanYon(int Yon)
	{
		GameObject Enyakın = null;
		float EnKısa = float.MaxValue;
		foreach (EnemyAI Ai in FindObjectsOfType<EnemyAI>())
		{
			float Mesafe = Vector3.Distance(Ai.transform.position, Player.transform.position);
			bool Sagda = Ai.transform.position.x > Player.transform.position.x;
			// Yon 0 picks enemies to the right of the player; on equal distance the first one
			// found is kept.
			if (Ai.islive && Sagda == (Yon == 0) && Mesafe < EnKısa)
			{
				Enyakın = Ai.gameObject;
				EnKısa = Mesafe;
			}
		}
		return Enyakın;
	}
	public void PlayerAttack(int Yon, int saldırıTuru)
	{
		GameObject Hedef = EnyakınDusmanYon(Yon);
		if (Hedef != null && Vector3.Distance(Hedef.transform.position, Player.transform.position) <= Menzil)
		{
			if (saldırıTuru == 0)
				Player.ShowShieldHit();
			StartCoroutine(Hedef.GetComponent<EnemyAI>().Death(saldırıTuru != 2));
		}
		else
			IskalamaTime = 0.5f;
	}
	public IEnumerator GameToOver()
	{
		yield return new WaitForSeconds(2);
		isGameStart = false;
	}
}
