/*
 * Lists the easing curves. Undefined comes first, so it is the default zero value. Linear follows,
 * then ten families (Quad, Expo, Cubic, Quart, Quint, Circ, Sine, Elastic, Bounce, Back), each in
 * Out, In, InOut and OutIn form, with EndValue last.
 */
namespace Assets.ArgoFramework.Scripts.Core.Tween
{
	/// <summary>
	/// Типы расчета значения.
	/// </summary>
	public enum EaseType
	{
		Undefined,
		Linear,
		QuadOut,
		QuadIn,
		QuadInOut,
		QuadOutIn,
		ExpoOut,
		ExpoIn,
		ExpoInOut,
		ExpoOutIn,
		CubicOut,
		CubicIn,
		CubicInOut,
		CubicOutIn,
		QuartOut,
		QuartIn,
		QuartInOut,
		QuartOutIn,
		QuintOut,
		QuintIn,
		QuintInOut,
		QuintOutIn,
		CircOut,
		CircIn,
		CircInOut,
		CircOutIn,
		SineOut,
		SineIn,
		SineInOut,
		SineOutIn,
		ElasticOut,
		ElasticIn,
		ElasticInOut,
		ElasticOutIn,
		BounceOut,
		BounceIn,
		BounceInOut,
		BounceOutIn,
		BackOut,
		BackIn,
		BackInOut,
		BackOutIn,

		EndValue
	}
}
