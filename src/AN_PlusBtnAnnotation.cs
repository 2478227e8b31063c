/// <summary>
/// Names three annotation choices: none, a bubble, or inline.
/// </summary>
public enum AN_PlusBtnAnnotation
{ 
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}
