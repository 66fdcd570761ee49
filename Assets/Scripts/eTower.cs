/*
 * Enumerates tower kinds and their upgrade options as nested enums, with no behaviour of their
 * own.
 */
using UnityEngine;

public class eTower {

	public enum TowerType
	{
		BeamTower,
		HunterTower,
		AlchemyTower,
		GoldMine
	}

	public enum UpgradeType
	{
		Basic,
		LightBeam,
		ShadowBeam,
		SupressingBeam,
		Crossbow,
		Balista,
		Catapult,
		Poison,
		Weakening,
		Charming
	}

}
