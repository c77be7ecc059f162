/*
 * Moves a missile along world Z, optionally playing a launch sound, until it expires or hits
 * something. Cars, road blocks and fireballs blow up at once; a boss needs several hits counted in
 * ItemsAndMessages.attackCnt, and the last one resets the boss state there. Blown-up targets get
 * CarFly, so they tumble away and vanish after 3 seconds.
 */
using UnityEngine;

public class Daodan : MonoBehaviour
{
	public AudioClip missileLaunch;

	public GameObject explosion;

	private const float lifeTime = 2f;

	private const float sleepTime = 2f;

	private AudioSource audioSource;

	private float creationTime;

	private float visibleTime;

	private float speed = 26f;

	private Vector3 startPos;

	/// <summary>
	/// Guards against acting twice: Destroy takes effect at the end of the frame, so triggers or
	/// updates in the same frame still reach this script.
	/// </summary>
	private bool daodanAlive = true;

	private int i = 1;

	private void Start()
	{
		this.daodanAlive = true;
		this.creationTime = Time.time;
		this.visibleTime = Time.time;
		if (Common.isMusic)
		{
			this.audioSource = (base.gameObject.AddComponent(typeof(AudioSource)) as AudioSource);
			this.audioSource.audio.clip = this.missileLaunch;
			this.audioSource.volume = 1f;
			this.audioSource.minDistance = 10f;
			this.audioSource.Play();
		}
		this.startPos = base.transform.position;
	}

	private void Update()
	{
		if (this.daodanAlive)
		{
			// Expires 2 seconds after launch, or after 3 seconds without a camera rendering it;
			// OnWillRenderObject refreshes visibleTime.
			if (Time.time > this.creationTime + lifeTime || Time.time > this.visibleTime + 3f)
			{
				this.daodanAlive = false;
				UnityEngine.Object.Destroy(base.gameObject);
			}
			else
			{
				// Speed 26 times 3 gives 78 world units per second, independent of frame rate.
				base.transform.Translate(0f, 0f, this.speed * Time.deltaTime * 3f, Space.World);
			}
		}
	}

	private void OnWillRenderObject()
	{
		this.visibleTime = Time.time;
	}

	private void OnTriggerEnter(Collider col)
	{
		if (this.daodanAlive)
		{
			if (col.gameObject.tag == "car" || col.gameObject.tag == "roadblock")
			{
				this.Bomb(col.gameObject);
			}
			else if (col.gameObject.tag == "fireball")
			{
				col.gameObject.GetComponent<Rigidbody>().useGravity = false;
				this.Bomb(col.gameObject);
			}
			else if (col.gameObject.tag == "boss")
			{
				ItemsAndMessages.attackCnt++;
				// The counter is bumped before the check, so with maxAttkCnt of 3, hits one and
				// two only flash an explosion and hit three destroys the boss.
				if (ItemsAndMessages.attackCnt < ItemsAndMessages.maxAttkCnt)
				{
					this.BombBoss(col.gameObject);
				}
				else if (ItemsAndMessages.attackCnt == ItemsAndMessages.maxAttkCnt)
				{
					this.Bomb(col.gameObject);
					ItemsAndMessages.bossOccurence = false;
					ItemsAndMessages.bossGenerated = false;
					ItemsAndMessages.lastBossFinishTime = Time.time;
					ItemsAndMessages.attackCnt = 0;
					ItemsAndMessages.bossDefeated = true;
					ItemsAndMessages.bossNtfd = false;
					ItemsAndMessages.calcBonus = true;
				}
			}
		}
	}

	private void Bomb(GameObject obj)
	{
		if (obj.tag == "car")
		{
			obj.collider.enabled = false;
			obj.GetComponent<CarAI>().enabled = false;
		}
		if (obj.tag == "roadblock")
		{
			obj.collider.enabled = false;
			obj.GetComponent<RoadBlock>().enabled = false;
		}
		if (obj.tag == "boss")
		{
			obj.GetComponent<Boss>().enabled = false;
		}
		// The explosion appears 2 units ahead of the missile on Z; BombBoss uses 1 unit and leaves
		// the boss running.
		Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z + 2f);
		GameObject explosionClone = UnityEngine.Object.Instantiate(this.explosion, position, Quaternion.identity) as GameObject;
		UnityEngine.Object.Destroy(base.gameObject);
		this.daodanAlive = false;
		UnityEngine.Object.Destroy(explosionClone, 2f);
		obj.AddComponent("CarFly");
	}

	private void BombBoss(GameObject obj)
	{
		Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z + 1f);
		GameObject explosionClone = UnityEngine.Object.Instantiate(this.explosion, position, Quaternion.identity) as GameObject;
		UnityEngine.Object.Destroy(base.gameObject);
		this.daodanAlive = false;
		UnityEngine.Object.Destroy(explosionClone, 2f);
	}
}
