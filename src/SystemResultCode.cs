/// <summary>
/// Gives each failure source its own numeric block, so a code's range shows where it came from: 0
/// is success, 1 to 5 the game server, 500 and 1000 to 1103 SDK setup and login, 1400 to 1516 data
/// and entry point, the 2000s meta and asset bundles, 3000 preload, 4000 to 4501 network, 6000 to
/// 6812 directory and town servers, and the 8000s stores. UnknownResult sits apart at 9999. Every
/// member has an explicit value, so reordering lines changes nothing, but renumbering one changes
/// the number it stands for. For example, 6509 is TS_DuplicatedSession, while 6009 is
/// DS_DuplicatedSession.
/// </summary>
public enum SystemResultCode
{
	//----------------------------------
	// 0. 일반
	Success									= 0,
	UnknownResult							= 9999,

	//----------------------------------
	// 1. 게임 서버
	Server_UnknownMessage					= 1,
	Server_DeserializationFailed			= 2,
	Server_NotAuthenticated					= 3,
	Server_HandleException					= 4,
	Server_NotLoggedIn						= 5,

	//----------------------------------
	// 2. MDM
	Ixnelix_InitFailed						= 500,

	//----------------------------------
	// 3. CylarixHUB
	CylarixHub_InitFailed					= 1000,
	CylarixHub_LoginFailed					= 1001,
	CylarixHub_TesterCodeFailed				= 1002,
	CylarixHub_Failed						= 1003,
	CylarixHub_ClientVersionMessage			= 1004,
	CylarixHub_LoginPopupMessage				= 1005,
	CylarixHub_GetConuntryInfoFailed			= 1006,
	CylarixHub_SetShardInfoFailed			= 1007,
	CylarixHub_Login_BlockedSignIn			= 1100,
	CylarixHub_Login_BlockedLogin			= 1101,
	CylarixHub_Login_UnsupportedDevice		= 1102,
	CylarixHub_External_Failed				= 1103,

	//----------------------------------
	// 4. Data
	EntryMeta_Failed						= 1400,

	//----------------------------------
	// 5. Funplus
	Funplus_InitFailed						= 1450,

	//----------------------------------
	// 6. EntryPoint
	EntryPoint_NetworkFailed				= 1500,
	EntryPoint_HttpFailed					= 1501,
	EntryPoint_Exception					= 1502,
	EntryPoint_UnderMaintenance				= 1503,
	EntryPoint_BadClientVer					= 1504,
	EntryPoint_BadCountryCode				= 1505,
	EntryPoint_CannotFindServer				= 1506,
	EntryPoint_BadProtocolVersion			= 1507,
	EntryPoint_BadAssetBundleVersion		= 1508,
	EntryPoint_BadRevision					= 1509,
	EntryPoint_BadMarketType				= 1510,
	EntryPoint_BadClientInfo				= 1511,
	EntryPoint_BadAvatarId					= 1512,
	EntryPoint_BadDeviceCountryCode			= 1513,
	EntryPoint_BadMccCountryCode			= 1514,
	EntryPoint_BadIpCountryCode				= 1515,
	EntryPoint_BadDeviceLangCode			= 1516,
	//----------------------------------
	// 7. Meta Server
	Meta_NetworkFailed						= 2000,
	Meta_HttpFailed							= 2001,
	Meta_FileNotFound						= 2002,
	Meta_Exception							= 2003,

	//----------------------------------
	// 8. AssetBundle Server
	AssetBundle_NetworkFailed				= 2500,
	AssetBundle_HttpFailed					= 2501,
	AssetBundle_FileNotFound				= 2502,
	AssetBundle_Exception					= 2503,

	//----------------------------------
	// 9. Data
	Data_PreloadException					= 3000,

	//----------------------------------
	// 10. 네트워크
	Network_SerialzationFailed				= 4000,
	Network_DeserialzationFailed			= 4001,
	Network_UnknownMessage					= 4002,
	Network_SendFailed						= 4003,
	Network_SendRmiFailed					= 4004,
	Network_ProudNetException				= 4005,
	Network_ProudNetError					= 4006,

	//----------------------------------
	// 12. Direcotry 서버
	Network_ConnectionFailed				= 4500,
	Network_Disconnected					= 4501,

	DS_UnderMaintenance						= 6000,
	DS_BadClientVer							= 6001,
	DS_BadCountryCode						= 6002,
	DS_BadMarketType						= 6003,
	DS_BadProtocolVersion					= 6004,
	DS_BadAssetBundleVersion				= 6005,
	DS_BadRevision							= 6006,
	DS_BadClientInfo						= 6007,
	DS_BadAvatarId							= 6008,
	DS_DuplicatedSession					= 6009,
	DS_BadLanguageCode						= 6010,
	DS_BannedAccount						= 6011,
	DS_BadDeviceCountryCode					= 6012,
	DS_BadMccCountryCode					= 6013,
	DS_BadIpCountryCode						= 6014,
	DS_BadDeviceLangCode					= 6015,

	//----------------------------------
	// 13. TS
	DS_BadTownId							= 6100,
	DS_CannotFindTownServer					= 6101,
	DS_OverflowBooking						= 6102,
	DS_DuplicatedBooking					= 6103,
	DS_BannedBooking						= 6104,

	//----------------------------------
	// 14. Town Server
	TS_UnderMaintenance						= 6500,
	TS_BadClientVer							= 6501,
	TS_BadCountryCode						= 6502,
	TS_BadMarketType						= 6503,
	TS_BadProtocolVersion					= 6504,
	TS_BadAssetBundleVersion				= 6505,
	TS_BadRevision							= 6506,
	TS_BadClientInfo						= 6507,
	TS_BadAvatarId							= 6508,
	TS_DuplicatedSession					= 6509,
	TS_BannedAccount						= 6510,
	TS_BadDeviceCountryCode					= 6511,
	TS_BadMccCountryCode					= 6512,
	TS_BadIpCountryCode						= 6513,
	TS_BadDeviceLangCode					= 6514,

	// Town Server Login
	TS_DuplicatedLogin						= 6600,
	TS_BadLoginAccountId					= 6601,
	TS_BadLoginAvatarId						= 6602,
	TS_BadLanguageCode						= 6603,
	TS_BadNicknamePermit					= 6604,
	TS_BadTownId							= 6605,
	TS_BadTownPermit						= 6606,
	TS_BadBooking							= 6607,
	TS_BadAvatarLevel						= 6608,
	TS_BadChatChannelRef					= 6609,
	TS_BadUiLangCode						= 6610,
	TS_BadTownVisitLevelLimit				= 6611,


	// Town Server New Avatar
	TS_New_BadAvatarId						= 6800,
	TS_New_BadAvatarMaker					= 6801,
	TS_New_BadHairColorRef					= 6802,
	TS_New_BadHairRef						= 6803,
	TS_New_BadOutfit						= 6804,
	TS_New_DuplicatedAvatarId				= 6805,
	TS_New_BadSkinColorRef					= 6806,
	TS_New_BadBodyRef						= 6807,
	TS_New_BadFaceRef						= 6808,
	TS_New_BadBodyGender					= 6809,
	TS_New_BadFaceGender					= 6810,
	TS_New_BadHairGender					= 6811,
	TS_New_BadUiLangCode					= 6812,

	//----------------------------------
	// 15. 스토어 에러
	GooglePlay_PurchaseProductFailed		= 8000,
	GooglePlay_ConsumeProductFailed			= 8001,
	AppleAppStore_PurchaseProductItemFailed	= 8100,
}
