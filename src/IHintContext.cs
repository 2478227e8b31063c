/// <summary>
/// Hint context that checks whether it is equal to another hint context.
/// </summary>
public interface IHintContext
{
	bool IsEqualsContext(IHintContext obj);
}
