/*
 * Holds one beam tower stat set, covering damage bounds, range, fire rate, light and shadow ignore
 * values and on-hit resistance reduction. It has the same constructor-then-settable-properties
 * shape as AlchemyTowerUpgrade.
 */
using UnityEngine;

public class BeamTowerUpgrade {
	public BeamTowerUpgrade(int minDamage, int maxDamage, float range, float fireRate, int lightIgnore, int shadowIgnore, int onHitResReduction) {
		MinDamage = minDamage;
		MaxDamage = maxDamage;
		Range = range;
		FireRate = fireRate;
		LightIgnore = lightIgnore;
		ShadowIgnore = shadowIgnore;
		OnHitResReduction = onHitResReduction;
	}

	public int MinDamage { get; set; }
	public int MaxDamage { get; set; }
	public float Range { get; set; }
	public float FireRate { get; set; }
	public int LightIgnore { get; set; }
	public int ShadowIgnore { get; set; }
	public int OnHitResReduction { get; set; }
}
