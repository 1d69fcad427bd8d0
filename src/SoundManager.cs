/*
 * Runs the game's audio from one persistent object tree that holds a listener, a looping
 * background-music source, a looping ambience source and a growing pool of one-shot sources. Scene
 * and settings logic picks file names, and the play methods load clips either synchronously or
 * through tracked async operations. Music and ambience changes go through a coroutine that fades
 * the current clip out before starting the new one. The pending-load IDs, the crossfade handles
 * and the pending clip name are shared between the play and stop paths. Coroutines run on the
 * component created in Awake, so Awake must run before any other method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : ManagerBase<SoundManager> {
	private const float minDistance = 0f;
	private const float maxDistance = 50f;
	private const float panLevel = 0.5f;

	/// <summary>
	/// Host for every coroutine this class starts and stops, and parent of the pooled sources; a
	/// null value is the sign that Awake has not built the object tree yet.
	/// </summary>
	private MonoBehaviour manager;
	private AudioListener audioListener;
	private AudioSource asBackground;
	private AudioSource asAmbience;
	/// <summary>
	/// Nonzero while a background-music load is pending. Each completion callback compares its own
	/// operation ID with this field, so a load that has been replaced or cancelled does nothing
	/// when it finishes.
	/// </summary>
	private long bgmAsyncOpID;
	private long ambienceAsyncOpID;
	/// <summary>
	/// Name of the clip a crossfade is moving to, or null. PlayBackground uses it to treat a clip
	/// that is still fading in as already playing.
	/// </summary>
	private string nextClip;
	private Coroutine bgmCrossFade;
	private Coroutine ambienceCrossFade;

	public List<AudioSource> asPool;

	///
	/// @Mark Monobehaviour
	///

	public override void Awake() {
		// A second Awake returns here instead of building a duplicate object tree.
		if (this.manager != null) { return; }

		// Manager
		GameObject goManager = new GameObject("Sound");
		this.manager = goManager.AddComponent<TraitTouchable>();

		// Listener
		GameObject goListener = new GameObject("Audio Listener");
		// The tree is Sound, then Audio Listener, then the two looping sources, so the single
		// DontDestroyOnLoad on the root keeps all of them across scene loads.
		goListener.transform.parent = this.manager.transform;
		this.audioListener = goListener.AddComponent<AudioListener>();

		// Background
		GameObject goBackground = new GameObject("Background Music");
		goBackground.transform.parent = goListener.transform;
		this.asBackground = goBackground.AddComponent<AudioSource>();
		this.asBackground.minDistance = minDistance;
		this.asBackground.maxDistance = SoundManager.maxDistance;
		this.asBackground.spatialBlend = 0; // 2D
		this.asBackground.bypassEffects = true;
		this.asBackground.bypassListenerEffects = true;
		this.asBackground.bypassReverbZones = true;
		this.asBackground.loop = true;

		// Ambience
		GameObject goAmbience = new GameObject("Ambience Sound");
		goAmbience.transform.parent = goListener.transform;
		this.asAmbience = goAmbience.AddComponent<AudioSource>();
		this.asAmbience.minDistance = minDistance;
		this.asAmbience.maxDistance = SoundManager.maxDistance;
		this.asAmbience.spatialBlend = 0; // 2D
		this.asAmbience.bypassEffects = true;
		this.asAmbience.bypassListenerEffects = true;
		this.asAmbience.bypassReverbZones = true;
		this.asAmbience.loop = true;

		// Common
		this.asPool = new List<AudioSource>();

		// Keep
		UnityEngine.Object.DontDestroyOnLoad(goManager);
	}

	///
	/// @Mark ManagerBase
	/// 

	// タウンシーンから離れた時
	public override void UnloadGame() {
		// Stops all sound at once, with no fade, and cancels pending music and ambience loads.
		StopBackground();
		StopAmbience();
		StopEffect();
	}

	///
	/// @Mark Queries
	///

	public AudioListener GetAudioListener() {
		return this.audioListener;
	}

	/// <summary>
	/// Reuses the first pooled source that is not playing, and creates a new one only when all of
	/// them are busy. The pool only grows, because sources are never removed.
	/// </summary>
	public AudioSource GetUsableAudioSource() {
		foreach (var a in this.asPool) {
			if (!a.isPlaying) {
				// Moves the source back under the manager, because PlayUI may have parented it to
				// the listener.
				a.transform.parent = this.manager.transform;
				return a;
			}
		}

		GameObject goSoundPlayer = new GameObject("Audio Source");
		goSoundPlayer.transform.parent = this.manager.transform;
		var asUsable = goSoundPlayer.AddComponent<AudioSource>();
		asUsable.minDistance = minDistance;
		asUsable.maxDistance = SoundManager.maxDistance;
		// A blend of 0.5 is halfway between 2D and 3D. With linear rolloff from 0 to 50 units, a
		// sound 25 units away plays its 3D part at half volume.
		asUsable.spatialBlend = panLevel;
		asUsable.bypassEffects = true;
		asUsable.bypassListenerEffects = true;
		asUsable.bypassReverbZones = true;
		asUsable.rolloffMode = AudioRolloffMode.Linear;
		this.asPool.Add(asUsable);

		return asUsable;
	}

	///
	/// @Mark Plays
	///

	// 全ての音を再生を止める
	private void Clear() {
		this.manager.StartCoroutine(this.FadeOut(this.asBackground, 1));
		this.manager.StartCoroutine(this.FadeOut(this.asAmbience, 1));
		foreach (var asAudioSource in this.asPool) {
			if (asAudioSource.isPlaying) {
				this.manager.StartCoroutine(this.FadeOut(asAudioSource, 1));
			}
		}
	}

	public void PlayBgmAndAmbienceSound() {
		int bgmBundleIndex = -1;
		int ambientBundleIndex = -1;

		string bgmFileName = null;
		string ambientFileName = null;
		if (GameManager.IsTownScene()) {
			if (ManagerBase<DataManager>.Instance.IsOutdoor()) {
				bool isNight = ManagerBase<SkyManager>.Instance.IsNight();
				QuavaRix.Blueprint.TownWeatherType weather = ManagerBase<SkyManager>.Instance.GetWeather();
				if (weather == QuavaRix.Blueprint.TownWeatherType.Rainy) {
					ambientFileName = "Ambience-OutdoorRain";
				} else if (isNight) {
					ambientFileName = "Ambience-OutdoorNight";
				} else {
					ambientFileName = "Ambience-Outdoor";
				}
				if (isNight) {
					bgmFileName = "BGM-Outdoor-Night";
				} else {
					bgmFileName = "BGM-Outdoor-Day";
				}
			} else {
				// When the building's BGM name ends in "Home" the bundle index is -1, otherwise it
				// is 0. For example, "BGM-Indoor-Home" gives -1.
				var building = ManagerBase<DataManager>.Instance.GetBuilding(ManagerBase<DataManager>.Instance.GetWorldScene().BuildingID);
				if (building != null) {
					bgmFileName = building.BGM;
					bgmBundleIndex = building.BGM != null && building.BGM.EndsWith("Home") ? -1 : 0;
					ambientFileName = null;
				}
				if (String.IsNullOrEmpty(bgmFileName)) {
					bgmFileName = "BGM-Indoor-Home";
					ambientFileName = null;
				}
			}
		} else if (GameManager.CurrentScene == SceneType.Avatar) {
			bgmFileName = "BGM-Avatar";
			ambientFileName = null;
		} else {
			// A null name makes PlayBackground fall back to the title music.
			bgmFileName = null;
			ambientFileName = null;
		}

		this.PlayBackground(bgmBundleIndex, bgmFileName);
		if (!String.IsNullOrEmpty(ambientFileName)) {
			this.PlayAmbience(ambientBundleIndex, ambientFileName);
		} else {
			// With no ambience wanted, the pending ambience load and any running ambience
			// crossfade are dropped so that neither can restart it after the fade-out.
			if(this.ambienceAsyncOpID != 0L) {
				ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref this.ambienceAsyncOpID);
			}
			if (this.ambienceCrossFade != null) {
				this.manager.StopCoroutine(this.ambienceCrossFade);
				this.ambienceCrossFade = null;
			}
			if (this.asAmbience.isPlaying) {
				// BGMが鳴っていて、演出が発生した時は環境音を止める
				this.manager.StartCoroutine(this.FadeOut(this.asAmbience, 1f));
			}
		}
	}

	/// <summary>
	/// Steps the volume down linearly every 0.05 seconds. With fadeLength 1 and a start volume of
	/// 0.8, the halfway step sets it to 0.4 and about twenty steps reach 0. If fadeLength is 0 the
	/// loop is skipped and the source stops at once.
	/// </summary>
	private IEnumerator FadeOut(AudioSource source, float fadeLength) {
		var sourceVolume = source.volume;
		var current = 0f;

		while (current < fadeLength) {
			current += 0.05f;
			// Clamping makes the last step land exactly on fadeLength, even though adding 0.05
			// repeatedly in floating point can overshoot it.
			if (current > fadeLength) {
				current = fadeLength;
			}
			source.volume = Mathf.Lerp(sourceVolume, 0f, current / fadeLength);
			yield return new WaitForSeconds(0.05f);
		}

		source.volume = 0;
		source.Stop();
	}

	private IEnumerator CrossFade(AudioSource source, AudioClip clip, float volume, float fadeLength) {
		// The name is recorded before the fade starts and is cleared only when the new clip begins
		// playing.
		this.nextClip = clip.name;

		var sourceVolume = source.volume;
		var current = 0f;

		while (current < fadeLength) {
			current += 0.05f;
			if (current > fadeLength) {
				current = fadeLength;
			}
			source.volume = Mathf.Lerp(sourceVolume, 0f, current / fadeLength);
			yield return new WaitForSeconds(0.05f);
		}

		// If a clip is present it replaces the old clip at the requested volume. If there is none,
		// the source stays silent and stopped.
		if (clip) {
			source.clip = clip;
			this.nextClip = null;
			source.volume = volume;
			source.Play();
		} else {
			source.volume = 0;
			source.Stop();
		}
	}

	/// <summary>
	/// Moves the source to the target every 0.05 seconds. It stops the source when the target is
	/// destroyed or inactive, when the source stops by itself, or when more than length seconds
	/// have passed. A length of 0 means there is no time limit.
	/// </summary>
	private IEnumerator TargetOn(AudioSource source, GameObject gameObject, float length) {
		var startTime = Time.time;
		while (source.isPlaying && ( length == 0 || Time.time - startTime < length ) ) {
			if (gameObject && gameObject.activeSelf) {
				source.transform.position = gameObject.transform.position;
			} else {
				break;
			}

			yield return new WaitForSeconds(0.05f);
		}

		source.Stop();
	}

	public void PlayBackground(int bundleNumber, string source, float volume=1) {
		if (!GameConfig.CurrentSetting.BackgroundMusic) { return; }

		// 既に同じBGMが再生されていたらそのまま続ける
		if (this.asBackground.isPlaying) {
			// While a crossfade is running, the comparison uses the pending clip name instead of
			// the clip that is fading out.
			if((this.nextClip == null && this.asBackground.clip.name == source) || (this.nextClip != null && this.nextClip == source)) {
				return;
			}
		}

		AudioClip clip = null;
		// A newer request always replaces a pending load, so only the latest call's clip can
		// start.
		if(this.bgmAsyncOpID != 0L) {
			ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref this.bgmAsyncOpID);
		}
		// A null or empty name plays the title track from Resources, not from a bundle.
		if (String.IsNullOrEmpty(source)) {
			string fn = "BGM-Title";

			if(this.asBackground.isPlaying && this.asBackground.clip.name == fn) {
				return;
			}
			if (GameConfig.IsSupportedAsyncLoading()) {
				ResourceRequest resourceRequest = Resources.LoadAsync<AudioClip>("SoundMusic/" + fn);
				this.bgmAsyncOpID = ManagerBase<ResourceManager>.Instance.AddAsyncOperation(resourceRequest, (opID, obj) => {
					if(opID == this.bgmAsyncOpID) {
						this.bgmAsyncOpID = 0L;
						this.CrossFadeBackground(obj as AudioClip, volume);
					}
				});
			} else {
				clip = Resources.Load<AudioClip>("SoundMusic/" + fn);
				this.CrossFadeBackground(clip, volume);
			}
		} else {
			// Load from asset bundle.
			if(GameConfig.IsSupportedAsyncLoading()) {
				// AssetBundle.
				AsyncOperation asyncOperation = ResourceHelper.LoadAsync(E_BUNDLE_TYPE.SoundMusic, bundleNumber, source + ".mp3", typeof(AudioClip));
				this.bgmAsyncOpID = ManagerBase<ResourceManager>.Instance.AddAsyncOperation(asyncOperation, (opID, obj) => {
					if(bgmAsyncOpID == opID) {
						this.bgmAsyncOpID = 0L;
						this.CrossFadeBackground(obj as AudioClip, volume);
					}
				});
			} else {
				// Resources.
				clip = ResourceHelper.Load(E_BUNDLE_TYPE.SoundMusic, bundleNumber, source + ".mp3", typeof(AudioClip)) as AudioClip;
				this.CrossFadeBackground(clip, volume);
			}
		}
	}

	/// <summary>
	/// Clips that are null, such as a failed load, are ignored, and the current music keeps
	/// playing.
	/// </summary>
	private void CrossFadeBackground(AudioClip clip, float volume) {
		if (clip != null) {
			this.bgmCrossFade = this.manager.StartCoroutine(this.CrossFade(this.asBackground, clip, volume * 1f, 1f));
		}
	}

	public void StopBackground() {
		if(this.bgmAsyncOpID != 0L) {
			ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref this.bgmAsyncOpID);
		}
		if (this.bgmCrossFade != null) {
			this.manager.StopCoroutine(this.bgmCrossFade);
			this.bgmCrossFade = null;
			// nextClip is cleared here so that a later request for the same clip is not skipped as
			// a duplicate.
			this.nextClip = null;
		}
		this.asBackground.Stop();
	}

	public void StopAmbience() {
		if(this.ambienceAsyncOpID != 0L) {
			ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref this.ambienceAsyncOpID);
		}
		if (this.ambienceCrossFade != null) {
			this.manager.StopCoroutine(this.ambienceCrossFade);
			this.ambienceCrossFade = null;
		}
		this.asAmbience.Stop();
	}

	/// <summary>
	/// Ambience is stopped here along with the pooled sources, because PlayAmbience is controlled
	/// by the FXSound setting.
	/// </summary>
	public void StopEffect() {
		StopAmbience();

		foreach (var a in this.asPool) {
			if (a.isPlaying) {
				a.Stop();
			}
		}
	}

	// Change Settings
	public void ApplyBackgroundMusic() {
		if (!GameConfig.CurrentSetting.BackgroundMusic) {
			StopBackground();
		} else {
			PlayBgmAndAmbienceSound();
		}
	}

	// Change Settings
	public void ApplyFXSound() {
		// UI sound volume is either full or muted; it has no value in between.
		NGUITools.soundVolume = GameConfig.CurrentSetting.FXSound ? 1 : 0;
		if (!GameConfig.CurrentSetting.FXSound) {
			StopEffect();
		} else {
			// Re-enabling effects restarts the scene's ambience, because PlayAmbience refused to
			// play while the setting was off.
			PlayBgmAndAmbienceSound();
		}
	}

	public void PlayAmbience(int bundleNumber, string source, float volume = 1) {
		if (!GameConfig.CurrentSetting.FXSound) { return; }

		if (this.asAmbience.isPlaying) {
			if (this.asAmbience.clip.name == source) {
				return;
			}
		}

		if(this.ambienceAsyncOpID != 0L) {
			ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref this.ambienceAsyncOpID);
		}
		if(GameConfig.IsSupportedAsyncLoading()) {
			AsyncOperation asyncOperation = ResourceHelper.LoadAsync(E_BUNDLE_TYPE.SoundMusic, bundleNumber, source + ".mp3", typeof(AudioClip));
			this.ambienceAsyncOpID = ManagerBase<ResourceManager>.Instance.AddAsyncOperation(asyncOperation, (opID, obj) => {
				if(ambienceAsyncOpID == opID) {
					ambienceAsyncOpID = 0L;
					this.CrossFadeAmbience(obj as AudioClip, volume);
				}
			});
		} else {
			AudioClip clip = ResourceHelper.Load(E_BUNDLE_TYPE.SoundMusic, bundleNumber, source + ".mp3", typeof(AudioClip)) as AudioClip;
			this.CrossFadeAmbience(clip, volume);
		}
	}

	private void CrossFadeAmbience(AudioClip clip, float volume) {
		if (clip != null) {
			// Ambience always plays at one tenth of the volume it is given, so a volume of 1
			// becomes 0.1.
			this.ambienceCrossFade = this.manager.StartCoroutine(this.CrossFade(this.asAmbience, clip, volume * 0.1f, 1f));
		}
	}

	public AudioSource PlayUI(int bundleNumber, string source, float volume = 1f, bool loop = false) {
		if (!GameConfig.CurrentSetting.FXSound) { return null; }

		var clip = ResourceHelper.Load(E_BUNDLE_TYPE.SoundMusic, bundleNumber, source + ".wav", typeof(AudioClip)) as AudioClip;
		if (clip == null) { return null; }

		var asSource = this.GetUsableAudioSource();
		asSource.clip = clip;
		asSource.volume = volume * 1f;
		asSource.loop = loop;
		asSource.Play();
		// Renames the pooled object, so the next sound to reuse it renames it again.
		asSource.name = source; // for debug info.

		// 音の発生位置をAudioListenerに取り付けます
		asSource.transform.parent = this.audioListener.transform;
		asSource.transform.localPosition = Vector3.zero;

		return asSource;
	}

	public AudioSource PlayTalk(char ch, float volume) {
		if (!GameConfig.CurrentSetting.FXSound) { return null; }

		return null;
	}

	public AudioSource PlayPosition(int bundleNumber, string source, float volume, bool loop, Vector3 position) {
		if (!GameConfig.CurrentSetting.FXSound) { return null; }

		var clip = ResourceHelper.Load(E_BUNDLE_TYPE.SoundMusic, bundleNumber, source + ".wav", typeof(AudioClip)) as AudioClip;
		if (clip == null) { return null; }

		var asSource = this.GetUsableAudioSource();
		asSource.clip = clip;
		// Positional effects play at half of the volume they are given, so 0.8 becomes 0.4.
		asSource.volume = volume * 0.5f;
		asSource.loop = loop;
		asSource.Play();
		asSource.name = source; // for debug info.
		asSource.transform.position = position;

		return asSource;
	}

	public AudioSource PlayGameObject(int bundleNumber, string source, float volume, bool loop, GameObject target) {
		// Passes a length of 0, so the sound follows the target with no time limit.
		return this.PlayGameObject(bundleNumber, source, volume, loop, 0, target);
	}

	public AudioSource PlayGameObject(int bundleNumber, string source, float volume, bool loop, float length, GameObject target) {
		if (!GameConfig.CurrentSetting.FXSound) { return null; }

		var clip = ResourceHelper.Load(E_BUNDLE_TYPE.SoundMusic, bundleNumber, source + ".wav", typeof(AudioClip)) as AudioClip;
		if (clip == null) { return null; }

		var asSource = this.GetUsableAudioSource();
		asSource.clip = clip;
		asSource.volume = volume * 0.5f;
		asSource.loop = loop;
		asSource.Play();
		asSource.name = source; // for debug info.

		// The coroutine's own Stop call ends the sound, including a looping one, when the target
		// goes away.
		this.manager.StartCoroutine(this.TargetOn(asSource, target, length));

		return asSource;
	}
}
