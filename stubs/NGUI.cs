// Plain stand-in for the NGUI widgets the game uses; nothing is drawn. UILabel measures its text by
// a simple wrap rule: a character is half the font size wide, a line wraps at width, and each line
// is fontSize high.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text;
	public int width = 400, fontSize = 32;

	public Vector2 localSize
	{
		get
		{
			int perLine = width * 2 / fontSize, lines = 0, longest = 0;
			foreach (string line in (text ?? string.Empty).Split('\n'))
			{
				lines += System.Math.Max(1, (line.Length + perLine - 1) / perLine);
				longest = System.Math.Max(longest, System.Math.Min(line.Length, perLine));
			}
			return string.IsNullOrEmpty(text) ? new Vector2(0, 0) : new Vector2(longest * fontSize / 2, lines * fontSize);
		}
	}
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1;
	public bool pixelPerfect;
	public void MakePixelPerfect() { pixelPerfect = true; }
}

public class UITweener : MonoBehaviour
{
	public bool playing, forward;
	public void ResetToBeginning() { playing = false; }
	public void Play(bool forward)
	{
		this.forward = forward;
		playing = true;
	}
}

public class TweenAlpha : UITweener { }
public class TweenPosition : UITweener { }
