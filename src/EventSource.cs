/// <summary>
/// 서버로그 이벤트 소스 ID
/// 게임디자인팀과 협의되어 만들어진 기획 리스트, id 순서대로 정렬되어 있음.
/// </summary>
public enum EventSources
{
	/// <summary>
	/// These numbers go into server logs, so a member's value must never change and a retired
	/// number must never be given to a new event, or old log rows would read as the new one. Values
	/// are grouped by hundreds, one feature per block: 100 town and friends, 200 pond fishing
	/// contest, 300 fishing, 400 dwellers, 500 farm, trees, livestock and factory, 600 building,
	/// 700 shop buying, 800 road shop selling, 900 letters, chat and mail, 1000 board and raft,
	/// 1100 quests, 1200 wild objects, 1300 bingo, 1400 decoration, 1500 avatar, 1600 to 2400
	/// rewards and events, 2600 to 2800 tickets, roses and posies, 3000 board blocks, 3100
	/// mannequins, 3200 fashion contest, 4900 payments, 5000 to 5400 currencies and storage, 5500
	/// skills, 9000 errors. Put a new event in its feature's block at the next free number. None is
	/// 0, the value of an unset field.
	/// </summary>
	None = 0,

	// 농지 물주기
	FarmCropWater = 100,

	// 타운 방문
	TownVisit = 101,

	// 친구신청 (deprecated)
	FriendAdd = 102,

	//(deprecated)
	[System.Obsolete]
	TreeHelp = 103,

	// 수족관 물고기 먹이주기 (2015. 11. 05 기준 폐기 대상)
	AquariumFishFeed = 104,

	// 뗏목 칸의 재료 제공/공유
	RaftCellSupplyHelp = 105,
	
	// 보급 완료 후 다음 칸을 선택하면 수족관 스토리지에 물고기를 추가해준다.
	AquariumFishFeedRewardCollect = 106,
	
	// 뗏목 창 열기.
	UIRaftWidgetOpen = 107,
	
	// 보급 버튼 클릭으로 보급 창 열기.
	UIRaftHelpSlotOpen = 108,
	
	// 친구 초대하기 (deprecated)
	FriendInvite = 109,
	
	// 친구 초대하기 (초대한사람 리워드)
	FriendInviteReward = 110,
	
	// 친구 차단
	FriendBannedAdd = 111,
	
	// 친구 차단 취소
	FriendBannedRemove = 112,
	
	// 페이스북 친구 추가하기
	FacebookFriendRewardCollect = 113,

	// 인테리어 미리보기 (deprecated)
	[System.Obsolete]
	InteriorPreview = 114,

	// 친구 삭제 (난수화 추가)
	FriendRemove = 115,
	
	// 대회 개막 클릭 (?)
	PondFishingContestOpen = 200,
	
	// 대회 참가 클릭 (대회 승인 신청)
	PondFishingContestJoin = 201,
	
	// 장비 추가하고 낚시 터에서 낚시중
	PondFishingPlay = 202,
	
	// 대회 등급 보상 수령
	PondFishingContestRewardCollect = 203,

	// 낚시터 보상 수령.
	PondFishingGradeReward = 204,
	
	// 낚시 토큰 즉시 수령
	PondFishingTokenAddNow = 205,
	
	// 낚시 시작 버튼 누를 때
	FishingPlay = 300,
	
	// 낚시 후 손질 버튼 누를 때
	FishingFillet = 301,
	
	// 도감 등록 펜스 - 물고기 리스트 & (deprecated)
	FishBookItemRecorded = 302,
	
	// 도감 보상
	FishBookItemReward = 303,
	
	// 도감 보상
	FishBookCategoryReward = 304,
	
	// 수족관 보상 수령
	AquariumFishAdd = 305,
	
	// 수족관 물고기 판매
	AquariumfishSell = 306,
	
