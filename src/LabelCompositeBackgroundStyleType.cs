/// <summary>
/// Background styles for a composite label. GOLD is zero, so it is the default value.
/// </summary>
public enum LabelCompositeBackgroundStyleType
{
	GOLD,
	MITHRIL,
	START_BATTLE,
	STANDART
}
