/*
 * Spawns enemies in numbered waves at this object's position. Start reads the wave count and sizes
 * from GameInfo, builds the wave list, then runs two coroutines. StartWave advances the waves and
 * hands spawning to SpawnEnemy, while Timer counts down the pause shown before the next wave. They
 * share the spawningEnemies flag, which is set while a wave spawns and cleared when it ends, so
 * the countdown runs only between waves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnerBehaviour : MonoBehaviour 
{
	public Text wavesRemainingText;
	public Text nextWaveTimerText;
	public List<GameObject> SpawnableGameObjects;
	
	private int wavesRemaining;
    private List<Wave> waves;
    private Wave currentWave;

    private int wavesCount;
    private int minWaveSize;
    private int maxWaveSize;
    private int enemiesSpawned;
    private Transform tra;
	private GameInfo gameInfo;
	
	public float TimeBetweenWaves = 25.0f;
    public float TimeBetweenSpawns = 3.5f;
    private int elapsedSeconds;
    private bool spawningEnemies;

    public int WavesRemaining 
    {
    	get 
    	{
    		return wavesRemaining; 
    	}
    	set 
    	{
    		wavesRemaining = value;
    		// Setting the count also updates the on-screen text, so wavesRemainingText must be
    		// assigned.
    		wavesRemainingText.text = Convert.ToString (wavesRemaining);
    	}
    }
    
    /// Property for list of waves
    public List<Wave> Waves
    {
    	get { return this.waves; }
    	set { this.waves = value; }
    }
    /// Property for current wave spawned
    public Wave CurrentWave
    {
    	get { return this.currentWave; }
    	set { this.currentWave = value; }
    }
    
    public event EventHandler WavesGenerated;
    public event EventHandler WaveEnded;

    private void Start()
    {
		gameInfo = GameObject.Find ("_GameInfo").GetComponent <GameInfo>();
		
        wavesCount = gameInfo.WavesCount;
        minWaveSize = gameInfo.WaveSizeMin;
        maxWaveSize = gameInfo.WaveSizeMax;
        
        GenerateWaves();
        
        // Waves[0] requires wavesCount to be at least one.
        CurrentWave = Waves[0];
        enemiesSpawned = 0;
        WavesRemaining = wavesCount;
        elapsedSeconds = 0;
        spawningEnemies = false;

        tra = transform;
        nextWaveTimerText.text = Convert.ToString(TimeBetweenWaves);

        Debug.Log("Starting wave coroutine.");
        StartCoroutine(StartWave());
        StartCoroutine(Timer());
    }
    
    protected virtual void OnWaveEnded(EventArgs e)
    {
        if(WaveEnded != null)
        {
            WaveEnded(this, e);
        }
    }

    protected virtual void OnWavesGenerated(EventArgs e)
    {
        if(WavesGenerated != null)
        {
            WavesGenerated(this, e);
        }
    }

    private void GenerateWaves()
    {
        Waves = new List<Wave>();
        for(int i = 0; i < wavesCount; i++)
        {
            // Integer Random.Range excludes its maximum. So the prefab index stays below
            // SpawnableGameObjects.Count, and the size runs from the minimum to one less than the
            // maximum, 2 to 7 with the defaults. The float speed range includes both ends, and
            // wave numbers start at 1.
            Waves.Add(new Wave(UnityEngine.Random.Range(0, SpawnableGameObjects.Count), i + 1, UnityEngine.Random.Range(minWaveSize, maxWaveSize), UnityEngine.Random.Range(5.0f, 8.0f)));
        }
        OnWavesGenerated(EventArgs.Empty);
    }

    /// <summary>
    /// Coroutine that spawns a new enemy every 'TimeBetweenSpawns' seconds in a wave.
    /// When wave is over wait 'TimeBetweenWaves' and start a new wave.
    /// </summary>
    /// <returns>Delay between waves</returns>
    private IEnumerator StartWave()
    {
        while(CurrentWave.Number <= wavesCount)
        {
            // A wave ends once all its enemies are spawned, not defeated. The last wave never
            // takes this branch, so no WaveEnded is raised after it.
            if (enemiesSpawned == CurrentWave.Size && CurrentWave.Number < wavesCount)
            {   
                OnWaveEnded(EventArgs.Empty);
                spawningEnemies = false;
                yield return new WaitForSeconds(TimeBetweenWaves);
                enemiesSpawned = 0;
                // Waves are added in number order, so the next list entry is the next wave.
                CurrentWave = Waves[Waves.IndexOf(CurrentWave) + 1];
                // With 5 waves, moving to wave 3 shows 5 - 2 = 3 remaining.
                WavesRemaining = wavesCount - (CurrentWave.Number - 1);
                Debug.Log("Setting up new wave: " + CurrentWave);
            }
            // Waiting on SpawnEnemy keeps the loop from checking for the wave's end until every
            // enemy of the wave has been placed.
            yield return StartCoroutine(SpawnEnemy());
        }
    }

    /// <summary>
    /// Coroutine that instance an enemy on the map and sets it up
    /// </summary>
    /// <returns>Delay between spawns</returns>
    private IEnumerator SpawnEnemy()
    {
        while (enemiesSpawned < CurrentWave.Size)
        {
            if(!spawningEnemies)
            {
                spawningEnemies = true;
            }

            Debug.Log("Spawning new enemy.");
            GameObject go =
                Instantiate(SpawnableGameObjects[CurrentWave.EnemyType],
                            new Vector3(tra.position.x, tra.position.y, 0),
                            Quaternion.identity);

            EnemyBehaviour eb = go.GetComponent<EnemyBehaviour>();
            // The enemy's health and damage come from the wave number, and its speed from the
            // wave.
            eb.SetNewEnemy(CurrentWave.Number, CurrentWave.Speed);

            enemiesSpawned++;
            yield return new WaitForSeconds(TimeBetweenSpawns);
        }
    }
    
    /// <summary>
    /// Coroutine that holds the 'TimeBetweenWaves' timer
    /// and update the timer running and the next wave timer text
    /// </summary>
    /// <returns>A frame</returns>
    private IEnumerator Timer()
    {
    	// Ticks once per second only while no wave is spawning and shows the seconds left. When
    	// the count reaches TimeBetweenWaves it resets to 0, so the loop keeps running for the
    	// next gap.
    	while(elapsedSeconds < TimeBetweenWaves)
    	{
    		if(!spawningEnemies)
    		{
    			yield return new WaitForSeconds (1.0f);
    	        elapsedSeconds ++;
    	        nextWaveTimerText.text = Convert.ToString(TimeBetweenWaves - elapsedSeconds);
    		}
    		else
    		{
    			yield return null;
    		}

    		if(elapsedSeconds == TimeBetweenWaves)
    		{
    			elapsedSeconds = 0;
    		}
    	}
    }
    
    public bool AllWavesFinished()
    {
    	// True once the last wave has spawned its full size; enemies still alive are not taken
    	// into account.
    	return (wavesCount - CurrentWave.Number == 0) && (CurrentWave.Size - enemiesSpawned == 0);
    }
}

/// Class Wave constains the specifications to a wave like size, number and speed
public class Wave
{
	/// <summary>
	/// Plain data for one wave, built in GenerateWaves.
	/// </summary>
	private int enemyType;
	private int number;
    private int size;
    private float speed;
    
    /// Constructor to Wave class
    public Wave(int enemyType, int number, int size, float speed)
    {
    	this.EnemyType = enemyType;
		this.Number = number;
        this.Size = size;
        this.Speed = speed;
    }

	/// <summary>
	/// An index into SpawnableGameObjects, not an eEnemy.EnemyType value.
	/// </summary>
	public int EnemyType
	{
		get { return this.enemyType; }
		set { this.enemyType = value; }
	}
	
    public int Number
    {
        get { return this.number; }
        set { this.number = value; }
    }

    public int Size
    {
        get { return this.size; }
        set { this.size = value; }
    }
    
    public float Speed
    {
    	get { return this.speed; }
    	set { this.speed = value; }
    }
}
