/*
 * Defers resource loading behind a proxy object. An active proxy is registered with the
 * ResourceManager scheduler, and when OnLoadScheduledResource runs, the proxy is destroyed and
 * OnLoadResource is sent to this GameObject. An inactive or missing proxy sends the message at
 * once.
 */
using UnityEngine ;

public class TraitDelayLoading : PoolableComponent, IResourceLoadable {
	GameObject proxy = null ;
	bool scheduled = false ;

	public void Begin(GameObject proxy) {
		Begin(proxy, false) ;
	}

	public void Begin(Transform proxyTransform, bool loadingDone) {
		Begin(proxyTransform == null ? null : proxyTransform.gameObject, loadingDone) ;
	}

	public void Begin(GameObject proxy, bool loadingDone) {
		// When loading is already done, the proxy is only destroyed and no OnLoadResource message
		// is sent.
		if(loadingDone && proxy != null) {
			Destroy(proxy) ;
			return ;
		}

		this.proxy = proxy ;

		if(proxy != null && proxy.activeSelf) {
			TraitVisibility visibility = proxy.GetComponent<TraitVisibility>() ;
			if(visibility == null)
				visibility = proxy.GetComponentInChildren<TraitVisibility>() ;

			scheduled = true ;
			ResourceManager.Instance.AddToScheduler(this, gameObject, visibility, null, ResourceManager.SchedulePolicy.Default) ;
		}else { // proxy가 없으면 즉시 로딩
			if(proxy != null)
				Destroy(proxy) ;

			SendMessage("OnLoadResource", SendMessageOptions.DontRequireReceiver) ;
		}
	}

	public void OnLoadScheduledResource(object userData) {
		scheduled = false ;
		if(proxy != null)
			Destroy(proxy) ;



		SendMessage("OnLoadResource", SendMessageOptions.DontRequireReceiver) ;
	}

	/// <summary>
	/// The scheduled flag ensures that returning to the pool only unregisters a load that is still
	/// pending.
	/// </summary>
	protected override void OnFreePool() {
		if(scheduled){
			ResourceManager.Instance.RemoveFromScheduler(this) ;
			scheduled = false ;
		}
	}

	public void LoadImmediately(){
		if( scheduled )
			ResourceManager.Instance.LoadImmediately(this) ;
	}
}
