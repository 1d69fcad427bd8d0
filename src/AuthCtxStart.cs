/*
 * Runs the full login handshake as the context passed to the network manager: DS account auth,
 * town booking, TS auth, then the login-visit ack that restores the avatar's spot and configures
 * the town. After DS auth it records the account level. While the frontend menu is showing, it
 * hands control to FrontendSceneMain.ContinueToLoadAssets instead of booking the town. House
 * access depends on the avatar level reaching the HouseEnter permit level. The townID and
 * authRetry fields carry state between callbacks, and each failure branch releases the auth
 * sessions before passing the ack to PayloadJobDispatcher.
 */
using System.Collections;
using UnityEngine;

public class AuthCtxStart : IAuthContext
{
	protected QuavaRix.ConnectionMode connectionMode;
	/// <summary>
	/// Set from the DS auth ack and read by every later step; zero sends TS auth to the avatar
	/// scene.
	/// </summary>
	private long townID;
	/// <summary>
	/// Counts DuplicatedSession answers to TS auth so that only one reconnect is attempted.
	/// </summary>
	private int authRetry;

	public string nickname;

	/// <summary>
	/// Private so that a connection mode must always be supplied.
	/// </summary>
	private AuthCtxStart() { }

	public AuthCtxStart(QuavaRix.ConnectionMode connectionMode)
	{
		this.connectionMode = connectionMode;
	}

	public long UserID { get { return GameManager.Account.UserID; } }
	public long AvatarID { get { return GameManager.Account.AvatarID; } }
	public long TownID { get { return townID; } }

	public QuavaRix.ConnectionMode ConnectionMode { get { return connectionMode; } }

	public void OnDSDisconnected()
	{
	}

	public void OnDSAccountAuthAck(QuavaRix.DSAccountAuthAck po)
	{
		// Stored even when null, replacing any earlier value; the notice job runs only when
		// maintenance info is present.
		ManagerBase<DataManager>.Instance.SetMaintenance(po.Maintenance);
		if (po.Maintenance != null)
		{
			JobHelper.Run(Jobs.ApplyMaintenanceNoti(po.Maintenance));
		}

		if (po.Result == QuavaRix.DSAccountAuthResult.Succeed)
		{
			townID = po.MyTownId;
			// Set before either branch below, so both the frontend asset load and the town booking
			// see the new level.
			GameManager.Account.Level = po.LevelPoint;
			if(GameManager.CurrentScene == SceneType.FrontendMenu)
			{
				// On the frontend menu the town is not booked here; this context is handed to
				// FrontendSceneMain.ContinueToLoadAssets instead.
				GameManager.SceneMain.GetComponent<FrontendSceneMain>().ContinueToLoadAssets(this);
			}
			else
			{
				NetworkHelper.SendTownBooking(townID, this);
			}
		}
		else
		{
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();

			PayloadJobDispatcher.OnDSAccountAuthAck(po);
		}
	}

	public void OnDSTownBookingAck(QuavaRix.DSTownBookingAck po)
	{
		if (po.Result == QuavaRix.DSTownBookingResult.Succeed)
		{
			// Passing this context routes the TS auth ack back to this instance, where townID is
			// still held.
			ManagerBase<NetworkManager>.Instance.BeginTSAuthSession(po.TownServerIp, po.TownServerPort, this);
		}
		else
		{
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();

			PayloadJobDispatcher.OnDSTownBooking(po);
		}
	}

	public void OnTSDisconnected()
	{
	}

	public void OnTSAccountAuthAck(QuavaRix.TSAccountAuthAck po)
	{
		// Tested before the result, so a zero town id always leads to the avatar scene.
		if (townID == 0)
		{
			SceneHelper.LoadAvatarScene();
		}
		else if (po.Result == QuavaRix.TSAccountAuthResult.Succeed)
		{
			FunplusAdapter.TraceLogin();
			JobHelper.Push(Jobs.VisitTown(AvatarID, townID, po.SessionId, false, this));
		}
		else if (po.Result == QuavaRix.TSAccountAuthResult.DuplicatedSession && authRetry < 1)
		{
			// Example: the first DuplicatedSession raises authRetry from 0 to 1 and schedules
			// WaitAndReconnect(1); a second one fails authRetry < 1 and takes the failure branch.
			authRetry++;
			JobHelper.Push(Jobs.WaitAndReconnect(authRetry, this));
		}
		else
		{
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();

			PayloadJobDispatcher.OnTSAccountAuth(po);
		}
	}

	public void OnAvatarRegisterAck(QuavaRix.AvatarRegisterAck po)
	{
		if (po.Result == QuavaRix.AvatarRegisterResult.Succeed)
		{
			FunplusAdapter.TraceRoleBuild();
			FunplusAdapter.SetNewUser(po.AvatarId.ToString());
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();
			// A new instance of this class is used, so townID and authRetry start again from zero
			// for the post-register login.
			ManagerBase<NetworkManager>.Instance.BeginDSAuthSession(new AuthCtxStart(QuavaRix.ConnectionMode.AfterRegister));
		}
		else
		{
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();

			PayloadJobDispatcher.OnAvatarRegister(po);
		}
	}

	public void OnAvatarUnregisterAck(QuavaRix.AvatarUnregisterAck po)
	{
	}

