/*
 * Maps between float indices and 2D positions in a sequence, and gives the borders for a count.
 */
using UnityEngine;
public interface ISequenceBordersModel
{
	BordersRect GetBorders(int count);

	Vector2 GetPositionByIndex(float index);

	int GetIndexByPosition(Vector2 position);

	Vector2 GetTweakingPosition(Vector2 position);
}
