/*
 * Drives one login handshake as the context object handed to the network manager. A DS account
 * auth ack stores the town id and books that town. A successful booking opens a TS auth session at
 * the returned address. A successful TS auth pushes a town-visit job, and the login-visit ack
 * restores where the avatar stands and configures the town. The townID and authRetry fields carry
 * state between these callbacks, so they must arrive in that order on one instance, and each
 * failure branch releases the auth sessions before handing the ack to PayloadJobDispatcher.
 */
using System.Collections;
using UnityEngine;

public class AuthCtxContinueAfterDownload : IAuthContext
{
	protected QuavaRix.ConnectionMode connectionMode;
	/// <summary>
	/// Set from the DS auth ack; a value of zero sends the TS auth step to the avatar scene instead
	/// of a town visit.
	/// </summary>
	private long townID;
	/// <summary>
	/// Counts DuplicatedSession answers to TS auth; only one retry is allowed.
	/// </summary>
	private int authRetry;

	public string nickname;

	/// <summary>
	/// Private so that instances can only be built with an explicit connection mode.
	/// </summary>
	private AuthCtxContinueAfterDownload() { }

	public AuthCtxContinueAfterDownload(QuavaRix.ConnectionMode connectionMode)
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
		// Maintenance info is stored even when null, so any earlier value is replaced; the notice
		// job runs only when some maintenance info is present.
		ManagerBase<DataManager>.Instance.SetMaintenance(po.Maintenance);
		if (po.Maintenance != null)
		{
			JobHelper.Run(Jobs.ApplyMaintenanceNoti(po.Maintenance));
		}

		if (po.Result == QuavaRix.DSAccountAuthResult.Succeed)
		{
			// Kept for the later TS auth and login-visit callbacks, which read it from this field
			// rather than from an ack.
			townID = po.MyTownId;
			NetworkHelper.SendTownBooking(townID, this);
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
			// Passing this context routes the TS auth ack back to OnTSAccountAuthAck on the same
			// instance.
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
		// Checked before the result, so any TS ack with no town id loads the avatar scene,
		// whatever the result says.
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
			// Example: the first DuplicatedSession sees authRetry 0, raises it to 1 and schedules
			// WaitAndReconnect(1); a second DuplicatedSession fails the check and falls into the
			// failure branch.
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
			// Starts over with a fresh AuthCtxStart in AfterRegister mode, so the new avatar logs
			// in through a new DS auth and not through this instance.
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
			// Auth sessions are released as soon as the town data arrives; everything below works
			// on the returned bags.
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();
			FunplusAdapter.TraceRoleLogin(po.AvatarBag.AvatarMoney.Crystal);
			JobHelper.Run(Jobs.ApplyMyData(po.AvatarBag, townID));

			QuavaRix.TownBag townBag = po.TownBag;

			IJob postJob = null;
			// A house counts only if the town has one and its blueprint grade is at least 4; the
			// index reads po.TownBag, which is the same object as townBag.
			bool hasHouse = (townBag.House != null && BlueprintStorage.Instance.Tables.House[po.TownBag.House.HouseRef].Grade >= 4);
			AgentLocation spawnLoc = null;
			// During a tutorial the saved location is ignored and spawnLoc stays null, which gives
			// an outdoor spawn.
			if (ManagerBase<CutsceneManager>.Instance.HasTutorial() == false)
			{
				// Saved-location defaults are: in my town, no building type, building 0, origin
				// position and angle 0. An empty type matches none of the enum names below, so it
				// also leaves spawnLoc null.
				bool inMyTown = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.AvatarLoc_InMyTown, true);
				string buildingType = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.AvatarLoc_BuildingType, string.Empty);
				long buildingID = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.AvatarLoc_BuildingID, (long)0);
				Vector2 position = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.AvatarLoc_Position, Vector2.zero);
				float angle = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.AvatarLoc_Angle, (float)0);

				// A qualifying house combined with a Rarely login frequency puts the avatar inside
				// the house with no target position, and this takes priority over any saved
				// location.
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
					// Building types are matched by the enum member name stored as a string; a
					// saved building that is missing or fails its check leaves spawnLoc null.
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
						// Finds the first shop whose ShopNo equals the saved building id; a null
						// shop list is treated as not found.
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
							// The visit job reuses the building id that was just built into
							// spawnLoc.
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
						// Outdoor spot only: position and angle are restored without a building or
						// interior.
						spawnLoc = new AgentLocation()
						{
							targetPos = new Reactive.TargetPos(position.x, position.y),
							targetAngle = angle,
						};
					}
				}
			}
			// Assigned even when null, which clears any spawn location left from before.
			ManagerBase<DataManager>.Instance.GetMyAvatar().SpawnLoc = spawnLoc;

			if (postJob != null)
			{
				// Queued before the town is configured below.
				JobHelper.Push(postJob);
			}

			// Indoor is true only when a spawnLoc was chosen and marked indoor.
			ConfigureTownJob job = new ConfigureTownJob(townID, po.TownBag, spawnLoc != null ? spawnLoc.indoor : false);
			IEnumerator routine = job.Do();
			// Steps the nested job by hand and re-yields each value, so the caller's coroutine
			// drives ConfigureTownJob to the end.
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
