/*
 * Holds a tile's texture kind as an enum that defaults to Empty, and exposes that kind's integer
 * value as Index.
 */
using UnityEngine;

public class TileType
{
	public enum eTexture
	{
		Empty = 0,
		Path = 1,
		PathStart = 2,
		TowerSpot = 3,
	}
	
	/// <summary>
	/// Index casts the enum to its underlying number, so Path gives 1 and TowerSpot gives 3.
	/// </summary>
	public int Index
	{
		get{ return (int)TextureType;}
	}
	
	private eTexture textureType;
	public eTexture TextureType 
	{
		get {return textureType;}
		set {textureType=value;}
	}
	
	public TileType()
	{
		TextureType=eTexture.Empty;
	}
	
	public TileType(eTexture textureType)
	{
		TextureType = textureType;
	}
	
}
