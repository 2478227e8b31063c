/// <summary>
/// Actions a proxy collider accepts, including drags locked to one axis.
/// </summary>
public enum ProxyColliderActions
{
	CLICK,
	PRESS,
	DRAG,
	ONLY_VERTICAL,
	ONLY_HORIZONTAL,
	ONLY_VERTICAL_START_DRAG,
	ONLY_HORIZONTAL_START_DRAG
}
