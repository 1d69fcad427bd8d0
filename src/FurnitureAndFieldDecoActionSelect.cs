/*
 * Handles taps on furniture, mannequins, field decorations and facilities. UpdateTarget decides
 * per target type whether the action is offered, in most cases only while the player character
 * occupies no prop. Run shows a tooltip or the closet view and plays touch feedback. If the tapped
 * object has an action point, Run then tries to send the character to sit, lie or play on it. For
 * each kind, the character occupies the point and walks there; on arrival it either enters the
 * matching start state, announcing it to peers in co-op, or releases the prop.
 */
using ArtifactData = QuavaRix.ArtifactData;
using System;
using Core;

using QuavaRix.Blueprint;
using UnityEngine;
using FacilityState = QuavaRix.FacilityState;

public class FurnitureAndFieldDecoActionSelect : TargetActionBase
{
	public FurnitureAndFieldDecoActionSelect()
		: base( ActionButtonID.FurnitureAndFieldDecoSelect )
	{
	}

	public override ITargetAction New()
	{
		return new FurnitureAndFieldDecoActionSelect();
	}

	public override ActionState UpdateTarget( InputTarget inputTarget )
	{
		// Each case below can only raise the state from unavailable; target types not listed keep
		// it unavailable.
		SetActionUnavailable();

		switch( inputTarget.idType )
		{
		case IdentifierType.Furniture:
			FurnitureController ctrl = ManagerBase<FurnitureManager>.Instance.FindController( inputTarget.identity.instanceID );

			// Furniture is offered only when its placement is nonzero and the character is not
			// already occupying a prop.
			if( ctrl.GetData().FurnitureRef.Placement != 0 &&
			    ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().occupyingProp == null )
			{
				SetActionRunAsDefault();
			}
			break;

		case IdentifierType.Mannequin:
			ctrl = ManagerBase<FurnitureManager>.Instance.FindController( inputTarget.identity.instanceID );
			// Mannequins skip the occupying check and depend only on placement.
			if( ctrl.GetData().FurnitureRef.Placement != 0 )
			{
				SetActionRunAsDefault();
			}
			break;

		case IdentifierType.FieldDeco:
			if( ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().occupyingProp == null )
			{
				ArtifactData artiData = ManagerBase<DataManager>.Instance.GetFieldDeco( inputTarget.identity.instanceID.id );
				if( artiData != null )
				{
					// Floor tiles, fences and waterways are never offered; any other decoration
					// type is.
					switch( artiData.ArtifactRef.Type)
					{
					case ArtifactType.FloorTile:
					case ArtifactType.Fence:
					case ArtifactType.Waterway:
						break;
					default:
						SetActionRunAsDefault();
						break;
					}
				}
			}
			break;

		case IdentifierType.Facility:
			if( ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().occupyingProp == null )
			{
				FacilityData fData = ManagerBase<DataManager>.Instance.GetFacility( (int)inputTarget.identity.instanceID.id );
				if( fData != null )
				{
					// A facility waiting to be built returns at once with the state still
					// unavailable, skipping the context assignment below.
					if( fData.FacilityState == FacilityState.Wait_For_Build )
					{
						return state;
					}
					SetActionRunAsDefault();
				}
			}
			break;
		}

		// Context is set only for offered actions, and Run and the helpers all read their target
		// from it.
		if( state != ActionState.Unavailable )
		{
			context = new UIContextActionButton( inputTarget );
		}

		return state;
	}

	//--- private helper ---------------------------------------------------------
	private void ShowItemToolTip( FurnitureController ctrl )
	{
		// Hides and then shows the furniture tooltip, filling it with this piece's reference ID
		// and anchoring it to the furniture's game object.
		ManagerBase<WidgetManager>.Instance.HideWidget( "Tooltip Furniture Item" );
		TooltipFurnitureItem widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Furniture Item") as TooltipFurnitureItem;
		widget.UpdateView( ctrl.GetData().FurnitureRef.ID, ctrl.GetGameObject().transform );
	}

	private void ShowItemToolTip( int refId, IdentifierType idType  )
	{
		// Outdoor variant for field decorations and facilities: takes the reference ID and type
		// from the caller and anchors to the tapped target.
		ManagerBase<WidgetManager>.Instance.HideWidget( "Tooltip Outdoor Prop" );
		TooltipOutdoorProp widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Outdoor Prop") as TooltipOutdoorProp;
		widget.UpdateView( refId, context.inputTarget.target.transform, idType  );
	}

