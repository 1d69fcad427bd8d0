/// <summary>
/// Lets an object be locked or unlocked and report whether it is locked.
/// </summary>
public interface ILockable
{
	void Lock(bool locked);
	bool IsLocked();
}
