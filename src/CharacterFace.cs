/*
 * Shows a character's facial expressions by swapping textures and shifting UV offsets on two child
 * renderers. SetFacePart finds the "off" and "on" children, keeps their materials and starts
 * "Idle". ChangeFacialExpr looks up blueprint FacialExpr data: ReferenceID 0 shows the "on" part
 * with the emotion material, any other value shows "off" with the base material. It then plays eye
 * and mouth frame coroutines or sets their first frame. Each accepted change increments
 * currentExprInstanceID, and every coroutine compares it with the ID it started under, so a
 * superseded animation stops without touching the newer one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class CharacterFace : MonoBehaviour
{
	private int bundleNumber;
	private string faceResourceName = null;
	private Material baseMaterial = null;
	private Material emotionMaterial = null;
	private const float EyeWidth = 102.0f;
	private const float EyeHeight = 64.0f;
	private const float MouthWidth = 52.0f;
	private const float MouthHeight = 32.0f;
	
	private Transform onPart = null;
	private Transform offPart = null;

	/// <summary>
	/// Each animation coroutine clears its own flag when it finishes; WaitUntilAnimFinished polls
	/// both.
	/// </summary>
	private bool eyeAnimPlaying = false;
	private bool mouthAnimPlaying = false;

	private string exprID = null;
	/// <summary>
	/// Captured by every coroutine when started; a mismatch later means another expression has been
	/// applied since.
	/// </summary>
	private int currentExprInstanceID = 0;

	void OnEnable()
	{
		// The stored ID equals the argument, so forceChange is needed to get past the equality
		// check.
		if(!string.IsNullOrEmpty(exprID)) {
			ChangeFacialExpr(exprID, true);
		}
	}

	public string GetCurrentFacialExpr()
	{ 
		return exprID;
	}

	public void SetFacePart(GameObject part, int bundleNumber, string faceResourceName) {
		this.bundleNumber = bundleNumber;
		this.faceResourceName = faceResourceName;
		offPart = part.transform.Find("off");
		onPart = part.transform.Find("on");
		
		// Without both children every later ChangeFacialExpr returns at once, leaving the face
		// unchanged.
		if (onPart == null || offPart == null) {
			return;
		}
		
		baseMaterial = offPart.GetComponent<Renderer>().material;
		emotionMaterial = onPart.GetComponent<Renderer>().material;

		// Clearing the ID lets the "Idle" call pass the equality check even if Idle was already
		// set.
		this.exprID = string.Empty;
		ChangeFacialExpr("Idle", false, true);
	}
	
	public void ChangeFacialExpr(string exprID, bool forceChange = false, bool playAnim = true)
	{
        if (onPart == null || offPart == null) {
			return;
		}
		
		if (!forceChange && this.exprID == exprID) {
			return;
		}
		
		currentExprInstanceID++;
		this.exprID = exprID;
		
		// Before blueprints load only the off part is shown, but exprID is already stored so
		// OnEnable can apply it later.
		if (!BlueprintStorage.Instance.IsLoaded()) {
			onPart.gameObject.SetActive(false);
			offPart.gameObject.SetActive(true);
			return;
		}
		
		if(isActiveAndEnabled) {
			StopAllCoroutines();
		}
		
		FacialExpr exprRef = BlueprintStorage.Instance.GetFacialExpr(exprID, faceResourceName);
		if (exprRef == null) {
			DCon.LogWarning("FacialExpr not found : ExprID={0} ResourceName={1}", exprID, faceResourceName);
			return;
		}
		
		// ReferenceID 0 loads with bundle number -1; other IDs use this face's bundleNumber.
		Texture2D exprTex = ResourceHelper.Load(E_BUNDLE_TYPE.CharacterFaceParts, exprRef.ReferenceID == 0 ? -1 : bundleNumber, "FacialExprs/" + exprRef.Name, typeof(Texture2D)) as Texture2D;
		if (exprRef.ReferenceID == 0) {
			offPart.gameObject.SetActive(false);
			onPart.gameObject.SetActive(true);
			emotionMaterial.SetTexture("_ExprTex", exprTex);
		}
		else {
			offPart.gameObject.SetActive(true);
			onPart.gameObject.SetActive(false);
			baseMaterial.SetTexture("_ExprTex", exprTex);
		}

		eyeAnimPlaying = false;
		// Without animation, or without delta data, frame 0 is shown statically.
		if (playAnim && exprRef.EyeDeltas != null) {
            if (this.isActiveAndEnabled) {
                eyeAnimPlaying = true;
                StartCoroutine(ExpressEyeAnim(this.currentExprInstanceID, exprRef));
            }
		}
		else {
            this.SetEyeIndex(exprRef.ReferenceID, exprRef.EyeIndexes[0]);
        }
		
		mouthAnimPlaying = false;
		if (playAnim && exprRef.MouthDeltas != null) {
			if (this.isActiveAndEnabled) {
				mouthAnimPlaying = true;
				StartCoroutine(ExpressMouthAnim(this.currentExprInstanceID, exprRef));
			}
		}
		else {
			this.SetMouthIndex(exprRef.ReferenceID, exprRef.MouthIndexes[0]);
		}
		
		// Chains only when at least one channel does not loop. Idle also waits a random 1.5 to 2.5
		// seconds. When not animating, only the ID is stored, and OnEnable applies it later.
		if (!string.IsNullOrEmpty(exprRef.NextExprID)) {
			if (!exprRef.EyeLoop || !exprRef.MouthLoop) {
				if (playAnim && this.isActiveAndEnabled) {
					float timeOut = 0.0f;
					if (exprRef.ExprID == "Idle") {
						timeOut = UnityEngine.Random.Range(1.5f, 2.5f);
					}
					StartCoroutine(WaitUntilAnimFinished(currentExprInstanceID, timeOut, exprRef.NextExprID));
				}
				else {
					exprID = exprRef.NextExprID;
				}
			}
		}
	}
	
	private IEnumerator WaitUntilAnimFinished(int exprInstanceID, float timeOut, string exprID) {
		while (eyeAnimPlaying || mouthAnimPlaying) {
			yield return null;
		}
		
		if (timeOut > 0.0f) {
			yield return new WaitForSeconds(timeOut);
		}
		
		// The transition is skipped if another expression was applied during the wait.
		if (currentExprInstanceID == exprInstanceID) {
			ChangeFacialExpr(exprID, false, true);
		}
	}
	
	private IEnumerator ExpressEyeAnim(int exprInstanceID, FacialExpr facialExprRef) {
		int frameCount = 0;
		// Each frame stays for its matching EyeDeltas entry; EyeLoop wraps back to frame 0,
		// otherwise the loop ends after the last frame.
		while (this.eyeAnimPlaying && currentExprInstanceID == exprInstanceID) {
            this.SetEyeIndex(facialExprRef.ReferenceID, facialExprRef.EyeIndexes[frameCount]);

			yield return new WaitForSeconds(facialExprRef.EyeDeltas[frameCount]);
			
			frameCount++;
			if (frameCount >= facialExprRef.EyeIndexes.Count) {
				if (facialExprRef.EyeLoop) {
					frameCount = 0;
				}
				else {
					break;
				}
			}
		}
		
		if (currentExprInstanceID == exprInstanceID) {
			// An idle index of 0 keeps the last shown frame.
			if (facialExprRef.EyeIdleIndex > 0) {
                this.SetEyeIndex(facialExprRef.ReferenceID, facialExprRef.EyeIdleIndex);
			}
			eyeAnimPlaying = false;
		}
	}
	
	private IEnumerator ExpressMouthAnim(int exprInstanceID, FacialExpr facialExprRef) {
		int frameCount = 0;
		while (mouthAnimPlaying && currentExprInstanceID == exprInstanceID) {
			this.SetMouthIndex(facialExprRef.ReferenceID, facialExprRef.MouthIndexes[frameCount]);

			yield return new WaitForSeconds(facialExprRef.MouthDeltas[frameCount]);
			
			frameCount++;
			if (frameCount >= facialExprRef.MouthIndexes.Count) {
				if (facialExprRef.MouthLoop) {
					frameCount = 0;
				}
				else {
					break;
				}
			}
		}
		
		if (currentExprInstanceID == exprInstanceID) {
			if (facialExprRef.MouthIdleIndex > 0) {
				this.SetMouthIndex(facialExprRef.ReferenceID, facialExprRef.MouthIdleIndex);
			}
			mouthAnimPlaying = false;
		}
	}

	private void SetEyeIndex(int equipmentRefID, int index) {
		if (equipmentRefID != 0) {
			SetBaseEyeIndex(index);
		}
		else {
			SetEmotionEyeIndex(index);
		}
	}

	private void SetMouthIndex(int equipmentRefID, int index) {
		if (equipmentRefID != 0) {
            SetBaseMouthIndex(index);
		}
		else {
			SetEmotionMouthIndex(index);
		}
	}

	private void SetBaseEyeIndex(int index) {
		Vector4 vec = baseMaterial.GetVector("_UVOffset");
		
		// Base atlas is 256 wide: eyes stack four 64-pixel rows per 102-pixel column, so index 5
		// gives column 1, row 1, offset (0.398, -0.25).
		float diffY = (float)(index % 4) * -EyeHeight / 256.0f;
		float diffX = (float)(index / 4) * EyeWidth / 256.0f;
		baseMaterial.SetVector("_UVOffset", new Vector4(diffX, diffY, vec.z, vec.w));
	}

	private void SetBaseMouthIndex(int index) {
		Vector4 vec = baseMaterial.GetVector("_UVOffset");
		
		// Mouths use one column of 32-pixel rows with z fixed at 0; index 3 gives w = -96/256 =
		// -0.375.
		float diffY = (float)(index) * -MouthHeight / 256.0f;
		baseMaterial.SetVector("_UVOffset", new Vector4(vec.x, vec.y, 0.0f, diffY));
	}

	private void SetEmotionEyeIndex(int index) {
		Vector4 vec = emotionMaterial.GetVector("_UVOffset");
		
		// Emotion atlas is 512 wide with eight eye rows per column; index 9 gives (0.199, -0.125).
		float diffY = (float)(index % 8) * -EyeHeight / 512.0f;
		float diffX = (float)(index / 8) * EyeWidth / 512.0f;
		emotionMaterial.SetVector("_UVOffset", new Vector4(diffX, diffY, vec.z, vec.w));
	}

	private void SetEmotionMouthIndex(int index) {
		Vector4 vec = emotionMaterial.GetVector("_UVOffset");
		
		// Sixteen mouth rows per column; index 17 gives z = 52/512 ≈ 0.102 and w = -0.0625.
		float diffY = (float)(index % 16) * -MouthHeight / 512.0f;
		float diffX = (float)(index / 16) * MouthWidth / 512.0f;
		emotionMaterial.SetVector("_UVOffset", new Vector4(vec.x, vec.y, diffX, diffY));
	}

	public void StopExpression()
	{
		// Does nothing when Idle is already the current expression.
		ChangeFacialExpr("Idle", false, true);
	}
	
	public void Express(FacialExpressions expr)
	{
		// The enum name is used as the ExprID, so names must match blueprint IDs.
		ChangeFacialExpr(expr.ToString(), false, true);
	}
}
