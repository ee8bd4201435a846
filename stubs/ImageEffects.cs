// Plain stand-ins for Unity's image effects ScreenOverlay and Vignetting: they hold the values the
// scripts set; nothing is drawn.
using UnityEngine;

public class ScreenOverlay : MonoBehaviour
{
	public enum OverlayBlendMode { Additive, ScreenBlend, Multiply, Overlay, AlphaBlend }
	public OverlayBlendMode blendMode = OverlayBlendMode.Overlay;
	public float intensity = 1;
	public Texture2D texture;
}

public class Vignetting : MonoBehaviour
{
	public float intensity, chromaticAberration;
}
