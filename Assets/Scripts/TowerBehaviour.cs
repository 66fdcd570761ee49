/*
 * Runs a placed tower. Start builds the Tower model that matches Type, then starts either a
 * coin-digging loop for gold mines or a firing loop. For firing towers, the trigger box is sized
 * from Tower.Range and resized on each Range change. Trigger callbacks hold one enemy target,
 * which FireAtRange shoots at with random damage. LevelUp raises Level and then applies the
 * upgrade for the tower's class and path, so it needs Start to have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ComponentModel = System.ComponentModel;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class TowerBehaviour : MonoBehaviour {

	/// <summary>
	/// Picks the Tower subclass in InitializeTower. GoldMine skips all collider and firing setup.
	/// </summary>
	public eTower.TowerType Type;

	public GameObject Projectile;

	public AudioClip shootClip;

	private Tower tower;
	public Tower Tower {
		get { return tower; }
		private set { this.tower = value; }
	}

	/// <summary>
	/// Set and cleared together by the trigger callbacks, and FireAtRange needs both enemyAtRange
	/// and currentTarget.
	/// </summary>
	private bool enemyAtRange;
	private bool canFire;

	private Transform tra;
	private BoxCollider2D box;
	private GameObject currentTarget;
	private ParticleSystem particles;
	private GameMaster gameMaster;
	// Use this for initialization
	void Start () {
		this.enemyAtRange = false;
		this.canFire = true;
		this.tra = this.transform;
		this.currentTarget = null;
		// If no object is named _GameMaster, Find returns null and the GetComponent call throws.
		this.gameMaster = GameObject.Find("_GameMaster").GetComponent<GameMaster>();

		this.InitializeTower();
	}

	private void Tower_PropertyChanged(object sender, ComponentModel.PropertyChangedEventArgs e)
	{
		// The box side is Range plus 0.5, e.g. a Range of 1.1 gives a 1.6 by 1.6 box in the
		// collider's local units.
		if(e.PropertyName == "Range") {
			this.box.size = new Vector2(this.Tower.Range + 0.5f, this.Tower.Range + 0.5f);
		}
	}

	private void InitializeTower() {
		switch (this.Type) {
			case eTower.TowerType.BeamTower:
			this.Tower = new BeamTower();
			break;

			case eTower.TowerType.HunterTower:
			this.Tower = new HunterTower();
			break;

			case eTower.TowerType.AlchemyTower:
			this.Tower = new AlchemyTower();
			break;

			case eTower.TowerType.GoldMine:
			this.Tower = new GoldMine();
			// A gold mine needs a child ParticleSystem, or Play throws.
			this.particles = this.GetComponentInChildren<ParticleSystem>();
			this.particles.Play();
			this.StartCoroutine(this.DigCoins());
			break;
		}

		if(this.Type != eTower.TowerType.GoldMine) {
			this.box = GetComponent<BoxCollider2D>();
			this.box.isTrigger = true;

			// The handler is called once by hand so the box matches the starting Range before any
			// change event. This needs box to be assigned first.
			this.Tower.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Tower_PropertyChanged);
			this.Tower_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Range"));
			this.StartCoroutine(this.FireAtRange());
		}
	}

	public void LevelUp()
	{
		// Level rises before GetUpgrade runs, so a Poison tower going from 3 to 4 receives the
		// fixed level-4 stats.
		this.Tower.Level++;
		if(this.Tower is GoldMine) {
			((GoldMine)this.Tower).UpgradeTower(GoldMineUpgrades.GetUpgrade((GoldMine)this.Tower));
		}

		// A Basic tower with BasicUpgradeEnabled false drops into the switch below, which has no
		// Basic case, so only its Level changes.
		if(this.Tower.Upgrade == eTower.UpgradeType.Basic && this.Tower.BasicUpgradeEnabled) {
			if (this.Tower is BeamTower){
				((BeamTower)this.Tower).UpgradeTower(BeamTowerUpgrades.GetUpgrade((BeamTower)this.Tower));
			}
			if(this.Tower is HunterTower) {
				((HunterTower)this.Tower).UpgradeTower(HunterTowerUpgrades.GetUpgrade((HunterTower)this.Tower));
			} 
			if(this.Tower is AlchemyTower) {
				((AlchemyTower)this.Tower).UpgradeTower(AlchemyTowerUpgrades.GetUpgrade((AlchemyTower)this.Tower));
			}
		} else {
			// Each path upgrades only its own tower class. A path that does not match the class
			// leaves the stats unchanged.
			switch (this.Tower.Upgrade) {
				case eTower.UpgradeType.LightBeam:
				if(this.Tower is BeamTower) {
					((BeamTower)this.Tower).UpgradeTower(BeamTowerUpgrades.GetUpgrade((BeamTower)this.Tower));
				}
				break;
				case eTower.UpgradeType.ShadowBeam:
				if(this.Tower is BeamTower) {
					((BeamTower)this.Tower).UpgradeTower(BeamTowerUpgrades.GetUpgrade((BeamTower)this.Tower));
				}
				break;
				case eTower.UpgradeType.SupressingBeam:
				if(this.Tower is BeamTower) {
					((BeamTower)this.Tower).UpgradeTower(BeamTowerUpgrades.GetUpgrade((BeamTower)this.Tower));
				}
				break;

				case eTower.UpgradeType.Crossbow:
				if(this.Tower is HunterTower) {
					((HunterTower)this.Tower).UpgradeTower(HunterTowerUpgrades.GetUpgrade((HunterTower)this.Tower));
				}
				break;
				case eTower.UpgradeType.Balista:
				if(this.Tower is HunterTower) {
					((HunterTower)this.Tower).UpgradeTower(HunterTowerUpgrades.GetUpgrade((HunterTower)this.Tower));
				}
				break;
				case eTower.UpgradeType.Catapult:
				if(this.Tower is HunterTower){
					((HunterTower)this.Tower).UpgradeTower(HunterTowerUpgrades.GetUpgrade((HunterTower)this.Tower));
				}
				break;

				case eTower.UpgradeType.Poison:
				if(this.Tower is AlchemyTower) {
					((AlchemyTower)this.Tower).UpgradeTower(AlchemyTowerUpgrades.GetUpgrade((AlchemyTower)this.Tower));
				}
				break;
				case eTower.UpgradeType.Weakening:
				if(this.Tower is AlchemyTower) {
					((AlchemyTower)this.Tower).UpgradeTower(AlchemyTowerUpgrades.GetUpgrade((AlchemyTower)this.Tower));
				}
				break;
				case eTower.UpgradeType.Charming:
				if(this.Tower is AlchemyTower) {
					((AlchemyTower)this.Tower).UpgradeTower(AlchemyTowerUpgrades.GetUpgrade((AlchemyTower)this.Tower));
				}
				break;
			}
		}
	}

	// Tower's Main Logic
	IEnumerator FireAtRange() {
		// Without a target it yields each frame and polls again.
		while(this.canFire) {
			if(this.enemyAtRange && this.currentTarget != null) {
				Debug.Log("Firing a projectile");
				// Create the projectile - fire at enemy
				GameObject missile = Instantiate(this.Projectile,
				new Vector3(this.tra.position.x, this.tra.position.y, 0.0f),
				Quaternion.identity);

				// The int overload of Random.Range returns MinDamage up to MaxDamage - 1, e.g.
				// bounds 10 and 18 give 10 to 17.
				missile.GetComponent<ProjectileBehaviour>().SetProjectile(this.currentTarget, UnityEngine.Random.Range(this.Tower.MinDamage, this.Tower.MaxDamage));
				this.PlaySound();
				// This is float division, so a FireRate of 0.6 waits about 1.67 s. Unity's null
				// check also treats a target destroyed during the wait as null.
				yield return new WaitForSeconds(1/this.Tower.FireRate);
			} else {
				yield return null;
			}
		}
	}

	IEnumerator DigCoins() {
		while(true) {
			yield return new WaitForSeconds(1.0f);
			// Adds GoldPerSec after each one-second wait, starting one second after Start.
			this.gameMaster.Coins += ((GoldMine)this.Tower).GoldPerSec;
		}
	}
 
	void OnTriggerStay2D(Collider2D collider) {
		if(collider.gameObject.tag == "Enemy") {
			// Enemy spotted
			if (this.currentTarget == null) {
				Debug.Log("Enemy at range!");
				this.currentTarget = collider.gameObject;
				this.enemyAtRange = true;
			}
		}
	}

	void OnTriggerExit2D(Collider2D collider) {
		if(collider.gameObject.tag == "Enemy") {
			// Any Enemy-tagged collider leaving clears the target, even one that was not the
			// current target.
			if(this.enemyAtRange && this.currentTarget != null) {
				this.enemyAtRange = false;
				this.currentTarget = null;
			}
		}
	}

	private void PlaySound() {
		// Needs an AudioSource on this object. Setting the clip and calling Play restarts the
		// sound on each shot.
		this.GetComponent<AudioSource>().clip = this.shootClip;
		this.GetComponent<AudioSource>().Play();
	}
}
