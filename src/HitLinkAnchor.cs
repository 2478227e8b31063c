/// <summary>
/// Nine anchor points on a rectangle: the corners, the edge centers and the center.
/// </summary>
public enum HitLinkAnchor
{
	RightTop,
	CenterTop,
	LeftTop,
	RightBottom,
	CenterBottom,
	LeftBottom,
	LeftCenter,
	RightCenter,
	Center
}
