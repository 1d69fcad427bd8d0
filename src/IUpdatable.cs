/// <summary>
/// Single-method contract for objects driven by an Update call.
/// </summary>
public interface IUpdatable
{
	void Update();
}
