/*
 * Shows the core's health as noise: every four seconds a new texture is drawn, and its share of
 * black pixels grows with the health the GameMaster has lost. Each enemy that touches the core
 * lowers that health by its damage and is destroyed. The GameMaster is looked up by name in Start,
 * so an object named _GameMaster must be in the scene.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer)), RequireComponent(typeof(BoxCollider2D))]
public class CoreBehaviour : MonoBehaviour 
{
	private GameMaster gameMaster;       // Game master reference
	private SpriteRenderer spriteRenderer;
	private bool changeColor;

	public int Resolution = 50;
	// Use this for initialization
	void Start () 
	{
		changeColor = true;
		gameMaster = GameObject.Find ("_GameMaster").GetComponent <GameMaster>();
		spriteRenderer = GetComponent <SpriteRenderer>();
		StartCoroutine (SetCoreColor ());
	}

	/// <summary>
	/// Runs while changeColor is true. made keeps the sprite created in the last cycle so that it
	/// and its texture can be destroyed in the next one.
	/// </summary>
	private IEnumerator SetCoreColor()
	{
		Sprite made = null;
		while (changeColor) 
		{
			// The picture made in the last cycle is released before a new one replaces it.
			if (made != null)
			{
				Destroy (made.texture);
				Destroy (made);
			}
			spriteRenderer.sprite = Resources.Load<Sprite> ("Sprites/Core");
			Texture2D tex = new Texture2D (Resolution, Resolution);
			for (int y = 0; y < tex.height; y++) 
			{
				for (int x = 0; x < tex.width; x++)
				{
					// Random.Range with ints excludes its top value, so the roll is 0 to 100. With
					// MaxHealth 100 and Health 75, the rolls 0 to 24 turn black, which is about a
					// quarter of the pixels.
					if (Random.Range (0, 101) < gameMaster.MaxHealth - gameMaster.Health)
					{
						tex.SetPixel (x, y, Color.black);
					} 
					else
					{
						tex.SetPixel (x, y, Color.white);
					}
				}
			}
			tex.Apply ();
			made = spriteRenderer.sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
			yield return new WaitForSeconds (4);
		}
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.tag == "Enemy") 
		{
			gameMaster.Health -= collision.gameObject.GetComponent <EnemyBehaviour>().Enemy.Damage;

			Destroy (collision.gameObject);
			Debug.Log ("Enemy was destoryed!");
		}
	}
}
