namespace Assets.ArgoFramework.Scripts.Core.Tween
{
	public enum TweenType
	{
		/// <summary>
		/// Undefined means no tween kind; order matters if values are stored.
		/// </summary>
		Undefined,

		// MonoBehavior tweens
		Move,
		MoveLocal,
		Alpha,
		Scale,
		Size2D,
		Audio,
		Color,
		Rotation,
		RotationLocal,
		MoveRectPosition,

		// Mass shapes tweens.
		ShortestRotation,
		ShortestRotationLocal,

		// Number - based tweens.
		FloatNumber,
		IntNumber,

		// Camera tweens
		CameraOrthoSize
	}
}
