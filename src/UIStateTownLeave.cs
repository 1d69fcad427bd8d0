/*
 * Moves the player to another town by authenticating. Run drops any carried prop, shrinks the HUD,
 * starts a DS auth session with a fresh context and polls it each frame. On success it opens a
 * town-server session at the address stored in the context. On failure it returns to the basic
 * state, and Leave then stops the player's path move. All touch interaction is masked out for the
 * whole state.
 */
using UnityEngine;
using System.Collections;
using Core;

using Pathfinding;

using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class UIStateTownLeave : UIStateBase
{
	private long visitTownID;

	AuthCtxVisitTown authCtx = null;

	public UIStateTownLeave(long visitTownID) : base(UIState.TownLeave)
	{
		this.visitTownID = visitTownID;
	}
	
	public override bool HasCameraStateControl()
	{
		return true;
	}

	public override void Leave()
	{
		// authCtx is still null if Leave runs before Run creates it, so it is checked first.
		if(this.authCtx != null)
		{
			if (this.authCtx.result == AuthCtxVisitTown.Result.Failed)
			{
				ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().StopPathMove(false);
			}
		}
	}

	public override IEnumerator Run()
	{
		PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

		playerCharacter.ReleasePropAndDoAction(Vector3.zero, () =>
		{
			playerCharacter.StopPathMove(false);
		}, ReleasePropOptions.MandatoryRelease);

		// 화면을 왼쪽 상단으로 밀어냄
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkAll();

		ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);
		
		// 새로운 마을에 접속 준비를 위해 새로운 auth ctx 를 만든다
		this.authCtx = new AuthCtxVisitTown(this.visitTownID);
		
		// 간단하게 DSAtuh 프로토콜을 보낸다
		ManagerBase<NetworkManager>.Instance.BeginDSAuthSession(this.authCtx);

		// 요청이 성공하기를 기다린다
		while (this.authCtx.result == AuthCtxVisitTown.Result.NotRespond)
		{
			// Polls once per frame until the context leaves NotRespond.
			yield return null;
		}

		if (this.authCtx.result == AuthCtxVisitTown.Result.Succeed)
		{
			ManagerBase<NetworkManager>.Instance.BeginTSAuthSession(this.authCtx.townServerIp, this.authCtx.townServerPort, this.authCtx);
		}
		else
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	protected override int GetTouchLayerMask()
	{
		// 이 모드에 진입되면 플레이어들은 도망가기 때문에 상호작용은 전부 막는다
		return LayerDef.maskForNone;
	}
}
