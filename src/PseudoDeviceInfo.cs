/*
 * Editable asset holding a device ID, country codes and a language, with an active flag. Each new
 * instance starts with a random 40-digit hex deviceID.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PseudoDeviceInfo", menuName = "ScriptableObjects/PseudoDeviceInfo")]
public class PseudoDeviceInfo : SingletonScriptableObject<PseudoDeviceInfo>
{
	public bool active;

	public string deviceID;

	public string deviceCountryCode;

	public string mccCountryCode;

	public string ipCountryCode;

    public string deviceLanguage;

	public PseudoDeviceInfo()
	{
		deviceID = StringUtil.GetRandomHexNumber(40);
	}
}
