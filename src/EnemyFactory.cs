/*
 * Spawns enemies from the "EnemyPool" pool on a timer that speeds up as more enemies are made.
 * While the game is not over, Update adds frame time to a counter and calls SpawnEnemy once it
 * reaches spawnTime. Every third spawn cuts spawnTime by 0.05, with a floor of 0.3. Once
 * GameManager's Stronger level reaches 2, each wave also adds a second enemy near a random spawn
 * point.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyFactory : Singleton<EnemyFactory>
{
	public Transform[] SpawnPoints;   
	public float spawnTime;
	public Transform Enemy1Object;
	public Transform EnemyBullet_Single;
	public Transform EnemyBullet_Multi;
	public Transform EnemyBullet_Rocket;

	private float spawnPadding ;
	private int createNo;

	void Start ()
	{
		// Starting the counter at 1 makes the first enemy come one second sooner than later ones.
		spawnPadding = 1f;
	}

	void Update ()
	{

		if (!GameManager.Instance.isGameOver)
		{
			spawnPadding += Time.deltaTime;
			if (spawnPadding >= spawnTime )
			{

				SpawnEnemy();
				spawnPadding =0;
			
			}
		}

	}

	public void SpawnEnemy()
	{
		createNo++;
		// With spawnTime at 1.0, creates 3, 6 and 9 bring it to 0.95, 0.9 and 0.85.
		if (createNo % 3 == 0)
		{
			//降低创造时间指数
			spawnTime -= 0.05f;
		}

		if (spawnTime <=0.3f)
		{
			spawnTime=0.3f;
		}

		Transform target = PoolManager.Pools ["EnemyPool"].Spawn (
			                  Enemy1Object,
			                  SpawnPoints [Random.Range (0, SpawnPoints.Length)].position,
			                  Quaternion.identity);

		target.GetComponent<EnemyController> ().Init (new Vector3 (
			Random.Range(-0.5f,0.5f),
			Random.Range(-0.5f,0.5f),
			0.0f
		));

		if (GameManager.Instance.Stronger >= 2)
		{
			Transform target2= PoolManager.Pools ["EnemyPool"].Spawn (
				Enemy1Object,
				SpawnPoints [Random.Range (0, SpawnPoints.Length)].position+new Vector3(
					Random.Range(-1.1f,1.1f),
					Random.Range(-1.1f,1.1f),0
				),
				Quaternion.identity);
			
			target2.GetComponent<EnemyController> ().Init (new Vector3 (
				Random.Range(-0.5f,0.5f),
				Random.Range(-0.5f,0.5f),
				0.0f
			));
		}

	}

	public enum EnemyBulletType {

		Single,
		Multi,
		Rocket

	};

}
