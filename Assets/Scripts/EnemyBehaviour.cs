using UnityEngine;

[RequireComponent(typeof(BoxCollider2D)), RequireComponent(typeof(Rigidbody2D))]
public class EnemyBehaviour : MonoBehaviour 
{
	// New HitAnimation variable that handles the reference of the HitAnimation prefab in order to instantiate when enemey is defeated.
	public GameObject HitAnimation;
	
	// New enemy variable Enemy that handles the specs of the object
    public Enemy Enemy { get; private set; }
    // GameMaster script instance
    private GameMaster gameMaster;
	// GameInfo script instance
	private GameInfo gameInfo;

    public event System.EventHandler EnemyHitted;

	private void Start()
    {
        // Set up the gameMaster object from the '_GameMaster' object found within the current scene
        gameMaster = GameObject.Find("_GameMaster").GetComponent<GameMaster>();
		// Set up the gameInfo object from the '_GameInfo' object found within the current scene
		gameInfo = GameObject.Find("_GameInfo").GetComponent<GameInfo>();
        
        // Turn off gravity so enemy can follow his path
        GetComponent<Rigidbody2D>().gravityScale = 0;
        // The enemy listens to its own hit event to handle death.
        EnemyHitted += EnemyBehaviour_EnemyHitted;
    }

    private void EnemyBehaviour_EnemyHitted(object sender, System.EventArgs e)
    {
        if (!Enemy.IsAlive)
        {
        	// If the enemy is defeated, instantiate the HitAnimation prefab at the location of the enemy object
        	Instantiate(HitAnimation, transform.position, Quaternion.identity);
        	// Rewards scale with difficulty: difficulty 2 gives 20 score and 10 coins.
        	gameMaster.Score += 10 * gameInfo.EnemiesDifficulty;
			gameMaster.Coins += 5 * gameInfo.EnemiesDifficulty;
			
			// Destroy enemy object from the current scene
        	Destroy(gameObject);
        }
    }

	public void SetNewEnemy(int waveNumber, float waveSpeed)
    {
		// This is called straight after Instantiate, before Start has run, so gameInfo may still
		// be unset.
		if (gameInfo == null) 
		{
			gameInfo = GameObject.Find ("_GameInfo").GetComponent <GameInfo>();
		}
		// Difficulty 3 and above uses a step of 6 per wave, otherwise 2. Wave 1 at difficulty 1
		// gives 20 + 1*2 = 22; wave 3 at difficulty 3 gives 20 + 5*6 = 50.
		int hp = gameInfo.EnemiesDifficulty >= 3 ? 20 + (((waveNumber - 1) + gameInfo.EnemiesDifficulty)*6) : 20 + (((waveNumber - 1) + gameInfo.EnemiesDifficulty)*2);
        // Wave 3 at difficulty 3 deals 6 damage to the core.
        int dmg = waveNumber + gameInfo.EnemiesDifficulty;
        Enemy = new Enemy(hp, dmg, 0, 0, 0, 0, waveSpeed, eEnemy.EnemyType.Beast);
    }

    /// <summary>
    /// Raise this after damage is applied. Enemy must already be set by SetNewEnemy.
    /// </summary>
    public void OnEnemyHitted()
    {
        if (EnemyHitted != null)
        {
            EnemyHitted(this, new System.EventArgs());
        }
    }
}
