/*
 * Spawns a demon head at one of SpawnPoints each second for the first nine seconds, then destroys
 * itself after ten.
 */
using System;
using UnityEngine;

[Serializable]
public class SideDemonHeadSpawnerScript : MonoBehaviour
{
	public GameObject DemonHead;

	public AudioClip DemonHeadSpawn;

	public Transform[] SpawnPoints;

	public float SpawnTimer;

	public float Timer;

	public int LastSpawnID;

	public int SpawnID;

	public bool Bottom = true;

	public virtual void Update()
	{
		Timer += Time.deltaTime;
		if (Timer > 10f)
		{
			Destroy(gameObject);
		}
		else if (Timer < 9f)
		{
			// MoveTowards stops exactly at zero, so this equality check fires once per second.
			if (SpawnTimer == 0f)
			{
				AudioSource.PlayClipAtPoint(DemonHeadSpawn, transform.position);
				if (Bottom)
				{
					// Random.Range(1, 3) returns 1 or 2, so SpawnID is 2 or 5; the next spawn then
					// picks any other index.
					SpawnID = 3 * UnityEngine.Random.Range(1, 3) - 1;
					Bottom = false;
				}
				else
				{
					while (SpawnID == LastSpawnID)
					{
						SpawnID = UnityEngine.Random.Range(0, SpawnPoints.Length);
					}
					Bottom = true;
				}
				LastSpawnID = SpawnID;
				Instantiate(DemonHead, SpawnPoints[SpawnID].position, SpawnPoints[SpawnID].rotation);
				SpawnTimer = 1f;
			}
			SpawnTimer = Mathf.MoveTowards(SpawnTimer, 0f, Time.deltaTime);
		}
	}
}
