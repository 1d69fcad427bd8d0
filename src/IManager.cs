/// <summary>
/// Manager lifecycle of Awake and Start, then separate unloads for indoor, outdoor, town and
/// whole-game state.
/// </summary>
public interface IManager
{
	void Awake();
	void Start();
	void UnloadIndoor();
	void UnloadOutdoor();
	void UnloadTown();
	void UnloadGame();
}
