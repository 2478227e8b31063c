/*
 * An inspector-editable list of defence groups that also runs in edit mode.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class DefencesGroupCollection : MonoBehaviour {
	public List<DefencesGroup> DefencesGroups;
}
