using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UITests : IClassFixture<LoginServer>
{
	readonly GameServer server;

	public UITests(LoginServer fixture) { server = fixture.Server; }

	[Fact]
	public void BackKeyAtTheTitleOpensTheQuitPromptAndThenClosesIt()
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
	}
}
