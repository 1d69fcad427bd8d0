/*
 * Builds a 3D preview of an item under this transform and plays its showcase effect. Each Set*Data
 * method loads the model through ResourceHelper and switches every object in it to the 3D GUI
 * setup. It also sets the Light found at Camera/Light under the parent, moves this transform to a
 * size-dependent local position, and returns a size-dependent value, or 1 when loading fails.
 * AutoRotate adds an optional spin to the loaded prop, and DestoryProp removes the objects the
 * calls created.
 */
using System;
using QuavaRix.Blueprint;
using UnityEngine;

public class PropDisplay : MonoBehaviour
{
    /// <summary>
    /// These hold the objects created by Set*Data calls. A later call replaces a reference without
    /// destroying what it pointed at, so DestoryProp only reaches the latest objects.
    /// </summary>
    private GameObject propObject;
    private GameObject standObject;
    private GameObject interiorObject;

    public float SetPropData(Artifact itemData)
    {
        // Floor tiles, fences and waterways are created from bundle 0 with the item's ID rather
        // than from the item's own bundle.
        if (itemData.Type == ArtifactType.FloorTile || 
            itemData.Type == ArtifactType.Fence || 
            itemData.Type == ArtifactType.Waterway)
        {
            this.propObject = ResourceHelper.CreateFloorTile(0, itemData.ID, itemData.Exterior, this.transform);

            if (this.propObject != null)
            {
                // Only the child named "01" stays active, so just that child of the prefab shows.
                for (var i = 0; i < this.propObject.transform.childCount; i++)
                {
                    var child = this.propObject.transform.GetChild(i);
                    child.gameObject.SetActive(child.name == "01");
                }
            }
        }
        else
        {
            this.propObject = ResourceHelper.CreateFieldDeco(itemData.BundleNumber, itemData.ID, itemData.Exterior, this.transform);
        }

        // When loading fails, the light and this transform's position are left unchanged and 1 is
        // returned.
        if (this.propObject == null)
        {
            return 1f;
        }
        // Requires the parent to hold a Camera/Light child with a Light component; otherwise this
        // line throws.
        var light = this.transform.parent.Find("Camera/Light").GetComponent<Light>();
        light.color = new Color32(214, 205, 190, 255);
        light.intensity = 1.1f;

        GOHelper.ForeachRecursively(this.propObject, (obj) =>
        {
            GOHelper.SetAs3DGUIObject(obj);
        });
        this.propObject.transform.localPosition = Vector3.zero;
        this.propObject.transform.localEulerAngles = Vector3.zero;

        // weight maps the footprint to the range 0 to 1. A sqrt(X*Y) of 1 gives 0, and 8 or more
        // gives 1. For example, a 4 by 4 item gives (4 - 1) / 7 ≈ 0.43. offsetY is then taken from
        // TweenCurve between -0.5 and -1.8 at that weight.
        var weight = Mathf.Clamp01((Mathf.Sqrt(itemData.Area.X * itemData.Area.Y) - 1f) / 7f);
        var offsetY = MathFunctions.TweenCurve(LeanTweenType.easeOutSine, -0.5f, -1.8f, weight);
        this.transform.localPosition = new Vector3(0f, offsetY, 12f);

        this.PlayPreview(this.propObject);

        // The curve value is shifted by 0.7 and scaled by 6, so a curve value of 0 returns 4.2 and
        // 1 returns 10.2.
        return (MathFunctions.TweenCurve(LeanTweenType.easeInSine, 0f, 1f, weight) + 0.7f) * 6f;
    }

