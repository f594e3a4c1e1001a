using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void StartupReachesTheTitleScene () {
		// A save folder that does not exist yet is made, as the engine's data folder always exists.
		string folder = System.IO.Path.Combine(Host.persistentDataPath, "saves");
		Assert.Equal(0, Program.Main(new[] { folder }));
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, "userData.xml")));
		Assert.Equal("500", Program.credit.credit.GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(1, SocialManager.Instance.achievementLoads);
		Assert.Equal("Wooden Bow", Program.equipRoom.itemNameText.text);
		Assert.Equal("title", GameControl.Instance.fsm.ActiveStateName);
	}

	[Fact]
	public void RefusedPermissionBringsTheStartTabBack () {
		Host.Reset();
		PermissionManager.refuse = true;
		Program.Loading();
		Host.Run(2f);
		Program.loading.ButtonAct_Start();
		Assert.Equal(1, Scene.Tab(Program.loading.interect));
		Program.loading.dlg.ButtonActSelect(0);
		Host.Run(0.5f);
		Assert.Equal(0, Scene.Tab(Program.loading.interect));
		Assert.Equal("", Application.loadedLevelName);
	}
}
