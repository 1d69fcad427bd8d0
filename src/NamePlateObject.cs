/*
 * Scene component of a name plate that builds its model under itself through TraitDelayLoading,
 * either synchronously or asynchronously. Overlay mode, grid occupancy and description text can be
 * set before the model exists. They are kept in fields and reapplied in SetupModelObject once it
 * arrives. OnFreeResource leaves overlay, destroys the model and cancels a pending load before the
 * object is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]

public class NamePlateObject : OverlayObject {
        private int bundleNumber;
        private int modelID;
        private string modelName;
        private GameObject modelObject;
        private bool modelAsyncLoad = false;
        private bool gridOccupied;
        /// <summary>
        /// Nonzero while an async model load is pending; cleared by the load callback or by
        /// cancelling.
        /// </summary>
        private long asyncOpID;
        private string descText;
        private VFXLight vfxLight;
        private VFXGlow vfxGlow;

        public NamePlateObject() { }
        
        /// <summary>
        /// Starts delayed loading with the "default" child and whether a model already exists.
        /// </summary>
        private void Start() {
            GetComponent<TraitDelayLoading>().Begin(
            transform.Find("default"),
            modelObject != null
            );
        }

        public void OnFreeResource() {
            if(overlayEnabled) {
                SetOverlayRenderMode(false);
            }

            if(modelObject != null) {
                ResourceHelper.DestroyFieldDeco(modelID, modelObject);
            }

            if(asyncOpID != 0) {
                ResourceManager.Instance.CancelAsyncOperation(ref asyncOpID);
            }
        }

        private void OnDestroy() {
        }

        public void SetResourceInfo(int bundleNumber, int propRefID, string resName, string text, bool asyncLoad = false) {
            this.bundleNumber = bundleNumber;
            this.modelID = propRefID;
            this.modelName = resName;
            this.modelAsyncLoad = asyncLoad;
            this.descText = text;
        }

        /// <summary>
        /// Loads asynchronously only when the game configuration supports it and the record asks
        /// for it. The callback, wrapped with this game object, clears the pending ID before
        /// setting up the model.
        /// </summary>
        private void OnLoadResource() {
            if(GameConfig.IsSupportedAsyncLoading() && modelAsyncLoad) {
                asyncOpID = ResourceHelper.CreateFieldDecoAsync(bundleNumber, modelID, modelName, transform, GOAction<GameObject>.New(gameObject).OnLive(delegate (GameObject go) {
                    asyncOpID = 0;
                    SetupModelObject(go);
                }));
            }
            else {
                SetupModelObject(ResourceHelper.CreateFieldDeco(bundleNumber, modelID, modelName, transform));
            }
        }

        /// <summary>
        /// The model is stored first so each reapplied step below reaches it.
        /// </summary>
        private void SetupModelObject(GameObject go) {
            modelObject = go;

            // 1. 실행 중에 잠시 조건 불일치로 모델링 생성하지 못한 경우
            if(overlayEnabled) {
                SetOverlayRenderMode(true);
            }

            // 3. 실행 중에 잠시 조건 불일치로 모델링 생성하지 못한 경우
            if(gridOccupied) {
                SetGridOccupied();
            }

            // 4. 밝기 조절
            ApplyLuminance(GameManager.Scene.EnvironmentController.currentSetting.pointLightLuminance,
                           GameManager.Scene.EnvironmentController.currentSetting.glowLuminance);

            // 5.텍스트
            SetDescText(this.descText);
        }

        protected override void OnEnterOverlayRenderMode() {
            if(modelObject != null) {
                GOHelper.EnableOverlayRendering(modelObject, ref originalLayers);
            }
        }

        /// <summary>
        /// Records the flag even without a model, so SetupModelObject can claim the cells later;
        /// the cells come from the model's PropGrids component.
        /// </summary>
        public void SetGridOccupied() {
            gridOccupied = true;
            if(modelObject != null) {
                PropGrids propGrids = modelObject.GetComponent<PropGrids>();
                if(propGrids != null) {
                    GridSystem.Instance.SetOccupied(isOutdoor, propGrids);
                }
            }
        }

        public void UnsetGridOccupied() {
            gridOccupied = false;
            if(modelObject != null) {
                PropGrids propGrids = modelObject.GetComponent<PropGrids>();
                if(propGrids != null) {
                    GridSystem.Instance.UnsetOccupied(isOutdoor, propGrids);
                }
            }
        }
        
        public TraitPropActionPoint GetTraitPropActionPoint() {
            if(modelObject != null) {
                return modelObject.GetComponent<TraitPropActionPoint>();
            }
            return null;
        }

        /// <summary>
        /// Finds and enables the light and glow components the first time they exist, then keeps
        /// them; a missing one is searched again on the next call.
        /// </summary>
        public void ApplyLuminance(float pointLightValue, float glowValue) {
            if(modelObject != null) {
                if(vfxLight == null) {
                    vfxLight = modelObject.GetComponent<VFXLight>();
                    if(vfxLight != null)
                        vfxLight.enabled = true;
                }
                if(vfxGlow == null) {
                    vfxGlow = modelObject.GetComponent<VFXGlow>();
                    if(vfxGlow != null)
                        vfxGlow.enabled = true;
                }
                if(vfxLight != null) {
                    vfxLight.UpdateRatio(pointLightValue);
                }
                if(vfxGlow != null) {
                    vfxGlow.UpdateRatio(glowValue);
                }
            }
        }

        /// <summary>
        /// Stores the text first so it survives until the model loads; only the first TextMesh
        /// under the model changes.
        /// </summary>
        public void SetDescText(string text) {
            this.descText = text;
            if(modelObject == null) {
                return;
            }
            TextMesh textMesh = modelObject.GetComponentInChildren<TextMesh>();
            if(textMesh != null) {
                textMesh.text = text;
            }
        }

}