	public IEnumerator OnAvatarTownLoginVisitAck(QuavaRix.AvatarTownLoginVisitAck po)
	{
		if (po.Result == QuavaRix.AvatarTownLoginVisitResult.Succeed)
		{
			// Sessions are released once town data arrives; the rest uses the returned bags.
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();
			FunplusAdapter.TraceRoleLogin(po.AvatarBag.AvatarMoney.Crystal);
			JobHelper.Run(Jobs.ApplyMyData(po.AvatarBag, townID));

			QuavaRix.TownBag townBag = po.TownBag;

			IJob postJob = null;
			// A house counts only if it exists and the avatar level reaches the HouseEnter permit
			// level; for example, level 5 against a permit level of 5 qualifies, but level 4 does
			// not.
			bool hasHouse = (townBag.House != null && ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.HouseEnter));
			AgentLocation spawnLoc = null;
			// While a tutorial is pending, spawnLoc stays null and the town starts outdoors.
			if (ManagerBase<CutsceneManager>.Instance.HasTutorial() == false)
			{
				// Defaults when nothing was saved are: in my town, empty building type, id 0, zero
				// position and angle. An empty type matches no branch, so spawnLoc stays null.
				bool inMyTown = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.AvatarLoc_InMyTown, true);
				string buildingType = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.AvatarLoc_BuildingType, string.Empty);
				long buildingID = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.AvatarLoc_BuildingID, (long)0);
				Vector2 position = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.AvatarLoc_Position, Vector2.zero);
				float angle = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.AvatarLoc_Angle, (float)0);

				// A qualifying house with a Rarely login frequency overrides the saved spot and
				// places the avatar in the house without a target position.
				if (hasHouse && ManagerBase<DataManager>.Instance.GetMyAvatar().LoginFreq == QuavaRix.LoginFreq.Rarely)
				{
					spawnLoc = new AgentLocation()
					{
						indoor = true,
						buildingID = new InstanceID(IdentifierType.House, 0),
						interiorID = new InstanceID(IdentifierType.HouseInterior, 0),
					};
					postJob = new VisitHouseJob(true, null);
				}
				else if (inMyTown)
				{
					// Saved types are compared with enum member names; if the building is gone or
					// fails its check, spawnLoc stays null and the spawn is outdoors.
					if (buildingType == IdentifierType.House.ToString())
					{
						if (hasHouse)
						{
							spawnLoc = new AgentLocation()
							{
								indoor = true,
								buildingID = new InstanceID(IdentifierType.House, 0),
								interiorID = new InstanceID(IdentifierType.HouseInterior, 0),
								targetPos = new Reactive.TargetPos(position.x, position.y),
								targetAngle = angle,
							};
							postJob = new VisitHouseJob(true, null);
						}
					}
					else if (buildingType == IdentifierType.Shop.ToString())
					{
						// A null shop list is treated as no match; otherwise this takes the first
						// shop whose ShopNo equals the saved id.
						QuavaRix.Shop shop = (townBag.ShopList == null) ? null : townBag.ShopList.Find(obj => obj.ShopNo == buildingID);
						if (shop != null && BlueprintStorage.Instance.Tables.Shop[shop.ShopRef].Dummy == false)
						{
							spawnLoc = new AgentLocation()
							{
								indoor = true,
								interiorID = new InstanceID(IdentifierType.ShopInterior, buildingID),
								buildingID = new InstanceID(IdentifierType.Shop, buildingID),
								targetPos = new Reactive.TargetPos(position.x, position.y),
								targetAngle = angle,
							};
							postJob = new VisitBuildingJob(spawnLoc.buildingID, true, null);
						}
					}
					else if (buildingType == IdentifierType.Aquarium.ToString())
					{
						if (townBag.Aquarium != null && townBag.Aquarium.State == QuavaRix.AquariumState.Normal)
						{
							spawnLoc = new AgentLocation()
							{
								indoor = true,
								buildingID = new InstanceID(IdentifierType.Aquarium, buildingID),
								interiorID = new InstanceID(IdentifierType.AquariumInterior, buildingID),
								targetPos = new Reactive.TargetPos(position.x, position.y),
								targetAngle = angle,
							};
							postJob = new VisitBuildingJob(spawnLoc.buildingID, true, null);
						}
					}
					else if (buildingType == IdentifierType.BeautyShop.ToString())
					{
						if (townBag.BeautyShop != null && townBag.BeautyShop.State == QuavaRix.BeautyShopState.Normal)
						{
							spawnLoc = new AgentLocation()
							{
								indoor = true,
								buildingID = new InstanceID(IdentifierType.BeautyShop, buildingID),
								interiorID = new InstanceID(IdentifierType.BeautyShopInterior, buildingID),
								targetPos = new Reactive.TargetPos(position.x, position.y),
								targetAngle = angle,
							};
							postJob = new VisitBuildingJob(spawnLoc.buildingID, true, null);
						}
					}

					else if (buildingType == IdentifierType.Undefined.ToString())
					{
						// Restores only the outdoor position and angle.
						spawnLoc = new AgentLocation()
						{
							targetPos = new Reactive.TargetPos(position.x, position.y),
							targetAngle = angle,
						};
					}
				}
			}
			// Always assigned, so a null here clears any earlier spawn location.
			ManagerBase<DataManager>.Instance.GetMyAvatar().SpawnLoc = spawnLoc;

			if (postJob != null)
			{
				JobHelper.Push(postJob);
			}

			// Indoor only when a chosen spawnLoc says so.
			ConfigureTownJob job = new ConfigureTownJob(townID, po.TownBag, spawnLoc != null ? spawnLoc.indoor : false);
			IEnumerator routine = job.Do();
			// Re-yields each step of the nested job so that the outer coroutine runs it to
			// completion.
			while (routine.MoveNext())
			{
				yield return routine.Current;
			}
		}
		else
		{
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();

			PayloadJobDispatcher.OnAvatarTownLoginVisit(po);
		}
	}
}
