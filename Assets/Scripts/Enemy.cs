/*
 * Holds one enemy's stats. Only Health reports changes through PropertyChanged, so listeners hear
 * health changes but not edits to the other stats.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Enemy : INotifyPropertyChanged {

	private int health;
	private int maxHealth;
	private int damage;
	private float speed;
	private int healthRegen;
	private int armor;
	private int lightResistance;
	private int shadowResistance;
	private eEnemy.EnemyType type;
		
	public int Health
	{
		get { return this.health; }
		set { this.health = value; ValueChanged("Health"); }
	}

	public bool IsAlive
	{
		// Zero or negative health counts as dead.
		get { return this.health > 0; }
	}

	public int MaxHealth
	{
		get { return this.maxHealth; }
		set { this.maxHealth = value; }
	}

	public int Damage
	{
		get { return this.damage; }
		set { this.damage = value; }
	}

	public float Speed
	{
		get { return this.speed; }
		set { this.speed = value; }
	}

	public int HealthRegen
	{
		get { return this.healthRegen; }
		set { this.healthRegen = value; }
	}

	public int Armor
	{
		get { return this.armor; }
		set { this.armor = value; }
	}

	public int LightResistance
	{
		get { return this.lightResistance; }
		set { this.lightResistance = value; }
	}

	public int ShadowResistance
	{
		get { return this.shadowResistance; }
		set { this.shadowResistance = value; }
	}

	public eEnemy.EnemyType Type
	{
		get { return this.type; }
		set { this.type = value; }
	}

	/// <summary>
	/// Health and MaxHealth both start at the given value. Health is set through its property, but
	/// no handler can be attached yet, so that first change notifies no one.
	/// </summary>
	public Enemy (int health, int damage, int healthRegen, int armor, int lightResistance, int shadowResistance, float speed, eEnemy.EnemyType type) 
	{
		this.Health = health;
		this.MaxHealth = health;
		this.Damage = damage;
		this.HealthRegen = healthRegen;
		this.Armor = armor;
		this.LightResistance = lightResistance;
		this.ShadowResistance = shadowResistance;
		this.Speed = speed;
		this.Type = type;
	}

	public event PropertyChangedEventHandler PropertyChanged;
	
	/// <summary>
	/// Raises PropertyChanged with the property name and does nothing when no handler is
	/// subscribed.
	/// </summary>
	void ValueChanged (string property)
	{
		if (PropertyChanged != null)
		{
			PropertyChanged (this, new PropertyChangedEventArgs(property));
		}
	}
}
