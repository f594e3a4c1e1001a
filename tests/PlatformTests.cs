/*
 * Exercises platform-facing pieces: the sign-in toggle and player badge, platform tabs, native
 * ads, the Tapjoy slot, back-key events, help pages, small UI utilities, and the resource cache,
 * its async queue and the named provider. Clean resets the scene and empties DCResources, so cache
 * checks start with nothing cached. Png writes a small byte file carrying a width and height for
 * the ad image loader. Probe keeps the argument a prefab instance is started with.
 * Host.RegisterAsset sets what a path loads, and Host.Frame and Host.Run move time forward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;
using E = DCResourceProvider.ResourceEntity;

public class PlatformTests {
	/// <summary>
	/// Keeps the object passed to Startup, so the argument given to InstancePrefab can be checked.
	/// </summary>
	class Probe : DCObject { public object arg; public override void Startup (object a) { arg = a; } }

	static void Clean () {
		Scene.New();
		// Unloading the whole cache keeps entries from earlier tests out of the cache checks.
		DCResources.UnloadAllCache();
	}

	static string Png (string name, int w, int h) {
		byte[] b = new byte[24];
		// Only the size bytes are set: width and height as big-endian 16-bit values at offsets
		// 18-19 and 22-23. For example 16 and 12 give the byte pairs 0,16 and 0,12. All other
		// bytes stay zero.
		b[18] = (byte)(w >> 8); b[19] = (byte)w; b[22] = (byte)(h >> 8); b[23] = (byte)h;
		string f = Path.Combine(Application.persistentDataPath, name);
		File.WriteAllBytes(f, b);
		return f;
	}

	[Fact]
	public void SignInToggleBadgeAndPlatformTab () {
		Scene.New();
		Scene.user.EquipItem("ch02");
		GPLoginUI ui = Scene.Make<GPLoginUI>();
		Assert.Equal(1, Scene.Tab(ui.loginState));
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTING;
		ui.ButtonAct_Log();
		// While CONNECTING, the toggle leaves the tab at 1. From DISCONNECTED it moves to 2, and
		// one frame later to 0.
		Assert.Equal(1, Scene.Tab(ui.loginState));
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		ui.ButtonAct_Log();
		Assert.Equal(2, Scene.Tab(ui.loginState));
		Host.Frame();
		Assert.Equal(0, Scene.Tab(ui.loginState));
		PlayerIconSlot b = Scene.Make<PlayerIconSlot>();
		Assert.Equal("ch02", b.playerIcon.sprite.name);
		Assert.Equal("Player", b.playerNameText.text);
		ui.ButtonAct_Log();
		Assert.Equal(1, Scene.Tab(ui.loginState));
		b.gameObject.SetActive(false); b.gameObject.SetActive(true);
		// The badge name only changes once the badge is re-enabled after the toggle.
		Assert.Equal("PLAYER", b.playerNameText.text);
		CheckPlatform p = Scene.Make<CheckPlatform>();
		Host.Frame();
		// After one frame the Google tab is the one shown, and TabSelect(1) switches to the iOS
		// tab.
		Assert.True(p.googleTab.activeSelf && !p.IOSTab.activeSelf);
		p.TabSelect(1);
		Assert.True(!p.googleTab.activeSelf && p.IOSTab.activeSelf);
	}

	[Fact]
	public void NativeAdShowsReportsOpensAndCloses () {
		Scene.New();
		AdManager.Instance.isNativeAd = true;
		NativeAdManager ad = Scene.Make<NativeAdManager>(active: false);
		ad.ShowNativeAD("Title", "Sub", Png("i.png", 16, 12), "file://" + Png("m.png", 40, 8));
		Assert.True(ad.gameObject.activeSelf);
		Assert.Equal("Title Sub", ad.titleText.text + " " + ad.subTitleText.text);
		// The impression is counted as soon as the ad is shown, before any image loads.
		Assert.Equal(1, AdPlugin.impressions);
		Host.Run(0.1f);
		Assert.Equal(12f, ad.iconImg.sprite.rect.height);
		Assert.Null(ad.mainImg.sprite);
		ad.ButtonAct_GotoURL();
		Assert.Equal(1, AdPlugin.browserOpened);
		ad.ButtonAct_Close();
		Host.Frame();
		// Closing clears isNativeAd and destroys the ad after one frame.
		Assert.False(AdManager.Instance.isNativeAd);
		Assert.True(ad == null);
	}

	[Fact]
	public void FreeGoldSlotWaitsForTapjoy () {
		Scene.New();
		ShopFreeSlot s = Scene.Make<ShopFreeSlot>();
		// The button stays non-interactable until Tapjoy connects.
		Assert.False(s.freeGoldButton.interactable);
		TapjoyManager.Instance.Connect();
		Assert.True(s.freeGoldButton.interactable);
		s.ButtonAct();
		Assert.Equal(1, TapjoyManager.Instance.offerwallShown);
	}

	[Fact]
	public void BackEventActSendsByNameAndDirect () {
		Scene.New();
		BackEventAct a = Scene.Make<BackEventAct>();
		// With fsmObjName set, the event reaches both the named FSM and fsmObj. With it null, only
		// fsmObj receives it.
		a.fsmObjName = "storyboard"; a.eventName = "back";
		Scene.gop.StartupObject("BackEventAct");
		Host.PressKey(KeyCode.Escape); Host.Frame();
		Assert.Equal(new[] { "back" }, Scene.story.events);
		Assert.Equal(new[] { "back" }, a.fsmObj.events);
		a.fsmObjName = null;
		Host.PressKey(KeyCode.Escape); Host.Frame();
		Assert.Single(Scene.story.events);
		Assert.Equal(2, a.fsmObj.events.Count);
	}

	[Fact]
	public void HelpPagesWrapAndPop () {
		Scene.New();
		HelpPage h = Scene.Make<HelpPage>();
		Assert.Equal(0, Scene.Tab(h.pageTab));
		// Prev from page 0 wraps to page 2 and plays "pop" from time 0. Next from page 2 wraps to
		// 0.
		h.ButtonAct_Prev();
		Assert.Equal(2, Scene.Tab(h.pageTab));
		Assert.Equal(("pop", 0f), (h.pageAnim.playedState, h.pageAnim.playedTime));
		h.ButtonAct_Next();
		Assert.Equal(0, Scene.Tab(h.pageTab));
		h.ButtonAct_Next();
		Assert.Equal(1, Scene.Tab(h.pageTab));
	}

	[Fact]
	public void SmallUtilities () {
		Scene.New();
		QuickHuntingTipView q = Scene.Make<QuickHuntingTipView>();
		QuickMissionView m = Scene.Make<QuickMissionView>();
		// Both views are hidden at rest and shown only while their button is held down.
		Assert.False(q.huntingView.activeSelf || m.missionView.activeSelf);
		q.ButtonDown(); m.ButtonDown();
		Assert.True(q.huntingView.activeSelf && m.missionView.activeSelf);
		q.ButtonRelease(); m.ButtonRelease();
		Assert.False(q.huntingView.activeSelf || m.missionView.activeSelf);

		CanvasSetupByScroll c = Scene.Make<CanvasSetupByScroll>();
		PhysicalDragThreshold d = Scene.Make<PhysicalDragThreshold>();
		Host.Frame();
		Assert.True(c.canvas.pixelPerfect);
		Assert.Equal(62, d.GetComponentInChildren<UnityEngine.EventSystems.EventSystem>().pixelDragThreshold);
		// A vertical scroll velocity turns pixelPerfect off, and a horizontal one turns it back
		// on.
		c.scroll.velocity = new Vector2(0, 0.2f); Host.Frame();
		Assert.False(c.canvas.pixelPerfect);
		c.scroll.velocity = new Vector2(0.1f, 0); Host.Frame();
		Assert.True(c.canvas.pixelPerfect);

		DCLightmap l = Scene.Make<DCLightmap>();
		Renderer r1 = l.gameObject.AddComponent<Renderer>();
		GameObject k = new GameObject("k");
		k.transform.SetParent(new GameObject("j").transform);
		k.transform.parent.SetParent(l.transform);
		Renderer r2 = k.AddComponent<Renderer>();
		r2.lightmapScaleOffset = new Vector4(2, 2, 1, 1);
		l.lightmapIndex = 3;
		// Records both renderers, including the child two levels down, together with their current
		// settings.
		l.GrabLightmapRenderInfo();
		Assert.Equal(2, l.lightmapRenderInfo.Count);
		r2.lightmapScaleOffset = new Vector4();
		// Re-enabling restores lightmapIndex 3 and r2's recorded scale offset, even though both
		// were changed.
		l.gameObject.SetActive(false); l.gameObject.SetActive(true);
		Assert.Equal((3, 3, new Vector4(2, 2, 1, 1)), (r1.lightmapIndex, r2.lightmapIndex, r2.lightmapScaleOffset));
		l.gameObject.SetActive(false);
		r1.lightmapIndex = r2.lightmapIndex = -1;
		// The clone gets the recorded info: its renderer receives index 3 and the saved offset,
		// while the inactive original's renderers stay at -1.
		DCLightmap c2 = (DCLightmap)UnityEngine.Object.Instantiate(l);
		c2.gameObject.SetActive(true);
		Renderer c2r = c2.lightmapRenderInfo[1].render;
		Assert.Equal((3, new Vector4(2, 2, 1, 1), -1, -1), (c2r.lightmapIndex, c2r.lightmapScaleOffset, r1.lightmapIndex, r2.lightmapIndex));

		TextWriter o = Console.Out;
		StringWriter w = new StringWriter();
		// Console.Out is captured so the output can be checked, and it is restored afterwards.
		// Only the message logged while isLogAvailable is true appears.
		Console.SetOut(w);
		DCLog.Log("hidden");
		DCLog.isLogAvailable = true;
		DCLog.Log("shown");
		DCLog.isLogAvailable = false;
		Console.SetOut(o);
		Assert.Equal("shown", w.ToString().Trim());
	}

	[Fact]
	public void ResourcesCacheHitMissTagsAndCleanUps () {
		Clean();
		Sprite a = new Sprite(), b = new Sprite();
		Host.RegisterAsset("a", a);
		Assert.Same(a, DCResources.Load<Sprite>("a", "t"));
		// Registering b under the same path later does not change the result, because a is already
		// cached.
		Host.RegisterAsset("a", b);
		Assert.Same(a, DCResources.Load<Sprite>("a"));
		Assert.Null(DCResources.Load<Sprite>("m"));
		Host.RegisterAsset("m", b);
		// A miss is remembered: once m has failed, registering it still returns null, and m keeps
		// a cache entry.
		Assert.Null(DCResources.Load<Sprite>("m"));
		Host.RegisterAsset("tm", b);
		// LoadTemporary returns the asset without adding it to the cache.
		Assert.Same(b, DCResources.LoadTemporary<Sprite>("tm"));
		Assert.False(DCResources.cache.ContainsKey("tm"));
		// Unloading tag t drops a, so the next load picks up b. m has no tag and stays cached.
		DCResources.UnloadTagSet("t");
		Assert.Same(b, DCResources.Load<Sprite>("a"));
		Assert.True(DCResources.cache.ContainsKey("m"));

		Scene.Make<GCCollection>();
		// Creating GCCollection empties the cache.
		Assert.Empty(DCResources.cache);
		PlayMakerFSM f = Scene.Fsm("mem", "idle");
		f.AddState("in", new PMMemoryManager { clearResourceCache = true });
		f.AddState("out", new PMMemoryManager { clearResourceCache = true, actionInStateExit = true });
		foreach (string s in new[] { "idle", "in", "out" })
			f.AddGlobalTransition(s, s);
		var steps = new List<bool>();
		// Each step caches x and then fires an event. Entering "in" clears it, "idle" does not,
		// entering "out" keeps it because that action runs on exit, and leaving "out" for "idle"
		// clears it.
		foreach (string s in new[] { "in", "idle", "out", "idle" }) {
			DCResources.AddCache("x", a);
			f.SendEvent(s);
			steps.Add(DCResources.cache.ContainsKey("x"));
		}
		Assert.Equal(new[] { false, true, true, false }, steps);
	}

	[Fact]
	public void AsyncQueueLoadsInOrderAndMovesRepeatToFront () {
		Clean();
		Sprite s = new Sprite(), c = new Sprite();
		var got = new List<string>();
		TextAsset txt = new TextAsset("x");
		Host.RegisterAsset("txt", txt);
		DCResourceAsync.LoadAsync<TextAsset>("txt", (path, o) => got.Add(o == txt ? path : "null"));
		foreach (string p in new[] { "p1", "p2", "p3" }) {
			Host.RegisterAsset(p, s);
			DCResourceAsync.LoadAsync<Sprite>(p, (path, o) => got.Add(path + (o == s ? "" : "c")), "t");
		}
		// Asking for p3 again moves it to the front of the queue, so it completes in the first
		// frame.
		DCResourceAsync.LoadAsync<Sprite>("p3", null);
		// p2 is cached before the queue runs, so its callback gets c and records "p2c".
		DCResources.AddCache("p2", c);
		Scene.Make<DCResourceAsync>();
		Host.Frame();
		Assert.Equal(new[] { "p3" }, got);
		Scene.Until(() => got.Count == 4);
		// After p3, the remaining requests finish in the order they were made.
		Assert.Equal(new[] { "p3", "txt", "p1", "p2c" }, got);
		Assert.Same(s, DCResources.cache["p1"]);
		Assert.Contains("p1", DCResources.tagCache["t"]);
	}

	[Fact]
	public void ProviderLoadsPreloadsUnloadsAndInstancesPrefab () {
		Clean();
		Sprite a = new Sprite(), b = new Sprite(), c = new Sprite();
		Host.RegisterAsset("a", a); Host.RegisterAsset("b", b); Host.RegisterAsset("c", c);
		GameObject pf = new GameObject("pf");
		pf.AddComponent<Probe>();
		Host.RegisterAsset("ui/pf", pf);
		DCResourceProvider rp = Scene.Make<DCResourceProvider>(active: false);
		rp.isPrimary = true;
		// Two entries share the name icon. Load("icon") returns a, the first of them.
		rp.resourcesList = new List<E> {
			new E { name = "icon", path = "a", type = DCResourceType.Sprite, tag = "t" },
			new E { name = "icon", path = "b", type = DCResourceType.Sprite },
			new E { name = "tmp", path = "c", type = DCResourceType.Sprite, tag = "t", isTemporary = true },
			new E { name = "pf", path = "ui/pf", type = DCResourceType.GameObject } };
		rp.gameObject.SetActive(true);
		DCResourceProvider.PreloadResources("t");
		// Preloading tag t caches a but not the temporary c.
		Assert.True(DCResources.cache.ContainsKey("a") && !DCResources.cache.ContainsKey("c"));
		Assert.Same(a, DCResourceProvider.Load("icon"));
		Assert.Same(c, DCResourceProvider.Load<Sprite>("tmp"));
		DCResourceProvider.Unload("icon");
		// Unloading by name removes a from both the cache and tag t's set.
		Assert.False(DCResources.cache.ContainsKey("a") || DCResources.tagCache["t"].Contains("a"));

		GameObject anchor = new GameObject("anchor") { tag = "UIAnchor" };
		// Resolves "pf" through the provider, parents the instance to the UIAnchor-tagged object,
		// and passes 7 to Probe.Startup.
		GameObject go = new GameObject("pp").AddComponent<PrefabProvider>().InstancePrefab("pf", 7, "UIAnchor");
		Assert.Same(anchor.transform, go.transform.parent);
		Assert.Equal(7, go.GetComponent<Probe>().arg);
		Assert.Same(rp, DCResourceProvider.Instance);
	}
}