	// 수족관 버프 ㅅㅣ간 종료 후 클릭
	AquariumFishRewardCollect = 307,
	
	// 주민추가. 유료 구매 및 떠돌이(랜덤주민뽑기)
	DwellerAdd = 400,
	
	// 주민 승진 시키기
	DwellerUpgrade = 401,
	
	// 주민에게 작업 명령(농사, 요리, 낚시, 가공 중에서 선택해서)
	DwellerAction = 402,

	// 주민 작업 보상 받기
	DwellerActionReward = 403,

	// 의뢰소 선물을 완성 처리 (의뢰소에서 받아온 임무상자 보상중에 우정 주민 중에 한명을 선택해서 보상을 받을 수도 있음)
	DwellerMissionBoxCompleted = 404,

	// (deprecated) 의뢰소 임무상자 보상 받기
	DwellerMissionClose = 405,

	// 마을식권 교환 (deprecated)
	DwellerTicketExchange = 406,

	// 의뢰소 임무상자 보상 받기 (마을식권) (deprecated)
	DwellerOrderSupply = 407,

	// 의뢰소 임무상자 보상 받기 (마을식권) (deprecated)
	DwellerOrderCollect = 408,

	// 농지 씨뿌리기
	[System.Obsolete]
	FarmCropAdd = 500,
	
	// 농작물 미리 수확
	FarmCropFinishNow = 501,
	
	// 농지 보상 수령?
	[System.Obsolete]
	FarmCropCollect = 502,
	
	// 과일 수확
	TreePickFruit = 503,
	
	// 나무 베기
	TreeRemove = 504,
	
	// 과일 열매 성숙까지 남은 시간 스킵
	TreeFruitBearNow = 505,

	//(deprecated) 
	[System.Obsolete]
	TreeNeedHelp = 506,
	
	// 축사 구매(젖소나 닭 구매)
	LivestockBuy = 507,
	
	// 축사 먹이주기(젖소나 닭)
	LivestockFeed = 508,
	
	// (deprecated)
	LivestockProductFinishNow = 509,

	// 축사 상품 보상 받기 (우유, 달걵 등)
	LivestockProductCollect = 510,
	
	// 공장 제품 추가 (deprecated)
	[System.Obsolete]
	FactoryProductAdd = 511,

	// 공장 완료된 제품 수령 (deprecated)
	[System.Obsolete]
	FactoryProductCollect = 512,
	
	// 공장 남은 시간 스킵
	FactoryProductFinishNow = 513,
	
	// 공장 저장공간 증설
	FactoryCapacityUpgrade = 514,
	
	// 목장 완료 스킵
	RanchCompleteNow = 515,
	
	// 수제품 공방 뽑기 하기
	SpecialtyMakerHanderConfirm = 516,
	
	// 노드 보상 한번에
	SpecialtyMakerCollect = 517,
	
	// 수제품 공방 타이머 스킵
	SpecialtyMakerHandCoolTimeSkip = 518,
	
	// 수제품 공방 완성품 수거
	FactoryProductTimeSkip = 519,
	
	// 수제품 공방 뽑은 수량
	SpecialtyMakerHand = 520,
	
	// 나무심기 (구매해서 심을)
	TreeAdd = 600,
	
	// 농지 확장. (더이상 쓰이지 않음)
	FarmAdd = 601,
	
	// 축사 확장. (더이상 쓰이지 않음)
	RanchAdd = 602,
	
	// 건물이나 시설을 구매한 경우 (미끼통, 수도, 상자, 음료수 자판기 등)
	ArtifactItemBuy = 603,
	
	// 아티펙트 공장. (구매해서 지었음). 더이상 쓰이지 않음.
	FactoryAdd = 604,
	
	// 도로샵 : 건축 시작
	SiteOpen = 605,
	
	// 도로샵 : 주택 건축 시작
	HouseConstruct = 606,
	
	// 도로샵 : 상점 건축 시작
	ShopConstruct = 607,
	
