/*
 * Moves one enemy toward a target point, strikes the player once when close enough, and turns into
 * a ragdoll when killed. Start turns on one random weapon child and, in 4 of 10 cases, one random
 * helmet child. Update runs a state machine: State 0 walks toward TargetSecond while the player is
 * farther than Sınır, State 1 starts AttacktoPlayer, and State 2 walks back to TargetSecond and
 * removes the enemy within 4 units. Death acts only while the player is alive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
	public Animation AnimationSource;
	public List<AnimationClip> Animasyonlar = new List<AnimationClip>();
	public int State;
	public float Sınır = 10;
	public float Speed = 10;
	public Transform PlayerTransform;
	public Transform TargetSecond;
	public bool CanAttack = true;
	public GameObject Gun;
	public GameObject HelmetUsing;
	public bool islive;
	public GameObject HelmetCarrier;
	public GameObject GunCarrier;
	public GameObject KanObject;
	public Vector3 Movement;
	public List<Collider> AllCollidersRoagdoll = new List<Collider>();
	public List<GameObject> AllHelmets = new List<GameObject>();
	public List<GameObject> AllWeapons = new List<GameObject>();
	void Start()
	{
		for(int a=0;a<GunCarrier.transform.childCount;a++)
			AllWeapons.Add(GunCarrier.transform.GetChild(a).gameObject );

		Gun = AllWeapons[UnityEngine.Random.Range(0, AllWeapons.Count)];
		Gun.SetActive(true);

		// Range(0, 10) returns 0 to 9, so only 6 to 9 add a helmet.
		if (UnityEngine.Random.Range(0, 10) > 5)
		{
			for (int a = 0; a < HelmetCarrier.transform.childCount; a++)
				AllHelmets.Add(HelmetCarrier.transform.GetChild(a).gameObject);

			HelmetUsing = AllHelmets[UnityEngine.Random.Range(0, AllHelmets.Count)];
			HelmetUsing.SetActive(true);
		}

		// After this the enemy's transform no longer follows its former parent.
		this.transform.parent = null;
		for(int a=0;a<AllCollidersRoagdoll.Count;a++)
		{
			AllCollidersRoagdoll[a].isTrigger = true;
			// Each ragdoll body keeps a twentieth of its mass, e.g. 2 becomes 0.1.
			AllCollidersRoagdoll[a].GetComponent<Rigidbody>().mass = AllCollidersRoagdoll[a].GetComponent<Rigidbody>().mass / 20;
		}
	}
	public IEnumerator Death(bool fly)
	{
		// Clearing islive stops Update, so setting State 2 here does not start the walk back.
		if (PlayerTransform.GetComponent<Character>().islive)
		{

			if (!fly)
			{
				KanObject.transform.parent = null;
				KanObject.SetActive(true);
				Destroy(KanObject, 0.5f);
			}

			State = 2;
			islive = false;
			if(HelmetUsing!=null)
			{
				HelmetUsing.transform.parent = null;
				HelmetUsing.AddComponent<MeshCollider>().convex = true;
				HelmetUsing.AddComponent<Rigidbody>().mass = 0.05f;
				HelmetUsing.GetComponent<Rigidbody>().AddExplosionForce(10, Gun.transform.position, 15, 35);
				Destroy(HelmetUsing, 4f);
			}
			

			for (int a = 0; a < AllCollidersRoagdoll.Count; a++)
			{
				AllCollidersRoagdoll[a].isTrigger = false;

			}
			// The base push is 20 to 39 units backward; a flying death adds 700 to 799 backward
			// and 1500 to 1799 upward on the root collider, while other deaths push one random
			// collider.
			Vector3 force = -transform.forward * UnityEngine.Random.Range(20, 40);
		if (fly)
		{
			force += -transform.forward * UnityEngine.Random.Range(700, 800);
			force += transform.up * UnityEngine.Random.Range(1500, 1800);
			AllCollidersRoagdoll[0].GetComponent<Rigidbody>().AddForce(force);

		}
		else
		{
			AllCollidersRoagdoll[UnityEngine.Random.Range(0, AllCollidersRoagdoll.Count)].GetComponent<Rigidbody>().AddForce(force);
		}

		this.AnimationSource.enabled = false;

			// The ragdoll stays for 2 seconds before the object is destroyed.
			yield return new WaitForSeconds(2);
			Destroy(this.gameObject);
	
		}
	}
    // Update is called once per frame
    void Update()
	{
		if (islive)
		{
			if (State == 0)
			{
				if (PlayerTransform != null)
				{
					if (Vector3.Distance(transform.position, PlayerTransform.position) > Sınır)
					{
						// LookAt runs before Translate, so the Speed * deltaTime step goes along
						// the new facing toward TargetSecond.
						Movement = Vector3.forward * Time.deltaTime * Speed;
						transform.LookAt(TargetSecond.position);
						transform.Translate(Movement);
						AnimationSource.CrossFade(Animasyonlar[0].name);
					}
					else
					{
						// The range check uses the player's position even though the walk heads
						// toward TargetSecond.
						State = 1;
					}

				}

			}
			else if (State == 1)
			{
				if (CanAttack)
				{
					// AttacktoPlayer sets State 2 and clears CanAttack at once, so it starts only
					// one time.
					StartCoroutine(AttacktoPlayer());
				}
			}
			else if (State == 2)
			{
				if (Vector3.Distance(transform.position, TargetSecond.position) > 4)
				{
					AnimationSource.CrossFade(Animasyonlar[0].name);
					Movement = Vector3.forward * Time.deltaTime * Speed;
					transform.LookAt(TargetSecond.position);
					transform.Translate(Movement);
				}
				else
				{

					Destroy(this.gameObject);
				}
			}
		}
	}

	public IEnumerator AttacktoPlayer()
	{
		State = 2;
		CanAttack = false;
		// After 0.1 seconds the player is killed only if both this enemy and the player are still
		// alive.
		yield return new WaitForSeconds(0.1f);
		if (islive)
		{
			if (PlayerTransform.GetComponent<Character>().islive)
				PlayerTransform.GetComponent<Character>().Death(this.gameObject);
		}

	}
}
