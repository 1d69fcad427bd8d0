/*
 * Instance interface mirroring LeanTween's static tween API. Most methods start a tween on a
 * GameObject, LTRect or RectTransform toward a target over a time in seconds and return the
 * LTDescr for it. The rest cancel, pause, resume, query or look up tweens by GameObject or by
 * uniqueId.
 */
using UnityEngine;

public interface ILeanTween
{
	/// <summary>
	/// One overload takes both a tween index i and a uniqueId, the other takes the index alone.
	/// </summary>
	void removeTween(int i, int uniqueId);
	void removeTween(int i);
	/// <summary>
	/// As in LeanTween, returns an array in which b has been added to each point of a.
	/// </summary>
	Vector3[] add(Vector3[] a, Vector3 b);
	/// <summary>
	/// Mirrors LeanTween.closestRot, which picks to, to - 360 or to + 360, whichever is nearest to
	/// from; from 350 and to 10 gives 370, a 20 degree turn rather than 340.
	/// </summary>
	float closestRot(float from, float to);
	void cancelAll();
	/// <summary>
	/// callComplete chooses whether the onComplete callbacks of the cancelled tweens still fire.
	/// </summary>
	void cancelAll(bool callComplete);
	void cancel(GameObject gameObject);
	void cancel(GameObject gameObject, bool callOnComplete);
	void cancel(GameObject gameObject, int uniqueId);
	void cancel(LTRect ltRect, int uniqueId);
	void cancel(int uniqueId);
	void cancel(int uniqueId, bool callOnComplete);
	/// <summary>
	/// descr and description both find a tween by uniqueId; descriptions lists a GameObject's
	/// tweens, and with the default null in LeanTween it lists every tween.
	/// </summary>
	LTDescr descr(int uniqueId);
	LTDescr description(int uniqueId);
	LTDescr[] descriptions(GameObject gameObject = null);
	void pause(int uniqueId);
	void pause(GameObject gameObject);
	void pauseAll();
	void resumeAll();
	void resume(int uniqueId);
	void resume(GameObject gameObject);
	/// <summary>
	/// With the default null, LeanTween asks whether any tween at all is running.
	/// </summary>
	bool isTweening(GameObject gameObject = null);
	bool isTweening(int uniqueId);
	bool isTweening(LTRect ltRect);
	/// <summary>
	/// Draws a cubic Bézier from a to d with control points b and c; LeanTween draws arrows only
	/// when arrowSize is above 0.
	/// </summary>
	void drawBezierPath(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float arrowSize = 0f, Transform arrowTransform = null);
	/// <summary>
	/// options(seed) takes a given LTDescr to set up, and options() gets a fresh one.
	/// </summary>
	LTDescr options(LTDescr seed);
	LTDescr options();
	/// <summary>
	/// An empty GameObject that tweens can target when no scene object is involved, such as delayed
	/// calls.
	/// </summary>
	GameObject tweenEmpty { get; }
	LTDescr alpha(GameObject gameObject, float to, float time);
	LTDescr alpha(LTRect ltRect, float to, float time);
	LTDescr alphaVertex(GameObject gameObject, float to, float time);
	LTDescr color(GameObject gameObject, Color to, float time);
	/// <summary>
	/// Calls callback after delayTime seconds; the GameObject overloads tie the call to that
	/// object, so cancelling the object's tweens can stop it too.
	/// </summary>
	LTDescr delayedCall(float delayTime, System.Action callback);
	LTDescr delayedCall(float delayTime, System.Action<object> callback);
	LTDescr delayedCall(GameObject gameObject, float delayTime, System.Action callback);
	LTDescr delayedCall(GameObject gameObject, float delayTime, System.Action<object> callback);
	LTDescr destroyAfter(LTRect rect, float delayTime);
	LTDescr move(GameObject gameObject, Vector3 to, float time);
	LTDescr move(GameObject gameObject, Vector2 to, float time);
	/// <summary>
	/// LeanTween reads a Vector3[] given to move as a Bézier path in groups of four points, while
	/// moveSpline treats the points as a spline.
	/// </summary>
	LTDescr move(GameObject gameObject, Vector3[] to, float time);
	LTDescr move(GameObject gameObject, LTBezierPath to, float time);
	LTDescr move(GameObject gameObject, LTSpline to, float time);
	LTDescr moveSpline(GameObject gameObject, Vector3[] to, float time);
	LTDescr moveSplineLocal(GameObject gameObject, Vector3[] to, float time);
	/// <summary>
	/// LTRect overloads tween LeanTween's legacy GUI rectangles rather than scene objects.
	/// </summary>
	LTDescr move(LTRect ltRect, Vector2 to, float time);
	LTDescr moveMargin(LTRect ltRect, Vector2 to, float time);
	LTDescr moveX(GameObject gameObject, float to, float time);
	LTDescr moveY(GameObject gameObject, float to, float time);
	LTDescr moveZ(GameObject gameObject, float to, float time);
	LTDescr moveLocal(GameObject gameObject, Vector3 to, float time);
	LTDescr moveLocal(GameObject gameObject, Vector3[] to, float time);
	LTDescr moveLocalX(GameObject gameObject, float to, float time);
	LTDescr moveLocalY(GameObject gameObject, float to, float time);
	LTDescr moveLocalZ(GameObject gameObject, float to, float time);
	LTDescr moveLocal(GameObject gameObject, LTBezierPath to, float time);
	LTDescr moveLocal(GameObject gameObject, LTSpline to, float time);
	LTDescr move(GameObject gameObject, Transform to, float time);
	LTDescr rotate(GameObject gameObject, Vector3 to, float time);
	LTDescr rotate(LTRect ltRect, float to, float time);
	LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time);
	LTDescr rotateX(GameObject gameObject, float to, float time);
	LTDescr rotateY(GameObject gameObject, float to, float time);
	LTDescr rotateZ(GameObject gameObject, float to, float time);
	/// <summary>
	/// add is the number of degrees to turn about axis, not a target angle.
	/// </summary>
	LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time);
	LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time);
	LTDescr scale(GameObject gameObject, Vector3 to, float time);
	LTDescr scale(LTRect ltRect, Vector2 to, float time);
	LTDescr scaleX(GameObject gameObject, float to, float time);
	LTDescr scaleY(GameObject gameObject, float to, float time);
	LTDescr scaleZ(GameObject gameObject, float to, float time);
	/// <summary>
	/// value overloads tween a number, vector or colour from from to to without moving the object;
	/// the callback receives each step.
	/// </summary>
	LTDescr value(GameObject gameObject, float from, float to, float time);
	LTDescr value(GameObject gameObject, Vector2 from, Vector2 to, float time);
	LTDescr value(GameObject gameObject, Vector3 from, Vector3 to, float time);
	LTDescr value(GameObject gameObject, Color from, Color to, float time);
	LTDescr value(GameObject gameObject, System.Action<float> callOnUpdate, float from, float to, float time);
	/// <summary>
	/// callOnUpdateRatio also receives the tween's progress ratio beside the value.
	/// </summary>
	LTDescr value(GameObject gameObject, System.Action<float, float> callOnUpdateRatio, float from, float to, float time);
	LTDescr value(GameObject gameObject, System.Action<Color> callOnUpdate, Color from, Color to, float time);
	LTDescr value(GameObject gameObject, System.Action<Vector2> callOnUpdate, Vector2 from, Vector2 to, float time);
	LTDescr value(GameObject gameObject, System.Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time);
	LTDescr value(GameObject gameObject, System.Action<float, object> callOnUpdate, float from, float to, float time);
	/// <summary>
	/// Plays audio at pos with the given volume; the GameObject overload ties the sound to that
	/// object.
	/// </summary>
	LTDescr delayedSound(AudioClip audio, Vector3 pos, float volume);
	LTDescr delayedSound(GameObject gameObject, AudioClip audio, Vector3 pos, float volume);
	/// <summary>
	/// Animates a UI element by stepping through sprites as frames.
	/// </summary>
	LTDescr play(RectTransform rectTransform, Sprite[] sprites);
	LTDescr textAlpha(RectTransform rectTransform, float to, float time);
	LTDescr textColor(RectTransform rectTransform, Color to, float time);
	/// <summary>
	/// RectTransform overloads tween UI elements rather than world transforms.
	/// </summary>
	LTDescr move(RectTransform rectTrans, Vector3 to, float time);
	LTDescr moveX(RectTransform rectTrans, float to, float time);
	LTDescr moveY(RectTransform rectTrans, float to, float time);
	LTDescr moveZ(RectTransform rectTrans, float to, float time);
	/// <summary>
	/// Takes a single float angle instead of a Vector3 of Euler angles.
	/// </summary>
	LTDescr rotate(RectTransform rectTrans, float to, float time);
	LTDescr rotateAround(RectTransform rectTrans, Vector3 axis, float to, float time);
	LTDescr rotateAroundLocal(RectTransform rectTrans, Vector3 axis, float to, float time);
	LTDescr scale(RectTransform rectTrans, Vector3 to, float time);
	LTDescr alpha(RectTransform rectTrans, float to, float time);
	LTDescr color(RectTransform rectTrans, Color to, float time);
}
