// Stand-in for HSBColor (the hue/saturation/brightness colour struct from the Unify Community wiki): only the
// members that 010 calls (AnimatedHSBColor), written from its caller. All four channels run from 0 to 1.
// Lerp turns the hue the short way round the colour wheel; when one end is grey or black its hue (and for
// black its saturation) means nothing, so the other end's is used and only brightness and saturation blend.
using UnityEngine;

public struct HSBColor
{
	private float h;
	private float s;
	private float b;
	private float a;

	private HSBColor(float h, float s, float b, float a)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public static HSBColor FromColor(Color color)
	{
		float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
		float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
		float chroma = max - min;
		float hue = 0f;
		if (chroma > 0f)
		{
			if (max == color.r)
				hue = (color.g - color.b) / chroma;
			else if (max == color.g)
				hue = (color.b - color.r) / chroma + 2f;
			else
				hue = (color.r - color.g) / chroma + 4f;
			hue /= 6f;
			if (hue < 0f)
				hue += 1f;
		}
		return new HSBColor(hue, max > 0f ? chroma / max : 0f, max, color.a);
	}

	public static HSBColor Lerp(HSBColor from, HSBColor to, float t)
	{
		float h1 = from.h, s1 = from.s, h2 = to.h, s2 = to.s;
		if (from.b <= 0f) { h1 = h2; s1 = s2; }
		else if (from.s <= 0f) h1 = h2;
		if (to.b <= 0f) { h2 = h1; s2 = s1; }
		else if (to.s <= 0f) h2 = h1;

		float turn = h2 - h1;
		if (turn > 0.5f) turn -= 1f;
		else if (turn < -0.5f) turn += 1f;
		float hue = h1 + turn * t;
		hue -= Mathf.Floor(hue);

		return new HSBColor(hue, s1 + (s2 - s1) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
	}

	public Color ToColor()
	{
		float chroma = b * s;
		float sector = (h - Mathf.Floor(h)) * 6f;
		float x = chroma * (1f - Mathf.Abs(sector % 2f - 1f));
		float r = 0f, g = 0f, bl = 0f;
		switch ((int)sector % 6)
		{
			case 0: r = chroma; g = x; break;
			case 1: r = x; g = chroma; break;
			case 2: g = chroma; bl = x; break;
			case 3: g = x; bl = chroma; break;
			case 4: r = x; bl = chroma; break;
			default: r = chroma; bl = x; break;
		}
		float m = b - chroma;
		return new Color(r + m, g + m, bl + m, a);
	}
}
