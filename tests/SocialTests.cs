using System.Linq;
using QuavaRix;
using UnityEngine;
using Xunit;

public class SocialTests : IClassFixture<LoginServer>
{
    readonly GameServer server;

    public SocialTests(LoginServer fixture) { server = fixture.Server; }

    static MainHUDWidget Hud()
    {
        return WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
    }

    [Fact]
    public void FriendsAreFoundByIdAddedAndRemoved()
    {
        server.AddPlayer(7101, "Ana");
        server.AddPlayer(7102, "Bo");
        Town.Enter(server, 7100, "Cy");

        Hud().OnClickFriend();
        // The widget asks for its list (the first page) as it opens.
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetFriend().FriendList.Count == 1));
        var friendWidget = WidgetManager.Instance.GetWidget<FriendWidget>("Friend Widget");
        friendWidget.OnClickAddFriend();
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.GetWidget<FriendRecommendWidget>("Friend Recommend Widget") is FriendRecommendWidget w && w.IsExpanded()));
        var recommend = WidgetManager.Instance.GetWidget<FriendRecommendWidget>("Friend Recommend Widget");

        // Each player is searched by the id that the game shows (base 32) and added from the result's row.
        foreach (var id in new long[] { 7101, 7102 })
        {
            recommend.searchInput.value = DataHelper.ChageValueToBase32(id);
            recommend.OnClickSearchButton();
            Assert.True(Town.RunFrames(() => recommend.uiGrid.transform.childCount == 1
                && recommend.uiGrid.transform.GetChild(0).GetComponent<FriendRecommendSlot>().avatarId == id));
            recommend.OnAddFriend(recommend.uiGrid.transform.GetChild(0).gameObject);
            Assert.True(Town.RunFrames(() => DataManager.Instance.GetFriend().FriendList.Values.Any(p => p.ItemList != null && p.ItemList.Any(f => f.AvatarId == id))));
        }
        Assert.Equal(2, DataManager.Instance.GetMyAvatar().GameFriendCount);

        NetworkHelper.SendFriendRemove(7101);
        Assert.True(Town.RunFrames(() => DataManager.Instance.GetMyAvatar().GameFriendCount == 1));
        Assert.DoesNotContain(DataManager.Instance.GetFriend().FriendList.Values.Where(p => p.ItemList != null).SelectMany(p => p.ItemList), f => f.AvatarId == 7101);
    }

    [Fact]
    public void SettingsToggleTheSoundAndSendTheChangedPreferenceOnClose()
    {
        var player = Town.Enter(server, 7110, "Dee");
        Hud().OnClickSetting();
        Assert.True(Town.RunFrames(() => WidgetManager.Instance.GetWidget<SettingWidget>("Setting Widget") is SettingWidget w && w.IsExpanded()));
        var widget = WidgetManager.Instance.GetWidget<SettingWidget>("Setting Widget");

        // The music and effect toggles switch the sound at once; the one-to-one chat toggle is sent on close.
        Town.RunFrames(2);
        widget.settingView.Find("Sound/Grid/1/Box").GetComponent<UIToggle>().value = false;
        widget.settingView.Find("Sound/Grid/2/Box").GetComponent<UIToggle>().value = false;
        Assert.False(GameConfig.CurrentSetting.BackgroundMusic);
        Assert.False(GameConfig.CurrentSetting.FXSound);
        widget.settingView.Find("Other/Grid/2/Box").GetComponent<UIToggle>().value = false;
        widget.OnClickClose();
        Assert.True(Town.RunFrames(() => !DataManager.Instance.GetMyAvatar().AvatarPreferences[QuavaRix.Blueprint.AvatarPreferenceType.OneToOneChatPropose]));
        Assert.False(player.Avatar.AvatarPreferenceList.First(p => p.Type == QuavaRix.Blueprint.AvatarPreferenceType.OneToOneChatPropose).Active);
    }

    [Fact]
    public void TwoMailsAreReadTheirCoinsAndItemsAddedAndTheMailsRemoved()
    {
        var player = Town.Enter(server, 7120, "Eve");
        var me = DataManager.Instance.GetMyAvatar();
        Assert.Equal(2, me.MailBoxList.Count);
        int coin = me.Money.Coin, first = me.StuffStorage.FindItemByRefID(29101), second = me.StuffStorage.FindItemByRefID(29102);

        // The mailbox's "get all" reads every mail at once.
        NetworkHelper.SendMailRead(me.MailBoxList.Values.Select(m => m.MailNo).ToList());
        Assert.True(Town.RunFrames(() => me.MailBoxList.Count == 0));
        Assert.Equal(coin + 200, me.Money.Coin);
        Assert.Equal(first + 2, me.StuffStorage.FindItemByRefID(29101));
        Assert.Equal(second + 1, me.StuffStorage.FindItemByRefID(29102));
        Assert.Empty(player.Avatar.MailList);
    }
}