    /// <summary>
    /// Follows the same flow as the decoration branch of SetPropData, except that the footprint
    /// comes from Area.Width and Area.Height.
    /// </summary>
    public float SetSpecialtyData(Specialty itemData)
    {
        this.propObject = ResourceHelper.CreateFieldDeco(itemData.BundleNumber, itemData.ID, itemData.Exterior, this.transform);

        if (this.propObject == null)
        {
            return 1f;
        }

        var light = this.transform.parent.Find("Camera/Light").GetComponent<Light>();
        light.color = new Color32(214, 205, 190, 255);
        light.intensity = 1.1f;

        GOHelper.ForeachRecursively(this.propObject, (obj) =>
        {
            GOHelper.SetAs3DGUIObject(obj);
        });
        this.propObject.transform.localPosition = Vector3.zero;
        this.propObject.transform.localEulerAngles = Vector3.zero;

        var weight = Mathf.Clamp01((Mathf.Sqrt(itemData.Area.Width * itemData.Area.Height) - 1f) / 7f);
        var offsetY = MathFunctions.TweenCurve(LeanTweenType.easeOutSine, -0.5f, -1.8f, weight);
        this.transform.localPosition = new Vector3(0f, offsetY, 12f);

        this.PlayPreview(this.propObject);

        return (MathFunctions.TweenCurve(LeanTweenType.easeInSine, 0f, 1f, weight) + 0.7f) * 6f;
    }

    public float SetFurnitureData(Furniture itemData)
    {
        // Furniture uses a different, dimmer light than props. It is set before loading, so it
        // applies even when loading fails.
        var light = this.transform.parent.Find("Camera/Light").GetComponent<Light>();
        light.color = new Color32(200, 180, 233, 255);
        light.intensity = 0.6f;

        if(itemData.Type == FurnitureType.Linoleum || itemData.Type == FurnitureType.Wallpaper)
        {
            // Linoleum and wallpaper have no model of their own. Their material is shown on the
            // Room_Interior_4x4_DP interior object loaded from bundle 0.
            this.interiorObject = ResourceHelper.CreateInterior(0, 0, "Room_Interior_4x4_DP", this.transform);

            if(this.interiorObject != null)
            {
                this.interiorObject.transform.localPosition = new Vector3(0f, 1000f, 0f);
                if(itemData.Type == FurnitureType.Linoleum)
                {
                    GameObject linoleumMesh = GOHelper.FindChildEndsWith(this.interiorObject, "Room_linoleum");
                    if (linoleumMesh != null)
                    {
                        Material temp = ResourceHelper.Load(E_BUNDLE_TYPE.Furniture, itemData.BundleNumber, itemData.Name, typeof(Material)) as Material;
                        // A copy of the loaded material is assigned, so the occlusion texture set
                        // below goes on the copy rather than on the loaded asset.
                        Material newMat = new Material(temp);
                        linoleumMesh.GetComponent<MeshRenderer>().material = newMat;
                        // The texture path is built from the interior object's name; a name N
                        // gives "AO/N_linoleum_AO".
                        Texture ao = ResourceHelper.Load(E_BUNDLE_TYPE.Interior, 0, "AO/" + this.interiorObject.name + "_linoleum_AO", typeof(Texture)) as Texture;
                        linoleumMesh.GetComponent<MeshRenderer>().material.SetTexture("_OcclusionTex", ao);
                    }                    
                }
                else if(itemData.Type == FurnitureType.Wallpaper)
                {
                    GameObject wallpaperFront = GOHelper.FindChildEndsWith(this.interiorObject, "Room_wallpaper_front");
                    GameObject wallpaperRight = GOHelper.FindChildEndsWith(this.interiorObject, "Room_wallpaper_right");
                    // Both wallpaper meshes must be found. They then share one material copy, so
                    // the front and right walls always match.
                    if (wallpaperFront != null && wallpaperRight != null)
                    {
                        Material temp = ResourceHelper.Load(E_BUNDLE_TYPE.Furniture, itemData.BundleNumber, itemData.Name, typeof(Material)) as Material;
                        Material newMat = new Material(temp);
                        wallpaperFront.GetComponent<MeshRenderer>().material = newMat;
                        wallpaperRight.GetComponent<MeshRenderer>().material = newMat;

                        Texture ao = ResourceHelper.Load(E_BUNDLE_TYPE.Interior, 0, "AO/" + this.interiorObject.name + "_Wall_AO", typeof(Texture)) as Texture;
                        wallpaperFront.GetComponent<MeshRenderer>().material.SetTexture("_OcclusionTex", ao);
                        wallpaperRight.GetComponent<MeshRenderer>().material.SetTexture("_OcclusionTex", ao);
                    }                    
                }

                GOHelper.ForeachRecursively(this.interiorObject, (obj) =>
                {
                    GOHelper.SetAs3DGUIObject(obj);
                });
                this.interiorObject.transform.localPosition = Vector3.zero;
                this.interiorObject.transform.localEulerAngles = new Vector3(0f, -90f, 0f);

                this.transform.localPosition = new Vector3(0f, -0.5f, 12f);                
            }
            // Returns 5.5 for linoleum and wallpaper whether or not the interior loaded, and sets
            // no stand or propObject.
            return 5.5f;            
        }

        this.propObject = ResourceHelper.CreateFurniture(itemData.BundleNumber, itemData.ID, itemData.Name, this.transform);

        if (this.propObject == null)
        {
            return 1f;
        }

        GOHelper.ForeachRecursively(this.propObject, (obj) =>
        {
            GOHelper.SetAs3DGUIObject(obj);
        });
        this.propObject.transform.localPosition = Vector3.zero;
        this.propObject.transform.localEulerAngles = Vector3.zero;

        // value is the larger side of the footprint. It scales the stand, so a side of 4 gives a
        // stand scale of 2. It also picks the return value: 3 when the side is 3 or more,
        // otherwise 2.
        float value = Mathf.Max(itemData.Area.X, itemData.Area.Y);
        var weight = value >= 3f ? 3f : 2f;

        this.transform.localPosition = new Vector3(0f, -0.5f, 12f);
        // The stand is created under the parent, not under this transform. It therefore copies
        // this transform's local position and rotation so that it sits where the item does.
        this.standObject = ResourceHelper.CreateFurniture(0, 0, "Stand_PreviewA01", this.transform.parent);
        this.standObject.transform.localPosition = this.transform.localPosition;
        this.standObject.transform.localEulerAngles = this.transform.localEulerAngles;
        this.standObject.transform.localScale = new Vector3(value / 2f, value / 2f, value / 2f);

        GOHelper.ForeachRecursively(this.standObject, (obj) =>
        {
            GOHelper.SetAs3DGUIObject(obj);
        });

        this.PlayPreview(this.propObject);

        return weight;
    }

