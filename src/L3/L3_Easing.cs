/*
 * Holds easing curves as shared delegates that map elapsed time t in 0..d to a value moving from b
 * by c; L3_MonoBehaviour calls them each frame and once more at t = d for the end value.
 */
using System;

/// <summary>
/// イージング関数 (t: 経過時間, b: 開始の値, c: 変化量, d: 時間)
/// </summary>
public static class L3_Easing
{
	public static readonly Func<float, float, float, float, float> Linear = (t, b, c, d) =>
	{
		return c * t / d + b;
	};

	public static readonly Func<float, float, float, float, float> QuadraticIn = (t, b, c, d) =>
	{
		t /= d;
		return c * t * t + b;
	};

	public static readonly Func<float, float, float, float, float> QuarticIn = (t, b, c, d) =>
	{
		t /= d;
		return c * t * t * t * t + b;
	};

	public static readonly Func<float, float, float, float, float> QuarticOut = (t, b, c, d) =>
	{
		t = t / d - 1f;
		return -c * (t * t * t * t - 1f) + b;
	};

	public static readonly Func<float, float, float, float, float> QuinticIn = (t, b, c, d) =>
	{
		t /= d;
		return c * t * t * t * t * t + b;
	};

	public static readonly Func<float, float, float, float, float> QuinticOut = (t, b, c, d) =>
	{
		t = t / d - 1f;
		return c * (t * t * t * t * t + 1f) + b;
	};

	/// <summary>
	/// b から b + c まで跳ね上がって b に戻る（前半 QuinticOut、後半 QuinticIn）。揺れ用
	/// </summary>
	public static readonly Func<float, float, float, float, float> QuinticJump = (t, b, c, d) =>
	{
		// p goes 0 to 1 and back to 0 over d; for example, t = d/4 gives p 0.5, q -0.5 and result
		// b + 0.96875c.
		float p = 1f - Math.Abs(2f * t / d - 1f);
		float q = p - 1f;
		return c * (q * q * q * q * q + 1f) + b;
	};
}
