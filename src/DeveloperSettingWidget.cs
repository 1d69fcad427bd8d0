using UnityEngine;

/// <summary>
/// Edits screen and loading settings held locally and writes them to local data and to GameConfig
/// only on save.
/// </summary>
public class DeveloperSettingWidget : PopupBaseType1
{
	private int screenResMode;
	private int screenWidth;
	private bool loadAsync;
	private bool keepAlive;

	/// <summary>
	/// Called when the object is being instantiated.
	/// </summary>
	protected override void Start ()
	{
		base.Start();
		SetupViewTransform( transform.Find( "View" ) );
	}

	protected override void OnUpdateView()
	{
		// loaded screen resolution
		viewTransform.Find( "Setting/ResMode/Res" ).GetComponent<UILabel>().text = Screen.width + "x" + Screen.height;

		// screen resolution mode. Windowed or Fullscreen
		screenResMode = GameConfig.CurrentSetting.ScreenResMode;
		// The toggle named after the mode index starts checked; the grid children must be named by
		// mode index.
		viewTransform.Find( "Setting/ResMode/Grid/" + screenResMode.ToString() + "/Box" ).GetComponent<UIToggle>().startsActive = true;

		// the width size in windowed mode
		if ( screenResMode == (int)DataStorage.ScreenResolutionMode.Custom )
		{
			viewTransform.Find( "Setting/ResMode/Input" ).GetComponent<UIInput>().Set( GameConfig.CurrentSetting.ScreenWidth.ToString() );
			screenWidth = GameConfig.CurrentSetting.ScreenWidth;
		}
		else
		{
			viewTransform.Find( "Setting/ResMode/Input" ).GetComponent<UIInput>().Set( Screen.width.ToString() );
			screenWidth = Screen.width;
		}

		// load assetbundle asynchronously
		loadAsync = GameConfig.CurrentSetting.AsyncLoading;
		viewTransform.Find( "Setting/LoadAsync/Grid/1/Box" ).GetComponent<UIToggle>().startsActive = loadAsync;

		// The way of quit application
		keepAlive = GameConfig.CurrentSetting.KeepAlive;
		viewTransform.Find( "Setting/KeepAlive/Grid/1/Box" ).GetComponent<UIToggle>().startsActive = keepAlive;
	}

	/// <summary>
	/// Close this widget and active indicator.
	/// </summary>
	public void OnClickClose()
	{
		if ( !IsExpanded() )
			return;

		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	/// <summary>
	/// Save all settings and apply.
	/// </summary>
	public void OnClickSave()
	{
		PlayerLocalData localData = ManagerBase<DataManager>.Instance.GetLocal();

		int parsedWidth;
		// Non-numeric input is ignored and the previous width is kept; zero or negative values are
		// not rejected.
		if ( int.TryParse( viewTransform.Find( "Setting/ResMode/Input" ).GetComponent<UIInput>().value, out parsedWidth ) )
			screenWidth = parsedWidth;
		
		// Each value goes to local storage and the live config alike so both agree; no resolution
		// change is applied here.
		localData.SetData( PlayerLocalData.Key.Setting_ScreenResolutionMode, screenResMode );
		GameConfig.CurrentSetting.ScreenResMode = screenResMode;

		localData.SetData( PlayerLocalData.Key.Setting_ScreenWidth, screenWidth );
		GameConfig.CurrentSetting.ScreenWidth = screenWidth;

		localData.SetData( PlayerLocalData.Key.Setting_AsyncLoading, loadAsync );
		GameConfig.CurrentSetting.AsyncLoading = loadAsync;

		localData.SetData( PlayerLocalData.Key.Setting_KeepAlive, keepAlive );
		GameConfig.CurrentSetting.KeepAlive = keepAlive;

		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	// Called when back button is pressed.
	void OnNavigateBack()
	{
		OnClickClose();
	}

	/// <summary>
	/// Called when the resolution mode is pressed.
	/// <para>parse from assigned index.</para>
	/// </summary>
	public void OnClickResolutionMode( string index )
	{
		if ( !IsExpanded() )
			return;

		// Only the toggle that turns on updates the mode, so the off event from the old toggle
		// does not overwrite it.
		if ( UIToggle.current.value )
			screenResMode = int.Parse( index );
	}

	/// <summary>
	/// Called when the load async status is pressed.
	/// </summary>
	public void OnClickLoadAsync()
	{
		if ( !IsExpanded() )
			return;

		loadAsync = UIToggle.current.value;
	}

	public void OnClickKeepAlive()
	{
		if ( !IsExpanded() )
			return;

		keepAlive = UIToggle.current.value;
	}
}
