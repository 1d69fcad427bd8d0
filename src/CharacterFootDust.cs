/*
 * Shows walking dust under a character. Awake makes sure an "_FX" child exists, spawns ground,
 * grass and sand particle prefabs under it, and turns all three off. Step receives the ground
 * material under the character and changes emitters only when that material changes. It turns the
 * previous emitter off and the new one on.
 */
using UnityEngine;

public class CharacterFootDust : MonoBehaviour
{
	private Transform fxGroup;
	private ParticleEmitter emitterGround;
	private ParticleEmitter emitterGrass;
	private ParticleEmitter emitterSand;
	private GridAttributes lastDustType;

	private void Awake()
	{
		InitFX();
		InitDustFX();
	}

	private void InitFX() {
		// Reuses an existing "_FX" child instead of creating a second one.
		fxGroup = transform.Find("_FX");
		if (fxGroup == null) {
			fxGroup = new GameObject("_FX").transform;
			fxGroup.parent = transform;
			fxGroup.transform.localPosition = Vector3.zero;
			fxGroup.transform.localRotation = Quaternion.identity;
		}
	}
	private void InitDustFX() {
		if (emitterGround == null) {
			GameObject fxGround = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_CharacterWalk0", fxGroup);
			emitterGround = fxGround.GetComponent<ParticleEmitter>();
		}
		
		if (emitterGrass == null) {
			GameObject fxGrass = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_CharacterWalk1", fxGroup);
			emitterGrass = fxGrass.GetComponent<ParticleEmitter>();
		}
		
		if (emitterSand == null) {
			GameObject fxSand = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_CharacterWalk2", fxGroup);
			emitterSand = fxSand.GetComponent<ParticleEmitter>();
		}

		// lastDustType keeps its default value here, so the first Step with a different type
		// switches on that emitter.
		ApplyFootDust(GridAttributes.MatGrass, false);
		ApplyFootDust(GridAttributes.MatGround, false);
		ApplyFootDust(GridAttributes.MatSand, false);
	}
	
	public void ApplyFootDust(GridAttributes dustType, bool enable) {
		ParticleEmitter emitter = null;
		// Any type other than these three selects no emitter, and the call does nothing.
		if (dustType == GridAttributes.MatGrass) {
			emitter = emitterGrass;
		}
		else if (dustType == GridAttributes.MatGround) {
			emitter = emitterGround;
		}
		else if (dustType == GridAttributes.MatSand){
			emitter = emitterSand;
		}
		
		if (emitter != null) {
			// The quality flag is read on each call, so a changed setting applies on the next
			// switch.
			emitter.emit = enable && GameManager.Scene.QualityController.currentSetting.enableCharacterWalkEffect;
		}
	}

	public void Step(GridAttributes dustType) {
		// Grass then Sand turns grass off and sand on; repeating Sand changes nothing.
		if (lastDustType != dustType) {
			ApplyFootDust(lastDustType, false);
			ApplyFootDust(dustType, true);
			lastDustType = dustType;
		}
	}
}
