using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween
{
	/// <summary>
	/// Explicit values start at 1, so 0 means no space set.
	/// </summary>
	public enum TweenSpace
	{
		/// <summary>
		/// Локальная система координат.
		/// </summary>
		Local = 1,

		/// <summary>
		/// Глобальная система координат, в смысле аркадной коробки, 
		/// если будет потом необходимость видоизменить это понятие. Например, при создании 
		/// игры по Dungeon-keeper, то глобальной системой будет карта данжа.
		/// </summary>
		Global = 2
	}
}