	private void PlayTouchVFX()
	{
		// Plays the first touch effect found in the target's children, checked in order: dice,
		// touch animation, then touch animation sequence. Only when none exists does the generic
		// select effect play.
		ManagerBase<UIManager>.Instance.DeselectObject();

		TraitPropFXDice dice = context.target.GetComponentInChildren<TraitPropFXDice>();
		if( dice != null )
		{
			dice.Play();
		}
		else
		{
			TraitPropFXAnimTouch tp3D = context.target.GetComponentInChildren<TraitPropFXAnimTouch>();
			if( tp3D != null )
			{
				tp3D.Play();
			}
			else
			{
				TraitPropFXAnimSeqTouch tpSeq3D = context.target.GetComponentInChildren<TraitPropFXAnimSeqTouch>();
				if( tpSeq3D != null )
				{
					tpSeq3D.Play();
				}
				else
				{
					SceneHelper.SelectVFX.PlayOnce( context.target );
				}
			}
		}
	}

	//--- TargetActionBase -------------------------------------------------------
	public override void Run()
	{
		// Stays null unless the tapped object supplies an action point; a null value ends Run
		// after the tooltip and touch effect.
		TraitPropActionPoint traitActionPoint = null;
		Identity id = context.inputTarget.identity;

		switch( id.instanceID.idType )
		{
		case IdentifierType.Mannequin:
			if( ManagerBase<DataManager>.Instance.IsInMyTown() )
			{
			}
			break;

		case IdentifierType.Furniture:
			FurnitureController ctrl = ManagerBase<FurnitureManager>.Instance.FindController( id.instanceID );
			// The model is loaded before GetObject is used for the action point or the model name.
			ctrl.EnsureModelLoaded();
			// The action point is read only when IsLoadedCtrlMyself is false. When it is true, the
			// furniture gets a tooltip and effect but no sit, lie or play.
			if( !ctrl.IsLoadedCtrlMyself() )
			{
				traitActionPoint = ctrl.GetObject().GetTraitPropActionPoint();
			}
			// The touch effect plays before the branch, so it runs whichever view follows. The
			// closet view needs a model name containing "closet" and the player's own town.
			PlayTouchVFX();
			
			// exception for Closet type of furniture
			if( ctrl.GetObject().GetModelName().Contains( "closet" ) && ManagerBase<DataManager>.Instance.IsInMyTown() )
			{
				ManagerBase<UIManager>.Instance.ChangeToGUIView<ClosetCabinetWidget>( "Closet Cabinet Widget", GUIViewOption.Default );
			}
			else
			{
				ShowItemToolTip( ctrl );
			}
			break;

		case IdentifierType.FieldDeco:
			FieldDecoController fdCtrl = ManagerBase<FieldDecoManager>.Instance.FindController( id.instanceID.id );
			if( fdCtrl != null )
			{
				fdCtrl.EnsureModelLoaded();
				traitActionPoint = fdCtrl.GetObject().GetTraitPropActionPoint();
			}
			PlayTouchVFX();
			ShowItemToolTip( id.refID, id.instanceID.idType );
			break;

		case IdentifierType.Facility:
			FacilityController fctrl = ManagerBase<FacilityManager>.Instance.FindController( id.instanceID.id );
			if( fctrl != null )
			{
				fctrl.EnsureModelLoaded();
				traitActionPoint = fctrl.GetObject().GetTraitPropActionPoint();
			}
			PlayTouchVFX();
			ShowItemToolTip( id.refID, id.instanceID.idType );

			// After the tooltip, the facility's ID and reference ID are reported to the quest
			// manager as a facility action.
			FacilityData data = ManagerBase<DataManager>.Instance.GetFacility( (int)context.identity.instanceID.id );
			ManagerBase<QuestManager>.Instance.SendFacilityMainQuestAction( (int)data.FacilityID, data.FacilityRef.ID, MainQuestActionType.FacilityAction ); 
			break;
		}

		if( traitActionPoint == null )
		{
			return;
		}
		
		PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		playerCharacter.EnsurePartsLoaded();
		// GetStartPoint takes the character's current position. A null result ends Run with a
		// second touch effect, since the case branches already played one.
		Transform actionPoint = traitActionPoint.GetStartPoint( playerCharacter.transform.position );
		
		if( actionPoint == null )
		{
			PlayTouchVFX();
			return;
		}

		// Only one kind of point is tried, in the order sit, lie, play. A failed occupy falls
		// through to the touch effect at the end.
		TraitPropActionPointSit sitAction = traitActionPoint as TraitPropActionPointSit;
		if( sitAction != null )
		{
			// OccupyProp claims the point before the walk. That is why both an inactive point on
			// arrival and the second MoveToTransform callback call UnoccupyProp to release it.
			if( playerCharacter.OccupyProp( traitActionPoint, actionPoint ) )
			{
				SceneHelper.SelectVFX.Play( context.target, false );
				playerCharacter.MoveToTransform( actionPoint, false, delegate {
					if( GOHelper.IsActive( traitActionPoint ) )
					{
						// In co-op, peers receive the sit with the character's sync ID and the
						// object's instance ID, using the message that matches the object type.
						if( GameManager.CurrentMode == GameMode.CoOp )
						{
							CharacterNetSync characterSync = playerCharacter.GetComponent<CharacterNetSync>();
							switch (id.instanceID.idType) {
							case IdentifierType.Furniture:
								NetworkHelper.P2P.SendFurnitureSit(characterSync.GetCurrentSyncID(), id.instanceID.id);
								break;
							case IdentifierType.FieldDeco:
								NetworkHelper.P2P.SendFieldDecoSit(characterSync.GetCurrentSyncID(), id.instanceID.id);
								break;
							case IdentifierType.Facility:
								NetworkHelper.P2P.SendFacilitySit(characterSync.GetCurrentSyncID(), id.instanceID.id);
								break;
							}
						}
						ManagerBase<UIManager>.Instance.DeselectObject();
						playerCharacter.ChangeState(new CharacterStateSitStart(traitActionPoint as TraitPropActionPointSit, actionPoint));
					}
					else
					{
						ManagerBase<UIManager>.Instance.DeselectObject();
						playerCharacter.UnoccupyProp();
					}
				}, delegate {
					// The second callback given to MoveToTransform does the same cleanup as an
					// inactive point on arrival: it clears the selection and releases the prop.
					ManagerBase<UIManager>.Instance.DeselectObject();
					playerCharacter.UnoccupyProp();
				});
				return;
			}
		}
		else
		{
			// Lie follows the sit flow, differing only in its peer messages and the lie start
			// state.
			TraitPropActionPointLie lieAction = traitActionPoint as TraitPropActionPointLie;
			if( lieAction != null )
			{
				if( playerCharacter.OccupyProp( traitActionPoint, actionPoint ) )
				{
					SceneHelper.SelectVFX.Play( context.target, false );
					playerCharacter.MoveToTransform( actionPoint, false, delegate {
						if( GOHelper.IsActive( traitActionPoint ) )
						{
							if( GameManager.CurrentMode == GameMode.CoOp )
							{
								CharacterNetSync characterSync = playerCharacter.GetComponent<CharacterNetSync>();
								switch (id.instanceID.idType) {
								case IdentifierType.Furniture:
									NetworkHelper.P2P.SendFurnitureLie(characterSync.GetCurrentSyncID(), id.instanceID.id);
									break;
								case IdentifierType.FieldDeco:
									NetworkHelper.P2P.SendFieldDecoLie(characterSync.GetCurrentSyncID(), id.instanceID.id);
									break;
								case IdentifierType.Facility:
									NetworkHelper.P2P.SendFacilityLie(characterSync.GetCurrentSyncID(), id.instanceID.id);
									break;
								}
							}
							ManagerBase<UIManager>.Instance.DeselectObject();
							playerCharacter.ChangeState(new CharacterStateLieStart(traitActionPoint as TraitPropActionPointLie, actionPoint));
						}
						else
						{
							ManagerBase<UIManager>.Instance.DeselectObject();
							playerCharacter.UnoccupyProp();
						}
					}, delegate {
						ManagerBase<UIManager>.Instance.DeselectObject();
						playerCharacter.UnoccupyProp();
					});
					return;
				}
			}
			else
			{
				// PROP_ACT_PLAY
				TraitPropActionPointPlay playAction = traitActionPoint as TraitPropActionPointPlay;
				if( playAction != null )
				{
					// Single-actor play needs a TraitPropFXActorPlay on the point. If that
					// component is missing or the occupy fails, the multi-actor component is tried
					// next.
					TraitPropFXActorPlay actorPlay = traitActionPoint.GetComponent<TraitPropFXActorPlay>();

					if ( actorPlay != null && playerCharacter.OccupyProp( traitActionPoint, actionPoint ) )
					{
						SceneHelper.SelectVFX.Play( context.target, false );
						playerCharacter.MoveToTransform( actionPoint, false, delegate {
							if( GOHelper.IsActive( traitActionPoint ) )
							{
								if( GameManager.CurrentMode == GameMode.CoOp )
								{
									CharacterNetSync characterSync = playerCharacter.GetComponent<CharacterNetSync>();
									switch (id.instanceID.idType) {
									case IdentifierType.Furniture:
										NetworkHelper.P2P.SendFurniturePlay(characterSync.GetCurrentSyncID(), id.instanceID.id);
										break;
									case IdentifierType.FieldDeco:
										NetworkHelper.P2P.SendFieldDecoPlay(characterSync.GetCurrentSyncID(), id.instanceID.id);
										break;
									case IdentifierType.Facility:
										NetworkHelper.P2P.SendFacilityPlay(characterSync.GetCurrentSyncID(), id.instanceID.id);
										break;
									}
								}
								ManagerBase<UIManager>.Instance.DeselectObject();
								playerCharacter.ChangeState( new CharacterStatePlayStart( traitActionPoint.GetComponent<TraitPropFXActorPlay>(), actionPoint, null ) );
							}
							else
							{
								ManagerBase<UIManager>.Instance.DeselectObject();
								playerCharacter.UnoccupyProp();
							}
						}, delegate {
							ManagerBase<UIManager>.Instance.DeselectObject();
							playerCharacter.UnoccupyProp();
						});
						return;
					}
					else
					{
						// multiple actor play match here
						TraitPropFXNActorPlay actorNPlay = traitActionPoint.GetComponent<TraitPropFXNActorPlay>();
						if( actorNPlay != null )
						{
							// Clears the no-actor play before asking CanJoin. If joining is
							// refused or the occupy fails, Run ends with the touch effect.
							actorNPlay.ClearNoActorPlay();
							if( actorNPlay.CanJoin() && playerCharacter.OccupyProp( traitActionPoint, actionPoint ) )
							{
								SceneHelper.SelectVFX.Play( context.target, false );
								playerCharacter.MoveToTransform( actionPoint, false, delegate {
									if( GOHelper.IsActive( traitActionPoint ) )
									{
										if( GameManager.CurrentMode == GameMode.CoOp )
										{
											CharacterNetSync characterSync = playerCharacter.GetComponent<CharacterNetSync>();
											switch (id.instanceID.idType) {
											case IdentifierType.Furniture:
												NetworkHelper.P2P.SendFurniturePlay(characterSync.GetCurrentSyncID(), id.instanceID.id);
												break;
											case IdentifierType.FieldDeco:
												NetworkHelper.P2P.SendFieldDecoPlay(characterSync.GetCurrentSyncID(), id.instanceID.id);
												break;
											case IdentifierType.Facility:
												NetworkHelper.P2P.SendFacilityPlay(characterSync.GetCurrentSyncID(), id.instanceID.id);
												break;
											}
										}
										ManagerBase<UIManager>.Instance.DeselectObject();
										// Multi-actor play enters a ready state rather than a
										// start state, but peers get the same play message as
										// single-actor play.
										playerCharacter.ChangeState( new CharacterStateNPlayReady( traitActionPoint.GetComponent<TraitPropFXNActorPlay>(), null ) );
									}
									else
								  	{
										ManagerBase<UIManager>.Instance.DeselectObject();
										playerCharacter.UnoccupyProp();
									}
								}, delegate {
									ManagerBase<UIManager>.Instance.DeselectObject();
									playerCharacter.UnoccupyProp();
								});
								return;
							}
						}
					}
				}
			}
		}
		// Reached when no kind of point matched or the point could not be occupied, so the tap
		// still gives touch feedback.
		PlayTouchVFX();
	}
}
