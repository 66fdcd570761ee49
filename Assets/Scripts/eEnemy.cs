/*
 * Lists the enemy kinds; enemies created in SetNewEnemy are given Beast.
 */
using UnityEngine;

public class eEnemy {

	public enum EnemyType
	{
		Beast,
		Ghost,
		Human,
		Giant
	}
}