	// 도로샵 : 수족관 건축 시작
	AquariumConstruct = 608,
	
	// 도로샵 : 슬롯건물 건축 시작
	SlotBuilidngConstruct = 609,
	
	// 도로샵 : 뷰티샵 건축 시작
	BeautyShopConstruct = 610,
	
	// 도로샵 : 창고 확장하기 (옥수수 창고, 보리 창고)
	StorageCapacityUpgrade = 611,
	
	// 공장 (더이상 쓰이지 않음) (2015. 11. 05 기준)
	FactoryCompleteNow = 612,
	
	// 건설 스킵
	FacilityCompleteNow = 613,
	
	// 주택 생성 후 설치 (deprecated)
	HouseComplete = 614,
	
	// 주택 3차 레벨업
	HouseUpgrade = 615,
	
	// 건물 스피드업 (상점)
	ShopCompleteNow = 616,
	
	// 건물 스피드업 (슬롯건물) )
	SlotBuildingCompleteNow = 617,
	
	// 건물 스피드업 (주택)
	HouseCompleteNow = 618,
	
	// 건물 스피드업 (수족관)
	AquariumCompleteNow = 619,
	
	// 사일로에서 사료 구매
	SiloItemBuyNow = 620,
	
	// 축사에서 건초 구매 
	BarnItemBuyNow = 621,
	
	// 나무 뽑기
	FarmRemove = 622,
	
	// 가축 팔기
	RanchRemove = 623,
	
	// 아티팩트 파기 (팬스 악세사리) (deprecated)
	FactoryRemove = 624,
	
	// 광장에서 시설(구매한것) 설치하기
	RoadShopItemBuy = 700,
	
	// 광장에서 옷가게 이용시
	ShopClothItemBuy = 701,

	// 광장에서 가구상점 이용시
	ShopFurnitureItemBuy = 702,

	// 상점 쿨타임 스킵
	ShopItemUpdateNow = 703,

	// 상점 리워드 수령
	ShopItemRewardCollect = 704,

	// 도로샵교역	[임시] 교역샾건물정보
	RoadShopItemBuyTrade = 705,

	// 광장에서 수제품 상점 이용시 (deprecated)
	[System.Obsolete]
	SpecialtyItemBuy = 706,
	
	// 장비 구입
	EquipmentItemBuy = 707,
	
	// 가구 구입
	FurnitureItemBuy = 708,
	
	// NPC 마을 로드샵 (watches_shop) 에서 일정주기 마다 구입하는 physical_item
	NpcTownRoadShopItemBuy = 709,
	
	// 우정샵 (Buddy shop)
	// 바라클레스의 우정샵
	FriendShopItemBuy = 710,
	
	// 코발트 우정상점 선물하기
	FriendShopItemGift = 711,
	
	// 가게운영	[매물등록]
	RoadShopItemSell = 800,
	
	// 가게운영	
	RoadShopItemIncomeCollect = 801,
	
	// 가게운영	[가게칸수업그레이드]
	RoadShopCapacityIncrease = 802,
	
	// 가게운영	[가게정리]
	RoadShopItemRemove = 803,
	
	// 가게운영	[쿨타임건너뛰기]
	RoadShopAdvertCoolTimeSkip = 804,
	
	// 가게운영	[거래가게물건등록]
	RoadShopItemSellTrade = 805,
	
	// 가게운영	[가게공지수정]
	RoadShopNoticeModify = 806,
	
	// 가게운영	[매물등록내리기]
	RoadShopItemTradeRemove = 807,
	
	// 가게운영	[수거]
	RoadShopItemTradeCollect = 808,
	
	// 서신함
	// 서신함에 활성 서신 추가
	LetterAdd = 900,
	
	// 1:1 채팅
	ChatOneToOne = 901,
	
	// 광장 채팅 (deprecated)
	ChatTown = 902,
	
