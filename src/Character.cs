/*
 * Runs the player fighter: it reads taps or arrow keys, turns the fighter to face left or right,
 * and plays an attack clip chosen by whether the nearest enemy on that side is within 4.5 units.
 * Update and the AttackEpisode1 coroutine share State, CanAttack and CanAttack2: the coroutine
 * sets State 2 and blocks input, and Update goes back to idle and reopens input once the clip
 * stops. Death switches the ragdoll colliders to physics, pushes the body, may show an
 * interstitial ad and starts the manager's game-over coroutine, while Hortla restores the animated
 * setup.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using GoogleMobileAds.Api;
/// <summary>
/// Timing for one attack clip: attacktime is the wait from the clip's start until the swing sound
/// and Manager.PlayerAttack, and attacklimittime is waited after that with nothing following it.
/// </summary>
[System.Serializable]
public class BilgiSaldırıanimasyonlari
{
	public AnimationClip Anim;
	public float attacktime = 0.25f;
	public float attacklimittime = 0.2f;
}
[System.Serializable]
public class BilgiKarakterAnimasyon
{
	public AnimationClip IdleAnimation;
	public BilgiSaldırıanimasyonlari KılıcSaldırı1;
	public BilgiSaldırıanimasyonlari KılıcSaldırı2;
	public BilgiSaldırıanimasyonlari KılıcSaldırı3;
	public BilgiSaldırıanimasyonlari TekmeSaldırı;
	public BilgiSaldırıanimasyonlari Kalkansaldırı;
}
public class Character : MonoBehaviour
{

	public Animation AnimationSource;
	public BilgiKarakterAnimasyon Animasyonlar;
	/// <summary>
	/// Update cross-fades to idle every frame in State 0, waits for the clip to end in State 2, and
	/// does nothing in State 1.
	/// </summary>
	public int State;
	public bool islive;
	public bool CanAttack = true;
	/// <summary>
	/// CanAttack allows a fresh attack, while CanAttack2 allows a new attack after the current
	/// one's hit moment, but only once Manager.IskalamaTime is zero or less.
	/// </summary>
	public bool CanAttack2 = false;
	public GameManager Manager;
	public AudioSource SesKaunagı;
	public AudioClip[] KılıcSavurmaSesleri;
	public AudioClip PlayerOlmeSesi;
	public AudioClip PlayerOlmeSesi2;
	public GameObject ShieldHitParticle;
	public GameObject Kanparticle;
	public List<Collider> AllCollidersRoagdoll = new List<Collider>();

	public Rect Recty;
	public Vector2 mousePos;

	private InterstitialAd reklamObjesi;

	void Start()
	{
		YeniReklamAl(null, null);
		// The tap area leaves out the top quarter of the screen in top-left-origin coordinates; on
		// a 1920x1080 screen it covers y 270 to 1080.
		Recty = new Rect(0, Screen.height / 4, Screen.width, Screen.height - Screen.height / 4);
		// Ragdoll parts start as kinematic triggers so they follow the animation; Death and Hortla
		// toggle these same two flags.
		for (int a = 0; a < AllCollidersRoagdoll.Count; a++)
		{
			AllCollidersRoagdoll[a].isTrigger = true;
			AllCollidersRoagdoll[a].GetComponent<Rigidbody>().isKinematic = true;
		}
	}
	void Update()
	{
		if (islive)
		{
			if (State == 0)
			{
				AnimationSource.CrossFade(Animasyonlar.IdleAnimation.name);
			}
			else if (State == 1)
			{
				
			}
			else if (State == 2)
			{
				if (!AnimationSource.isPlaying)
				{
					State = 0;
					CanAttack2 = false;
					CanAttack = true;
				}
			}
		
			if (Input.GetMouseButtonDown(0))
				if (Manager.isGameStart && !Manager.ispaused)
				{
					// Input.mousePosition has its origin at the bottom-left, so y is flipped to
					// match Recty.
					mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
					if (Recty.Contains(mousePos))
					{
						if (CanAttack || (CanAttack2 && Manager.IskalamaTime <= 0))
						{
							// A tap on the right half attacks right (Yon 0) and one on the left
							// half attacks left (Yon 1).
							if (Input.mousePosition.x > Screen.width / 2)
								Attack(0);
							else
								Attack(1);
						}
					}
				}

			if (Manager.isGameStart && !Manager.ispaused)
			{
				if (CanAttack || (CanAttack2 && Manager.IskalamaTime <= 0))
				{
					if (Input.GetKeyDown(KeyCode.LeftArrow))
					{
						Attack(1);
					}
					else if (Input.GetKeyDown(KeyCode.RightArrow))
					{
						Attack(0);
					}
				}

			}
		}
	}
	/// <summary>
	/// Yon 0 sets the local y angle to 90 and Yon 1 to -90; any other value keeps the facing but
	/// still starts the attack.
	/// </summary>
	void Attack(int Yon)
	{
		if (Yon == 0)
		{
			Vector3 SagaBak = transform.localEulerAngles;
			SagaBak.y = 90;
			transform.localEulerAngles = SagaBak;
		}
		else if (Yon == 1)
		{
			Vector3 SolaBak = transform.localEulerAngles;
			SolaBak.y = -90;
			transform.localEulerAngles = SolaBak;
		}
		StartCoroutine(AttackEpisode1(Yon));
	}
	public IEnumerator AttackEpisode1(int Yon)
	{
		GameObject Enyakındusman = Manager.EnyakınDusmanYon(Yon);
		bool YakınSaldırı = false;
		if(Enyakındusman!=null)
		{
			// A nearest enemy within 4.5 units gives a close shield or kick attack; none, or a
			// farther one, gives a sword attack.
			if (Vector3.Distance(this.transform.position, Enyakındusman.transform.position) <= 4.5f)
				YakınSaldırı = true;
		}
		else
		{
			YakınSaldırı = false;
		}
		CanAttack2 = false;
		CanAttack = false;
		State = 2;
		int saldırıTuru = 0;

		BilgiSaldırıanimasyonlari SaldırıAnimasyonuyedek;
		if (YakınSaldırı)
		{
			// Range(0, 10) returns 0 to 9, so 5 to 9 (half the cases) pick the shield attack and 0
			// to 4 the kick.
			if (UnityEngine.Random.Range(0, 10) > 4)//Kalkanlı
			{
				saldırıTuru = 0;
				SaldırıAnimasyonuyedek = Animasyonlar.Kalkansaldırı;
			}
			else//tekmeli
			{
				saldırıTuru = 1;
				SaldırıAnimasyonuyedek = Animasyonlar.TekmeSaldırı;
			}
		}
		else
		{
			saldırıTuru = 2;
			// Range(0, 25) returns 0 to 24: 10 of 25 values pick KılıcSaldırı1, 3 pick
			// KılıcSaldırı2 and 12 pick KılıcSaldırı3.
			int a = UnityEngine.Random.Range(0, 25);
			if (a >= 0 && a < 10)
				SaldırıAnimasyonuyedek = Animasyonlar.KılıcSaldırı1;
			else if (a >= 10 && a < 13)
				SaldırıAnimasyonuyedek = Animasyonlar.KılıcSaldırı2;
			else
				SaldırıAnimasyonuyedek = Animasyonlar.KılıcSaldırı3;
			
		}
		// Stopping first makes the chosen clip start over even if it is already playing.
		AnimationSource.Stop();
		AnimationSource.Play(SaldırıAnimasyonuyedek.Anim.name);
		yield return new WaitForSeconds(SaldırıAnimasyonuyedek.attacktime);
		SesKaunagı.PlayOneShot(KılıcSavurmaSesleri[UnityEngine.Random.Range(0, KılıcSavurmaSesleri.Length)]);
		// From here another attack may begin before the clip ends, restarting this coroutine and
		// the clip.
		CanAttack2 = true;
		Manager.PlayerAttack(Yon,saldırıTuru);

		yield return new WaitForSeconds(SaldırıAnimasyonuyedek.attacklimittime);
	}

	public void Death(GameObject saldıran)
	{
		//reklama göre
		ShowAds();

		SesKaunagı.PlayOneShot(PlayerOlmeSesi);
		SesKaunagı.PlayOneShot(PlayerOlmeSesi2);

		StartCoroutine(ShowBlood());
		islive = false;
		this.AnimationSource.enabled = false;
		for (int a = 0; a < AllCollidersRoagdoll.Count; a++)
		{
			AllCollidersRoagdoll[a].isTrigger = false;
			AllCollidersRoagdoll[a].GetComponent<Rigidbody>().isKinematic = false;
		}
		// The push is 40 to 54 units along the attacker's forward axis, applied to the first
		// ragdoll collider's body, so the list must not be empty.
		Vector3 Force = saldıran.transform.forward * UnityEngine.Random.Range(40, 55);
		AllCollidersRoagdoll[0].GetComponent<Rigidbody>().AddForce(Force);
		StartCoroutine(Manager.GameToOver());
	}
	public void Hortla()
	{
		islive = true;
		this.AnimationSource.enabled = true;
		for (int a = 0; a < AllCollidersRoagdoll.Count; a++)
		{
			AllCollidersRoagdoll[a].isTrigger = true;
			AllCollidersRoagdoll[a].GetComponent<Rigidbody>().isKinematic = true;
		}
	}

	public IEnumerator ShowBlood()
	{
		Kanparticle.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		Kanparticle.SetActive(false);
	}
	public void ShowShieldHit()
	{
		GameObject Particle = GameObject.Instantiate(ShieldHitParticle, ShieldHitParticle.transform.position, ShieldHitParticle.transform.rotation);
		Particle.SetActive(true);
		Destroy(Particle, 0.6f);
	}



	public void ShowAds()
	{
		// Range(0, 2) returns 0 or 1, so an ad is tried on about half of deaths.
		if (UnityEngine.Random.Range(0, 2) == 1)
		{
			StartCoroutine(ReklamiGoster());			
		}
	}
	public IEnumerator ReklamiGoster()
	{
		// Polls once per frame until the ad has loaded, then shows it.
		while (!reklamObjesi.IsLoaded())
		{
			yield return null;
		}
		this.reklamObjesi.Show();
	}
	public void YeniReklamAl(object sender, EventArgs args)
	{
		// The previous ad is destroyed before a new one replaces it.
		if (this.reklamObjesi != null)
			this.reklamObjesi.Destroy();

		this.reklamObjesi = new InterstitialAd("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
		// Subscribing to OnAdClosed loads a fresh ad each time the shown one is closed.
		this.reklamObjesi.OnAdClosed += this.YeniReklamAl;
		AdRequest istek = new AdRequest.Builder().Build();
		this.reklamObjesi.LoadAd(istek);
	}
}
