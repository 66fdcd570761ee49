/*
 * Holds game settings read by the spawner and the enemies; DontDestroyOnLoad keeps this object
 * alive across scene loads.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour 
{

	public int WavesCount = 1;
	public int WaveSizeMin = 2;
	public int WaveSizeMax = 8;
	public int Coins = 0;
	public int EnemiesDifficulty = 1;
	
	private void Start()
	{
		DontDestroyOnLoad (gameObject);
	}
}