    /// <summary>
    /// Does nothing when no prop is loaded, so interior previews never spin. The TweenRotation is
    /// added on first use and reused afterwards. When active, it loops one full turn about Y every
    /// 10 seconds; when inactive, it is only disabled.
    /// </summary>
    public void AutoRotate(bool active)
    {
        if(this.propObject == null)
        {
            return;
        }

        var tr = this.propObject.GetComponent<TweenRotation>();
        if(tr == null)
        {
            tr = this.propObject.AddComponent<TweenRotation>();
        }

        tr.enabled = active;
        if(active)
        {
            tr.from = new Vector3(0f, 0f, 0f);
            tr.to = new Vector3(0f, 360f, 0f);
            tr.style = UITweener.Style.Loop;
            tr.duration = 10f;
        }
    }

    /// <summary>
    /// Destroys all three created objects but leaves the fields as they are until the next Set call
    /// replaces them.
    /// </summary>
    public void DestoryProp()
    {
        GameObject.Destroy(this.propObject);
        GameObject.Destroy(this.standObject);
        GameObject.Destroy(this.interiorObject);
    }

    /// <summary>
    /// Plays the first effect component found, checking the prop's root in a fixed order. If none
    /// is found, it plays the "produce" clip of the first Animation on the prop or its children,
    /// when that clip exists.
    /// </summary>
    private void PlayPreview(GameObject prop)
    {
        var createControl = prop.GetComponent<TraitPropFXActorPlay>();
        if (createControl != null)
        {
            createControl.Play();
            return;
        }

        var createControlNon = prop.GetComponent<TraitPropFXNActorPlay>();
        if (createControlNon != null)
        {
            createControlNon.Play();
            return;
        }

        var swingControl = prop.GetComponent<TraitPropFXActorSwing>();
        if (swingControl != null)
        {
            swingControl.Play();
            return;
        }

        var _dice = prop.GetComponent<TraitPropFXDice>();
        if (_dice != null)
        {
            _dice.Play();
            return;
        }

        var _touch = prop.GetComponent<TraitPropFXAnimTouch>();
        if (_touch != null)
        {
            _touch.Play();
            return;
        }

        var animation = prop.GetComponentInChildren<Animation>();
        if (animation != null)
        {
            var state = animation.GetClip("produce");
            if (state != null)
            {
                animation.Play(state.name);
            }
        }
    }
}
