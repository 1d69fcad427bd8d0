/*
 * Holds one serializable set of camera options tied to a state string, where each tunable option
 * is an option object with its own enable flag. CopyFrom replaces every option field with a newly
 * built copy of the source's option and copies all the boolean flags, so the two settings do not
 * share option objects afterwards. InheritFrom is a narrower merge that fills in twelve of the
 * options only where this setting leaves them disabled.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CameraSetting
{
	/// <summary>
	/// CopyFrom copies this field, but InheritFrom never changes it.
	/// </summary>
	public string state;
	/// <summary>
	/// Neither CopyFrom nor InheritFrom reads or writes this field.
	/// </summary>
	public string overrideFrom;
	public CameraOptionMinMax fovRange;
	public CameraOptionMinMax distanceRange;
	public CameraOptionMinMax heightRange;
	public CameraOptionFloat lookUp;
	public CameraOptionMinMax yawRange;
	public CameraOptionFloat yaw;
	public CameraOptionVector2 viewportOffset;
	public CameraOptionFloat speed;
	public CameraOptionFloat zoomRate;
	public bool zoomEnabled;
	public bool rotateDisable;
	public CameraOptionFloat translateSpeed;
	public CameraOptionMinMax rangeX;
	public CameraOptionMinMax rangeY;
	public bool lookAtPlayer;
	public CameraOptionTransform lookAtTransform;
	public CameraOptionVector2 lookAtPos;
	public bool flush;
	public bool turnOffCamera;
	public bool defaultZoomRate;
	public bool defaultYaw;

	public CameraSetting()
	{
	}

	/// <summary>
	/// Copy constructor that delegates to CopyFrom, so the same non-null requirements on setting
	/// apply.
	/// </summary>
	public CameraSetting(CameraSetting setting)
	{
		CopyFrom(setting);
	}

	/// <summary>
	/// Dereferences setting and each of its option fields, so a null setting throws
	/// NullReferenceException. overrideFrom keeps its current value.
	/// </summary>
	public void CopyFrom(CameraSetting setting)
	{
		this.state = setting.state;
		this.fovRange = new CameraOptionMinMax(setting.fovRange);
		this.distanceRange = new CameraOptionMinMax(setting.distanceRange);
		this.heightRange = new CameraOptionMinMax(setting.heightRange);
		this.lookUp = new CameraOptionFloat(setting.lookUp);
		this.yawRange = new CameraOptionMinMax(setting.yawRange);
		this.yaw = new CameraOptionFloat(setting.yaw);
		this.viewportOffset = new CameraOptionVector2(setting.viewportOffset);
		this.speed = new CameraOptionFloat(setting.speed);
		this.zoomRate = new CameraOptionFloat(setting.zoomRate);
		this.translateSpeed = new CameraOptionFloat(setting.translateSpeed);
		this.rangeX = new CameraOptionMinMax(setting.rangeX);
		this.rangeY = new CameraOptionMinMax(setting.rangeY);
		this.lookAtPlayer = setting.lookAtPlayer;
		this.lookAtPos = new CameraOptionVector2(setting.lookAtPos);
		this.lookAtTransform = new CameraOptionTransform(setting.lookAtTransform);
		this.flush = setting.flush;
		this.turnOffCamera = setting.turnOffCamera;
		this.zoomEnabled = setting.zoomEnabled;
		this.rotateDisable = setting.rotateDisable;
		this.defaultYaw = setting.defaultYaw;
		this.defaultZoomRate = setting.defaultZoomRate;
	}

	/// <summary>
	/// Takes an option from setting only when this one is disabled and the source's is enabled. For
	/// example, a disabled fovRange here and an enabled one in setting gives a new copy of
	/// setting.fovRange. An enabled option here is never replaced, so with several InheritFrom
	/// calls the first enabled source wins. Booleans, state, lookAtPos and lookAtTransform are left
	/// alone.
	/// </summary>
	public void InheritFrom(CameraSetting setting)
	{
		// Both enable flags are read, so neither this option nor the source's option may be null.
		if (!this.fovRange.enable && setting.fovRange.enable)
		{
			this.fovRange = new CameraOptionMinMax(setting.fovRange);
		}
		if (!this.distanceRange.enable && setting.distanceRange.enable)
		{
			this.distanceRange = new CameraOptionMinMax(setting.distanceRange);
		}
		if (!this.heightRange.enable && setting.heightRange.enable)
		{
			this.heightRange = new CameraOptionMinMax(setting.heightRange);
		}
		if (!this.lookUp.enable && setting.lookUp.enable)
		{
			this.lookUp = new CameraOptionFloat(setting.lookUp);
		}
		if (!this.yawRange.enable && setting.yawRange.enable)
		{
			this.yawRange = new CameraOptionMinMax(setting.yawRange);
		}
		if (!this.yaw.enable && setting.yaw.enable)
		{
			this.yaw = new CameraOptionFloat(setting.yaw);
		}
		if (!this.viewportOffset.enable && setting.viewportOffset.enable)
		{
			this.viewportOffset = new CameraOptionVector2(setting.viewportOffset);
		}
		if (!this.speed.enable && setting.speed.enable)
		{
			this.speed = new CameraOptionFloat(setting.speed);
		}
		if (!this.zoomRate.enable && setting.zoomRate.enable)
		{
			this.zoomRate = new CameraOptionFloat(setting.zoomRate);
		}
		if (!this.translateSpeed.enable && setting.translateSpeed.enable)
		{
			this.translateSpeed = new CameraOptionFloat(setting.translateSpeed);
		}
		if (!this.rangeX.enable && setting.rangeX.enable)
		{
			this.rangeX = new CameraOptionMinMax(setting.rangeX);
		}
		if (!this.rangeY.enable && setting.rangeY.enable)
		{
			this.rangeY = new CameraOptionMinMax(setting.rangeY);
		}
	}
}
