/*
 * Runs a looping, scripted download screen: two figures with pose, face and mouth layers, speech
 * bubbles, a tweened background and an asset-bundle progress bar. Play starts a coroutine that
 * resets figures and dialogs, then plays the caller's scene steps in order, over and over. Each
 * step is a coroutine that can call the public figure, dialog and background methods, which start
 * LeanTween tweens on this GameObject. Separately, the loader calls DisplayProgress, which counts
 * distinct bundle names and shows the percentage. OnDestroy cancels the tweens, because their
 * callbacks hold transforms of this widget.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Core;

public class DownloadScreen : WidgetBase
{
    /// <summary>
    /// Horizontal rest offsets of the two figure bases in local UI units; AppearFigures and
    /// DisappearFigures flip their sign to slide the figures in from, or out to, the side.
    /// </summary>
    private const float FigureLOffsetX = 230;
    private const float FigureROffsetX = 195;
    /// <summary>
    /// Seconds after a message is set before LDialogIsRead and RDialogIsRead report it as read,
    /// even with no click.
    /// </summary>
    private const float DialogReadTimeOut = 3f;

    private bool dialogNextLeft = false;
    private bool dialogNextRight = false;
    /// <summary>
    /// Time.time when the last message was set. Both sides share it, so setting either side's
    /// message restarts the read timer for both.
    /// </summary>
    private float dialogMessageBeginAt;

    /// <summary>
    /// Set only when FadeInBackground's second tween completes. FadeOutBackground does not clear
    /// it.
    /// </summary>
    private bool opaqueBackground = false;

    // progress
    private HashSet<string> assetBundles = new HashSet<string>();
    /// <summary>
    /// Which of the five progress phrasings is in use (1 to 5); 0 means none chosen yet.
    /// </summary>
    private int progressDescIndex = 0;
    private float progressDescSelectedAt = 0;

    #region Mono

    protected override void OnDestroy()
    {
        // cancelAll stops every LeanTween tween, not only this object's. The pending callbacks
        // here reach into child transforms that are being destroyed.
        LeanTween.cancelAll();
    }

    #endregion

    public bool IsOpaqueBackground()
    {
        return opaqueBackground;
    }

    /// <summary>
    /// Each scene is a list of coroutine factories. Storing Func&lt;IEnumerator&gt; rather than
    /// IEnumerator lets every pass of the endless loop invoke it for a fresh enumerator; a finished
    /// enumerator cannot be replayed.
    /// </summary>
    public void Play(List<List<Func<IEnumerator>>> scenes)
    {
        // Clearing here restarts the bundle count for a new download session.
        assetBundles.Clear();
       
        gameObject.SetActive(true);
        StartCoroutine(PlayScenes(scenes));
    }
 
    IEnumerator PlayScenes(List<List<Func<IEnumerator>>> scenes)
    {
        InitFigures();
        InitDialogs();

        // Never exits on its own: after the last step of the last scene it starts again at the
        // first scene. It ends only when the coroutine is stopped or the object is disabled or
        // destroyed.
        while (true)
        {
            for (int i = 0; i < scenes.Count; ++i)
            {
                for (int j = 0; j < scenes[i].Count; ++j)
                {
                    // Waiting on the nested coroutine makes the steps run one after another; a
                    // step starts only when the previous one has finished.
                    yield return StartCoroutine(scenes[i][j].Invoke());
                }
            }     
        }
    }

    /// <summary>
    /// Loads "Textures/&lt;bgResName&gt;" from Resources and fades it in over 1.8 s. After a 2 s
    /// delay, a second 1.8 s tween drives the shader's "_Distance" property and finally marks the
    /// background opaque.
    /// </summary>
    public void FadeInBackground(string bgResName)
    {
        UITexture bg = transform.Find("Background/BG").GetComponent<UITexture>();

        bg.mainTexture = Resources.Load<Texture2D>("Textures/" + bgResName);
        bg.gameObject.SetActive(true);

        bg.alpha = 0;
        // Resets the distance on the widget's material and marks the widget dirty so NGUI rebuilds
        // it. The tween below writes to the draw call's dynamic material, which is the one NGUI
        // renders.
        bg.material.SetFloat("_Distance", 0);
        bg.SetDirty();
        
        LeanTween.value(gameObject, (float v) =>
        {
            bg.alpha = v;
        }, 0, 1, 1.8f).setEase(LeanTweenType.easeOutExpo);

        const float dist = 0.0019042969f;
        LeanTween.value(gameObject, (float v) => 
        {
            bg.drawCall.dynamicMaterial.SetFloat("_Distance", v);
        }, 0, dist, 1.8f).setDelay(2).setEase(LeanTweenType.easeOutExpo).setOnComplete(() =>
        {
            opaqueBackground = true;
        });    
    }

    /// <summary>
    /// Fades the same BG widget from 1 to 0 over 1.8 s and deactivates it at the end. It does not
    /// touch opaqueBackground or the shader distance.
    /// </summary>
    public void FadeOutBackground()
    {
        UITexture bg = transform.Find("Background/BG").GetComponent<UITexture>();

        LeanTween.value(gameObject, (float v) =>
        {
            bg.alpha = 1 - v;
        }, 0, 1, 1.8f).setEase(LeanTweenType.easeOutExpo).setOnComplete(() =>
        {
            bg.gameObject.SetActive(false);
        });
    }

    #region Figures

    /// <summary>
    /// Places both figures and the Bottom element on one baseline and hides every FX child.
    /// PlayScenes calls this before the first scene.
    /// </summary>
    public void InitFigures()
    {
        Transform figureL = transform.Find("FigureL/Base");
        Transform figureR = transform.Find("FigureR/Base");
        Transform fence = transform.Find("Background/FenceHeight");
        const float bottomIndent = 10;
        // Half the screen height in UI units, found by scaling the screen's aspect ratio to the
        // manager's width. Example: width 1280 on a 1920x1080 screen gives 1280 / 1920 * 1080 / 2
        // = 360.
        float halfAnchor = (float)ManagerBase<WidgetManager>.Instance.GetWidth() / Screen.width * Screen.height / 2;
        float figureOffsetY;

        // If the fence lies lower than the screen's bottom edge, for example y = -400 with
        // halfAnchor 360, the figures are clamped to -360. Otherwise they stand at the fence's y.
        if (halfAnchor < Mathf.Abs(fence.localPosition.y))
        {
            figureOffsetY = -halfAnchor;
        }
        else
        {
            figureOffsetY = fence.localPosition.y;
        }

        transform.Find("Bottom").localPosition = new Vector3(0, figureOffsetY + bottomIndent, 0);

        figureL.transform.localPosition = new Vector3(-FigureLOffsetX, figureOffsetY);
        figureR.transform.localPosition = new Vector3(FigureROffsetX, figureOffsetY);

        foreach (Transform t in figureL.Find("FX"))
        {
            t.gameObject.SetActive(false);
        }

        foreach (Transform t in figureR.Find("FX"))
        {
            t.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Switches a figure to a pose and face at once, with no fade. In each layer it enables only
    /// the child whose name equals the enum's name and sets that child to full alpha. The mouth
    /// layer is matched against faceName.
    /// </summary>
    void SetFigure(Transform poseT, Transform faceT, Transform mouthT, FigurePoses pose, FigureFaces face)
    {
        string poseName = pose.ToString();

        foreach (Transform t in poseT)
        {
            if (t.name == poseName)
            {
                t.gameObject.SetActive(true);
                SetWidgetAlpha(t, 1f);
            }
            else
            {
                t.gameObject.SetActive(false);
            }
        }

        string faceName = face.ToString();

        foreach (Transform t in faceT)
        {
            if (t.name == faceName)
            {
                t.gameObject.SetActive(true);
                SetWidgetAlpha(t, 1f);
            }
            else
            {
                t.gameObject.SetActive(false);
            }
        }

        foreach (Transform t in mouthT)
        {
            if (t.name == faceName)
            {
                t.gameObject.SetActive(true);
                SetWidgetAlpha(t, 1f);
            }
            else
            {
                t.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The L and R variants differ only in which figure's child paths they resolve before
    /// delegating.
    /// </summary>
    public void LFigureSet(FigurePoses pose, FigureFaces face)
    {
        Transform poseT = transform.Find("FigureL/Base/Pose");
        Transform faceT = transform.Find("FigureL/Base/Face");
        Transform mouthT = transform.Find("FigureL/Base/Mouth");

        SetFigure(poseT, faceT, mouthT, pose, face);
    }
    
    public void RFigureSet(FigurePoses pose, FigureFaces face)
    {
        Transform poseT = transform.Find("FigureR/Base/Pose");
        Transform faceT = transform.Find("FigureR/Base/Face");
        Transform mouthT = transform.Find("FigureR/Base/Mouth");

        SetFigure(poseT, faceT, mouthT, pose, face);
    }

    /// <summary>
    /// Snaps each figure to its starting side and slides it to the mirrored x over 1.5 s, keeping
    /// its current y. For example, L moves from -230 to 230.
    /// </summary>
    public void AppearFigures()
    {
        Transform figureL = transform.Find("FigureL/Base");
        Transform figureR = transform.Find("FigureR/Base");

        figureL.transform.localPosition = new Vector3(-FigureLOffsetX, figureL.transform.localPosition.y, 0);
        figureR.transform.localPosition = new Vector3(FigureROffsetX, figureR.transform.localPosition.y, 0);

        LeanTween.moveLocalX(figureL.gameObject, FigureLOffsetX, 1.5f).setEase(LeanTweenType.easeInOutBack);
        LeanTween.moveLocalX(figureR.gameObject, -FigureROffsetX, 1.5f).setEase(LeanTweenType.easeInOutBack);
    }

    /// <summary>
    /// Reverse of AppearFigures: snaps each figure to the shown x and slides it back to the hidden
    /// side with an ease-in-back over 1.5 s.
    /// </summary>
    public void DisappearFigures()
    {
        Transform figureL = transform.Find("FigureL/Base");
        Transform figureR = transform.Find("FigureR/Base");

        figureL.transform.localPosition = new Vector3(FigureLOffsetX, figureL.transform.localPosition.y, 0);
        figureR.transform.localPosition = new Vector3(-FigureROffsetX, figureR.transform.localPosition.y, 0);

        LeanTween.moveLocalX(figureL.gameObject, -FigureLOffsetX, 1.5f).setEase(LeanTweenType.easeInBack);
        LeanTween.moveLocalX(figureR.gameObject, FigureROffsetX, 1.5f).setEase(LeanTweenType.easeInBack);
    }

    /// <summary>
    /// Cross-fades each layer (pose, face, mouth) from its active child to the child named after
    /// the requested enum, with 0.3 s fades. The matching loops run first and the tweens start
    /// after them, so all three layers change together.
    /// </summary>
    private void ChangeFigure(Transform poseT, Transform faceT, Transform mouthT, FigurePoses pose, FigureFaces face, FigureMouths mouth)
    {
        string poseName = pose.ToString();
        Transform currentPoseT = null;
        Transform nextPoseT = null;

        foreach (Transform t in poseT)
        {
            // A child stays enabled if it is currently active or is the target; every other child
            // is switched off at once. If several children are active, only the last one iterated
            // is recorded as current and faded out.
            bool disableIt = true;

            if (t.gameObject.activeSelf)
            {
                currentPoseT = t;
                disableIt = false;
            }

            if (t.name == poseName)
            {
                nextPoseT = t;
                disableIt = false;
            }

            if (disableIt)
            {
                t.gameObject.SetActive(false);
            }
        }

        string faceName = face.ToString();
        Transform currentFaceT = null;
        Transform nextFaceT = null;

        foreach (Transform t in faceT)
        {
            bool disableIt = true;

            if (t.gameObject.activeSelf)
            {
                currentFaceT = t;
                disableIt = false;
            }

            if (t.name == faceName)
            {
                nextFaceT = t;
                disableIt = false;
            }

            if (disableIt)
            {
                t.gameObject.SetActive(false);
            }
        }

        string mouthName = mouth.ToString();
        Transform currentMouthT = null;
        Transform nextMouthT = null;

        foreach (Transform t in mouthT)
        {
            bool disableIt = true;

            if (t.gameObject.activeSelf)
            {
                currentMouthT = t;
                disableIt = false;
            }

            if (t.name == mouthName)
            {
                nextMouthT = t;
                disableIt = false;
            }

            if (disableIt)
            {
                t.gameObject.SetActive(false);
            }
        }
        
        // If the target is already showing, current equals next and the layer is left as it is. If
        // no child has the target name, next is null and the current child just fades out.
        if (currentPoseT != nextPoseT)
        {
            if (currentPoseT != null)
            {
                LeanTween.value(gameObject, (float v) =>
                {
                    SetWidgetAlpha(currentPoseT, 1f - v);
                }, 0, 1f, 0.3f).setOnComplete(() =>
                {
                    currentPoseT.gameObject.SetActive(false);
                });
            }

            if (nextPoseT != null)
            {
                // The target is enabled at alpha 0 before its fade-in starts, so it cannot flash
                // at full opacity for a frame.
                nextPoseT.gameObject.SetActive(true);
                SetWidgetAlpha(nextPoseT, 0f);
                LeanTween.value(gameObject, (float v) =>
                {
                    SetWidgetAlpha(nextPoseT, v);
                }, 0f, 1f, 0.3f);
            }
        }

        if (currentFaceT != nextFaceT)
        {
            if (currentFaceT != null)
            {
                LeanTween.value(gameObject, (float v) =>
                {
                    SetWidgetAlpha(currentFaceT, 1f - v);
                }, 0f, 1f, 0.3f).setOnComplete(() =>
                {
                    currentFaceT.gameObject.SetActive(false);
                });
            }

            if (nextFaceT != null)
            {
                nextFaceT.gameObject.SetActive(true);
                SetWidgetAlpha(nextFaceT, 0f);
                LeanTween.value(gameObject, (float v) =>
                {
                    SetWidgetAlpha(nextFaceT, v);
                }, 0f, 1f, 0.3f);
            }
        }

        if (currentMouthT != nextMouthT)
        {
            if (currentMouthT != null)
            {
                LeanTween.value(gameObject, (float v) =>
                {
                    SetWidgetAlpha(currentMouthT, 1f - v);
                }, 0f, 1f, 0.3f).setOnComplete(() =>
                {
                    currentMouthT.gameObject.SetActive(false);
                });
            }

            if (nextMouthT != null)
            {
                nextMouthT.gameObject.SetActive(true);
                SetWidgetAlpha(nextMouthT, 0f);
                LeanTween.value(gameObject, (float v) =>
                {
                    SetWidgetAlpha(nextMouthT, v);
                }, 0f, 1f, 0.3f);
            }
        }
    }

    /// <summary>
    /// FigureMouths.None is matched by name like any other value. If no mouth child carries that
    /// name, the active mouth fades out and none replaces it.
    /// </summary>
    public void LFigureChange(FigurePoses pose, FigureFaces face, FigureMouths mouth = FigureMouths.None)
    {
        Transform poseT = transform.Find("FigureL/Base/Pose");
        Transform faceT = transform.Find("FigureL/Base/Face");
        Transform mouthT = transform.Find("FigureL/Base/Mouth");

        ChangeFigure(poseT, faceT, mouthT, pose, face, mouth);
    }

    public void RFigureChange(FigurePoses pose, FigureFaces face, FigureMouths mouth = FigureMouths.None)
    {
        Transform poseT = transform.Find("FigureR/Base/Pose");
        Transform faceT = transform.Find("FigureR/Base/Face");
        Transform mouthT = transform.Find("FigureR/Base/Mouth");

        ChangeFigure(poseT, faceT, mouthT, pose, face, mouth);
    }

    public void LFigureFX(FigureFXs fx, float startDelay = 0f)
    {
        PlayFigureFX(transform.Find("FigureL/Base/FX"), fx, startDelay);
    }

    public void RFigureFX(FigureFXs fx, float startDelay = 0f)
    {
        PlayFigureFX(transform.Find("FigureR/Base/FX"), fx, startDelay);
    }

    /// <summary>
    /// Each effect lives in a child of FX whose name is the enum's integer value plus one. For
    /// example, a value of 2 resolves to child "3". Values with no case are ignored.
    /// </summary>
    void PlayFigureFX(Transform fxT, FigureFXs fx, float startDelay)
    {
        switch (fx)
        {
            case FigureFXs.Emphasize:
                {
                    Transform currentFxT = fxT.Find(((int)FigureFXs.Emphasize + 1).ToString());

                    // Blinks the effect after the start delay: on 0.4 s, off 0.2 s, on 0.4 s, then
                    // off, for 1.0 s in total.
                    LeanTween.delayedCall(startDelay, () =>
                    {
                        currentFxT.gameObject.SetActive(true);

                        LeanTween.delayedCall(0.4f, () =>
                        {
                            currentFxT.gameObject.SetActive(false);

                            LeanTween.delayedCall(0.2f, () =>
                            {
                                currentFxT.gameObject.SetActive(true);

                                LeanTween.delayedCall(0.4f, () =>
                                {
                                    currentFxT.gameObject.SetActive(false);
                                });
                            });
                        });
                    });

                    break;
                }
            case FigureFXs.Sweat:
                {
                    Transform currentFxT = fxT.Find(((int)FigureFXs.Sweat + 1).ToString());

                    PlaySweat(currentFxT, startDelay);

                    break;
                }
            case FigureFXs.Sigh:
                {
                    Transform currentFxT = fxT.Find(((int)FigureFXs.Sigh + 1).ToString());

                    PlaySigh(currentFxT, startDelay);

                    break;
                }
        }
    }

    /// <summary>
    /// Shows the sprite at once at the FX origin with alpha 0, then fades it in over 0.3 s after
    /// startDelay. It then moves the sprite 20 units toward the "Dir" child, waits 0.3 s, fades it
    /// out over 0.3 s and hides the FX.
    /// </summary>
    void PlaySigh(Transform fxT, float startDelay)
    {
        fxT.gameObject.SetActive(true);

        Transform spriteT = fxT.Find("Sprite");
        UIWidget sprite = spriteT.GetComponent<UIWidget>();

        spriteT.localPosition = Vector3.zero;
        sprite.alpha = 0;

        LeanTween.value(gameObject, (float v) =>
        {
            sprite.alpha = v;
        }, 0f, 1f, 0.3f).setDelay(startDelay).setOnComplete(() =>
        {
            // The direction is normalised, so the sprite always travels 20 units whatever the
            // distance to Dir. The sprite was reset to zero, so this is simply the unit vector
            // toward Dir.
            LeanTween.moveLocal(spriteT.gameObject, Vector3.Normalize(fxT.Find("Dir").localPosition - spriteT.localPosition) * 20, 0.2f).setOnComplete(() =>
            {
                LeanTween.value(this.gameObject, (float v2) =>
                {
                    sprite.alpha = 1.0f - v2;
                }, 0f, 1f, 0.3f).setDelay(0.3f).setOnComplete(() =>
              {
                  fxT.gameObject.SetActive(false);
              });
            });
        });
    }

    /// <summary>
    /// Same sequence as PlaySigh, except that the middle step slides the sprite down to local y =
    /// -50 over 0.6 s instead of toward a direction marker.
    /// </summary>
    void PlaySweat(Transform fxT, float startDelay)
    {
        fxT.gameObject.SetActive(true);

        Transform spriteT = fxT.Find("Sprite");
        UIWidget sprite = spriteT.GetComponent<UIWidget>();

        spriteT.localPosition = Vector3.zero;
        sprite.alpha = 0;

        LeanTween.value(gameObject, (float v) =>
        {
            sprite.alpha = v;
        }, 0f, 1f, 0.3f).setDelay(startDelay).setOnComplete(() =>
        {
            LeanTween.moveLocalY(spriteT.gameObject, -50, 0.6f).setOnComplete(() =>
            {
                LeanTween.value(this.gameObject, (float v2) =>
                {
                    sprite.alpha = 1.0f - v2;
                }, 0f, 1f, 0.3f).setDelay(0.3f).setOnComplete(() =>
                {
                    fxT.gameObject.SetActive(false);
                });
            });
        });
    }

    /// <summary>
    /// Expects the transform to carry a UIWidget; the alpha is set directly, without a tween.
    /// </summary>
    private void SetWidgetAlpha(Transform t, float alpha)
    {
        t.GetComponent<UIWidget>().alpha = alpha;
    }

    #endregion

    /// <summary>
    /// Starts all three exit animations at once. A dialog that is already hidden is skipped by its
    /// own disappear method.
    /// </summary>
    public void DisappearAll()
    {
        LDialogDisappear();
        RDialogDisappear();
        DisappearFigures();
    }

    #region Dialogs
    
    public void InitDialogs()
    {
        Transform dialogL = transform.Find("FigureL/Base/Dialog");
        Transform dialogR = transform.Find("FigureR/Base/Dialog");
        
        dialogL.gameObject.SetActive(false);
        dialogR.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the old message before the 0.5 s fade-in, so earlier text cannot show while the
    /// bubble appears.
    /// </summary>
    public void LDialogAppear()
    {
        Transform dlg = transform.Find("FigureL/Base/Dialog");
        dlg.gameObject.SetActive(true);

        dlg.Find("Message").GetComponent<UILabel>().text = string.Empty;

        UIWidget widget = dlg.GetComponent<UIWidget>();
        widget.alpha = 0;

        LeanTween.value(gameObject, (float v) =>
        {
            widget.alpha = v;
        }, 0, 1, 0.5f).setEase(LeanTweenType.easeOutExpo);
    }

    public void LDialogDisappear()
    {
        Transform dlg = transform.Find("FigureL/Base/Dialog");

        // Returns early for a hidden dialog, so a second call cannot start a fade on an object
        // that is already inactive.
        if (!dlg.gameObject.activeSelf)
        {
            return;
        }

        UIWidget widget = dlg.GetComponent<UIWidget>();

        LeanTween.value(gameObject, (float v) =>
        {
            widget.alpha = 1 - v;
        }, 0, 1, 0.3f).setEase(LeanTweenType.easeOutExpo).setOnComplete(() =>
        {
            dlg.gameObject.SetActive(false);
        });
    }
    
    /// <summary>
    /// Looks up the localized text for the ID and shows it through the left bubble's typewriter.
    /// </summary>
    public void LFigureTalk(string stringID)
    {
        SetLeftDialogMessage(StringUtil.GetAppUIString(stringID));
    }

    public void SetLeftDialogMessage(string message)
    {
        dialogNextLeft = false;
        dialogMessageBeginAt = Time.time;
        
        // The text is set before ResetToBeginning so that the typewriter replays the new message
        // from its first character.
        transform.Find("FigureL/Base/Dialog/Message").GetComponent<UILabel>().text = message;
        
        transform.Find("FigureL/Base/Dialog/Message").GetComponent<TypewriterEffect>().ResetToBeginning();
    }

    public void RDialogAppear()
    {
        Transform dlg = transform.Find("FigureR/Base/Dialog");
        dlg.gameObject.SetActive(true);

        dlg.Find("Message").GetComponent<UILabel>().text = string.Empty;

        UIWidget widget = dlg.GetComponent<UIWidget>();
        widget.alpha = 0;

        LeanTween.value(gameObject, (float v) =>
        {
            widget.alpha = v;
        }, 0, 1, 0.5f).setEase(LeanTweenType.easeOutExpo);
    }

    public void RDialogDisappear()
    {
        Transform dlg = transform.Find("FigureR/Base/Dialog");

        if (!dlg.gameObject.activeSelf)
        {
            return;
        }

        UIWidget widget = dlg.GetComponent<UIWidget>();

        LeanTween.value(gameObject, (float v) =>
        {
            widget.alpha = 1 - v;
        }, 0, 1, 0.3f).setEase(LeanTweenType.easeOutExpo).setOnComplete(() =>
        {
            dlg.gameObject.SetActive(false);
        });
    }

    public void RFigureTalk(string stringID)
    {
        SetRightDialogMessage(StringUtil.GetAppUIString(stringID));
    }

    public void SetRightDialogMessage(string message)
    {
        dialogNextLeft = false;
        dialogMessageBeginAt = Time.time;

        transform.Find("FigureR/Base/Dialog/Message").GetComponent<UILabel>().text = message;
        
        transform.Find("FigureR/Base/Dialog/Message").GetComponent<TypewriterEffect>().ResetToBeginning();
    }

    /// <summary>
    /// True once the flag is set or more than 3 s have passed since the last message on either
    /// side. For example, a message set at t = 10 counts as read from just after t = 13.
    /// </summary>
    public bool LDialogIsRead()
    {
        return dialogNextLeft || ((Time.time - dialogMessageBeginAt) > DialogReadTimeOut);
    }

    public bool RDialogIsRead()
    {
        return dialogNextRight || ((Time.time - dialogMessageBeginAt) > DialogReadTimeOut);
    }

    public void OnClickLeftDialog()
    {
    }

    public void OnClickRightDialog()
    {
    }
    
    #endregion

    /// <summary>
    /// Called with a bundle name and the loader's progress. The first call for each new name adds
    /// it to the set and may choose a new phrasing, so repeated calls for one bundle do not raise
    /// the count.
    /// </summary>
    public void DisplayProgress(string bundleName, AssetBundleLoader.AssetProgress abProgress)
    {
        UIProgressBar progress = transform.Find("Anchor/Progress").GetComponent<UIProgressBar>();
        UILabel cur = transform.Find("Anchor/Progress/Offset/Current").GetComponent<UILabel>();
        UILabel total = transform.Find("Anchor/Progress/Offset/Total").GetComponent<UILabel>();

        if (!assetBundles.Contains(bundleName))
        {
            assetBundles.Add(bundleName);

            // The phrasing is chosen on the first new bundle, then changes only when a new bundle
            // arrives more than 10 s after the last choice. The integer Random.Range(0, 5) returns
            // 0 to 4, so the index is 1 to 5.
            if (progressDescIndex == 0 || (Time.time - progressDescSelectedAt) > 10)
            {
                progressDescIndex = UnityEngine.Random.Range(0, 5) + 1;
                progressDescSelectedAt = Time.time;
            }
        }

        // Exactly 0 or 1 selects the checksum wording of the total label; any value in between
        // selects the download wording. Both receive the bundles seen and the loader's bundle
        // count.
        if (abProgress.progress == 0 || abProgress.progress == 1f)
        {
            total.text = StringUtil.GetAppUIString("ABProgress_CheckSum", assetBundles.Count.ToString(), abProgress.bundleCount.ToString());
        }
        else
        {
            total.text = StringUtil.GetAppUIString("ABProgress_DownloadSum", assetBundles.Count.ToString(), abProgress.bundleCount.ToString());
        }
        
        progress.value = abProgress.progress;
        // The percentage is truncated, not rounded: progress 0.537 shows 53. The key is
        // "ABProgress_Download" followed by the chosen index, for example ABProgress_Download3.
        cur.text = StringUtil.GetAppUIString("ABProgress_Download" + progressDescIndex, ((int)(abProgress.progress * 100f)).ToString(), null, null, null);
    }
}
