/*
 * Builds a character by instantiating a shared skeleton and attaching equipment prefabs to it.
 * Load calls InitSockets first, which creates the bone hierarchy once and fills socketTransforms
 * (socket to bone) and socketEquipments (socket to the instance worn there). It then adds hair,
 * face and cloth through ChangeParts, whose skinned meshes ShareBones rebinds to that skeleton,
 * and accessories through ChangeSocketItem, which parents them directly to socket bones. Every
 * spawned instance is recorded in partChilds, so UnLoad can destroy it and clear the prefab
 * fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using QuavaRix.Blueprint;

public class EquipParts : MonoBehaviour {

	/// <summary>
	/// Instantiated only while boneParent is null, so every later Load reuses the same skeleton.
	/// </summary>
	public GameObject prefabBone;
	public GameObject prefabHair;
	public GameObject prefabFace;
	public GameObject prefabCloth;
	public GameObject prefabTail;
	public GameObject prefabHeadAcc;
	public GameObject prefabBodyAcc;
	public GameObject prefabLHandAcc;
	public GameObject prefabRHandAcc;
	/// <summary>
	/// Optional parent for the skeleton and for non-face parts; when null they go under this
	/// object's transform.
	/// </summary>
	public Transform partParent;
	public int linkedHairType = 0;

	public Color colorHair1;
	public Color colorHair2;
	public Color colorHair3;
	public Color colorHairRim;
	public float hairRimPower;

	public Color colorSkinTint;
	public Color colorSkinRim;
	public float skinRimPower;

	public int faceBundleNumber;	// FaceBundles - {configId}

	/// <summary>
	/// Chooses the effect in LoadClothGradeEffect: S, A and B each spawn one prefab, and any other
	/// grade spawns nothing.
	/// </summary>
	public EquipmentGrade clothGrade;

	/// <summary>
	/// Bone each socket attaches to; the value stays null when InitSockets finds no matching bone.
	/// </summary>
	private Dictionary<Socket, Transform> socketTransforms = new Dictionary<Socket, Transform>();
	/// <summary>
	/// Instance currently worn at each socket, so equipping that socket again destroys the previous
	/// one.
	/// </summary>
	private Dictionary<Socket, Transform> socketEquipments = new Dictionary<Socket, Transform>();

	/// <summary>
	/// When set, InitSockets adds colliders to the head, Spine1 and calf bones.
	/// </summary>
	public bool addCollider;

	public Transform BoneParent
	{
		get {
			return boneParent;
		}
	}

	/// <summary>
	/// Null until the first InitSockets; once set, the skeleton instantiation is skipped.
	/// </summary>
	private Transform boneParent;

	void Start()
	{
		if(loadOnStart){
			Load ();
		}
	}

	private static Core.Action<GameObject> cui;
	
	/// <summary>
	/// Every instance Load creates, including the grade effect, so UnLoad can destroy them all.
	/// </summary>
	private List<Transform> partChilds = new List<Transform>();
	
	public bool guiLayer;
	public bool loadOnStart;

	/// <summary>
	/// The order matters: sockets must exist before any part is placed, and cloth loads before the
	/// body accessory so that ChangeSocketItem can read the cloth's TraitCharacterAccSocket.
	/// </summary>
	public void Load()
	{
		InitSockets();

		// Only forgets earlier entries without destroying them, so UnLoad must run first to remove
		// the previous instances.
		partChilds.Clear();

		if (prefabHair != null )
		{
			ChangeParts(Socket.Hair, prefabHair);
		}
		
		if (prefabFace != null)
		{
			ChangeParts(Socket.Face, prefabFace);
		}
		
		if (prefabCloth != null)
		{
			ChangeParts(Socket.Body, prefabCloth);
		}

		if (prefabHeadAcc != null)
		{
			ChangeSocketItem(Socket.HeadAcc, prefabHeadAcc);
		}

		if (prefabBodyAcc != null)
		{
			ChangeSocketItem(Socket.BodyAcc, prefabBodyAcc);
		}

		if (prefabLHandAcc != null)
		{
			ChangeSocketItem(Socket.LeftHand, prefabLHandAcc);
		}

		if (prefabRHandAcc != null)
		{
			ChangeSocketItem(Socket.RightHand, prefabRHandAcc);
		}

		LoadClothGradeEffect();

		// Runs after all parts are spawned so the recursion reaches every object under this
		// GameObject.
		if( guiLayer )
		{
			GOHelper.ForeachRecursively(gameObject, (obj) => {
				GOHelper.SetAs3DGUIObject(obj);
			});
		}
	}

	/// <summary>
	/// The null check skips entries already destroyed, for example a part replaced at its socket.
	/// The skeleton is kept, and the cleared prefab fields make a later Load spawn nothing until
	/// new prefabs are assigned.
	/// </summary>
	public void UnLoad()
	{
		for (int i = 0; i < partChilds.Count; ++i){
			if (partChilds[i] != null){
				Destroy(partChilds[i].gameObject);
			}
		}
		
		prefabHair =
		prefabFace =
		prefabCloth =
		prefabTail =
		prefabHeadAcc =
		prefabBodyAcc =
		prefabLHandAcc =
		prefabRHandAcc = null;
	}

	void InitSockets()
	{
		if (boneParent == null)
		{
			GameObject bones = Instantiate(prefabBone);
			if ( partParent == null){
				bones.transform.parent = this.transform;
			} else{
				bones.transform.parent =partParent;
			}				
			bones.transform.localPosition = Vector3.zero;
			bones.transform.localRotation = Quaternion.identity;
			bones.name = "BONES";
			boneParent = bones.transform;
		}
		
		// Each Socket value except Undefined is re-added with null, so later dictionary indexing
		// by a valid socket never throws.
		socketTransforms.Clear();
		socketEquipments.Clear();
		
		foreach (Socket s in Enum.GetValues(typeof(Socket)))
		{
			if (s == Socket.Undefined){
				continue;
			}
			socketTransforms.Add(s, null);
			socketEquipments.Add(s, null);
			
		}
		
		// Only bones named with the "Bip001 " prefix are matched, by suffix: "Bip001 L Hand" ends
		// with "L Hand" and becomes LeftHand. Calf bones only get a collider, not a socket, and if
		// several bones match a suffix the last one found wins.
		foreach (Transform t in boneParent.GetComponentsInChildren<Transform>()) {
			if (!t.name.StartsWith("Bip001 ")){
				continue;
			}
			if ( t.name.EndsWith("Head")){
				socketTransforms[Socket.HeadAcc] = t;
				if (addCollider) {
					CharacterHelper.AddSphereCollider (t, new Vector3 (-0.34f, 0, 0), 0.4f);
				}
			} else if (t.name.EndsWith("Spine1")){
				socketTransforms[Socket.BodyAcc] = t;
				if (addCollider) {
					CharacterHelper.AddCapsuleCollider (t, 0.35f, 1f, 0);
				}
			}
			else if (t.name.EndsWith("Calf")){
				if (addCollider) {
					CharacterHelper.AddSphereCollider (t, Vector3.zero, 0.15f);
				}
			}
			else if (t.name.EndsWith("L Hand")){
				socketTransforms[Socket.LeftHand] = t;
			} else if (t.name.EndsWith("R Hand")){
				socketTransforms[Socket.RightHand] = t;
			}
		}
	}

	//공통 뼈대에 접근할수 있도록 (하나의 skeleton을 여러 copy에)
	public void ShareBones(GameObject part)
	{
		// Rebinds each active skinned mesh to same-named transforms under boneParent, so one
		// skeleton animates every part. Bone names come from a SkinnedMeshBones component when
		// present, otherwise from the mesh's current bones.
		SkinnedMeshRenderer[] meshes = part.GetComponentsInChildren<SkinnedMeshRenderer>(false);
		if( meshes == null){
			return;
		}
		
		int s = meshes.Length;
		for (int i = 0; i < s; ++i)
		{
			SkinnedMeshRenderer smr = meshes[i];
			
			SkinnedMeshBones bones = smr.GetComponent <SkinnedMeshBones>();
			
			Transform[] newBones = null;
			
			if (bones == null){
				Transform[] oldBones = smr.bones;
				// Same length and index as the old array so bone weights still line up; unmatched
				// slots stay null.
				newBones = new Transform[oldBones.Length]; 
				for (int bi = 0; bi < oldBones.Length; ++bi){
					Transform bone = oldBones[bi];
					if (bone == null ){
						continue;
					}
					
					GameObject newBone = GOHelper.FindChild(boneParent.gameObject, bone.name, false);	// 이름하고 계층을 모두 비교해서 찾도록. 공통 뼈대에도 없는건 무시.
					if (newBone == null)
					{
						DCon.LogWarning("Cannot found bone: {0} @{1}", oldBones[bi].name, this.gameObject.name);
						continue;
					}	
					newBones[bi] = newBone.transform;
				}
			} else {
				// The stored root bone name is looked up under the shared skeleton in the same way
				// as the bones.
				smr.rootBone = GOHelper.FindChild(boneParent.gameObject, bones.rootBone, false).transform;
				newBones = new Transform[bones.bones.Length];
				for (int bi = 0; bi < bones.bones.Length; ++bi){
					string bone = bones.bones[bi];
					
					GameObject newBone = GOHelper.FindChild(boneParent.gameObject, bone, false);	// 이름하고 계층을 모두 비교해서 찾도록. 공통 뼈대에도 없는건 무시.
					if (newBone == null)
					{
						DCon.LogWarning("Cannot found bone: {0} @{1}", bone, this.gameObject.name);
						continue;
					}	
					newBones[bi] = newBone.transform;
				}	
			}

			smr.bones = newBones;

			// Remaps the root by name onto the shared skeleton; on the SkinnedMeshBones path it
			// already points there, so the lookup returns the same transform.
			if(smr.rootBone != null)
			{
				smr.rootBone = GOHelper.FindChild(boneParent.gameObject, smr.rootBone.name, false).transform;
			}
			else
			{
				DCon.LogWarning ("rootBone is null: " + name);
			}
		}
		
		// Lets the shared skeleton's animation be culled according to the renderers now bound to
		// it.
		Animation ani = boneParent.GetComponent<Animation>();
		if( ani != null ) {
			ani.cullingType = AnimationCullingType.BasedOnRenderers;
		}
	}
	
	void ChangeParts(Socket socketType, GameObject partPrefab)
	{
		// Without a skeleton nothing is spawned, so InitSockets must have run.
		if ( boneParent == null ){
			return;
		}
		
		GameObject newObject = Instantiate(partPrefab);
		
		// The face goes under the head bone (the HeadAcc socket) and is registered with
		// CharacterFace, which requires that component on this object.
		if( socketType == Socket.Face )	// face는 부착 
		{
			newObject.transform.parent = socketTransforms[Socket.HeadAcc];
			GOHelper.GetComponent<CharacterFace>( this.gameObject ).SetFacePart( newObject, faceBundleNumber, partPrefab.name );
		}
		else if( partParent == null){
			newObject.transform.parent = this.transform;
		} else{
			newObject.transform.parent = partParent;
		}
		
		partChilds.Add(newObject.transform);
		
		// Resets the local transform so the part sits at its parent's origin before its bones are
		// rebound.
		newObject.transform.localPosition = Vector3.zero;
		newObject.transform.localEulerAngles = Vector3.zero;
		newObject.transform.localScale = Vector3.one;

		if (socketEquipments[socketType] != null)
		{	// 기존에 착용한 파츠가 있다면 파괴
			UnityEngine.Object.Destroy(socketEquipments[socketType].gameObject);
		}
		
		socketEquipments[socketType] = newObject.transform;

		// Runs after parenting and recording, so the new part's meshes follow the shared skeleton.
		ShareBones(newObject);


		// Colors are applied last, to the instance now stored at the socket: hair gets the hair
		// colors, while face and body get the skin tint and rim power.
		if (socketType == Socket.Hair)
		{
			CharacterHelper.SetHairColor(socketEquipments[Socket.Hair].gameObject, colorHair1, colorHair2, colorHair3
			                             , colorHairRim, hairRimPower);
		}

		if (socketType == Socket.Face || socketType == Socket.Body)
		{
			CharacterHelper.SetBodySkinColor(socketEquipments[socketType].gameObject, colorSkinTint, skinRimPower);
		}
	}


	void ChangeSocketItem(Socket socketType, GameObject socketItemPrefab)
	{
		// Unlike ChangeParts there is no skeleton check, so socketTransforms must already be
		// filled by InitSockets.
		GameObject newObject = Instantiate(socketItemPrefab);
		
		partChilds.Add(newObject.transform);
		
		if (socketEquipments[socketType] != null)
		{	// 기존에 착용한 파츠가 있다면 파괴
			UnityEngine.Object.Destroy(socketEquipments[socketType].gameObject);
		}
		
		// Traits에 따른 변경
		newObject.transform.parent = socketTransforms[socketType];

		// A TraitCharacterAttachment naming a socket overrides the parent, while the instance is
		// still recorded under the requested socketType.
		TraitCharacterAttachment tca = newObject.GetComponent<TraitCharacterAttachment>();
		if( tca != null )
		{
			if( tca.socket != Socket.Undefined )
			{
				newObject.transform.parent = socketTransforms[tca.socket];
			}
		}

		// Transforms 초기화
		newObject.transform.localPosition = Vector3.zero;
		newObject.transform.localEulerAngles = Vector3.zero;
		newObject.transform.localScale = Vector3.one;

		// 기본 오프셋
		if (newObject.GetComponent<Animation>() == null)
		{
			// Items without their own Animation get a default hand offset of -0.075 on local x;
			// the left hand is also turned 180 degrees about y to mirror the right.
			if (socketType == Socket.RightHand){
				newObject.transform.localPosition = new Vector3(-0.075F, 0, 0);
			} else if (socketType == Socket.LeftHand) {
				newObject.transform.localPosition = new Vector3(-0.075F, 0, 0);
				newObject.transform.localRotation = Quaternion.Euler(0, 180, 0);
			}
		}

		// Body 장비의 소켓 정보에 의한 조정
		if (socketType == Socket.BodyAcc)
		{
			// When the worn cloth carries TraitCharacterAccSocket, its offset and angles replace
			// the zeroed local transform set above.
			if (socketEquipments[Socket.Body] != null)
			{
				TraitCharacterAccSocket tcas = socketEquipments[Socket.Body].GetComponent<TraitCharacterAccSocket>();
				if( tcas != null )
				{
					newObject.transform.localPosition = tcas.offset;
					newObject.transform.localEulerAngles = tcas.eulerAngle;
				}
			}				
		}

		socketEquipments[socketType] = newObject.transform;
	}

	void LoadClothGradeEffect()
	{
		GameObject effectPrefab = null;
		switch( clothGrade )
		{
		case EquipmentGrade.S:
			// Each grade loads a named prefab from the FX bundle and instantiates it, so
			// effectPrefab holds the spawned instance.
			effectPrefab = UnityEngine.Object.Instantiate(ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.FX, 0, "FX_BuffA01_S" ));
			break;
		case EquipmentGrade.A:
			effectPrefab = UnityEngine.Object.Instantiate(ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.FX, 0, "FX_BuffA01_A" ));
			break;
		case EquipmentGrade.B:
			effectPrefab = UnityEngine.Object.Instantiate(ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.FX, 0, "FX_BuffA01_B" ));
			break;
		}

		if( effectPrefab != null )
		{
			partChilds.Add(effectPrefab.transform);
			// Attached to the BodyAcc bone (Spine1) and reset to its local origin.
			effectPrefab.transform.parent = socketTransforms[Socket.BodyAcc];
			effectPrefab.transform.ResetLocal();
		}
	}
}
