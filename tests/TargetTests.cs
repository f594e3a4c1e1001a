/*
 * Checks how targets are spawned, chosen, placed, scaled and scored, along with the bow and target
 * screen markers, the aim rig and the touch handler, each in a fresh Scene world. Pre makes
 * prefabs from plain objects registered as assets, tagged TargetMaster by default, and Prov adds
 * the GameAnchor that providers parent targets to. Motion and input are driven through Host frames
 * and touches. Positions are compared within Near's 0.001 tolerance, and touch points are compared
 * as rounded pairs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TargetTests {
	static GameObject Go (string n, string tag = "Untagged") { return new GameObject(n) { tag = tag }; }
	static GameObject Pre (string n, string tag = "TargetMaster") { GameObject g = Go(n, tag); Host.RegisterAsset(n, g); return g; }
	static T Prov<T> () where T : TargetProvider { Go("anchor", "GameAnchor"); return Go("p").AddComponent<T>(); }
	static void Near (Vector3 e, Vector3 a) { Assert.True((e - a).magnitude < 1e-3f, a.x + " " + a.y + " " + a.z); }
	static void SetTouch (float x, float y, TouchPhase ph, int id = 0) { Host.SetTouches(new Touch { fingerId = id, position = new Vector2(x, y), phase = ph }); }
	static Transform Cur { get { return Scene.game.currentTarget; } }
	static string Rounded (Vector2 p) { return Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y); }

	[Fact]
	public void ProviderSpawnsTargetAtModeDistance () {
		Scene.New();
		TargetProvider p = Prov<TargetProvider>();
		Transform anchor = GameObject.FindGameObjectWithTag("GameAnchor").transform;
		anchor.position = new Vector3(5, 1, 2); anchor.rotation = Quaternion.Euler(0, 90, 0);
		p.targetPrefab = Pre("t"); p.moveTargetPrefab = Pre("m");
		// Each case is mode, season, round and expected z: single round 0 at 18 and round 3 at 20,
		// hunting at 20 (or 30 with the moving prefab in season 1), friend at 50, and elite at 30.
		// Plain targets may sit up to 2 to either side; the moving one stays at x 0.
		foreach (var (m, s, r, z) in new[] { (DCGameMode.single, 0, 0, 18f), (DCGameMode.single, 0, 3, 20f), (DCGameMode.hunting, 0, 2, 20f), (DCGameMode.hunting, 1, 0, 30f), (DCGameMode.friend, 0, 0, 50f), (DCGameMode.elite, 0, 0, 30f) }) {
			Scene.game.gameMode = m; Scene.game.currentSeasonNum = s; Scene.game.currentRoundNum = r;
			p.TargetReset(); Host.Frame();
			Assert.True(Cur.parent == anchor);
			Assert.Equal(z, Cur.localPosition.z, 3);
			Assert.Equal(s == 1 ? "m(Clone)" : "t(Clone)", Cur.name);
			Assert.InRange(Cur.localPosition.x, s == 1 ? 0 : -2f, s == 1 ? 0 : 2f);
			// After a reset and a frame, only one target is left.
			Assert.Single(GameObject.FindGameObjectsWithTag("TargetMaster"));
		}
		// Reactivating the provider clears its target without making a new one.
		p.gameObject.SetActive(false); p.gameObject.SetActive(true); Host.Frame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("TargetMaster"));
	}

	[Fact]
	public void FriendProviderPicksTargetByType () {
		Scene.New();
		TargetFriendProvider p = Prov<TargetFriendProvider>();
		p.targetPrefab = Pre("t");
		p.targetAnimalPrefabs = new[] { Pre("a0"), Pre("a1"), Pre("a2") };
		p.moveTargetAnimalPrefabs = new[] { Pre("m0"), Pre("m1") };
		Scene.game.gameMode = DCGameMode.friend;
		p.TargetReset();
		Assert.Equal("t(Clone)", Cur.name);
		Scene.user.friendGameData.targetType = 1;
		Scene.game.currentShotCount = 5;
		// Both picks match shot count 5 taken modulo the array length: 5 mod 3 = 2 gives a2, and 5
		// mod 2 = 1 gives m1.
		p.TargetReset();
		Assert.Equal("a2(Clone)", Cur.name);
		Scene.user.friendGameData.movementFlag = true;
		p.TargetReset();
		Assert.Equal("m1(Clone)", Cur.name);
	}

	[Fact]
	public void BonusPileIsSameForSameState () {
		Scene.New();
		TargetProvider p = Prov<TargetProvider>();
		p.bonusTargetPrefab = new[] { Pre("b0"), Pre("b1"), Pre("b2"), Pre("b3") };
		List<string> names = new List<string>();
		for (int i = 0; i < 8; i++) {
			// Shot counts 0 to 3 are played twice. The second pass must repeat the first pass's
			// names, and at least two different piles must appear.
			Scene.game.currentShotCount = i % 4;
			p.BonusPilesReset(); Host.Frame();
			names.Add(Cur.name);
			Assert.Equal(new Vector3(0, 0, 20), Cur.localPosition);
		}
		Assert.Equal(names.Take(4), names.Skip(4));
		Assert.True(names.Distinct().Count() > 1);
	}

	[Fact]
	public void MovingTargetSwingsUntilArrowFire () {
		Scene.New();
		TargetProvider p = Prov<TargetProvider>();
		GameObject m = p.moveTargetPrefab = Pre("m");
		TargetMover mv = m.AddComponent<TargetMover>();
		// A linear curve, so the sideways and vertical offsets keep a fixed ratio.
		mv.horizonMoveCurve = mv.verticalMoveCurve = AppData.ToCurve("0:0 100:100");
		mv.moveAnchor = Go("bar").transform;
		mv.moveAnchor.SetParent(m.transform);
		mv.moveAnchor.gameObject.AddComponent<TargetMoverScale>();
		Scene.game.gameMode = DCGameMode.hunting; Scene.game.currentSeasonNum = 1;
		p.TargetReset();
		Transform bar = Cur.Find("bar");
		Vector3 a = bar.localPosition;
		// z 30: sideways x3, round 0: vertical 0.5, speed 0.5
		Assert.Equal(6 * a.y, a.x, 3);
		Assert.Equal(30, bar.localScale.x, 3);
		// Without StartMove the bar stays still. After StartMove, one second moves x by 1.5, and
		// OnArrowFire stops it again.
		Host.Run(1);
		Assert.Equal(a, bar.localPosition);
		Cur.GetComponent<TargetMover>().StartMove(); Host.Run(1);
		Assert.Equal(a.x + 1.5f, bar.localPosition.x, 3);
		a = bar.localPosition;
		Scene.game.OnArrowFire.doAction(); Host.Run(1);
		Assert.Equal(a, bar.localPosition);
	}

	[Fact]
	public void TargetPlacedAndScaledByState () {
		Scene.New();
		GameObject g = Go("pos"); g.SetActive(false); g.AddComponent<TargetPosition>();
		Scene.game.gameMode = DCGameMode.dual; Scene.game.currentRoundNum = 2;
		g.SetActive(true);
		// Dual round 2 places the object at z 36 and makes it the current target; single mode at
		// the same round gives 18.8.
		Assert.Equal(36, g.transform.localPosition.z);
		Assert.True(Cur == g.transform);
		g.SetActive(false); Scene.game.gameMode = DCGameMode.single; g.SetActive(true);
		Assert.Equal(18.8f, g.transform.localPosition.z, 4);
		TargetProvider p = Prov<TargetProvider>();
		(p.targetPrefab = Pre("e")).AddComponent<TargetScalePerShotCount>().standardScale = 2;
		// Elite at shot 15 with standard scale 2 is expected at 1.7, and a friend-game target of
		// size 2 at 0.75.
		Scene.game.gameMode = DCGameMode.elite; Scene.game.currentShotCount = 15;
		p.TargetReset(); Host.Frame();
		Assert.Equal(1.7f, Cur.localScale.x, 4);
		(p.targetPrefab = Pre("f")).AddComponent<TargetScaleInFriendGame>();
		Scene.user.friendGameData.targetSize = 2;
		p.TargetReset(); Host.Frame();
		Assert.Equal(0.75f, Cur.localScale.x, 4);
	}

	[Fact]
	public void TargetControlScoresHitByRadius () {
		Scene.New();
		TargetControl c = Scene.Make<TargetControl>();
		c.transform.position = new Vector3(1, 2, 30);
		c.endPoint.localPosition = new Vector3(0, 2, 0);
		// The random point for radius 0.35 keeps the target's z and lies 0.35 from the centre,
		// which scores 7.
		Vector3 h = c.GetRandScorePos(0.35f);
		Assert.Equal(30, h.z);
		Assert.Equal(0.35f, c.GetDistance(h), 4);
		Assert.Equal(7, c.GetScore(h));
	}

	[Fact]
	public void ScoreByDistanceAtRimAndCentre () {
		Scene.New();
		TargetControl c = Scene.Make<TargetControl>();
		// An endPoint 2 away sets the rim: 0.19 scores 10, 1.98 scores 1, and the rim and beyond
		// score 0.
		c.endPoint.localPosition = new Vector3(2, 0, 0);
		Assert.Equal(10, c.GetScore(new Vector2(0, 0.19f)));
		Assert.Equal(1, c.GetScore(new Vector2(0, -1.98f)));
		Assert.Equal(0, c.GetScore(new Vector2(2, 0)));
		Assert.Equal(0, c.GetScore(new Vector2(3, 0)));
		// With a top score of 12, GetScoreByDist keeps 12 at 0.04 but gives 10 at 0.06.
		Assert.Equal(12, ScoreData.GetScoreByDist(0.04f, 12));
		Assert.Equal(10, ScoreData.GetScoreByDist(0.06f, 12));
	}

	[Fact]
	public void MarkersFollowBowAndTargetCentre () {
		Scene.New();
		GameObject mc = Go("main", "MainCamera"); mc.AddComponent<Camera>(); mc.transform.position = new Vector3(0, 0, -10);
		Camera ui = Go("ui").AddComponent<Camera>(); ui.transform.position = new Vector3(100, 0, 0);
		Transform canvas = Go("canvas").transform; canvas.position = new Vector3(100, 0, 0); canvas.localScale = Vector3.one * 0.5f;
		GameObject bm = Go("bm"), tm = Go("tm");
		bm.transform.SetParent(canvas, false); tm.transform.SetParent(canvas, false);
		TrailBow b = bm.AddComponent<TrailBow>(); TrailTarget t = tm.AddComponent<TrailTarget>();
		b.target = Go("bow").transform; b.target.position = new Vector3(2, 1, 20);
		b.uiCam = t.uiCam = ui;
		// The canvas is at half scale, and the expected local positions are twice the world x and
		// y: the bow at (2,1) gives (4,2).
		Host.Frame();
		Near(new Vector3(4, 2, 0), bm.transform.localPosition);
		Go("centre").AddComponent<TargetCenter>().transform.position = new Vector3(-3, 2, 40);
		// The target marker lags one frame: zero on the frame TargetCenter appears, then (-6,4)
		// for the centre at (-3,2).
		Host.Frame();
		Near(Vector3.zero, tm.transform.localPosition);
		Host.Frame();
		Near(new Vector3(-6, 4, 0), tm.transform.localPosition);
	}

	static AimSystemTest Rig () {
		// The rig reads input through a TouchHandler with a UI camera; the arrow prefab flies at
		// speed 60, and the hit prefab marks where it lands.
		Go("touch").AddComponent<TouchHandler>().camUI = Go("cam").AddComponent<Camera>();
		AimSystemTest a = Go("rig").AddComponent<AimSystemTest>();
		a.sensitive = 1;
		a.respawnPos = Go("respawn").transform; a.respawnPos.position = new Vector3(0, -1, 0);
		GameObject arrow = Pre("arrow", "Untagged");
		arrow.AddComponent<Rigidbody>(); arrow.AddComponent<ArrowMoveControlTest>().speed = 60;
		a.arrowPref = arrow.transform; a.hitPointPref = Pre("hit", "Untagged").transform;
		Host.Frame();
		return a;
	}

	[Fact]
	public void AimRigFiresOneArrowThatStopsAtTarget () {
		Scene.New();
		AimSystemTest rig = Rig();
		BoxCollider box = Go("target", "Target").AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0, 20); box.size = new Vector3(20, 20, 2);
		SetTouch(640, 360, TouchPhase.Began); Host.Frame();
		// A 96-pixel drag to the right, held for six seconds, turns the rig 10 degrees in yaw.
		SetTouch(736, 360, TouchPhase.Moved); Host.Run(6);
		Assert.Equal(10, rig.transform.localEulerAngles.y, 1);
		SetTouch(736, 360, TouchPhase.Ended); Host.Frame();
		Host.SetTouches(); Host.Run(0.5f);
		// A tap after release fires the arrow; the respawn marker hides while the arrow is out.
		SetTouch(640, 360, TouchPhase.Began); Host.Frame();
		SetTouch(640, 360, TouchPhase.Ended); Host.Frame();
		Host.SetTouches(); Host.Frame();
		Assert.False(rig.respawnPos.gameObject.activeSelf);
		// The hit lies on the box face at z 19, 19 x tan 10° = 3.3502 to the side.
		Near(new Vector3(3.3502f, 0, 19), GameObject.Find("hit(Clone)").transform.position);
		Rigidbody rb = Object.FindObjectsOfType<ArrowMoveControlTest>().Single().GetComponent<Rigidbody>();
		Assert.Equal(Vector3.zero, rb.velocity);
		Assert.InRange(rb.transform.position.z, 19, 21);
		// One second later the respawn marker is back and the rig is at zero rotation again.
		Host.Run(1);
		Assert.True(rig.respawnPos.gameObject.activeSelf);
		Near(Vector3.zero, rig.transform.localEulerAngles);
	}

	[Fact]
	public void AimIsClampedTo15Degrees () {
		Scene.New();
		Transform r = Rig().transform;
		SetTouch(640, 360, TouchPhase.Began); Host.Frame();
		// Drags far past the limit stop at 15 degrees each way, read as 345 for -15.
		SetTouch(1120, 72, TouchPhase.Moved); Host.Run(4);
		Near(new Vector3(15, 15, 0), r.localEulerAngles);
		SetTouch(160, 648, TouchPhase.Moved); Host.Run(4);
		Near(new Vector3(345, 345, 0), r.localEulerAngles);
	}

	[Fact]
	public void TouchHandlerFollowsOwnerAndEndsWhenTouchesGo () {
		Scene.New();
		TouchHandler h = Go("touch").AddComponent<TouchHandler>();
		// The expected points equal pixels from (640, 360): the touch at (700, 400) reports (60,
		// 40).
		h.camUI = Go("cam").AddComponent<Camera>(); h.camUI.orthographicSize = 360;
		List<string> ev = new List<string>();
		h.OnTouchBegin.OnAction += p => ev.Add("b" + Rounded(p));
		h.OnTouchMove.OnAction += p => ev.Add("m" + Rounded(p));
		h.OnTouchEnd.OnAction += p => ev.Add("e" + Rounded(p));
		SetTouch(700, 400, TouchPhase.Began, 3); Host.Frame();
		// Finger 5 never began, so its move and its end are ignored; only the owner's move
		// reports.
		Host.SetTouches(new Touch { fingerId = 3, position = new Vector2(710, 400), phase = TouchPhase.Moved }, new Touch { fingerId = 5, position = new Vector2(900, 100), phase = TouchPhase.Moved });
		Host.Frame();
		SetTouch(900, 100, TouchPhase.Ended, 5); Host.Frame();
		// Once no touches remain, the end fires once with (0, 0).
		Host.SetTouches(); Host.Frame(); Host.Frame();
		Assert.Equal(new[] { "b60,40", "m70,40", "e0,0" }, ev);
	}
}