	// 전체 채팅 (deprecated) - 미사용 아이템
	[System.Obsolete]
	ChatGlobal = 903,

	// 서신함 편지지 구매 (deprecated)
	LetterPaperAddNow = 904,
	
	// 채팅 채널 (번개마을 포함)
	ChatChannel = 905,
	
	// 확성기 채팅
	ChatMegaphone = 906,
	
	// 명성전용 확성기 채팅
	ChatSpecialMegaphone = 907,
	
	// 우편함 메일 도착
	PackageAdd = 908,
	
	// 우편함 메일 수령
	PackageCollect = 909,
	
	// 우편함 메일 폐기
	PackageRemove = 910,
	
	// 의뢰소 보드
	BoardOrderItemCollect = 1000,
	
	// 뗏목 칸에 남은 시간 다 되어서 뗏목 닫힘 (보급 상태였다가 닫힌상태로 돌아감) (deprecated) (서버상에서만 실행)
	RaftClose = 1001,
	
	// 뗏목 재료 보급하기
	RaftCellSupply = 1002,
	
	// 재료가 없으면 뗏목 칸에 있는 버튼 누르기
	RaftCellNeedHelp = 1003,
	
	// (deprecated) 의뢰소 임무상자(client) 보상 항목 선택.
	DwellerMissionBoxSupply = 1004,
	
	// 의뢰소 게시판 쿨타임 건너뜀
	BoardOrderItemSkipCoolTime = 1005,
	
	// (deprecated) 뗏목 칸의 열기 버튼으로 즉시 열기 (서버상에서만 실행)
	RaftOpenNow = 1006,
	
	// 의뢰소 의뢰 완료 처리
	BoardOrderItemSupply = 1007,
	
	// 퀘스트 수행, 메인 퀘스트 진행
	MainQuestChanged = 1100,
	
	// 이벤트 퀘스트 진행
	EventQuestChanged = 1101,
	
	// (deprecated) 2015. 10. 31 삭제됨 (더이상 기획에서 제공하지 않음)
	EventQuestRemoved = 1102,
	
	// 메인 퀘스트 완료
	MainQuestClose = 1103,
	
	// 이벤트 퀘스트 완료
	EventQuestClose = 1104,

	// 메인퀘스트에서 고정된 npc 대상으로 npc order 사용하기
	MainQuestFixedNpcOrderSupply = 1105,
	
	// 이벤트 퀘스트 진행 (deprecated)
	EventQuestNpcOrderSupply = 1106,

	// 의뢰소 보급 (deprecated)
	EventQuestFixedNpcOrderSupply = 1107,

	// 숲속 반딧불
	[System.Obsolete]
	WildObjectCollect = 1200,
	
	// SP 구매 (이동소 요금)
	AnimalKick = 1201,
	
	// 빙고 박스 보급 완료
	BingoBoxCompleted = 1300,
	
	// 빙고 상자 보상 수령
	BingoBoxCollect = 1301,

	// 빙고 줄 보상 수령
	BingoLineCollect = 1302,

	// 주택 인테리어 추가 - deprecated
	[System.Obsolete]
	InteriorPointChanged = 1400,

	// 공터 장식용 팬스 추가/삭제 - deprecated
	[System.Obsolete]
	FieldPointChanged = 1401,

	// 팬스 추가	/village/field_decoration/instance/fence	POST	FieldDecoAdd
	FieldDecoAdd = 1402,
	
	//	팬스 삭제	/village/field_decoration/instance/fence	DELETE	FieldDecoRemove
	FieldDecoRemove = 1403,
	
	// 장판 교체 - deprecated
	[System.Obsolete]
	LinoleumReplace = 1404,

	// 벽지 교체 - deprecated
	[System.Obsolete]
	WallPaperReplace = 1405,

	//	데코 추가	/village/field_decoration/instance/deco	POST	DecoItemAdd
	DecoItemAdd = 1406,
	
