/*
 * Holds one biome's tiles, sky, clouds and start distance; Unity's integer Random.Range excludes
 * its maximum, so the pickers can draw any index.
 */
using UnityEngine;

public enum BiomeType { Grassland, Forest, Snow }

public class Biome : GameClass {

	public BiomeType biomeType;
	public Background blendBackground;
	public Background[] backgrounds;
	public double backgroundDistance;
	public Sprite sky;
	public Cloud[] clouds;

	public Background GetRandomBackground(){
		return backgrounds [Random.Range (0, backgrounds.Length)];
	}

	public Cloud GetRandomCloud(){
		return clouds [Random.Range (0, clouds.Length)];
	}

}
