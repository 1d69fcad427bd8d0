/// <summary>
/// Receives a callback with caller-supplied userData once a scheduled resource is loaded.
/// </summary>
public interface IResourceLoadable
{
	void OnLoadScheduledResource(object userData);
}