	//	데코 삭제	/village/field_decoration/instance/deco	DELETE	DecoItemRemove
	DecoItemRemove = 1407,
	
	//	데코 일괄 삭제	/village/field_decoration/instance/all	DELETE	FieldDecorationResetAll
	FieldDecoRemoveAll = 1408,
	
	//	데코 개별 삭제	/village/field_decoration/instance	POST	FieldDecorationResetByRef
	FieldDecoRemoveByRef = 1409,
	
	// 수세품 공방 배치	village/field_decoration/instance/specialty_maker	POST	SpecialtyMakerAdd
	SpecialtyMakerAdd = 1410,
	
	// 	수세품 공방 삭제	village/field_decoration/instance/specialty_maker	DELETE	SpecialtyMakerRemove
	SpecialtyMakerRemove = 1411,
	
	// 	villa 의 site 배치	/village/field_layout/field_point/	POST	FieldPointSnapshot
	FieldPointSnapshot = 1412,
	
	// 	villa 의 실내 배치 /village/field_layout/interior_point/	POST	InteriorPointSnapshot
	InteriorPointSnapshot = 1413,
	
	// 주택 혹은 상점의 이름 (네임플레이트) 
	NamePlateTextChange = 1414,
	
	// 주민 만들기		아바타생성
	AvatarCreate = 1500,
	
	// 아바타 뷰티 캐시 치장 변경	/village/outfit/instance/beauty	POST	OutfitBeautyReplace
	OutfitBeautyReplace = 1501,
	
	// 아바타 의상 추가		/village/outfit/instance/origin	POST	OutfitAdd
	OutfitAdd = 1502,
	
	// 아바타 의상 삭제		/village/outfit/instance/origin	DELETE	OutfitRemove
	OutfitRemove = 1503,

	// 이름 변경	/village/avatar/instance/nickname	POST	NicknameChange
	NicknameChange = 1504,
	
	// 아바타 오리진 치장 변경	/village/outfit/instance/origin	POST	OutfitOriginReplace
	OutfitOriginReplace = 1505,
	
	// 광고 보상 수령
	AdvertRewardCollect = 1600,
	
	// 정기 출석 리워드
	AttendanceBasicAttend = 1700,
	
	// 정기 출석 (추가 출석요청 발생시)
	AttendanceBasicExtraAttend = 1701,
	
	// 이벤트 출석 (깜짝 이벤트)
	AttendanceEventAttend = 1702,
	
	// 이벤트 리워드
	AttendanceEventReward = 1703,
	
	// 캐치업
	AttendanceComebackEventReward = 1704,
	
	// (deprecated)
	AttendanceComebackEventAttend = 1705,
	
	// 가챠. 뽑기!
	GachaPick = 1800,
	
	// 아이템을 뽑음
	RandomSetItemPick = 1801,
	
	// (deprecated)
	RandomSetPickPointChanged = 1802,
	
	// 가챠 10개 뽑기!
	RandomSetItemMultiPick = 1803,
	
	//  LevelUp	유저레벨업	(신규) 서버에서 DB UPDATE 및 통계로그
	LevelChanged = 1900,
	
	// 	업적		/achievement	POST	(?)
	// (있는 것을)업적완료 보상 받기	서버에서 AddPhysicalItem	AchievementRewardCollect
	AchievementRewardCollect = 2000,
	
	// 	랭킹		/ranking	POST	(?) 업적 완료 수령 서버 처리. 랭킹-> 아마도 아레나 경쟁전 ?
	// 업적완료 보상 받기	서버에서 AddPhysicalItem	RankingRewardCollect
	RankingRewardCollect = 2100,
	
	// 	드랍		/random_box_open/addictive	POST	RandomBoxOpenCollect	
	// (논의필요) 보상 지급	서버에서 AddPhysicalItem	RandomBoxOpenCollect
	RandomBoxOpenCollect = 2200,
	
