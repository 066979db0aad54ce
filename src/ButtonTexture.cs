/*
 * Holds the normal, hover and active textures for one button.
 */
using UnityEngine;

[System.Serializable]
public class ButtonTexture{
	public Texture normal;
	public Texture hover;
	public Texture active;
}
