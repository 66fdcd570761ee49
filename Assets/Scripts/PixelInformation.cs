using UnityEngine;

/// <summary>
/// Holds the information relevant to each individual pixel that the radar draws on the minimap
/// </summary>
public class PixelInformation
{
    /// <summary>
    /// Both values are set once in the constructor and cannot be changed from outside, because the
    /// setters are private.
    /// </summary>
    Vector2 position;
    Color pixelColor;

    public PixelInformation(Vector2 position, Color pixelColor)
    {
        this.Position = position;
        this.PixelColor = pixelColor;
    }

    public Vector2 Position
    {
        get { return this.position; }
        private set { this.position = value; }
    }

    public Color PixelColor
    {
        get { return this.pixelColor; }
        private set { this.pixelColor = value; }
    }
}
