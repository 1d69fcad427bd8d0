/// <summary>
/// Callbacks from the platform SDK, each receiving one string payload. Most requests have a success
/// and a failed member. Handle both so a waiting flow resumes either way. Every member must be
/// implemented.
/// </summary>
public interface CylarixAPIInterface
{
	// External login
	void onCheckExternalAccountStatus(string msg);  // 기타 고객사 통합 체크
	/// <summary>
	/// Registration reports through this single callback.
	/// </summary>
	void onRegisterExternalAccount(string msg);     // 기타 고객사 통합 체크
	void onSuccessExternalLogin(string msg);        // 기타 고객사 로그인 성공
	void onFailedExternalLogin(string msg);         // 기타 고객사 로그인 실패

	// Splash -> Ready
	void onCheckClientVersion(string msg);          // 클라이언트 업데이트 체크
	/// <summary>
	/// Sends the version check to its failure path so startup does not stay on the splash step.
	/// </summary>
	void onFailedToCheckClientVersion(string msg);  // 클라이언트 업데이트 체크 실패 or 오류

	// Ready -> Login
	void onCheckLoginPopup(string msg);             // 로그인 팝업을 보여줄지 여부 체크
	/// <summary>
	/// Same for the login popup check between Ready and Login.
	/// </summary>
	void onFailedToCheckLoginPopup(string msg);     // 로그인 팝업을 보여줄지 여부 체크 실패 or 오류

	// Login
	void onInitialize(string msg);                  // CylarixHUB SDK 초기화
	/// <summary>
	/// Failure to initialize the SDK comes before any login callback can arrive.
	/// </summary>
	void onFailedToInitialize(string msg);          // CylarixHUB SDK 초기화 실패

	// Recovery Authenticated Session
	void onValidSession(string msg);                // 인증 세션 복원 시 세션이 유효한 경우
	/// <summary>
	/// An invalid restored session goes here instead of onValidSession.
	/// </summary>
	void onInvalidSession(string msg);              // 인증 세션 복원 시 세션이 유효하지 않은 경우

	// Login
	void onLogin(string msg);                       // 로그인 성공
	void onFailedToLogin(string msg);               // 로그인 실패

	// Logout
	void onLogout(string msg);                      // 로그아웃 성공
	void onFailedToLogout(string msg);              // 로그아웃 실패

	// Account Unregister
	void onUnRegister(string msg);                  // CylarixHUB 계정 탈퇴
	void onFailedToUnRegister(string msg);          // CylarixHUB 계정 탈퇴 실패


	// Get local user info
	void onLocalUser(string msg);                   // 사용자 상세 정보 조회
	void onFailedToLocalUser(string msg);           // 사용자 상세 정보 조회 실패

	// Direct(Notification) Message
	void onSendMessage(string msg);                 // 단문 메시지 전송
	void onFailedToSendMessage(string msg);         // 단문 메시지 전송 실패

	// Get friend list
	void onFriends(string msg);                     // 사용자의 게임 친구 목록 조회
	void onFailedToFriends(string msg);             // 사용자의 게임 친구 목록 조회 실패

	// Invite
	void onInviteBySms(string msg);                 // SMS 기반의 게임 초대
	void onFailedToInviteBySms(string msg);         // SMS 기반의 게임 초대 실패

	// Ads web page
	void onShowProfilePage(string msg);             // CylarixHUB 홈 페이지 요청
	void onShowArticlePage(string msg);             // 자유 게시판 페이지 요청
	void onShowArticleContentPage(string msg);      // 특정 게시판 글쓰기 페이지 요청
	void onShowLoginGuidePage(string msg);          // CylarixHUB 로그인 가이드 페이지 요청
	void onShowAccountSettingPage(string msg);      // 계정 설정 페이지 요청(전화번호 등록, 로그인 등)

	// Request a friend
	void onRequestGameFriend(string msg);           // 게임 친구 요청
	void onFailedToRequestGameFriend(string msg);   // 게임 친구 요청 실패

	// Accept a friend
	void onAcceptFriend(string msg);                // 게임 친구 수락
	void onFailedToAcceptFriend(string msg);        // 게임 친구 수락 실패

	// Refuse a friend
	void onRefuseFriend(string msg);                // 게임 친구 거절
	void onFailedToRefuseFriend(string msg);        // 게임 친구 거절 실패

	// Friend request list
	void onGetFriendRequestList(string msg);        // 게임 친구 요청 목록 조회
	void onFailedToGetFriendRequestList(string msg);// 게임 친구 요청 목록 조회 실패

	// Random game users
	void onRandomGameUserList(string msg);          // 게임 사용자 중 요청할 가능성이 있는 게임 사용자 목록 조회
	void onFailedToRandomGameUserList(string msg);  // 게임 사용자 중 요청할 가능성이 있는 게임 사용자 목록 조회 실패

	// Replace PopUp with Marketing Information
	void onStoreLinkUrl(string msg);                // Application을 다운로드 할 수 있는 사용자의 마켓 이동 (IOS의 경우 AppStore, Android의 경우 PlayStore, Amazon Store 등)
	void onFailedToStoreLinkUrl(string msg);        // onStoreLinkUrl 실패

