/*
 * Sizeable model that returns alignment positions, either for a given widget list or without one.
 */
using System.Collections.Generic;
using UnityEngine;
public interface IAlignModel : ISizeable
{
	List<Vector3> GetAlignPositions(List<GameObject> alignWidges);

	List<Vector3> GetAlignPositions();
}
