/*
 * Draws a health bar for the enemy on the parent object and redraws it on each hit. The bar is
 * shown only while health is below maximum and not negative, and is hidden otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class HealthBar : MonoBehaviour 
{
	public int TextureWidth;
	public int TextureHeight;

	private EnemyBehaviour enemyBehaviour;
	private SpriteRenderer spriteRenderer;
	private Texture2D texture;

	// Use this for initialization
	void Start () 
	{
		enemyBehaviour = GetComponentInParent <EnemyBehaviour>();
		spriteRenderer = GetComponent <SpriteRenderer>();
		texture = new Texture2D (TextureWidth, TextureHeight);
		// The handler is attached in Start, so hits that happen before Start runs do not redraw
		// the bar.
		enemyBehaviour.EnemyHitted += EnemyBehaviour_EnemyHitted;
	}
	
	private void EnemyBehaviour_EnemyHitted(object sender, System.EventArgs e)
	{
		if (enemyBehaviour.Enemy.Health < enemyBehaviour.Enemy.MaxHealth && enemyBehaviour.Enemy.Health >= 0)
		{
			MakeTexture ();
			// The sprite made on the last hit is released; the new one shows the same texture.
			if (spriteRenderer.sprite != null && spriteRenderer.sprite.texture == texture)
			{
				Destroy (spriteRenderer.sprite);
			}
			spriteRenderer.sprite = Sprite.Create (this.texture, new Rect (0, 0, TextureWidth, TextureHeight), new Vector2 (0.5f, 0.5f));
			spriteRenderer.enabled = true;
		}
		else
		{
			spriteRenderer.enabled = false;
		}
	}

    /// <summary>
    /// Fills columns from the left in green for the health fraction and the rest in red. With width
    /// 50 and 30 of 40 health, 37.5 truncates to 37 green columns, leaving 13 red.
    /// </summary>
    private void MakeTexture()
    {
        float healthPart = (float)enemyBehaviour.Enemy.Health / enemyBehaviour.Enemy.MaxHealth;
        float greenTexturePart = TextureWidth * healthPart;
        // At zero health no green block is written and the whole width turns red.
        if(greenTexturePart > 0)
        {
            Color[] greenColors = new Color[(int)(greenTexturePart * TextureHeight)];
            for(int i = 0; i < greenColors.Length; i++)
            {
                greenColors[i] = Color.green;
            }
            texture.SetPixels(0, 0, (int)greenTexturePart, TextureHeight, greenColors);
        }
        int redTexturePart = TextureWidth - (int)greenTexturePart;
        Color[] redColors = new Color[redTexturePart * TextureHeight];
        for(int i = 0; i < redColors.Length; i++)
        {
            redColors[i] = Color.red;
        }
        texture.SetPixels((int)greenTexturePart, 0, redTexturePart, TextureHeight, redColors);
        texture.Apply();
    }
}
