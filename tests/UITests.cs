using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UITests : IClassFixture<LoginServer>
{
	readonly GameServer server;

	public UITests(LoginServer fixture) { server = fixture.Server; }

	[Fact]
	public void BackKeyAtTheTitleAndInTheTownOpensTheQuitPromptAndThenClosesIt()
	{
		// The title: its main object (at the bottom of the back key's layers) and the widgets ready.
		server.AddPlayer(7300, "Backy");
		CylarixHubPlugin.SetShardId("7300");
		Town.ToTitle();
		Assert.True(Town.RunFrames(() => SceneManager.GetActiveScene().name == "FrontendMenu" && Object.FindObjectOfType<GameMain>() != null && WidgetManager.Instance.IsReady()));

		// Nothing is open at the title, so the back key (as the main object takes it) asks whether to quit.
		TBackNavigation.OnPressBackKey();
		QuestionWidget question = WidgetManager.Instance.GetWidget<QuestionWidget>("Question Widget");
		Assert.True(question.applicationQuit);

		// The prompt is now the top layer: back answers it No, and the application keeps running.
		TBackNavigation.OnPressBackKey();
		Assert.Equal(QuestionResult.No, question.result);
		Assert.False(PlayerLoop.QuitRequested);

		// In the town with nothing open the main object (kept from the title) takes the key and asks too; a login
		// after the logout finds it kept, one of it, and it asks again.
		for (int login = 0; login < 2; login++)
		{
			Town.Login(7300);
			Town.Ready();
			Assert.Single(Resources.FindObjectsOfTypeAll<GameMain>());
			TBackNavigation.OnPressBackKey();
			question = WidgetManager.Instance.GetWidget<QuestionWidget>("Question Widget");
			Assert.True(Town.RunFrames(() => question.IsExpanded() && question.applicationQuit && question.result == QuestionResult.None));
			TBackNavigation.OnPressBackKey();
			Assert.True(Town.RunFrames(() => !question.IsExpanded()));
			Assert.Equal(QuestionResult.No, question.result);
			Assert.False(PlayerLoop.QuitRequested);
		}
	}
}
