/*
 * Abstract base holding a tower's stats, level and upgrade state, with the constructor starting
 * every tower at level 0 and the Basic upgrade. Listeners learn of changes through
 * PropertyChanged.
 */
using UnityEngine;
using System.ComponentModel;

public abstract class Tower : INotifyPropertyChanged {
	
	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// Skips raising when no handler is subscribed.
	/// </summary>
	private void ValueChanged(string property) {
		if (PropertyChanged != null)
			PropertyChanged(this, new PropertyChangedEventArgs(property));
	}

	private float range;
	
	public Tower(float range, int minDamage, int maxDamage, float fireRate, int upgradeCost, eTower.TowerType type) {
		Level = 0;
		Upgrade = eTower.UpgradeType.Basic;
		Range = range;
		MinDamage = minDamage;
		MaxDamage = maxDamage;
		FireRate = fireRate;
		UpgradeCost = upgradeCost;
		Type = type;
	}


	/// <summary>
	/// True for levels up to 3, so reaching level 4 turns it off.
	/// </summary>
	public bool BasicUpgradeEnabled {
		get {
			return (Level <= 3);
		}
	}
	
	public float Range {
		get {
			return range;
		} protected set {
			range = value;
			// Range is the only property that notifies, so the other setters raise nothing.
			ValueChanged ("Range");
		}
	}
	
	public int Level {
		get;
		set;
	}
	
	public int MinDamage {
		get;
		set;
	}
	
	public int MaxDamage {
		get;
		set;
	}
	
	public float FireRate {
		get;
		set;
	}
	
	public int UpgradeCost {
		get;
		set;
	}
	
	public eTower.UpgradeType Upgrade {
		get;
		set;
	}
	
	public eTower.TowerType Type {
		get;
		set;
	}
}