	// (논의필요) skip 사용	조건 확인 시간 충족시	RandomBoxCoolTimeSkip
	RandomBoxCoolTimeSkip = 2201,
	
	// 	누적이벤트		/money_accumulation_event	POST	money_accumulation_event
	// (논의필요) 보상 지급	서버에서 AddPhysicalItem	MoneyAccumulationEventRewardCollect
	MoneyAccumulationEventRewardCollect = 2300,
	
	// 	마켓리뷰		
	// 	/market_review_event	POST	market_review_event
	// (논의필요) 보상 지급	서버에서 AddPhysicalItem	MarketReviewRewardCollect
	MarketReviewRewardCollect = 2400,

	// 	티켓교환소		/ticket_shop	POST	ticket_shop
	// --------------------
	// 신용티켓으로 구매하기 / 명성티켓으로 구매하기
	TicketShopBuy = 2600,
	// 	장미전		
	// 	( 근데 이건 이거좀) 	/rose 	(이벤트) 	IMPOSSIBLE(?) (구매, 회수)
	// --------------------
	// 장미의 저장방식이 변경됨. 티켓쿠폰처럼 따로 관리됨
	RoseTicketBuy = 2800,
	// 	장미 환급
	RoseTicketSell = 2801,
	// 서신함 편지지 적재 (보상)	
	PosyAdd = 2802,
	// 서신함 편지지 회수 (구매)	
	PosyCollect = 2803,
	// 	게시판 언락		
	// 	/village/block_board/instance	POST	block_board_add(신규: 리소스 기반)
	// 	/village/block_board/instance	GET	
	// 	/village/block_board/instance	DELETE	block_board_remove(신규)
	// --------------------
	// 게시판 블록 추가
	BlockBoardAdd = 3000,
	// 게시판 블록 삭제
	BlockBoardRemove = 3001,
	// 게시판 파트 추가		village/block_board/instance/part	POST	block_board_part_add(신규)	26 user_advert_extra	치장물	언락됨
	BlockPartAdd = 3002,
	// 게시판 파트 삭제		village/block_board/instance/part	DELETE	block_board_part_remove(신규)	26 user_advert_extra	치장물	치장물	세이브됨
	BlockPartRemove = 3003,
	// /village/block_board/instance/part/all	DELETE	block_board_part_remove_all(신규)	26 user_advert_extra	치장물	초기화됨
	BlockPartRemoveAll = 3004,
	// /village/block_board/instance/title	POST	block_board_title_update(신규)	문구(문자열) user_advert_extra	치장물	세이브됨
	BlockBoardTitleUpdate = 3005,
	// /village/block_board/header	POST	block_board_hand
	BlockBoardHand = 3006,
	// 처리서버에 작업 완료 확인. 게시판 예약
	BlockBoardHanderConfirm = 3007,
	// 게시판 완성 보상
	BlockBoardHandRewardCollect = 3008,
	// 게시판 완성 남은 시간 스킵
	BlockBoardHandCoolTimeSkip = 3009,
	// 마지막 게시물 완성
	BlockDesignBoardComplete = 3010,
	// 	마네킹		
	// 	/village/mannequin/instance	POST	mannequin_add	26 user_advert_extra	치장물	언락됨
	// 	/village/mannequin/instance	DELETE	mannequin_remove	28	user_fully	space
	// 	/village/mannequin/instance/originUnique	POST	mannequin_outfit_add	30	user_inventory	outfit
	// 	/village/mannequin/instance/originUnique	DELETE	mannequin_outfit_remove	30	user_inventory	outfit
	// --------------------
	// ※ DEPRECATED: 마네킹 예전에 4개 기획에서 뺌
	[System.Obsolete]
	MannequinAdd = 3100,
	/// <summary>
	/// Each member needs its own System.Obsolete attribute, since one attribute covers only the
	/// member right after it. Using any of these gives a compiler warning, but the numbers stay
	/// taken.
	/// </summary>
	[System.Obsolete]
	MannequinRemove = 3101,
	/// <summary>
	/// Only members that carry System.Obsolete warn when used. Members marked deprecated in a
	/// comment alone compile without any warning.
	/// </summary>
	[System.Obsolete]
	MannequinOutfitAdd = 3102,
	[System.Obsolete]
	MannequinOutfitRemove = 3103,
	// 	패션 페스티벌 참가비
	FashionContestJoin				= 3200, // /fashion_festival/join
	// 	SNS 홍보 팩
	FashionContestSocialPromote		= 3201, // /fashion_festival/{roundId}/social
	// 	라운드 마감 후 일축
	FashionContestRoundClose		= 3202, // /fashion_festival/{roundId}/rapid_close_round
	// 	SNS 콘테스트 투표
	FashionContestEvaluationVote	= 3203, // /fashion_festival/{roundId}/confirm_evaluation

