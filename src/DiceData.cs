/*
 * Holds a die's name, byte height map, exterior and interior colours and type byte; the height map
 * is passed in or sampled from a texture's greyscale.
 */
using UnityEngine;

public class DiceData  {
	public string name;
	public byte[,] hMap;
	public Color exter;
	public Color inter;
	public byte type;
	public DiceData(string name, byte[,] hMap, Color exter, Color inter, byte type){
		this.name = name;
		this.hMap = hMap;
		this.exter = exter;
		this.inter = inter;
		this.type = type;
	}
	public DiceData(string name, Texture2D texture, Color exter, Color inter, byte type){
		this.name = name;
		hMap = new byte[texture.width,texture.height];
		this.exter = exter;
		this.inter = inter;
		this.type = type;
		for(int y = 0; y < texture.height; y++) {
			for(int x = 0; x < texture.width; x++) {
				// Greyscale 0..1 scales to 0..255 and truncates, so 0.5 gives 127.
				hMap[x,y] = (byte)(texture.GetPixel(x, y).grayscale*255);
			}
		}
	}
}