	// Direct SMS
	void onSendSms(string msg);                     // 단문 메시지 전송
	void onFailedToSendSms(string msg);             // 단문 메시지 전송 실패

	// Name Modification
	void onModifyNickName(string msg);              // 닉네임 변경
	void onFailedToModifyNickName(string msg);      // 닉네임 변경 실패

	// Mobile Authentication
	void onGetSmsAuthCode(string msg);              // 휴대폰 인증 번호 요청
	void onFailedToGetSmsAuthCode(string msg);      // 휴대폰 인증 번호 요청 실패
	void onVerifySmsCode(string msg);               // 휴대폰 인증 번호 확인
	void onFailedToVerifySmsCode(string msg);       // 휴대폰 인증 번호 확인 실패

	/// <summary>
	/// A success and failure pair for the reward query.
	/// </summary>
	void onQueryUserForReward(string msg);
	void onFailedToQueryUserForReward(string msg);

	//휴면
	void onOldUser(string msg);                     // 휴면 계정 확인
	void onFailedToOldUser(string msg);             // 휴면 계정 확인 실패

	//서버 시작 시간 요청
	void onGetRejoinTimestamp(string msg);          // 서버 시작 시간 요청
	void onFailedToGetRejoinTimestamp(string msg);  // 서버 시작 시간 요청 실패

	// Game announcement
	void onShowClanArticlePage(string msg);         // 게임 클랜 게시판 요청 성공

	// Check new board article
	void onHasNewArticle(string msg);               // new 게시물 응답 성공
	/// <summary>
	/// Like onHasNewArticle, it has no failure counterpart.
	/// </summary>
	void onHasNewClanArticle(string msg);           // 클랜 게시판 new 게시물 응답 성공

	/// <summary>
	/// Phone number registration and the query below each come as a success and failure pair.
	/// </summary>
	void onRegistPhoneNumber(string msg);          // 담당 번호 등록
	void onFailedToRegistPhoneNumber(string msg);  // 담당 번호 등록 실패
	void onQueryRegistedPhoneInfo(string msg);	   // 등록된 번호 확인
	void onFailedToQueryRegistedPhoneInfo(string msg);   // 등록된 번호 확인 실패

	//로그인한  친구
	void onGetInvitationList(string msg);	   // 로그인 한 친구 목록

	//인입 친구 체크
	void onGetInflowFriends(string msg);	   // 게임 인입 완료

	//친구 정보 반환
	void onGetFriendsEx(string msg);		   // 친구 정보 반환
	/// <summary>
	/// Failure counterpart of onGetFriendsEx. The invitation list and inflow friend callbacks above
	/// have none.
	/// </summary>
	void onFailedToGetFriendsEx(string msg); 	// 친구 정보 반환 실패.

	// Timeline
	void onInitTimeline(string msg);                // 타임라인 초기화
	/// <summary>
	/// Of the timeline callbacks, only message sending has a failure member.
	/// </summary>
	void onNewTimeline(string msg);                 // 타임라인 초기화 성공
	void onRefreshTimeline(string msg);             // 한 timeline  refresh
	void onGetTimelineList(string msg);             // 타임라인 로드
	void onSendTimelineMessage(string msg);         // 타임라인 메세지 발송
	void onFailedToSendTimelineMessage(string msg); // 타임라인 메세지 발송 실패 처리

	//system popup
	void onSystemPopup(string msg);					// 팝업 표시

	//SMS basec group invitation
	void onInviteByIMessage(string msg);			// 메세지 초대 완료
	void onFailedToInviteByIMessage(string msg);	// 메세지 초대 실패

	//Invitation reward
	void onQueryInvitedUserReward(string msg);  	// 초대한 사용자에게 리워드 지급
	/// <summary>
	/// Failure path for invitation sending. It sits next to onQueryInvitedUserReward but carries a
	/// different name.
	/// </summary>
	void onFailedToSendInvitationMessage(string msg);// 메세지 초대 보내기

	// countrylist
	void onFailedGetCountryList(string msg); 		// 국가 리스트 가져오기 에러;
	void onGetCountryList(string msg); 				// 국가 요청;

	/// <summary>
	/// Shard info follows the same failed-then-success order.
	/// </summary>
	void onFailedSetShardId(string msg); 			// shardinfo 주입 에러
	void onSetShardId(string msg);					// shardinfo 주입

	/// <summary>
	/// Android and iOS push messages arrive through separate members. Neither has a failure
	/// counterpart.
	/// </summary>
	void onAndroidPushMessage(string msg);

	//Invite with MMS
	void onGetRecommendCodeFromSMSMMS(string msg);
	/// <summary>
	/// Failure pair for the recommend code from SMS or MMS invites.
	/// </summary>
	void onFailedToGetRecommendCodeFromSMSMMS(string msg);

	/// <summary>
	/// Has no failure counterpart.
	/// </summary>
	void onReconnectRequired(string msg);
	
	//iOS
	void onIOSPushMessage(string msg);
}