	// 과금 결제
	MoneyPaymentCollect = 4900,
	
	// 특수아이템 이벤트 - legacy
	SpecialItemEventBuy = 4901,
	
	// 목표아이템 이벤트
	GoalItemEventBuy = 4902,
	
	// 목표아이템 이벤트 리워드
	GoalItemEventRewardCollect = 4903,
	
	// 찬스샵
	ChanceShopOpen = 4904,
	/// <summary>
	/// Purchase made in the chance shop. It sits in the 4900 payment block right after
	/// ChanceShopOpen.
	/// </summary>
	ChanceShopBuy = 4905,
	
	// 명성도 달성 이벤트
	GoalAchieveEventRewardCollect = 4906,
	
	// 경험치 증가
	ExpChanged = 5000,
	
	// 코인 증가/감소
	CoinChanged = 5100,
	
	//	당근으로 코인사기
	CoinBuyNow = 5101,
	
	// 다이아몬드 증가/감소
	DiaChanged = 5200,
	
	// 하트 증가/감소
	HeartChanged = 5300,
	
	// 건초 창고 변화 - deprecated
	BarnChanged = 5400,

	// 사료 창고 변화 - deprecated
	SiloChanged = 5401,

	// 장비 *창고*(fishing bag) 변화 - deprecated
	EquipmentChanged = 5402,

	// 가스 창고 변화 - deprecated
	FurnitureChanged = 5403,

	// *특수아이템*창고(items_luxury_warehouse) 변화
	TicketChanged = 5404,

	// 신용 arifact 변화 - deprecated
	ArtifactChanged = 5405,

	//*장비*증설
	EquipmentCapacityIncrease = 5406,

	//*장비*판매
	EquipmentItemSell = 5407,

	//* 티켓* 구매 - (채팅 데이터 등록 및 사용량 기록)
	TicketItemBuyNow = 5408,

	//메일 읽음 처리	
	MailRead = 5409,
	
	//메일 최초 삽입	
	MailAdded = 5410,

	//메일 삭제	
	MailRemoved = 5411,
	
	// 	명성
	SpecialtyChanged = 5412,
	
	//	선물 읽음 처리
	GiftRead = 5413,
	
	/// <summary>
	/// Skill events have their own 5500 block, apart from the 5000 to 5400 currency and storage
	/// changes.
	/// </summary>
	SkillLevelChanged = 5500,
	SkillExpChanged = 5501,
	SkillLevelUpgrade = 5502,
	SkillTicketBuy = 5503,

	// Packet parsing error
	PacketWarning = 9000,

	// .net exception
	DotNetException = 9001,

	// Server packet exception
	ServerException = 9002,
}

/// <summary>
/// Kind of value attached to a logged event. The members take implicit values Int 0, Long 1, Float
/// 2 and String 3. If these numbers are stored or sent, add new kinds only at the end.
/// </summary>
public enum EventValueType
{
	Int,
	Long,
	Float,
	String
}
